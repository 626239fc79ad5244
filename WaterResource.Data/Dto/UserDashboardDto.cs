/*
 * Describes one user's access settings for a dashboard. The stored UserDashboard row is used when
 * one exists; otherwise settings with every flag off are built for the user. The copy constructor
 * only copies fields. The dashboard-and-user constructor queries through its own Entities context
 * and disposes it before returning. ToUserDashboard returns the stored columns without
 * DashboardName.
 */
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class UserDashboardDto : UserDashboard
    {
        /// <summary>
        /// Set only by the dashboard-and-user constructor, from the dashboard's Name.
        /// </summary>
        public string DashboardName { get; set; }
        /// <summary>
        /// Created for every instance by the field initializer. Only the dashboard-and-user
        /// constructor queries it and then disposes it.
        /// </summary>
        private Entities db = new Entities();

        public UserDashboardDto()
        { }

        /// <summary>
        /// A null item leaves the DTO at its defaults. Otherwise the eight UserDashboard columns
        /// are copied, and DashboardName stays null.
        /// </summary>
        public UserDashboardDto(UserDashboard item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                UserId = item.UserId;
                UserName = item.UserName;
                DashboardId = item.DashboardId;
                FileControl = item.FileControl;
                PermitAccess = item.PermitAccess;
                PermitByUser = item.PermitByUser;
                PermitByPortal = item.PermitByPortal;
            }
        }

        /// <summary>
        /// The stored row is matched by UserName and by the dashboard's FileControl, not by
        /// dashboard Id. The first match wins when several exist.
        /// </summary>
        public UserDashboardDto(Dashboard item, string UserName)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                var permit = db.UserDashboards.Where(x => x.UserName == UserName && x.FileControl == item.FileControl).FirstOrDefault();
                if (permit != null)
                {
                    // A stored row supplies the id, user and flags, while DashboardId and
                    // DashboardName come from the dashboard passed in.
                    Id = permit.Id;
                    UserId = permit.UserId;
                    this.UserName = permit.UserName;
                    DashboardId = item.Id;
                    DashboardName = item.Name;
                    FileControl = permit.FileControl;
                    PermitAccess = permit.PermitAccess;
                    PermitByUser = permit.PermitByUser;
                    PermitByPortal = permit.PermitByPortal;
                }
                else
                {
                    // With no stored row, the user is looked up by exact UserName. FileControl
                    // comes from the dashboard, and all three permit flags are false, which leaves
                    // Id at its default.
                    var User = db.AspNetUsers.Where(x => x.UserName == UserName).FirstOrDefault();
                    UserId = User.Id;
                    this.UserName = User.UserName;
                    DashboardId = item.Id;
                    DashboardName = item.Name;
                    FileControl = item.FileControl;
                    PermitAccess = false;
                    PermitByUser = false;
                    PermitByPortal = false;
                }
            }
            db.Dispose();
        }

        /// <summary>
        /// Returns a new UserDashboard with the eight stored columns. DashboardName is not an
        /// entity column and is dropped.
        /// </summary>
        public UserDashboard ToUserDashboard()
        {
            var item = new UserDashboard()
            {
                Id = this.Id,
                UserId = this.UserId,
                UserName = this.UserName,
                DashboardId = this.DashboardId,
                FileControl = this.FileControl,
                PermitAccess = this.PermitAccess,
                PermitByUser = this.PermitByUser,
                PermitByPortal = this.PermitByPortal
            };
            return item;
        }
    }
}
