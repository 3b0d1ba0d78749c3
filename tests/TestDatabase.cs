using System;
using System.Collections.Generic;
using Evrerel.Interfaces;
using Evrerel.Permissions;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Evrerel.Tests
{
    /// <summary>
    /// One SQLite database in memory per test, with the menu tables created.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        readonly SqliteConnection _connection = new("Data Source=:memory:");

        protected TestDatabase()
        {
            _connection.Open();
            using var dbContext = NewContext();
            dbContext.Database.EnsureCreated();
        }

        /// <summary>
        /// A new context on the test's database.
        /// </summary>
        protected MenuDbContext NewContext()
        {
            return new MenuDbContext(new DbContextOptionsBuilder<MenuDbContext>().UseSqlite(_connection).Options);
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }

    /// <summary>
    /// The application's part: page permissions per user and page code. Not ICacheClearable.
    /// </summary>
    public class GrantPermissionService : IUserPermissionService
    {
        public Dictionary<(string UserId, string PageCode), int> Grants { get; } = new();

        public int GetPagePermission(string systemCatalogId, string userId, string pageCode)
        {
            return Grants.TryGetValue((userId, pageCode), out var permission) ? permission : 0;
        }
    }

    /// <summary>
    /// The same grants, and a record of the cache calls that the menu service passes on.
    /// </summary>
    public class ClearablePermissionService : GrantPermissionService, ICacheClearable
    {
        public int ResetCount { get; private set; }

        public List<string> ClearedKeys { get; } = new();

        public void ResetCache()
        {
            ResetCount++;
        }

        public void ClearCaches(params string[] keys)
        {
            ClearedKeys.AddRange(keys);
        }
    }
}
