/*
 * Checks that menu entities round-trip through SQLite, and that casting a left menu to
 * MenuPermission copies its fields. The first test writes with one context and reads with a
 * second, so the values come back from the database, not from tracked objects.
 */
using System.Linq;
using Evrerel.Menu;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Evrerel.Tests
{
    public class MenuEntityTests : TestDatabase
    {
        [Fact]
        public void MenuTables_SaveAndReadBackMenusWithExtendedPropsAndTheWhiteList()
        {
            using (var dbContext = NewContext())
            {
                var leftMenu = new LeftMenu
                {
                    Id = "m1", Code = "users", Name = "用户", SystemCatalogId = "sys", PageIndex = 3, IsLeaf = true, MenuType = MenuType.Menu,
                    ExtendedProps = new MenuExtend { KeepAlive = true, Badge = "new", Authority = new[] { "admin", "audit" } }
                };
                // Adding only the white-list row also inserts the left menu reached through its
                // navigation, and sets LeftMenuId from it.
                dbContext.MenuComputerWhiteLists.Add(new MenuComputerWhiteList { Id = "w1", LeftMenu = leftMenu, ComputerName = "pc-01" });
                dbContext.TopMenus.Add(new TopMenu { Id = "t1", Code = "system", MenuType = MenuType.Catalog, ExtendedProps = new MenuExtend { HideInMenu = true } });
                dbContext.SaveChanges();
            }

            using (var dbContext = NewContext())
            {
                // Include loads the related left menu in the same query; in this fresh context
                // LeftMenu would otherwise stay unloaded.
                var whiteList = dbContext.MenuComputerWhiteLists.Include(w => w.LeftMenu).Single();
                Assert.Equal(("w1", "m1", "pc-01"), (whiteList.Id, whiteList.LeftMenuId, whiteList.ComputerName));
                var leftMenu = whiteList.LeftMenu;
                Assert.Equal(("users", "用户", "sys", 3, true, MenuType.Menu), (leftMenu.Code, leftMenu.Name, leftMenu.SystemCatalogId, leftMenu.PageIndex, leftMenu.IsLeaf, leftMenu.MenuType));
                Assert.Equal((true, "new"), (leftMenu.ExtendedProps.KeepAlive, leftMenu.ExtendedProps.Badge));
                // The string array survives the trip through the ExtendedProps JSON column.
                Assert.Equal(new[] { "admin", "audit" }, leftMenu.ExtendedProps.Authority);
                var topMenu = dbContext.TopMenus.Single();
                Assert.Equal((MenuType.Catalog, true), (topMenu.MenuType, topMenu.ExtendedProps.HideInMenu));
            }
        }

        [Fact]
        public void MenuPermission_CopiesTheLeftMenuWithNoPermission()
        {
            var extendedProps = new MenuExtend();
            var leftMenu = new LeftMenu
            {
                Id = "m1", Code = "users", Name = "用户", ParentMenuId = "p1", Icon = "user", Path = "/users", PageIndex = 3,
                IsLeaf = true, Component = "Users", IsAffix = true, ExtendedProps = extendedProps
            };

            // An explicit conversion, not a query: this test touches no database.
            var permission = (MenuPermission)leftMenu;

            Assert.Equal(("m1", "users", "用户", "p1", "user", "/users", 3), (permission.Id, permission.Code, permission.Name, permission.ParentMenuId, permission.Icon, permission.Path, permission.PageIndex));
            Assert.Equal((true, "Users", true), (permission.IsLeaf, permission.Component, permission.IsAffix));
            // Assert.Same compares references, so the cast shares ExtendedProps with the menu
            // rather than copying it.
            Assert.Same(extendedProps, permission.ExtendedProps);
            // With nothing granted, the copy starts at permission 0.
            Assert.Equal(0, permission.Permission);
        }
    }
}
