using System.Collections.Generic;
using Evrerel.Interfaces;

namespace Evrerel.Menu;

/// <summary>
/// 菜单服务类
/// </summary>
public interface IMenuService : ICacheClearable
{
    /// <summary>
    /// 获取菜单树（左侧系统菜单）
    /// </summary>
    /// <param name="systemCatalogId">系统分类ID</param>
    /// <param name="userId">登录用户ID</param>
    /// <param name="pageCode">当前页面代码</param>
    /// <returns></returns>
    IEnumerable<MenuView> GetLeftMenus(string systemCatalogId, string userId, string pageCode);

    /// <summary>
    /// 获取顶部菜单树（系统集菜单）
    /// </summary>
    /// <param name="userId">登录用户ID</param>
    /// <returns></returns>
    IList<MenuView> GetTopMenus(string userId);
}
