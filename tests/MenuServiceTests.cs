/*
 * Drives MenuService against a fresh SQLite database and a recording permission service, pinning
 * down how menu trees are filtered, sorted and cached. Each test seeds rows and calls the service.
 * It then changes rows or grants and calls again to show which results come from cache. Grants are
 * read live from a dictionary, so a stale count after a change proves the tree was cached.
 */
using System;
using System.Linq;
using Evrerel.Menu;
using Xunit;

namespace Evrerel.Tests
{
    public class MenuServiceTests : TestDatabase
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own database, service and
        /// caches.
        /// </summary>
        readonly MenuDbContext _dbContext;
        readonly ClearablePermissionService _permissions = new();
        readonly MenuService _menuService;

        public MenuServiceTests()
        {
            _dbContext = NewContext();
            _menuService = new MenuService(_dbContext, _permissions, new MemoryCacheFactory());
        }

        /// <summary>
        /// Page codes are Page- plus the id, so Grant can address a menu by its id.
        /// </summary>
        static LeftMenu Left(string id, string catalogId, string parentId, int pageIndex, bool isLeaf)
        {
            return new LeftMenu { Id = id, Code = "Page-" + id, Name = id, SystemCatalogId = catalogId, ParentMenuId = parentId, PageIndex = pageIndex, IsLeaf = isLeaf };
        }

        /// <summary>
        /// Each top menu gets its own catalog, catalog- plus its id, which the top-menu test reads
        /// back.
        /// </summary>
        static TopMenu Top(string id, string parentId, int pageIndex, bool isLeaf)
        {
            return new TopMenu { Id = id, Code = "Top-" + id, Name = id, SystemCatalogId = "catalog-" + id, ParentMenuId = parentId, PageIndex = pageIndex, IsLeaf = isLeaf };
        }

        void Grant(string userId, string menuId)
        {
            _permissions.Grants[(userId, "Page-" + menuId)] = 1;
        }

        [Fact]
        public void LeftMenus_KeepGrantedPagesSortedAndMarkTheActivePage()
        {
            // Trace for u1 with A1, A2, C and X granted. X is in another catalog. B1 is not
            // granted, so B is dropped, and AB goes because AB1 is not granted. A is not granted
            // itself but keeps its granted children. Roots sort by PageIndex as C (0), A (2), and
            // A's children as A2 (1), A1 (2).
            _dbContext.LeftMenus.AddRange(
                Left("A", "sys", null, 2, false),
                Left("A1", "sys", "A", 2, true),
                Left("A2", "sys", "A", 1, true),
                Left("A3", "sys", "A", 0, true),
                Left("AB", "sys", "A", 3, false),
                Left("AB1", "sys", "AB", 1, true),
                Left("B", "sys", null, 1, false),
                Left("B1", "sys", "B", 1, true),
                Left("C", "sys", null, 0, true),
                Left("X", "other", null, 0, true));
            _dbContext.SaveChanges();
            foreach (var id in new[] { "A1", "A2", "C", "X" })
            {
                Grant("u1", id);
            }

            // The active page code differs in case from Page-A2, yet A2 is expected to be active.
            var roots = _menuService.GetLeftMenus("sys", "u1", "page-a2").ToList();

            Assert.Equal(new[] { "C", "A" }, roots.Select(m => m.Id));
            var children = roots[1].Children;
            Assert.Equal(new[] { "A2", "A1" }, children.Select(m => m.Id));
            Assert.Equal(new[] { false, true, false }, new[] { roots[0], children[0], children[1] }.Select(m => m.IsActive));
            // The cached rows serve another page: the active mark follows the call.
            Assert.False(_menuService.GetLeftMenus("sys", "u1", null).ToList()[1].Children[0].IsActive);
        }

