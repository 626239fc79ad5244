/*
 * Answers permission questions for a user name. IsSuperUser, IsAdministrator, IsGuestUser and
 * IsInRole each build a UserInfoDto from the name and look at its MyRoles or flags. IsViewAction
 * grants access straight away to super users and administrators. For anyone else it finds the
 * Dashboard whose FileControl matches the name and checks whether the DashboardDto built for the
 * user and action carries any permission. A null or empty user name makes the role checks return
 * false.
 */
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class UserRightService
    {
        Entities db = new Entities();
        CommonClass cmm = new CommonClass();
        public bool IsViewAction(string dashboardName, string userName, string actionName)
        {
            bool ret = false;
            // For a user who is not a super user, IsSuperUser runs twice here, once directly and
            // once inside IsAdministrator, and each run builds a UserInfoDto.
            if (IsSuperUser(userName) || IsAdministrator(userName))
            {
                ret = true;
            }
            else
            {
                if (dashboardName.Contains("/"))
                {
                    // Every slash is removed, not just the leading one. Lowercasing happens only
                    // in this branch, so a name without a slash is compared as given against the
                    // lowercased FileControl.
                    dashboardName = dashboardName.Replace("/", "").ToLower();
                }
                var d = db.Dashboards.Where(x => x.FileControl.ToLower() == dashboardName).FirstOrDefault();
                var dashboard = new DashboardDto(d, userName, actionName);
                // Access is granted only when the permission list for this user and action is
                // non-null and non-empty.
                if (dashboard.permission != null && dashboard.permission.Count > 0)
                {
                    ret = true;
                }
            }
            return ret;
        }
        public bool IsInRole(string UserName, string RoleName)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(UserName))
            {
                UserInfoDto user = new UserInfoDto(UserName, true);
                if (user.MyRoles.Count > 0)
                {
                    // Role names are compared exactly, with case.
                    var check = user.MyRoles.Any(x => x.Name == RoleName);
                    ret = check;
                }
            }
            return ret;
        }
        public bool IsSuperUser(string UserName)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(UserName))
            {
                UserInfoDto user = new UserInfoDto(UserName, true);
                // A user counts as a super user if either the IsSuperUser flag is set or the user
                // holds the "Super Users" role.
                if (user.IsSuperUser == true)
                {
                    ret = true;
                }
                if (user.MyRoles.Count > 0)
                {
                    var check = user.MyRoles.Any(x => x.Name == "Super Users");
                    ret = ret || check;
                }
            }
            return ret;
        }
        public bool IsAdministrator(string UserName)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(UserName))
            {
                // Super users count as administrators, so only other users are checked for the
                // "Administrators" role.
                if (IsSuperUser(UserName))
                {
                    ret = true;
                }
                else
                {
                    UserInfoDto user = new UserInfoDto(UserName, true);
                    if (user.MyRoles.Count > 0)
                    {
                        var check = user.MyRoles.Any(x => x.Name == "Administrators");
                        ret = check;
                    }
                }
            }
            return ret;
        }
        public bool IsGuestUser(string UserName)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(UserName))
            {
                UserInfoDto user = new UserInfoDto(UserName, true);
                if (user.MyRoles.Count > 0)
                {
                    // Only the exact role name "Guest" counts.
                    var check = user.MyRoles.Any(x => x.Name == "Guest");
                    ret = check;
                }
            }
            return ret;
        }
    }
}
