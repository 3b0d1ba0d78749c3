using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace Evrerel;

/// <summary>
/// 菜单数据上下文；数据库提供程序由调用方在 options 中选择
/// </summary>
public class MenuDbContext : DbContext
{
    /// <summary>
    /// 创建菜单数据上下文
    /// </summary>
    public MenuDbContext(DbContextOptions<MenuDbContext> options) : base(options)
    {
    }

    /// <summary>
    /// 左侧菜单
    /// </summary>
    public DbSet<LeftMenu> LeftMenus { get; set; }

    /// <summary>
    /// 顶部菜单
    /// </summary>
    public DbSet<TopMenu> TopMenus { get; set; }

    /// <summary>
    /// 菜单访问白名单
    /// </summary>
    public DbSet<MenuComputerWhiteList> MenuComputerWhiteLists { get; set; }

    /// <summary>
    /// The entities mark required columns with [Required]. Any other string or navigation may be
    /// null, as ParentMenuId of a root is, even though the build annotates nullable types.
    /// </summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        configurationBuilder.Conventions.Remove<NonNullableReferencePropertyConvention>();
        configurationBuilder.Conventions.Remove<NonNullableNavigationConvention>();
    }

    /// <summary>
    /// MenuExtend has no key: each menu's ExtendedProps is stored as one JSON column.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<LeftMenu>().OwnsOne(m => m.ExtendedProps, b => b.ToJson());
        modelBuilder.Entity<TopMenu>().OwnsOne(m => m.ExtendedProps, b => b.ToJson());
    }
}
