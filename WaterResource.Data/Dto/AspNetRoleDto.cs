/*
 * Wraps an AspNetRole for display and can add the dashboards linked to the role. In detail mode
 * the constructor reads RoleDashboards by role name, loads the matching Dashboard rows and wraps
 * each one as a DashboardDto. ToAspNetRole copies only the role columns back into a new entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class AspNetRoleDto : AspNetRole
    {
        public bool IsUserInRole { get; set; }
        public List<DashboardDto> dashboards { get; set; }
        public List<int> DashboardIds { get; set; }
        /// <summary>
        /// Every constructor opens this context through the initializer, so each one, including the
        /// early null return, disposes it before leaving.
        /// </summary>
        Entities db = new Entities();

        public AspNetRoleDto()
        { db.Dispose(); }

        public AspNetRoleDto(AspNetRole item, bool IsDetail = false)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.Name = item.Name;
            this.Description = item.Description;
            this.IsDefault = item.IsDefault;
            this.DisplayOrder = item.DisplayOrder;
            this.IsSystemRole = item.IsSystemRole;
            if (IsDetail)
            {
                // Link rows are matched on the role name, not the role id; a role with no links
                // gives empty DashboardIds and so an empty dashboards list.
                this.DashboardIds = db.RoleDashboards.Where(x => x.RoleName == item.Name).Select(s => (int)s.DashboardId).ToList();
                var dashboards = db.Dashboards.Where(x => DashboardIds.Contains(x.Id)).ToList();
                // The rows are loaded with ToList first, because LINQ to Entities cannot run
                // DashboardDto's constructor inside the query.
                this.dashboards = dashboards.Select(s => new DashboardDto(s, false)).ToList();
            }
            db.Dispose();
        }

        public AspNetRole ToAspNetRole()
        {
            var item = new AspNetRole()
            {
                Id = this.Id,
                Name = this.Name,
                Description = this.Description,
                IsDefault = this.IsDefault,
                DisplayOrder = this.DisplayOrder,
                IsSystemRole = this.IsSystemRole,
            };
            return item;
        }
    }
}
