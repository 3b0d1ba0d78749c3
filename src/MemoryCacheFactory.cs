using System;
using System.Collections.Concurrent;
using Evrerel.Interfaces;
using Microsoft.Extensions.Caching.Memory;

namespace Evrerel;

/// <summary>
/// 内存缓存工厂：每个名称一个 MemoryCache，同一名称返回同一缓存
/// </summary>
public class MemoryCacheFactory : ICacheFactory
{
    readonly ConcurrentDictionary<string, ICacheService> _caches = new();

    /// <summary>
    /// 按名称取缓存；第一次取时创建
    /// </summary>
    public ICacheService GetCache(string name)
    {
        return _caches.GetOrAdd(name, _ => new MemoryCacheService());
    }

    /// <summary>
    /// One named cache, kept in a MemoryCache of its own so that Reset clears this name alone.
    /// </summary>
    class MemoryCacheService : ICacheService
    {
        readonly MemoryCache _cache = new(new MemoryCacheOptions());

        public T GetOrCreate<T>(string key, TimeSpan expiration, Func<T> factory)
        {
            return _cache.GetOrCreate(key, entry =>
            {
                entry.AbsoluteExpirationRelativeToNow = expiration;
                return factory();
            });
        }

        public void Remove(string key)
        {
            _cache.Remove(key);
        }

        public void Reset()
        {
            _cache.Clear();
        }
    }
}
