/*
 * Each fact signs in a test user and makes a row named with a fresh tag, either through a
 * controller's Save or straight through the EF context. It then finds the row again through the
 * same controller's list and lookup actions, checking messages, defaults and audit fields.
 * Controllers are called as plain objects, so routing and the Authorize attributes on their
 * actions take no part. The keyword filters and the Single and TotalCount checks depend on the tag
 * appearing in no other row.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class AdminControllerTests
    {
        [Fact]
        public void SavedAspNetRoleIsListedAndFound()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Save answers only a message, so the new role is found again by its tagged name in
            // the full list.
            Assert.Equal("Đã thêm mới", new AspNetRoleController().Save(new AspNetRoleDto { Name = "Vai trò " + tag }));

            var roles = new AspNetRoleController().GetAll();
            // GetAll takes no paging arguments, and the equal counts show the whole set comes back
            // as one page.
            Assert.Equal(roles.ListData.Count, roles.TotalCount);
            var role = roles.ListData.Single(x => x.Name == "Vai trò " + tag);
            // No Id was supplied, so one is expected to be generated as a GUID string. IsDefault
            // and DisplayOrder were left unset, so they should come back false and 0.
            Assert.True(Guid.TryParse(role.Id, out _));
            Assert.Equal(false, role.IsDefault);
            Assert.Equal(0, role.DisplayOrder);
            Assert.Equal("Vai trò " + tag, new AspNetRoleController().GetById(role.Id).Name);
        }

        [Fact]
        public void SavedAspNetUserRoleIsListedForItsUser()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // The link is stored under the tagged user id and the administrators role id. No user
            // row is made for it.
            Assert.Equal("Đã thêm mới", new AspNetUserRoleController().Save(new AspNetUserRoleDto { UserId = "u" + tag, RoleId = "administrators" }));

            // Null for the second filter is expected to leave that filter off, so the user's one
            // link is the only match.
            var link = Assert.Single(new AspNetUserRoleController().GetAll("u" + tag, null));
            Assert.Equal("administrators", link.RoleId);
        }

        [Fact]
        public void SavedAspNetUserIsListedByUserName()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Here the caller gives the Id, unlike the UserMan save below, where it is generated.
            Assert.Equal("Đã thêm mới", new AspNetUserController().Save(new AspNetUserDto { Id = "id" + tag, UserName = "user" + tag, FullName = "Nguyễn Văn " + tag, IsApproved = true, IsDeleted = false }));

            // The keyword is upper-cased while the name was saved lower-case, so this also checks
            // that the search ignores case. Page 1 of size 10 holds the single match.
            var page = new AspNetUserController().GetAll(true, "USER" + tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal("id" + tag, page.ListData.Single().Id);
            Assert.Equal("Nguyễn Văn " + tag, new AspNetUserController().GetByUserName("user" + tag).FullName);
        }

        [Fact]
        public void SavedRoleManRoleIsListedByKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm Role mới", new RoleManController().Save(new AspNetRoleDto { Name = "Cán bộ " + tag, DisplayOrder = 3 }));

            // The upper-cased tag matches the role name only if the keyword search ignores case.
            // DisplayOrder 3 must survive the save.
            var page = new RoleManController().GetAll(tag.ToUpper(), 1, 10);
            Assert.Equal(1, page.TotalCount);
            var role = page.ListData.Single();
            Assert.Equal("Cán bộ " + tag, role.Name);
            Assert.Equal(3, role.DisplayOrder);
        }

        [Fact]
        public void SavedUserManUserIsListedByKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // No Id is given, so the listed user should carry a generated GUID instead.
            Assert.Equal("Đã thêm người dùng mới", new UserManController().Save(new AspNetUserDto { UserName = "nv" + tag, FullName = "Trần Thị " + tag, IsApproved = true, IsDeleted = false }));

            // A null RoleId lists users of any role, and IsApproved true matches the approved user
            // just saved.
            var page = new UserManController().GetAll(null, true, tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            var user = page.ListData.Single();
            Assert.Equal("nv" + tag, user.UserName);
            Assert.True(Guid.TryParse(user.Id, out _));
            // ExistUserByCode looks the user up by user name and must find the one just saved.
            Assert.True(new UserManController().ExistUserByCode("nv" + tag));
        }

        [Fact]
        public void SavedRoleDashboardIsListedAndFound()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm quốc gia mới", new RoleDashboardController().Save(new RoleDashboardDto { RoleId = "r" + tag, RoleName = "Vai trò " + tag, DashboardId = 5, FileControl = "river", PermitAccess = true }));

            var saved = new RoleDashboardController().GetAll().ListData.Single(x => x.RoleId == "r" + tag);
            Assert.Equal(5, saved.DashboardId);
            // GetById here takes the role id and the dashboard id rather than the row's own Id. It
            // must land on the same row the list returned.
            Assert.Equal(saved.Id, new RoleDashboardController().GetById("r" + tag, 5).Id);
        }

        [Fact]
        public void SavedUserDashboardIsListedAndFound()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm quốc gia mới", new UserDashboardController().Save(new UserDashboardDto { UserId = "u" + tag, UserName = "user" + tag, DashboardId = 7, FileControl = "basin", PermitAccess = true }));

            var saved = new UserDashboardController().GetAll().ListData.Single(x => x.UserId == "u" + tag);
            Assert.Equal("user" + tag, saved.UserName);
            // As with roles, lookup is by user id and dashboard id and is expected to give back
            // the listed row.
            Assert.Equal(saved.Id, new UserDashboardController().GetById("u" + tag, 7).Id);
        }

        [Fact]
        public void SavedBusinessIsListedByKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Business Save answers the saved DTO, so the generated Id can be checked directly.
            var saved = new BusinessController().Save(new BusinessDto { Name = "Công ty " + tag, Address = "Hà Nội" });
            Assert.True(saved.Id > 0);

            var page = new BusinessController().GetAll(true, tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            var business = page.ListData.Single();
            Assert.Equal(saved.Id, business.Id);
            // CreatedUser is expected to be the name signed in above.
            Assert.Equal("tester", business.CreatedUser);
        }

        [Fact]
        public void SavedBasinIsListedByKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm lưu vực mới", new BasinController().Save(new BasinDto { Name = "Lưu vực " + tag, BasinCode = tag }));

            var page = new BasinController().GetAll(true, tag, false, 1, 10);
            Assert.Equal(1, page.TotalCount);
            var basin = page.ListData.Single();
            // No parent was given, so ParentId should default to 0.
            Assert.Equal(0, basin.ParentId);
            Assert.Equal("tester", basin.CreatedUser);
            Assert.Equal("Lưu vực " + tag, new BasinController().GetById(basin.Id).Name);
        }

        [Fact]
        public void SavedProvinceIsListedByKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm mới", new ProvinceController().Save(new ProvinceDto { CityId = tag, CityName = "Tỉnh " + tag, IsDeleted = false }));

            var page = new ProvinceController().GetAll(tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(tag, page.ListData.Single().CityId);
        }

        [Fact]
        public void ReligionsAreListedAndFound()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var religion = new Religion { KEY = tag, TEN = "Tôn giáo " + tag, Status = true, IsDeleted = false };
            // ReligionController is only read here, so the row goes in through the EF context.
            // SaveChanges writes the generated key back to religion.Id for the GetById call.
            using (var db = new Entities())
            {
                db.Religions.Add(religion);
                db.SaveChanges();
            }

            Assert.Equal("Tôn giáo " + tag, new ReligionController().GetAll().ListData.Single(x => x.KEY == tag).TEN);
            Assert.Equal(tag, new ReligionController().GetById(religion.Id).KEY);
        }

        [Fact]
        public void SavedCommuneIsListedByCityDistrictAndKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm quốc gia mới", new CommuneController().Save(new CommuneDto { CityId = "c" + tag, DistrictId = "d" + tag, DistrictName = "Huyện " + tag, CommuneName = "Xã " + tag, IsDeleted = false }));

            // With the saved city and district ids and the tag as keyword, exactly one commune
            // should match.
            var page = new CommuneController().GetAll(0, "c" + tag, "d" + tag, tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            var commune = page.ListData.Single();
            Assert.Equal("Xã " + tag, commune.CommuneName);
            Assert.Equal("Xã " + tag, new CommuneController().GetById(commune.Id).CommuneName);
            // With city and district null and the full commune name as keyword, the same commune
            // is found, so null filters are left off.
            Assert.Equal(commune.Id, new CommuneController().GetAll(0, null, null, "Xã " + tag, 1, 10).ListData.Single().Id);
        }
    }
}
