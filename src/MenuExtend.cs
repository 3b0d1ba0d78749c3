using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore;

namespace Evrerel;

/// <summary>
/// 菜单扩展类
/// </summary>
[Comment("菜单扩展类")]
public class MenuExtend
{
    /// <summary>
    /// 是否隐藏在菜单中
    /// </summary>
    [JsonPropertyName("hideInMenu")]
    [Comment("是否隐藏在菜单中")]
    public bool? HideInMenu { get; set; }

    /// <summary>
    /// 激活图标
    /// </summary>
    [JsonPropertyName("activeIcon")]
    [Comment("用于配置页面的激活图标，会在菜单中显示。一般会配合图标库使用，如果是http链接，会自动加载图片。")]
    public string ActiveIcon { get; set; }

    /// <summary>
    /// 是否缓存
    /// </summary>
    [JsonPropertyName("keepAlive")]
    [Comment("用于配置页面是否开启缓存，开启后页面会缓存，不会重新加载，仅在标签页启用时有效。")]
    public bool? KeepAlive { get; set; }

    /// <summary>
    /// 是否在标签页中隐藏
    /// </summary>
    [JsonPropertyName("hideInTab")]
    [Comment("用于配置页面是否在标签页中隐藏，隐藏后页面不会在标签页中显示。")]
    public bool? HideInTab { get; set; }

    /// <summary>
    /// 是否在面包屑中隐藏
    /// </summary>
    [JsonPropertyName("hideInBreadcrumb")]
    [Comment("用于配置页面是否在面包屑中隐藏，隐藏后页面不会在面包屑中显示。")]
    public bool? HideInBreadcrumb { get; set; }

    /// <summary>
    /// 子页面是否在菜单中隐藏
    /// </summary>
    [JsonPropertyName("hideChildrenInMenu")]
    [Comment("用于配置页面的子页面是否在菜单中隐藏，隐藏后子页面不会在菜单中显示。")]
    public bool? HideChildrenInMenu { get; set; }

    /// <summary>
    /// 权限
    /// </summary>
    [JsonPropertyName("authority")]
    [Comment("用于配置页面的权限，只有拥有对应权限的用户才能访问页面，不配置则不需要权限。")]
    public string[] Authority { get; set; }

    /// <summary>
    /// 徽章
    /// </summary>
    [JsonPropertyName("badge")]
    [Comment("用于配置页面的徽标，会在菜单显示。")]
    public string Badge { get; set; }

    /// <summary>
    /// 徽章类型
    /// </summary>
    [JsonPropertyName("badgeType")]
    [Comment("用于配置页面的徽标类型，dot 为小红点，normal 为文本。")]
    public string BadgeType { get; set; }

    /// <summary>
    /// 徽章颜色
    /// </summary>
    [JsonPropertyName("badgeVariants")]
    public string BadgeVariants { get; set; }

    /// <summary>
    /// 完整路径
    /// </summary>
    [JsonPropertyName("fullPathKey")]
    [Comment("是否将路由的完整路径作为tab key（默认true）")]
    public bool? FullPathKey { get; set; }

    /// <summary>
    /// 激活的菜单
    /// </summary>
    [JsonPropertyName("activePath")]
    [Comment("用于配置当前激活的菜单，有时候页面没有显示在菜单内，需要激活父级菜单时使用。")]
    public string ActivePath { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    [JsonPropertyName("affixTabOrder")]
    [Comment("用于配置页面固定标签页的排序, 采用升序排序。默认值：0")]
    public int? AffixTabOrder { get; set; }

    /// <summary>
    /// iframe地址
    /// </summary>
    [JsonPropertyName("iframeSrc")]
    [Comment("用于配置内嵌页面的 iframe 地址，设置后会在当前页面内嵌对应的页面。")]
    public string IframeSrc { get; set; }

    /// <summary>
    /// 忽略权限
    /// </summary>
    [JsonPropertyName("ignoreAccess")]
    [Comment("用于配置页面是否忽略权限，直接可以访问。")]
    public bool? IgnoreAccess { get; set; }

    /// <summary>
    /// 外链
    /// </summary>
    [JsonPropertyName("link")]
    [Comment("用于配置外链跳转路径，会在新窗口打开。")]
    public string Link { get; set; }

    /// <summary>
    /// 最大打开数量
    /// </summary>
    [JsonPropertyName("maxNumOfOpenTab")]
    [Comment("用于配置标签页最大打开数量，设置后会在打开新标签页时自动关闭最早打开的标签页(仅在打开同名标签页时生效)。")]
    public int? MaxNumOfOpenTab { get; set; }

    /// <summary>
    /// 菜单可见
    /// </summary>
    [JsonPropertyName("menuVisibleWithForbidden")]
    [Comment("用于配置页面在菜单可以看到，但是访问会被重定向到403。")]
    public bool? MenuVisibleWithForbidden { get; set; }

    /// <summary>
    /// 打开在新窗口
    /// </summary>
    [JsonPropertyName("openInNewWindow")]
    [Comment("设置为 true 时，会在新窗口打开页面。")]
    public bool? OpenInNewWindow { get; set; }

    /// <summary>
    /// 无框架
    /// </summary>
    [JsonPropertyName("noBasicLayout")]
    [Comment("用于配置当前路由不使用基础布局，仅在顶级时生效。默认情况下，所有的路由都会被包裹在基础布局中（包含顶部以及侧边等导航部件），如果你的页面不需要这些部件，可以设置 noBasicLayout 为 true。")]
    public bool? NoBasicLayout { get; set; }

    /// <summary>
    /// 菜单参数
    /// </summary>
    [JsonPropertyName("query")]
    [Comment("用于配置页面的菜单参数，会在菜单中传递给页面。")]
    public string Query { get; set; }
}
