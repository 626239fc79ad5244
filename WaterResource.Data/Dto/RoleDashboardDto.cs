/*
 * Describes one role's access settings for one dashboard. The stored RoleDashboard row is used
 * when one exists; otherwise settings with every flag off are built for the role. The copy
 * constructor only copies fields. The dashboard-and-role constructor queries the database through
 * its own Entities context, which it disposes before returning. ToRoleDashboard returns the stored
 * columns without DashboardName.
 */
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class RoleDashboardDto : RoleDashboard
    {
        /// <summary>
        /// Set only by the dashboard-and-role constructor, from the dashboard's Name.
        /// </summary>
        public string DashboardName { get; set; }
        /// <summary>
        /// Created for every instance by the field initializer. Only the dashboard-and-role
        /// constructor queries it and then disposes it.
        /// </summary>
        private Entities db = new Entities();

        public RoleDashboardDto()
        { }

        /// <summary>
        /// A null item leaves the DTO at its defaults. Otherwise the eight RoleDashboard columns
        /// are copied, and DashboardName stays null.
        /// </summary>
        public RoleDashboardDto(RoleDashboard item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                RoleId = item.RoleId;
                RoleName = item.RoleName;
                DashboardId = item.DashboardId;
                FileControl = item.FileControl;
                PermitAccess = item.PermitAccess;
                PermitByRole = item.PermitByRole;
                PermitByPortal = item.PermitByPortal;
            }
        }

        /// <summary>
        /// Looks up the settings row matching both RoleName and the dashboard's Id. The first match
        /// wins when several exist.
        /// </summary>
        public RoleDashboardDto(Dashboard item, string RoleName)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                var permit = db.RoleDashboards.Where(x => x.RoleName == RoleName && x.DashboardId == item.Id).FirstOrDefault();
                if (permit != null)
                {
                    // A stored row supplies the id, role and flags, while DashboardId and
                    // DashboardName come from the dashboard passed in.
                    Id = permit.Id;
                    RoleId = permit.RoleId;
                    this.RoleName = permit.RoleName;
                    DashboardId = item.Id;
                    DashboardName = item.Name;
                    FileControl = permit.FileControl;
                    PermitAccess = permit.PermitAccess;
                    PermitByRole = permit.PermitByRole;
                    PermitByPortal = permit.PermitByPortal;
                }
                else
                {
                    // With no stored row, the role is looked up by exact name. FileControl is
                    // taken from the dashboard, and all three permit flags are set to false, which
                    // leaves Id at its default.
                    var Role = db.AspNetRoles.Where(x => x.Name == RoleName).FirstOrDefault();
                    RoleId = Role.Id;
                    this.RoleName = Role.Name;
                    DashboardId = item.Id;
                    DashboardName = item.Name;
                    FileControl = item.FileControl;
                    PermitAccess = false;
                    PermitByRole = false;
                    PermitByPortal = false;
                }
            }
            db.Dispose();
        }

        /// <summary>
        /// Returns a new RoleDashboard with the eight stored columns. DashboardName is not part of
        /// the entity and is dropped.
        /// </summary>
        public RoleDashboard ToRoleDashboard()
        {
            var item = new RoleDashboard()
            {
                Id = this.Id,
                RoleId = this.RoleId,
                RoleName = this.RoleName,
                DashboardId = this.DashboardId,
                FileControl = this.FileControl,
                PermitAccess = this.PermitAccess,
                PermitByRole = this.PermitByRole,
                PermitByPortal = this.PermitByPortal
            };
            return item;
        }
    }
}
