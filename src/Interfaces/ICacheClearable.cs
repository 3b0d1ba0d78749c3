namespace Evrerel.Interfaces;

/// <summary>
/// 可清除缓存的服务
/// </summary>
public interface ICacheClearable
{
    /// <summary>
    /// 清除全部缓存
    /// </summary>
    void ResetCache();

    /// <summary>
    /// 清除指定键的缓存
    /// </summary>
    /// <param name="keys">缓存键</param>
    void ClearCaches(params string[] keys);
}
