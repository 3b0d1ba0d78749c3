using System;

namespace Evrerel.Interfaces;

/// <summary>
/// 缓存服务：一个命名缓存
/// </summary>
public interface ICacheService
{
    /// <summary>
    /// 取缓存值；不存在或已过期时用 factory 生成，并在 expiration 之后过期
    /// </summary>
    /// <param name="key">缓存键</param>
    /// <param name="expiration">过期时间</param>
    /// <param name="factory">生成缓存值</param>
    /// <returns>缓存值</returns>
    T GetOrCreate<T>(string key, TimeSpan expiration, Func<T> factory);

    /// <summary>
    /// 删除一个缓存键
    /// </summary>
    /// <param name="key">缓存键</param>
    void Remove(string key);

    /// <summary>
    /// 清空本缓存的全部内容
    /// </summary>
    void Reset();
}

/// <summary>
/// 缓存工厂
/// </summary>
public interface ICacheFactory
{
    /// <summary>
    /// 按名称取缓存；同一名称返回同一缓存
    /// </summary>
    /// <param name="name">缓存名称</param>
    /// <returns>缓存服务</returns>
    ICacheService GetCache(string name);
}
