/*
 * Supplies the base menu service with raw menu rows read through MenuDbContext; this class adds
 * only the two database reads.
 */
using System.Collections.Generic;
using System.Linq;
using Evrerel.Interfaces;
using Evrerel.Permissions;

namespace Evrerel.Menu
{
    /// <summary>
    /// 菜单服务：从 MenuDbContext 读取菜单
    /// </summary>
    public class MenuService : AbstractMenuService
    {
        readonly MenuDbContext _dbContext;

        /// <summary>
        /// 创建菜单服务
        /// </summary>
        public MenuService(MenuDbContext dbContext, IUserPermissionService userPermissionService, ICacheFactory cacheFactory)
            : base(userPermissionService, cacheFactory)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// The catalog filter runs in the query, so only one catalog's rows load, the same for
        /// every user.
        /// </summary>
        protected override IList<LeftMenu> GetAllLeftMenus(string systemCatalogId)
        {
            return _dbContext.LeftMenus.Where(m => m.SystemCatalogId == systemCatalogId).ToList();
        }

        /// <summary>
        /// Reads every top menu row across all catalogs.
        /// </summary>
        protected override IList<TopMenu> GetAllTopMenus()
        {
            return _dbContext.TopMenus.ToList();
        }
    }
}
