/*
 * Checks how UserRightService decides role and permission questions for the users seeded by
 * TestUsers.Ensure: tester in Administrators, guest in Guest and boss in Super Users. The checks
 * cover the role-based answers, the per-user IsSuperUser flag, exact role-name matching, and page
 * permissions granted by role or by user.
 */
using System;
using WaterResource.Data.Entity;
using WaterResource.Service;
using Xunit;

namespace WaterResource.Tests
{
    public class UserRightTests
    {
        [Fact]
        public void RolesDecideSuperUserAdministratorAndGuest()
        {
            TestUsers.Ensure();
            var rights = new UserRightService();
            // Each array lists the answers in the order super user, administrator, guest. Being in
            // Super Users also makes boss an administrator.
            Assert.Equal(new[] { false, true, false }, new[] { rights.IsSuperUser("tester"), rights.IsAdministrator("tester"), rights.IsGuestUser("tester") });
            Assert.Equal(new[] { false, false, true }, new[] { rights.IsSuperUser("guest"), rights.IsAdministrator("guest"), rights.IsGuestUser("guest") });
            Assert.Equal(new[] { true, true, false }, new[] { rights.IsSuperUser("boss"), rights.IsAdministrator("boss"), rights.IsGuestUser("boss") });
            // An empty or null user name gets false from all three checks.
            Assert.Equal(new[] { false, false, false }, new[] { rights.IsSuperUser(""), rights.IsAdministrator(null), rights.IsGuestUser("") });
        }

        [Fact]
        public void IsSuperUserFlagMakesAnAdministratorWhateverTheRole()
        {
            TestUsers.Ensure();
            string name = "flagged-" + TestUsers.Tag();
            using (var db = new Entities())
            {
                // The user holds only the guest role but carries the IsSuperUser flag. The flag
                // makes every rights check pass, yet IsInRole still reports no Super Users
                // membership.
                db.AspNetUsers.Add(new AspNetUser { Id = name, UserName = name, FullName = name, IsSuperUser = true, IsApproved = true, IsDeleted = false });
                db.AspNetUserRoles.Add(new AspNetUserRole { UserId = name, RoleId = "guest" });
                db.SaveChanges();
            }
            var rights = new UserRightService();
            Assert.True(rights.IsSuperUser(name));
            Assert.True(rights.IsAdministrator(name));
            Assert.True(rights.IsGuestUser(name));
            Assert.False(rights.IsInRole(name, "Super Users"));
            Assert.True(rights.IsViewAction("/nowhere", name, "VIEW"));
        }

        [Fact]
        public void IsInRoleMatchesTheRoleNameExactly()
        {
            TestUsers.Ensure();
            var rights = new UserRightService();
            Assert.True(rights.IsInRole("tester", "Administrators"));
            // Role names must match exactly, including case. Boss passes IsAdministrator but is
            // not in the Administrators role itself.
            Assert.False(rights.IsInRole("tester", "administrators"));
            Assert.False(rights.IsInRole("boss", "Administrators"));
            Assert.True(rights.IsInRole("boss", "Super Users"));
            Assert.True(rights.IsInRole("guest", "Guest"));
            Assert.False(rights.IsInRole("", "Guest"));
        }

        [Fact]
        public void IsViewActionLetsAdministratorsThroughAndOthersByPermission()
        {
            TestUsers.Ensure();
            string tag = TestUsers.Tag();
            using (var db = new Entities())
            {
                // The page paths checked below differ from FileControl in letter case and in the
                // leading slash, and they still match.
                var byRole = new Dashboard { Name = "Xem " + tag, FileControl = "Role" + tag, PortalId = 9, IsDeleted = true };
                var byUser = new Dashboard { Name = "Sửa " + tag, FileControl = "user" + tag, PortalId = 9, IsDeleted = true };
                db.Dashboards.Add(byRole);
                db.Dashboards.Add(byUser);
                db.SaveChanges();
                db.Permissions.Add(new Permission { PortalId = 9, DashboardId = byRole.Id, RoleId = "guest", RoleName = "Guest", PermitCode = "VIEW" });
                db.Permissions.Add(new Permission { PortalId = 9, DashboardId = byUser.Id, UserId = "guest", UserName = "guest", PermitCode = "EDIT" });
                db.SaveChanges();
            }
            var rights = new UserRightService();
            Assert.True(rights.IsViewAction("/role" + tag, "guest", "VIEW"));
            Assert.False(rights.IsViewAction("/role" + tag, "guest", "EDIT"));
            Assert.False(rights.IsViewAction("/role" + tag, "guest", ""));
            // The user-level EDIT permission is matched without a leading slash on the path.
            Assert.True(rights.IsViewAction("user" + tag, "guest", "EDIT"));
            Assert.False(rights.IsViewAction("/missing" + tag, "guest", "VIEW"));
            // A path with no dashboard is refused to guest but allowed to the administrator and
            // the super user.
            Assert.True(rights.IsViewAction("/missing" + tag, "tester", "VIEW"));
            Assert.True(rights.IsViewAction("/missing" + tag, "boss", "DELETE"));
        }
    }
}
