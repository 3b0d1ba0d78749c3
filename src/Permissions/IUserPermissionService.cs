namespace Evrerel.Permissions;

/// <summary>
/// 用户权限服务，由应用程序提供
/// </summary>
public interface IUserPermissionService
{
    /// <summary>
    /// 获取用户的页面操作权限
    /// </summary>
    /// <param name="systemCatalogId">系统分类ID</param>
    /// <param name="userId">用户ID</param>
    /// <param name="pageCode">页面代码</param>
    /// <returns>页面操作权限：0：无权限</returns>
    int GetPagePermission(string systemCatalogId, string userId, string pageCode);
}
