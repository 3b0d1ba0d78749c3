/*
 * Builds per-user top and left menu trees from flat lists supplied by subclasses through
 * GetAllTopMenus and GetAllLeftMenus. The filtered flat list is cached for 30 minutes per user,
 * and per catalog for left menus, in the cache named "Menu". Every call then rebuilds a fresh tree
 * from it: rows are grouped by ParentMenuId, roots have a null parent, siblings are sorted by
 * PageIndex, and branches without children are pruned. Left menus ask the permission service about
 * each leaf when the cache is filled. ResetCache and ClearCaches clear the permission service
 * first and then this cache, using the same key formats as the getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrerel.Interfaces;
using Evrerel.Permissions;

namespace Evrerel.Menu
{
    public abstract class AbstractMenuService : IMenuService
    {
        readonly IUserPermissionService _userPermission;
        readonly ICacheService _cache;

        protected abstract IList<LeftMenu> GetAllLeftMenus(string systemCatalogId);
        protected abstract IList<TopMenu> GetAllTopMenus();

        public AbstractMenuService(IUserPermissionService userPermissionService, ICacheFactory cacheFactory)
        {
            _userPermission = userPermissionService;
            // All menu entries live in this one named cache, which is why Reset in ResetCache
            // clears both top and left menus together.
            _cache = cacheFactory.GetCache("Menu");
        }
        
        public IList<MenuView> GetTopMenus(string userId)
        {
            // Keyed only by user, so every user has one cached top-menu list.
            string cacheKey = $"TopMenus.{userId}";
            var allMenu = _cache.GetOrCreate(cacheKey, TimeSpan.FromMinutes(30), () =>
            {
                var menus = GetAllTopMenus();
                if (menus == null)
                    return new List<MenuView>();

                // The tree nodes built below are new MenuView objects with new Children lists, so
                // pruning never changes the cached list.
                return menus.Select(s => new MenuView(s) { Permission = 1 })
                    .Where(f => !f.IsLeaf || (f.IsLeaf && f.Permission > 0)).ToList();
            });

            // A ToLookup result returns an empty sequence for a missing key, which ends the
            // recursion at nodes with no children. It accepts a null key, which is how roots are
            // found.
            var lookup = allMenu.ToLookup(m => m.ParentMenuId);

            var result = getMenus();

            // Only the roots' subtrees are pruned here; unlike GetLeftMenus, a non-leaf root with
            // no children stays in the result.
            result.ForEach(item => { pruneEmptyBranches(item); });
            return result;



            // Recursively builds the children of parentId, ordered by PageIndex. Each node gets a
            // non-null Children list, which pruneEmptyBranches relies on.
            List<MenuView> getMenus(string parentId = null)
            {
                return lookup[parentId]
                    .Select(menu => new MenuView
                    {
                        Id = menu.Id,
                        Code = menu.Code,
                        Name = menu.Name,
                        ParentMenuId = menu.ParentMenuId,
                        Icon = menu.Icon,
                        Path = menu.Path,
                        PageIndex = menu.PageIndex,
                        SystemCatalogId = menu.SystemCatalogId,
                        Permission = menu.Permission,
                        IsLeaf = menu.IsLeaf,
                        IsActive = false,
                        Children = getMenus(menu.Id),
                        Component = menu.Component,
                        ExtendedProps = menu.ExtendedProps
                    })
                    .OrderBy(m => m.PageIndex)
                    .ToList();
            }

            void pruneEmptyBranches(MenuView item)
            {
                // Leaves are never pruned, even though getMenus gives them an empty Children list.
                if (item.IsLeaf) return;
                // Walks backwards so RemoveAt does not shift the indexes still to be visited.
                for (int i = item.Children.Count - 1; i >= 0; i--)
                {
                    var child = item.Children[i];
                    // The child is pruned first, so a branch emptied by its own pruning is removed
                    // in the same pass. For example, in A → B → C with C a branch without
                    // children, C is removed from B, then B from A.
                    pruneEmptyBranches(child);

                    if (!child.IsLeaf && (child.Children == null || child.Children.Count == 0))
                    {
                        item.Children.RemoveAt(i);
                    }
                }
            }
        }

        public IEnumerable<MenuView> GetLeftMenus(string systemCatalogId, string userId, string pageCode)
        {
            // pageCode is not part of the key. IsActive is computed in getMenus after the cached
            // list is read, so one entry serves every page. Permission results are cached too, so
            // a permission change shows only after expiry or ClearCaches.
            string cacheKey = $"LeftMenus.{systemCatalogId}.{userId}";
            var allMenu = _cache.GetOrCreate(cacheKey, TimeSpan.FromMinutes(30), () =>
            {
                var menus = GetAllLeftMenus(systemCatalogId);
                if (menus == null)
                    return new List<MenuView>();

                // Only leaves are checked, and a leaf with Permission 0 is dropped. Branches get 0
                // and are kept for now. A branch whose leaves were all dropped is removed later by
                // pruneEmptyBranches and RemoveAll. For example, menu A with one leaf at 0
                // disappears entirely.
                return menus.Select(s => new MenuView(s)
                {
                    Permission = s.IsLeaf ? _userPermission.GetPagePermission(systemCatalogId, userId, s.Code) : 0
                }).Where(f => !f.IsLeaf || f.IsLeaf && f.Permission > 0).ToList();
            });

            var lookup = allMenu.ToLookup(m => m.ParentMenuId);

            var result = getMenus();

            result.ForEach(item => { pruneEmptyBranches(item); });
            // Removes root branches left without children, which pruneEmptyBranches cannot do
            // because it only removes children from their parent.
            result.RemoveAll(item =>
            {
                if (item.Children == null || item.Children.Count == 0)
                {
                    return !item.IsLeaf;
                }

                return false;
            });
            return result;



            List<MenuView> getMenus(string parentId = null)
            {
                return lookup[parentId]
                    .Select(menu => new MenuView
                    {
                        Id = menu.Id,
                        Code = menu.Code,
                        Name = menu.Name,
                        ParentMenuId = menu.ParentMenuId,
                        Icon = menu.Icon,
                        Path = menu.Path,
                        PageIndex = menu.PageIndex,
                        Permission = menu.Permission,
                        IsLeaf = menu.IsLeaf,
                        IsActive = menu.Code.Equals(pageCode, StringComparison.OrdinalIgnoreCase),
                        Children = getMenus(menu.Id),
                        Component = menu.Component,
                        IsAffix = menu.IsAffix,
                        ExtendedProps = menu.ExtendedProps
                    })
                    .OrderBy(m => m.PageIndex)
                    .ToList();
            }

            void pruneEmptyBranches(MenuView item)
            {
                if (item.IsLeaf) return;
                for (int i = item.Children.Count - 1; i >= 0; i--)
                {
                    var child = item.Children[i];
                    pruneEmptyBranches(child);

                    if (!child.IsLeaf && (child.Children == null || child.Children.Count == 0))
                    {
                        item.Children.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the permission service does not implement
        /// ICacheClearable.
        /// </summary>
        public void ResetCache()
        {
            ((ICacheClearable)_userPermission).ResetCache();
            _cache.Reset();
        }

        /// <summary>
        /// Each key is treated as a user ID. The same keys are passed on to the permission service
        /// first. A user's left menus are removed in every catalog that the top menus name.
        /// </summary>
        public void ClearCaches(params string[] keys)
        {
            ((ICacheClearable)_userPermission).ClearCaches(keys);
            // Called with no keys, only the permission service is told. No menu entry is removed.
            if (keys.Length > 0)
            {
                // Calls GetAllTopMenus directly rather than reading the cache. With top menus in
                // catalogs "a", "a" and "b", the list is ["a", "b"], and user "u1" loses
                // TopMenus.u1, LeftMenus.a.u1 and LeftMenus.b.u1.
                var catalogIds = (GetAllTopMenus() ?? new List<TopMenu>()).Select(m => m.SystemCatalogId).Distinct().ToList();
                foreach (var userId in keys)
                {
                    _cache.Remove($"TopMenus.{userId}");
                    foreach (var catalogId in catalogIds)
                        _cache.Remove($"LeftMenus.{catalogId}.{userId}");
                }
            }
        }
    }
}
