/*
 * Seeds an in-memory SQLite menu database and grants one user two pages. It then prints that
 * user's top menus, and the left menus of catalog sys, as indented JSON. MenuService turns the
 * rows into per-user trees, using the permission service defined here and a memory cache factory.
 * Seeding and SaveChanges must finish before the first menu call, because the tests show that the
 * service caches its results.
 */
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Evrerel.Interfaces;
using Evrerel.Menu;
using Evrerel.Permissions;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Evrerel.Example
{
    /// <summary>
    /// Builds the menu service the way an application would, on SQLite in memory, and prints one
    /// user's top and left menu trees.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // An in-memory SQLite database exists only while its connection is open. Opening it
            // here and passing the connection to EF keeps the tables alive for the whole run.
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            var options = new DbContextOptionsBuilder<MenuDbContext>().UseSqlite(connection).Options;
            using var dbContext = new MenuDbContext(options);
            // EnsureCreated builds the tables from the model, including the JSON column for
            // ExtendedProps; the inserts below need them.
            dbContext.Database.EnsureCreated();

            dbContext.TopMenus.AddRange(
                new TopMenu { Id = "t1", Code = "system", Name = "系统管理", SystemCatalogId = "sys", PageIndex = 1, IsLeaf = true },
                new TopMenu { Id = "t2", Code = "report", Name = "报表", SystemCatalogId = "rpt", PageIndex = 2, IsLeaf = true });
            // Worked case: l1 is the root, and its children sort by PageIndex as l3 (1), l2 (2)
            // and l4 (3). Only user-list and user-roles are granted, so by the rules the tests
            // check, the printed tree is l1 holding l3 and l2, with l2 active.
            dbContext.LeftMenus.AddRange(
                new LeftMenu { Id = "l1", Code = "users", Name = "用户", SystemCatalogId = "sys", PageIndex = 1, MenuType = MenuType.Catalog },
                new LeftMenu { Id = "l2", Code = "user-list", Name = "用户列表", SystemCatalogId = "sys", ParentMenuId = "l1", PageIndex = 2, IsLeaf = true, MenuType = MenuType.Menu, Path = "/users" },
                new LeftMenu { Id = "l3", Code = "user-roles", Name = "用户角色", SystemCatalogId = "sys", ParentMenuId = "l1", PageIndex = 1, IsLeaf = true, MenuType = MenuType.Menu, Path = "/roles",
                    ExtendedProps = new MenuExtend { KeepAlive = true, Authority = new[] { "admin" } } },
                new LeftMenu { Id = "l4", Code = "audit", Name = "审计", SystemCatalogId = "sys", ParentMenuId = "l1", PageIndex = 3, IsLeaf = true, MenuType = MenuType.Menu, Path = "/audit" });
            dbContext.SaveChanges();

            var permissions = new PermissionService();
            permissions.Grant("admin", "user-list", 1);
            permissions.Grant("admin", "user-roles", 3);

            IMenuService menuService = new MenuService(dbContext, permissions, new MemoryCacheFactory());
            // Null properties are left out, and the relaxed encoder writes the Chinese names as
            // they are rather than as escape sequences.
            var json = new JsonSerializerOptions { WriteIndented = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            Console.WriteLine("Top menus of admin:");
            Console.WriteLine(JsonSerializer.Serialize(menuService.GetTopMenus("admin"), json));
            Console.WriteLine("Left menus of admin in catalog sys, on page user-list:");
            Console.WriteLine(JsonSerializer.Serialize(menuService.GetLeftMenus("sys", "admin", "user-list"), json));
        }

        /// <summary>
        /// The caller's part: page permissions per user and page code, kept in a dictionary.
        /// </summary>
        class PermissionService : IUserPermissionService, ICacheClearable
        {
            readonly Dictionary<(string UserId, string PageCode), int> _grants = new();

            public void Grant(string userId, string pageCode, int permission)
            {
                _grants[(userId, pageCode)] = permission;
            }

            public int GetPagePermission(string systemCatalogId, string userId, string pageCode)
            {
                // The catalog argument is ignored, so a grant counts in every catalog. An
                // ungranted pair yields 0, the no-permission value.
                return _grants.TryGetValue((userId, pageCode), out var permission) ? permission : 0;
            }

            /// <summary>
            /// Nothing is cached here, so both clear methods do nothing. The tests expect
            /// MenuService.ResetCache to throw InvalidCastException for a permission service that
            /// is not ICacheClearable.
            /// </summary>
            public void ResetCache()
            {
            }

            public void ClearCaches(params string[] keys)
            {
            }
        }
    }
}
