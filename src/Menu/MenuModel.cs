/*
 * Holds the flat, not mapped menu shapes the service works with. MenuPermission carries menu
 * fields plus a Permission number where 0 means no access, and MenuView adds IsActive and Children
 * to form the returned tree. Conversions from LeftMenu start Permission at 0 and do not copy
 * SystemCatalogId. The TopMenu conversion copies SystemCatalogId, sets Permission to 1 and does
 * not copy IsAffix. MobilePath, IsDisplay, MenuLevel and MenuType are not carried over by any
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evrerel.Menu;

/// <summary>
/// 菜单权限列表
/// </summary>
[NotMapped]
public class MenuPermission
{
    /// <summary>
    /// 菜单ID
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// 菜单代码
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// 菜单名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 父节点
    /// </summary>
    public string ParentMenuId { get; set; }

    /// <summary>
    /// 系统分类ID
    /// </summary>
    public string SystemCatalogId { get; set; }

    /// <summary>
    /// 顺序编号
    /// </summary>
    public int PageIndex { get; set; }

    /// <summary>
    /// 菜单图标
    /// </summary>
    public string Icon { get; set; }

    /// <summary>
    /// 菜单路由
    /// </summary>
    public string Path { get; set; }

    /// <summary>
    /// 页面操作权限：0：无权限
    /// </summary>
    public int Permission { get; set; }

    /// <summary>
    /// 是否叶子
    /// </summary>
    public bool IsLeaf { get; set; }

    /// <summary>
    /// 菜单component
    /// </summary>
    public string Component { get; set; }

    /// <summary>
    /// 是否固定标签页
    /// </summary>
    public bool IsAffix { get; set; }

    /// <summary>
    /// 菜单扩展属性
    /// </summary>
    public MenuExtend ExtendedProps { get; set; }

    /// <summary>
    /// Explicit cast, so converting needs (MenuPermission)menu. The result has no Children, and
    /// Permission is left at 0 for the caller to fill.
    /// </summary>
    public static explicit operator MenuPermission(LeftMenu menu)
    {
        return new MenuPermission
        {
            Id = menu.Id,
            Code = menu.Code,
            Name = menu.Name,
            ParentMenuId = menu.ParentMenuId,
            Icon = menu.Icon,
            Path = menu.Path,
            PageIndex = menu.PageIndex,
            Permission = 0,
            IsLeaf = menu.IsLeaf,
            Component = menu.Component,
            IsAffix = menu.IsAffix,
            ExtendedProps = menu.ExtendedProps
        };
    }
}

/// <summary>
/// 界面菜单实体类
/// </summary>
public class MenuView : MenuPermission
{

    /// <summary>
    /// 是否菜单选中状态：false：否；true：菜单被选中的状态
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// 子节点
    /// </summary>
    public List<MenuView> Children { get; set; }

    /// <summary>
    /// Leaves Children null; the service's tree builder always assigns Children itself.
    /// </summary>
    public MenuView()
    {

    }
    /// <summary>
    /// Calling Equals on Code throws if Code is null; a null pageCode just gives false. Permission
    /// 0 is a placeholder: an object initializer runs after the constructor, which is how the
    /// service overwrites it per leaf.
    /// </summary>
    public MenuView(LeftMenu menu, string? pageCode = null)
    {
        Id = menu.Id;
        Code = menu.Code;
        Name = menu.Name;
        ParentMenuId = menu.ParentMenuId;
        Icon = menu.Icon;
        Path = menu.Path;
        PageIndex = menu.PageIndex;
        Permission = 0;
        IsLeaf = menu.IsLeaf;
        IsActive = menu.Code.Equals(pageCode, StringComparison.OrdinalIgnoreCase);
        Component = menu.Component;
        IsAffix = menu.IsAffix;
        ExtendedProps = menu.ExtendedProps;
        // An empty list rather than null, so pruning code can read Children.Count on every node.
        Children = new List<MenuView>();
    }

    public MenuView(TopMenu menu)
    {
        Id = menu.Id;
        Code = menu.Code;
        Name = menu.Name;
        ParentMenuId = menu.ParentMenuId;
        Icon = menu.Icon;
        Path = menu.Path;
        PageIndex = menu.PageIndex;
        SystemCatalogId = menu.SystemCatalogId;
        Permission = 1;
        IsLeaf = menu.IsLeaf;
        IsActive = false;
        Component = menu.Component;
        ExtendedProps = menu.ExtendedProps;
        Children = new List<MenuView>();
    }
}
