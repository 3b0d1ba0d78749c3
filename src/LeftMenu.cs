/*
 * Defines two Entity Framework Core entities: LeftMenu, one row of a per-catalog menu, and
 * MenuComputerWhiteList, which ties a LeftMenu to a computer name, IP address and user. Menus are
 * stored flat, and each row points to its parent only through the ParentMenuId string.
 * AbstractMenuService rebuilds the tree by grouping rows on ParentMenuId, starting from rows whose
 * ParentMenuId is null. Tree shape depends on IsLeaf rather than on whether a row has children,
 * because branches left with no children are pruned. The Index attributes create database indexes
 * on the four columns used for lookup and ordering, and each Comment attribute becomes a database
 * comment.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evrerel
{
    /// <summary>
    /// 左侧菜单
    /// </summary>
    [Index(nameof(Code))]
    [Index(nameof(Name))]
    [Index(nameof(PageIndex))]
    [Index(nameof(ParentMenuId))]
    [Comment("左侧菜单")] public class LeftMenu : BaseTable, IMultiSystemEntity
    {
        /// <summary>
        /// Empty parameterless constructor, so EF Core and object initializers can create
        /// instances; every property starts at its default (null strings, 0, false).
        /// </summary>
        public LeftMenu() { }

        /// <summary>
        /// 系统分类ID
        /// </summary>
        [StringLength(40)]
        [Display(Name = "系统分类ID")]
        [Comment("系统分类ID")]
        public string SystemCatalogId { get; set; }

        /// <summary>
        /// 菜单代码
        /// </summary>
        [Required]
        [Display(Name = "代码"), Comment("代码")]
        [StringLength(100)]
        public string Code { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [Display(Name = "地址"), Comment("地址")]
        public string Path { get;set;}

        /// <summary>
        /// 手机地址
        /// </summary>
        [Display(Name = "手机地址"), Comment("手机地址")]
        public string MobilePath { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        [StringLength(400)]
        [Display(Name = "显示名称")]
        [Comment("显示名称")]
        public string Name { get; set; }

        /// <summary>
        /// 页面顺序编号
        /// </summary>
        [Display(Name = "菜单排序"), Comment("菜单排序")]
        public int PageIndex { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        [Display(Name = "是否显示"), Comment("是否显示")]
        public bool IsDisplay { get; set; }

        /// <summary>
        /// 层级
        /// </summary>
        [Display(Name = "层级"), Comment("层级。顶层为0")]
        public int MenuLevel { get; set; }

        /// <summary>
        /// 菜单类型
        /// </summary>
        [Display(Name = "菜单类型")]
        [Comment("菜单类型")]
        public MenuType MenuType { get; set; }

        /// <summary>
        /// 是否限制使用计算机
        /// </summary>
        [Display(Name = "限制使用电脑")]
        [Comment("限制使用电脑")]
        public bool LimitComputer { get; set; }

        /// <summary>
        /// 父菜单ID
        /// </summary>
        [Display(Name = "父级菜单ID")]
        [Comment("父级菜单ID")]
        [StringLength(40)]
        public string ParentMenuId { get; set; }

        /// <summary>
        /// 菜单图标
        /// </summary>
        [Display(Name = "菜单图标"), Comment("菜单图标")]
        public string Icon { get; set; }

        /// <summary>
        /// 是否叶子
        /// </summary>
        [Display(Name = "是否叶子"), Comment("是否叶子")]
        public bool IsLeaf { get; set; }

        /// <summary>
        /// 组件
        /// </summary>
        [Display(Name = "组件")]
        [Comment("组件")]
        [StringLength(400)]
        public string Component { get; set; }

        /// <summary>
        /// 是否固定
        /// </summary>
        [Display(Name = "是否固定")]
        [Comment("是否固定，默认为false")]
        public bool IsAffix { get; set; }

        /// <summary>
        /// 扩展属性
        /// </summary>
        [Display(Name = "扩展属性")]
        [Comment("扩展属性")]
        public MenuExtend ExtendedProps { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注"), Comment("备注")]
        public string Memo { get; set; }
    }

    /// <summary>
    /// 菜单访问白名单
    /// </summary>
    [Comment("菜单访问白名单-按电脑")]
    public class MenuComputerWhiteList : BaseTable
    {
        /// <summary>
        /// 左侧菜单ID
        /// </summary>
        [MaxLength(40)]
        [Comment("系统分类ID")]
        public string LeftMenuId { get; set; }

        /// <summary>
        /// Navigation to the whitelisted menu. By EF Core convention, LeftMenuId next to a LeftMenu
        /// navigation becomes its foreign key. Being virtual lets lazy-loading proxies override it
        /// when they are enabled; otherwise it stays null unless loaded with Include.
        /// </summary>
        public virtual LeftMenu LeftMenu { get; set; }

        /// <summary>
        /// 电脑名称
        /// </summary>
        [MaxLength(100)]
        [Comment("电脑名称")]
        public string ComputerName { get; set; }

        /// <summary>
        /// 电脑IP
        /// </summary>
        [MaxLength(100)]
        [Comment("电脑IP")]
        public string IPAddress { get; set; }

        /// <summary>
        /// 使用人
        /// </summary>
        [MaxLength(100)]
        [Comment("使用人")]
        public string UserName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Comment("备注")]
        public string Memo { get; set; }
    }
}
