/*
 * Defines the EF Core entity for top-level menus. It is stored flat like LeftMenu, with
 * ParentMenuId linking rows, and it has the same indexes on Code, Name, PageIndex and
 * ParentMenuId. Compared with LeftMenu, it has no LimitComputer or IsAffix columns. MenuView's
 * TopMenu constructor copies its display fields and SystemCatalogId and gives it permission 1.
 * AbstractMenuService also reads SystemCatalogId from all top menus to find which per-catalog
 * left-menu cache entries to clear for a user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;

namespace Evrerel
{
    /// <summary>
    /// 顶部菜单
    /// </summary>
    [Index(nameof(Code))]
    [Index(nameof(Name))]
    [Index(nameof(PageIndex))]
    [Index(nameof(ParentMenuId))]
    [Comment("左侧菜单")]public class TopMenu : BaseTable, IMultiSystemEntity
    {
        /// <summary>
        /// Empty parameterless constructor for EF Core materialization and object initializers; all
        /// properties start at their defaults.
        /// </summary>
        public TopMenu() { }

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
        [Display(Name = "代码")]
        [Comment("代码")]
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
        [Display(Name = "显示名称")]
        [Comment("显示名称")]
        [StringLength(400)]
        public string Name { get; set; }

        /// <summary>
        /// 页面顺序编号
        /// </summary>
        [Display(Name = "菜单排序")]
        [Comment("菜单排序")]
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
        /// 对应组件
        /// </summary>
        [Display(Name = "对应组件")]
        [Comment("组件")]
        [StringLength(400)]
        public string Component { get; set; }

        /// <summary>
        /// 扩展属性
        /// </summary>
        [Display(Name = "扩展属性")]
        [Comment("扩展属性")]
        public MenuExtend ExtendedProps { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")] [Comment("备注")]
        public string Memo { get; set; }
    }
}
