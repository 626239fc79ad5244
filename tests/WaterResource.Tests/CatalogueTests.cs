/*
 * These facts drive the catalogue controllers, mostly in-process after a test sign-in, through
 * save, list, lookup, update and delete. They check result messages, paging order, audit names and
 * what a lookup returns once a row is deleted. Rows are named with a fresh tag so that keyword
 * filters and Single find only this run's data, and most facts delete what they made. Two facts
 * instead go over HTTP through LiveHost: one checks permission saving against a seeded right, the
 * other document file upload and removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class CatalogueTests
    {
        [Fact]
        public void GuestIsRefusedEverySaveAndDelete()
        {
            TestUsers.SignIn("guest");
            string tag = TestUsers.Tag();
            // Signed in as guest, each Save is expected to answer null and each Delete the text
            // Guest user.
            Assert.Null(new RiverController().Save(new RiverDto { Name = "Sông " + tag, BasinId = 1 }));
            Assert.Equal("Guest user", new RiverController().Delete(new RiverDto { Id = 1 }));
            Assert.Null(new DistrictController().Save(new DistrictDto { DistrictName = "Quận " + tag }));
            Assert.Equal("Guest user", new DistrictController().Delete(new DistrictDto { Id = 1 }));
            Assert.Null(new DepartmentController().Save(new DepartmentDto { Name = "Phòng " + tag }));
            Assert.Equal("Guest user", new DepartmentController().Delete(new DepartmentDto { Id = 1 }));
            Assert.Null(new DashboardController().Save(new DashboardDto { Name = "Bảng " + tag }));
            Assert.Equal("Guest user", new DashboardController().Delete(new DashboardDto { Id = 1 }));
            Assert.Null(new DocTypeController().Save(new DocTypeDto { DocumentTypeName = "Loại " + tag }));
            Assert.Equal("Guest user", new DocTypeController().Delete(new DocTypeDto { Id = 1 }));
            Assert.Null(new DocumentController().Save(new DocumentDto { DocName = "Văn bản " + tag }));
            Assert.Equal("Guest user", new DocumentController().Delete(new DocumentDto { Id = 1 }));

            TestUsers.SignIn("tester");
            // Back as tester, a zero TotalCount for the tag shows that the refused river and
            // document saves stored nothing.
            Assert.Equal(0, new RiverController().GetAll(0, true, tag, 1, 10).TotalCount);
            Assert.Equal(0, new DocumentController().GetAll(0, true, tag, 1, 10).TotalCount);
        }

        [Fact]
        public void SavingAnExistingRiverUpdatesIt()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // The DTO has no Id, so Save takes the add path and answers the add message.
            Assert.Equal("Đã thêm quốc gia mới", new RiverController().Save(new RiverDto { Name = "Sông Gianh " + tag, BasinId = 5 }));
            // Listing by basin 5 and status true finds the new river, and its Id is taken from
            // this list.
            var river = new RiverController().GetAll(5, true, tag, 1, 10).ListData.Single();

            // Switching to boss before the update lets the test tell the creating user from the
            // modifying one.
            TestUsers.SignIn("boss");
            river.Name = "Sông Nhật Lệ " + tag;
            // The listed DTO carries its Id, so this Save updates and answers the update message.
            // CreatedUser must still be tester, and ModifiedUser must become boss.
            Assert.Equal("Thông tin quốc gia đã được cập nhật", new RiverController().Save(river));
            var saved = new RiverController().GetById(river.Id);
            Assert.Equal("Sông Nhật Lệ " + tag, saved.Name);
            Assert.Equal("tester", saved.CreatedUser);
            Assert.Equal("boss", saved.ModifiedUser);
            // Basin 6 and status false both exclude the river, which shows it was saved under
            // basin 5 as active.
            Assert.Empty(new RiverController().GetAll(6, true, tag, 1, 10).ListData);
            Assert.Empty(new RiverController().GetAll(5, false, tag, 1, 10).ListData);
            // An unknown Id gives back an empty DTO with Id 0 rather than null.
            Assert.Equal(0, new RiverController().GetById(-1).Id);
        }

        [Fact]
        public void SavedDistrictsAreListedByCityFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            string city = "c" + tag;
            // The province goes in through the EF context because one listing below is looked up
            // by province.Id, which SaveChanges fills in.
            var province = new Province { CityId = city, CityName = "Tỉnh " + tag, IsDeleted = false };
            using (var db = new Entities())
            {
                db.Provinces.Add(province);
                db.SaveChanges();
            }
            Assert.Equal("Đã thêm chức vụ mới", new DistrictController().Save(new DistrictDto { CityId = city, DistrictName = "Quận Ba " + tag, DisplayOrder = 3 }));
            Assert.Equal("Đã thêm chức vụ mới", new DistrictController().Save(new DistrictDto { CityId = city, DistrictName = "Quận Một " + tag, DisplayOrder = 1 }));
            // Two districts share the tagged city, with DisplayOrder 3 and 1. The third sits in
            // another city and must be filtered out.
            Assert.Equal("Đã thêm chức vụ mới", new DistrictController().Save(new DistrictDto { CityId = "x" + tag, DistrictName = "Quận Khác " + tag }));

            // This asks for page 1 of size 1 for the city and the upper-cased tag. TotalCount
            // counts both matches, 2, while the page holds only the lowest DisplayOrder, Quận Một
            // with 1.
            var page = new DistrictController().GetAll(0, city, tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            var first = page.ListData.Single();
            Assert.Equal("Quận Một " + tag, first.DistrictName);
            // Passing province.Id with no city or keyword and paging 0, 0 is expected to give
            // every district of that province's city, in DisplayOrder: 1 then 3.
            Assert.Equal(new[] { "Quận Một " + tag, "Quận Ba " + tag },
                new DistrictController().GetAll(province.Id, null, null, 0, 0).ListData.Select(x => x.DistrictName));

            var found = new DistrictController().GetById(first.Id);
            // The lookup should name the tester as creator in CreatedByUser.
            Assert.Equal("tester", found.CreatedByUser);
            found.DistrictName = "Quận Hai " + tag;
            Assert.Equal("Thông tin chức vụ đã được cập nhật", new DistrictController().Save(found));
            // The delete message repeats the stored name, so seeing Quận Hai confirms the update
            // was saved first.
            Assert.Equal("Quận Hai " + tag + " is Deleted from db", new DistrictController().Delete(new DistrictDto { Id = first.Id }));
            // After the delete the lookup returns an empty DTO and the city list keeps only Quận
            // Ba, so the row is gone. Deleting it again answers Invalid item.
            Assert.Equal(0, new DistrictController().GetById(first.Id).Id);
            Assert.Equal(new[] { "Quận Ba " + tag }, new DistrictController().GetAll(0, city, tag, 1, 10).ListData.Select(x => x.DistrictName));
            Assert.Equal("Invalid item", new DistrictController().Delete(new DistrictDto { Id = first.Id }));
        }

        [Fact]
        public void SavedDepartmentsAreListedFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Kế hoạch gets DisplayOrder 2 and Tài nguyên gets 1, so Kế hoạch comes second in
            // DisplayOrder.
            Assert.Equal("Đã thêm phòng ban", new DepartmentController().Save(new DepartmentDto { Name = "Phòng Kế hoạch " + tag, DisplayOrder = 2 }));
            Assert.Equal("Đã thêm phòng ban", new DepartmentController().Save(new DepartmentDto { Name = "Phòng Tài nguyên " + tag, DisplayOrder = 1 }));

            // The arguments are keyword, page 2 and size 1. Of the two matches in DisplayOrder,
            // Tài nguyên then Kế hoạch, one is skipped and Kế hoạch remains.
            var page = new DepartmentController().GetAll(tag, 2, 1);
            Assert.Equal(2, page.TotalCount);
            var second = page.ListData.Single();
            Assert.Equal("Phòng Kế hoạch " + tag, second.Name);
            var found = new DepartmentController().GetById(second.Id);
            // An unset parent should read 0, and the creator should be the tester.
            Assert.Equal(0, found.ParentId);
            Assert.Equal("tester", found.CreatedUser);

            found.Name = "Phòng Nước " + tag;
            Assert.Equal("Thông tin phòng ban đã được cập nhật", new DepartmentController().Save(found));
            // As with districts, the delete message carries the updated name, and afterwards only
            // Tài nguyên is listed.
            Assert.Equal("Phòng Nước " + tag + " is Deleted from db", new DepartmentController().Delete(new DepartmentDto { Id = second.Id }));
            Assert.Equal(new[] { "Phòng Tài nguyên " + tag }, new DepartmentController().GetAll(tag, 1, 10).ListData.Select(x => x.Name));
            // A second delete of the same Id is answered Invalid item.
            Assert.Equal("Invalid item", new DepartmentController().Delete(new DepartmentDto { Id = second.Id }));
        }

        [Fact]
        public void PositionsAreListedByKeywordAndFoundById()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Positions are written and removed through PositionService itself, while listing and
            // lookup go through PositionController.
            Assert.Equal("Đã thêm chức vụ mới", new PositionService().Save(new PositionDto { Name = "Trưởng phòng " + tag, DisplayOrder = 2 }));
            Assert.Equal("Đã thêm chức vụ mới", new PositionService().Save(new PositionDto { Name = "Giám đốc " + tag, DisplayOrder = 1 }));

            // Page 1 of size 1 with the upper-cased tag counts both positions but holds only Giám
            // đốc, whose DisplayOrder 1 sorts before 2.
            var page = new PositionController().GetAll(tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            var first = page.ListData.Single();
            Assert.Equal("Giám đốc " + tag, first.Name);
            var found = new PositionController().GetById(first.Id);
            Assert.Equal("tester", found.CreatedByUser);

            // Paging 0, 0 is expected to return every match, so each tagged position is deleted,
            // and a later count of 0 confirms it.
            foreach (var item in new PositionController().GetAll(tag, 0, 0).ListData)
            {
                new PositionService().Delete(item);
            }
            Assert.Equal(0, new PositionController().GetAll(tag, 1, 10).TotalCount);
        }

        [Fact]
        public void EthnicsAndFunctionsAreListedWholeAndFound()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var ethnic = new Ethnic { KEY = "k" + tag, TEN = "Dân tộc " + tag, IsDeleted = false };
            var function = new Function { PermitCode = "F" + tag, PermitName = "Quyền " + tag, DisplayOrder = 1, Status = true };
            // Both rows go straight into the EF context because their controllers are only read
            // here. They are removed the same way at the end.
            using (var db = new Entities())
            {
                db.Ethnics.Add(ethnic);
                db.Functions.Add(function);
                db.SaveChanges();
            }

            var ethnics = new EthnicController().GetAll();
            Assert.Equal("Dân tộc " + tag, ethnics.ListData.Single(x => x.KEY == "k" + tag).TEN);
            // The unpaged list should report a TotalCount equal to the number of rows it holds.
            Assert.Equal(ethnics.ListData.Count, ethnics.TotalCount);
            Assert.Equal("Dân tộc " + tag, new EthnicController().GetById(ethnic.Id).TEN);

            var functions = new FunctionController().GetAll();
            var listed = functions.ListData.Single(x => x.PermitCode == "F" + tag);
            Assert.Equal("Quyền " + tag, listed.PermitName);
            // The listed function keeps the name and the Status it was stored with.
            Assert.Equal(true, listed.Status);

            using (var db = new Entities())
            {
                db.Ethnics.Remove(db.Ethnics.Single(x => x.Id == ethnic.Id));
                db.Functions.Remove(db.Functions.Single(x => x.Id == function.Id));
                db.SaveChanges();
            }
        }

        [Fact]
        public void SavedPermissionsAreListedReplacedUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var view = new Function { PermitCode = "V" + tag, PermitName = "Xem " + tag };
            var edit = new Function { PermitCode = "E" + tag, PermitName = "Sửa " + tag };
            // The dashboard is in portal 9 and marked deleted, yet the permissions below are still
            // expected to be listed for it.
            var dashboard = new Dashboard { Name = "Quyền " + tag, PortalId = 9, IsDeleted = true };
            using (var db = new Entities())
            {
                db.Functions.Add(view);
                db.Functions.Add(edit);
                db.Dashboards.Add(dashboard);
                db.SaveChanges();
            }
            // One permission belongs to the Guest role on the view right with PermitIds 1,2. The
            // next belongs to user tester on the edit right.
            var dto = new PermissionDto { PortalId = 9, RoleId = "guest", RoleName = "Guest", DashboardId = dashboard.Id, RightId = view.Id, PermitIds = "1,2" };
            Assert.Equal("Add New Success", new PermissionController().Save(dto));
            Assert.Equal("Add New Success", new PermissionController().Save(new PermissionDto { PortalId = 9, UserId = "tester", UserName = "tester", DashboardId = dashboard.Id, RightId = edit.Id }));

            // Filtered by portal 9, role name Guest, the dashboard and the view right's
            // PermitCode, exactly one row should match, and it carries that right's PermitName.
            var listed = new PermissionController().GetPermissions(9, "Guest", null, dashboard.Id, "V" + tag).Single();
            Assert.Equal("Xem " + tag, listed.PermitName);
            Assert.Equal("1,2", new PermissionController().GetById(listed.Id).PermitIds);
            Assert.Equal("E" + tag, new PermissionController().GetPermissions(9, null, "tester", dashboard.Id, null).Single().PermitCode);
            // Portal 0 finds nothing for the same role and dashboard, so the portal filter
            // applies.
            Assert.Empty(new PermissionController().GetPermissions(0, "Guest", null, dashboard.Id, null));

            dto.PermitIds = "3";
            // The same DTO is saved again as an add, now with PermitIds 3. The Guest list still
            // holds one row but under a new Id, so an add for an existing role and dashboard
            // replaces the earlier row.
            Assert.Equal("Add New Success", new PermissionController().Save(dto));
            var replaced = new PermissionController().GetPermissions(9, "Guest", null, dashboard.Id, null).Single();
            Assert.NotEqual(listed.Id, replaced.Id);
            Assert.Equal("3", replaced.PermitIds);

            replaced.RightId = edit.Id;
            // The replaced row now has an Id, so changing its right to edit takes the update path.
            // With role and user both null, both rows on the dashboard are listed, each now under
            // the edit right's code.
            Assert.Equal("Updated", new PermissionController().Save(replaced));
            Assert.Equal(new[] { "E" + tag, "E" + tag }, new PermissionController().GetPermissions(9, null, null, dashboard.Id, null).Select(x => x.PermitCode));

            // Each remaining row is deleted, after which nothing is listed. A DTO with no Id is
            // refused with Invalid.
            foreach (var item in new PermissionController().GetPermissions(9, null, null, dashboard.Id, null))
            {
                Assert.Equal("Đã xóa quyền", new PermissionController().Delete(item));
            }
            Assert.Empty(new PermissionController().GetPermissions(9, null, null, dashboard.Id, null));
            Assert.Equal("Invalid", new PermissionController().Delete(new PermissionDto()));
        }

        [Fact]
        public void PermissionSavedWithTheSeededRightIsListed()
        {
            // A random dashboard id of at least 1,000,000 keeps the list below to the one row this
            // fact saves. No Dashboard row is made for it.
            int dashboard = new Random().Next(1000000, int.MaxValue);
            var json = new JavaScriptSerializer();
            using (var http = LiveHost.Client(true))
            {
                var rights = json.Deserialize<PageResponseDto<Function>>(http.GetStringAsync("api/Function/list").Result);
                // A Function with PermitCode VIEW must already exist on the host, and Single
                // throws if there is none or more than one.
                int view = rights.ListData.Single(x => x.PermitCode == "VIEW").Id;
                var answer = http.PostAsync("api/Permission/save", LiveHost.Json("{\"PortalId\":0,\"DashboardId\":" + dashboard + ",\"RightId\":" + view + ",\"RoleId\":\"administrators\",\"RoleName\":\"Administrators\"}")).Result;
                // The action's string result arrives as a JSON string literal, so it is
                // deserialized before the comparison.
                Assert.Equal("Add New Success", json.Deserialize<string>(answer.Content.ReadAsStringAsync().Result));

                // Every query value is sent, with UserName empty. The list is filtered by portal
                // 0, the Administrators role name, the random dashboard and VIEW.
                string list = http.GetStringAsync("api/Permission/list?PortalId=0&RoleName=Administrators&UserName=&DashboardId=" + dashboard + "&PermitCode=VIEW").Result;
                var saved = json.Deserialize<List<Permission>>(list).Single();
                Assert.Equal(view, saved.RightId);
                // The row is removed afterwards. Wait only blocks until the POST completes, and
                // its answer is not checked.
                http.PostAsync("api/Permission/delete", LiveHost.Json("{\"Id\":" + saved.Id + "}")).Wait();
            }
        }

        [Fact]
        public void SavedDashboardsAreListedFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Only Name and FileControl are set, so PortalId, ParentId and IsDeleted should come
            // back as 0, 0 and false.
            Assert.Equal("Đã thêm mới", new DashboardController().Save(new DashboardDto { Name = "Bảng điều khiển " + tag, FileControl = "f" + tag }));
            var listed = new DashboardController().GetAll(tag.ToUpper(), 1, 10).ListData.Single();
            Assert.Equal(0, listed.PortalId);
            Assert.Equal(0, listed.ParentId);
            Assert.Equal(false, listed.IsDeleted);

            var found = new DashboardController().GetById(listed.Id);
            Assert.Equal("f" + tag, found.FileControl);
            // GetById should give a non-null Functions list.
            Assert.NotNull(found.Functions);
            found.Name = "Bảng tin " + tag;
            Assert.Equal("Thông tin đã được cập nhật", new DashboardController().Save(found));
            Assert.Equal("Bảng tin " + tag, new DashboardController().GetById(listed.Id).Name);

            // After the delete the keyword finds nothing. Deleting Id 0, or the same Id again, is
            // answered Invalid item.
            Assert.Equal("Deleted from db", new DashboardController().Delete(new DashboardDto { Id = listed.Id }));
            Assert.Equal(0, new DashboardController().GetAll(tag, 1, 10).TotalCount);
            Assert.Equal("Invalid item", new DashboardController().Delete(new DashboardDto { Id = 0 }));
            Assert.Equal("Invalid item", new DashboardController().Delete(new DashboardDto { Id = listed.Id }));
        }

        [Fact]
        public void DashboardsListedForUserAndRoleCarryTheirPermits()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var dashboard = new Dashboard { Name = "Trang " + tag, FileControl = "p" + tag, PortalId = 0, IsDeleted = false };
            using (var db = new Entities())
            {
                db.Dashboards.Add(dashboard);
                db.SaveChanges();
                // The tester gets a user link and the Guest role gets a role link to the new
                // dashboard, both granting access. The user guest and the Administrators role get
                // none.
                db.UserDashboards.Add(new UserDashboard { UserId = "tester", UserName = "tester", DashboardId = dashboard.Id, FileControl = "p" + tag, PermitAccess = true });
                db.RoleDashboards.Add(new RoleDashboard { RoleId = "guest", RoleName = "Guest", DashboardId = dashboard.Id, FileControl = "p" + tag, PermitAccess = true, PermitByRole = true });
                db.SaveChanges();
            }

            var forTester = new DashboardController().GetAllForUser(0, "tester").Single(x => x.DashboardId == dashboard.Id);
            Assert.Equal(true, forTester.PermitAccess);
            Assert.Equal("Trang " + tag, forTester.DashboardName);
            // A user with no link still gets the dashboard listed, with PermitAccess false and
            // UserId set to the name asked for.
            var forGuest = new DashboardController().GetAllForUser(0, "guest").Single(x => x.DashboardId == dashboard.Id);
            Assert.Equal(false, forGuest.PermitAccess);
            Assert.Equal("guest", forGuest.UserId);

            var forGuests = new DashboardController().GetAllForRole(0, "Guest").Single(x => x.DashboardId == dashboard.Id);
            Assert.Equal(true, forGuests.PermitByRole);
            // Likewise, a role with no link is listed without access, and its RoleId is expected
            // as administrators.
            var forAdmins = new DashboardController().GetAllForRole(0, "Administrators").Single(x => x.DashboardId == dashboard.Id);
            Assert.Equal(false, forAdmins.PermitAccess);
            Assert.Equal("administrators", forAdmins.RoleId);
            // Portal 9 lists neither, and once the dashboard is deleted the Guest role no longer
            // sees it.
            Assert.DoesNotContain(new DashboardController().GetAllForUser(9, "tester"), x => x.DashboardId == dashboard.Id);
            Assert.DoesNotContain(new DashboardController().GetAllForRole(9, "Guest"), x => x.DashboardId == dashboard.Id);

            Assert.Equal("Deleted from db", new DashboardController().Delete(new DashboardDto { Id = dashboard.Id }));
            Assert.DoesNotContain(new DashboardController().GetAllForRole(0, "Guest"), x => x.DashboardId == dashboard.Id);
        }

        [Fact]
        public void SavedDocTypesAreListedByStatusFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Two types are saved with Status 1 and one with Status 2.
            Assert.Equal("Đã thêm quốc gia mới", new DocTypeController().Save(new DocTypeDto { DocumentTypeName = "Luật " + tag, Status = 1, IsDeleted = false }));
            Assert.Equal("Đã thêm quốc gia mới", new DocTypeController().Save(new DocTypeDto { DocumentTypeName = "Nghị định " + tag, Status = 1, IsDeleted = false }));
            Assert.Equal("Đã thêm quốc gia mới", new DocTypeController().Save(new DocTypeDto { DocumentTypeName = "Thông tư " + tag, Status = 2, IsDeleted = false }));

            // With Status 1, the upper-cased tag, page 1 and size 1, TotalCount is 2 and the page
            // holds Nghị định. That is the later of the two saves, so the later save is listed
            // first.
            var page = new DocTypeController().GetAll(1, tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            var newest = page.ListData.Single();
            Assert.Equal("Nghị định " + tag, newest.DocumentTypeName);
            // Status 2 finds only Thông tư.
            Assert.Equal("Thông tư " + tag, new DocTypeController().GetAll(2, tag, 1, 10).ListData.Single().DocumentTypeName);

            var found = new DocTypeController().GetById(newest.Id);
            found.TypeDetail = "Chi tiết " + tag;
            Assert.Equal("Thông tin quốc gia đã được cập nhật", new DocTypeController().Save(found));
            Assert.Equal("Chi tiết " + tag, new DocTypeController().GetById(newest.Id).TypeDetail);

            Assert.Equal("Deleted from db", new DocTypeController().Delete(new DocTypeDto { Id = newest.Id }));
            // Deletion keeps the row: the lookup still finds it, with Status set to 0 and
            // IsDeleted true.
            var deleted = new DocTypeController().GetById(newest.Id);
            Assert.Equal(0, deleted.Status);
            Assert.Equal(true, deleted.IsDeleted);
            // Deleted types leave both lists: status 1 keeps only Luật and status 0 shows nothing.
            // An unknown Id is answered Invalid item.
            Assert.Equal(new[] { "Luật " + tag }, new DocTypeController().GetAll(1, tag, 1, 10).ListData.Select(x => x.DocumentTypeName));
            Assert.Empty(new DocTypeController().GetAll(0, tag, 1, 10).ListData);
            Assert.Equal("Invalid item", new DocTypeController().Delete(new DocTypeDto { Id = -1 }));
        }

        [Fact]
        public void SavedDocumentsAreListedFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Document Save answers the stored DTO. It has a new Id, Status true by default, the
            // tester as creator and no attachments.
            var saved = new DocumentController().Save(new DocumentDto { TypeId = 4, DocCode = "QD-" + tag, DocName = "Quyết định cấp phép" });
            Assert.True(saved.Id > 0);
            Assert.Equal(true, saved.Status);
            Assert.Equal("tester", saved.CreatedUser);
            Assert.Equal(0, saved.attachmentCount);
            // The second document carries the tag only in its name, the first only in its code.
            new DocumentController().Save(new DocumentDto { TypeId = 5, DocCode = "TT", DocName = "Thông tư " + tag });

            // Type 0 with the upper-cased tag counts both, so the keyword is matched against both
            // code and name, ignoring case.
            Assert.Equal(2, new DocumentController().GetAll(0, true, tag.ToUpper(), 1, 10).TotalCount);
            // Type 4 leaves only the first document.
            var page = new DocumentController().GetAll(4, true, tag, 1, 10);
            Assert.Equal("QD-" + tag, page.ListData.Single().DocCode);
            // Page 2 of size 1 holds the document saved second.
            Assert.Equal("Thông tư " + tag, new DocumentController().GetAll(0, true, tag, 2, 1).ListData.Single().DocName);

            var found = new DocumentController().GetById(saved.Id);
            found.SignUser = "Người ký " + tag;
            // Saving the looked-up DTO updates it in place: the answer keeps the same Id, and the
            // new SignUser is stored.
            var updated = new DocumentController().Save(found);
            Assert.Equal(saved.Id, updated.Id);
            Assert.Equal("Người ký " + tag, new DocumentController().GetById(saved.Id).SignUser);

            // After the delete only the other document is listed and nothing shows under status
            // false. An unknown Id is answered Invalid item.
            Assert.Equal("Deleted from db", new DocumentController().Delete(new DocumentDto { Id = saved.Id }));
            Assert.Equal(new[] { "Thông tư " + tag }, new DocumentController().GetAll(0, true, tag, 1, 10).ListData.Select(x => x.DocName));
            Assert.Empty(new DocumentController().GetAll(0, false, tag, 1, 10).ListData);
            Assert.Equal("Invalid item", new DocumentController().Delete(new DocumentDto { Id = -1 }));
        }

        [Fact]
        public void DocumentFileIsUploadedAndDeletedOnTheLiveHost()
        {
            string tag = TestUsers.Tag();
            using (var http = LiveHost.Client(true))
            {
                // The document is made over HTTP. JavaScriptSerializer returns its Id as an int,
                // which the cast needs.
                var answer = http.PostAsync("api/Document/save", LiveHost.Json("{\"TypeId\":1,\"DocCode\":\"VB-" + tag + "\",\"DocName\":\"Văn bản " + tag + "\"}")).Result;
                var doc = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(answer.Content.ReadAsStringAsync().Result);
                int id = (int)doc["Id"];
                // The stored file name is expected to join the document Id and the uploaded name
                // with an underscore: for Id 12 it is 12_, then the tag, then .pdf.
                string file = id + "_" + tag + ".pdf";

                // The upload answers the text true, and the document then names the file in
                // FilePDF. A folder name that climbs out with ../ is answered false.
                var upload = LiveHost.Upload(http, "api/Document/upload?Id=" + id + "&FolderName=tests", "file", tag + ".pdf", "%PDF-1.4 " + tag);
                Assert.Equal("true", upload.Content.ReadAsStringAsync().Result);
                Assert.Contains("\"FilePDF\":\"" + file + "\"", http.GetStringAsync("api/Document/getbyid?Id=" + id).Result);
                Assert.Equal("false", LiveHost.Upload(http, "api/Document/upload?Id=" + id + "&FolderName=../../x", "file", tag + ".pdf", "x").Content.ReadAsStringAsync().Result);

                Func<string, string> deleteFile = query => http.PostAsync("api/Document/deletefile?" + query, new StringContent("")).Result.Content.ReadAsStringAsync().Result;
                // A FileName with ../ is refused even though tests/sub/../ leads back to the same
                // file. The plain delete succeeds, a repeat fails because the file is gone, and an
                // empty name fails.
                Assert.Equal("false", deleteFile("FileName=../" + file + "&FolderName=tests/sub"));
                Assert.Equal("true", deleteFile("FileName=" + file + "&FolderName=tests"));
                Assert.Equal("false", deleteFile("FileName=" + file + "&FolderName=tests"));
                Assert.Equal("false", deleteFile("FileName=&FolderName=tests"));
            }
        }
    }
}