        [Fact]
        public void TopMenus_GrantEveryRowAndPruneOnlyNestedEmptyBranches()
        {
            // T11 is a non-leaf with no children, while T2 is a root with none.
            _dbContext.TopMenus.AddRange(
                Top("T1", null, 1, false),
                Top("T11", "T1", 1, false),
                Top("T12", "T1", 2, true),
                Top("T2", null, 2, false));
            _dbContext.SaveChanges();

            var roots = _menuService.GetTopMenus("u1");

            Assert.Equal(new[] { "T1", "T2" }, roots.Select(m => m.Id));
            // The empty nested branch T11 is pruned, but the empty root T2 stays.
            Assert.Equal(new[] { "T12" }, roots[0].Children.Select(m => m.Id));
            Assert.Empty(roots[1].Children);
            var nodes = roots.Concat(roots[0].Children).ToList();
            // u1 has no grants, yet every node is expected to carry permission 1.
            Assert.All(nodes, m => Assert.Equal(1, m.Permission));
            Assert.All(nodes, m => Assert.Equal("catalog-" + m.Id, m.SystemCatalogId));
        }

        [Fact]
        public void ResetCache_RebuildsFromFreshRowsAndResetsThePermissionCache()
        {
            _dbContext.TopMenus.Add(Top("T1", null, 1, true));
            _dbContext.SaveChanges();
            Assert.Single(_menuService.GetTopMenus("u1"));
            _dbContext.TopMenus.Add(Top("T2", null, 2, true));
            _dbContext.SaveChanges();
            // Still one: the first call's tree is served from cache despite the new row.
            Assert.Single(_menuService.GetTopMenus("u1"));

            _menuService.ResetCache();

            Assert.Equal(2, _menuService.GetTopMenus("u1").Count);
            // ResetCache passes on to the permission service exactly once.
            Assert.Equal(1, _permissions.ResetCount);
            var withoutClearable = new MenuService(_dbContext, new GrantPermissionService(), new MemoryCacheFactory());
            // GrantPermissionService is not ICacheClearable, and ResetCache is expected to throw
            // InvalidCastException for it.
            Assert.Throws<InvalidCastException>(() => withoutClearable.ResetCache());
        }

        [Fact]
        public void ClearCaches_RebuildsOnlyTheNamedUsersInEveryCatalog()
        {
            var catalogs = new[] { "sys", "rpt" };
            foreach (var catalogId in catalogs)
            {
                _dbContext.TopMenus.Add(new TopMenu { Id = "top-" + catalogId, Code = catalogId, SystemCatalogId = catalogId, IsLeaf = true });
                _dbContext.LeftMenus.AddRange(Left(catalogId + "1", catalogId, null, 1, true), Left(catalogId + "2", catalogId, null, 2, true));
                Grant("u1", catalogId + "1");
                Grant("u2", catalogId + "1");
            }
            _dbContext.SaveChanges();
            foreach (var userId in new[] { "u1", "u2" })
            {
                _menuService.GetTopMenus(userId);
                foreach (var catalogId in catalogs)
                {
                    _menuService.GetLeftMenus(catalogId, userId, null);
                }
            }
            // The new top menu has no catalog, yet it counts for u1 below, since top menus are
            // read across all catalogs.
            _dbContext.TopMenus.Add(new TopMenu { Id = "top-new", Code = "new", IsLeaf = true });
            foreach (var catalogId in catalogs)
            {
                _dbContext.LeftMenus.Add(Left(catalogId + "3", catalogId, null, 3, true));
                foreach (var userId in new[] { "u1", "u2" })
                {
                    Grant(userId, catalogId + "2");
                    Grant(userId, catalogId + "3");
                }
            }
            _dbContext.SaveChanges();

            // Clearing by user id alone must drop that user's top menus and left menus in both
            // catalogs.
            _menuService.ClearCaches("u1");

            Assert.Equal(new[] { "u1" }, _permissions.ClearedKeys);
            // u1 rebuilds: three top menus, and three granted left pages per catalog.
            Assert.Equal(3, _menuService.GetTopMenus("u1").Count);
            // u2 keeps its cached results, two top menus and one left page, though its new grants
            // would now give three.
            Assert.Equal(2, _menuService.GetTopMenus("u2").Count);
            foreach (var catalogId in catalogs)
            {
                Assert.Equal(3, _menuService.GetLeftMenus(catalogId, "u1", null).Count());
                Assert.Single(_menuService.GetLeftMenus(catalogId, "u2", null));
            }
        }
    }
}
