/*
 * Exercises the licence-related controllers: licences, constructions, construction types, licence
 * fees, inspections, licence files and licensing types. Most facts call the controllers directly,
 * while the upload facts go through an HTTP client from LiveHost and parse ids from the JSON
 * replies. The Construction and License helpers save rows with the per-test tag appended, and List
 * and Find read licences back filtered by that tag. Type and User insert rows straight through the
 * Entities context. Facts sign in as "tester" before saving, and several end by signing in as
 * "guest" to check that saves and deletes are refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class LicenseTests
    {
        // xunit makes a new instance for each test: one tag per test, appended to the names it saves.
        private readonly string tag = TestUsers.Tag();

        /// <summary>
        /// Saves through the controller and returns the stored DTO, so callers get its Id.
        /// ConstructionCode is "CT-" plus the name and tag, which is what the lower-case keyword
        /// search in the construction test matches. Nulls are passed straight into the DTO.
        /// </summary>
        private ConstructionDto Construction(string name, int? type = null, int? basin = null, int? district = null, int? aquifer = null, int? start = null, string user = null)
        {
            return new ConstructionController().Save(new ConstructionDto { ConstructionName = name + tag, ConstructionCode = "CT-" + name + tag, TypeOfConstructionId = type, BasinId = basin, DistrictId = district, AquiferId = aquifer, StartDate = start, UserName = user });
        }

        /// <summary>
        /// SignDate is always 1 May of the given year, so year filters and chart buckets depend
        /// only on the year. LicensingTypeId defaults to 1, while the revoking licence in the date
        /// test passes 5 together with a ParentId.
        /// </summary>
        private LicenseDto License(string number, int? construction, int year, DateTime? expire = null, int authorities = 0, int type = 1, int? parent = null, int? business = null)
        {
            return new LicenseController().Save(new LicenseDto { LicenseNumber = number + tag, ConstructionId = construction, SignDate = new DateTime(year, 5, 1), ExpireDate = expire, LicensingAuthorities = authorities, LicensingTypeId = type, ParentId = parent, BusinessId = business });
        }

        /// <summary>
        /// Zero leaves an integer filter off, but authorities defaults to -1 because 0 is a real
        /// authority that Find(authorities: 0) filters on. The keyword is always the upper-cased
        /// tag, so every query also relies on case-insensitive matching. Size 0 is expected to
        /// return every matching row.
        /// </summary>
        private PageResponseDto<LicenseDto> List(int parent = 0, int construction = 0, int business = 0, int type = 0, int start = 0, int end = 0, int district = 0, int basin = 0, int aquifer = 0, int effect = 0, int authorities = -1, int page = 1, int size = 0)
        {
            return new LicenseController().GetAll(parent, construction, business, 0, type, start, end, district, basin, aquifer, effect, authorities, false, true, tag.ToUpper(), page, size);
        }

        // The licence numbers listed for this test's tag, without the tag.
        private string[] Find(int parent = 0, int business = 0, int type = 0, int start = 0, int end = 0, int district = 0, int basin = 0, int aquifer = 0, int effect = 0, int authorities = -1)
        {
            // Construction is fixed at 0 here, so tests that filter by construction call List
            // directly.
            return Names(List(parent, 0, business, type, start, end, district, basin, aquifer, effect, authorities).ListData.Select(x => x.LicenseNumber));
        }

        /// <summary>
        /// Adds a construction type row and saves it so that its identity Id is known. When the Id
        /// lands on 1-3, the row is marked deleted and the method recurses, inserting a fresh row
        /// each time, until an Id above 3 comes back. Rows skipped along the way stay in the table
        /// flagged IsDeleted. TypeSlug is the lower-cased name, which the subquery test reads back
        /// as ParentTypeSlug.
        /// </summary>
        private static TypeOfConstruction Type(Entities db, int? parent, string name)
        {
            var type = db.TypeOfConstructions.Add(new TypeOfConstruction { ParentId = parent, TypeName = name, TypeSlug = name.ToLower(), Status = true, IsDeleted = false });
            db.SaveChanges();
            if (type.Id > 3)
            {
                return type;
            }
            // Ids 1-3 are the groups the services name by number (nước mặt, nước dưới đất, xả thải).
            type.IsDeleted = true;
            db.SaveChanges();
            return Type(db, parent, name);
        }

        /// <summary>
        /// Reuses the role row with that name if one exists; otherwise it adds one whose Id is the
        /// lower-cased name. The user's Id and UserName are both the given name. AccountType
        /// carries the district that a District-role user is expected to see, as the role test
        /// relies on.
        /// </summary>
        private static void User(Entities db, string name, string role, int? district = null)
        {
            var row = db.AspNetRoles.FirstOrDefault(x => x.Name == role) ?? db.AspNetRoles.Add(new AspNetRole { Id = role.ToLower(), Name = role });
            db.AspNetUsers.Add(new AspNetUser { Id = name, UserName = name, FullName = name, IsApproved = true, IsDeleted = false, AccountType = district });
            db.AspNetUserRoles.Add(new AspNetUserRole { UserId = name, RoleId = row.Id });
            db.SaveChanges();
        }

        /// <summary>
        /// Strips the tag so that assertions can compare against bare prefixes such as "GP-1-".
        /// </summary>
        private string[] Names(IEnumerable<string> names) => names.Select(x => x.Replace(tag, "")).ToArray();

        /// <summary>
        /// Blocks on the response body with .Result, matching the synchronous style of the tests.
        /// </summary>
        private static string Text(HttpResponseMessage answer) => answer.Content.ReadAsStringAsync().Result;

        /// <summary>
        /// Reads the "Id" field from the JSON reply. The cast assumes JavaScriptSerializer yields
        /// the number as an int.
        /// </summary>
        private static int IdOf(HttpResponseMessage answer) => (int)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Text(answer))["Id"];

        [Fact]
        public void SavedLicensesAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            // This licence is saved without the helper so that ParentConstructionType can be set.
            // The notification URL checked below is built from it, with "nuocmat" leading to
            // "/giay-phep/nuoc-mat".
            var a = new LicenseController().Save(new LicenseDto { LicenseNumber = "GP-A-" + tag, SignDate = new DateTime(2020, 5, 1), LicensingAuthorities = 0, ParentConstructionType = "nuocmat" });
            var b = License("GP-B-", null, 2021);
            // A new licence comes back active and not revoked, stamped with the signed-in user,
            // and authority 0 resolves to its display name.
            Assert.Equal(new object[] { true, false, "tester", "Bộ tài nguyên và môi trường" }, new object[] { a.Status, a.IsRevoked, a.CreatedUser, a.LicensingAuthoritiesName });
            using (var db = new Entities())
            {
                var note = db.NotificationTNNs.Single(x => x.NotifyTitle == "Giấy phép: GP-A-" + tag);
                Assert.Equal(new[] { "tester đã thêm mới GP-A-" + tag, "/giay-phep/nuoc-mat?kw=GP-A-" + tag }, new[] { note.NotifyContent, note.Url });
            }

            // Page 1 of size 1 still reports TotalCount 2 but holds one row, and the later licence
            // GP-B is expected first.
            var page = List(page: 1, size: 1);
            Assert.Equal(2, page.TotalCount);
            Assert.Equal("GP-B-" + tag, page.ListData.Single().LicenseNumber);
            var found = new LicenseController().GetById(a.Id);
            found.LicenseName = "Khai thác";
            // Saving a DTO that already has an Id updates the row: the name changes while the
            // licence number stays.
            new LicenseController().Save(found);
            Assert.Equal(new[] { "GP-A-" + tag, "Khai thác" }, new[] { found.LicenseNumber, new LicenseController().GetById(a.Id).LicenseName });

            // Delete returns the deleted licence's number in its message. Afterwards only GP-B
            // still matches the tag.
            Assert.Equal("GP-A-" + tag + " is Deleted from db", new LicenseController().Delete(new LicenseDto { Id = a.Id }));
            Assert.Equal(new[] { "GP-B-" }, Find());
            Assert.Equal("Invalid item", new LicenseController().Delete(new LicenseDto { Id = -1 }));
            // Under the guest sign-in, Save returns null and Delete returns a refusal message,
            // leaving GP-B in place.
            TestUsers.SignIn("guest");
            Assert.Null(new LicenseController().Save(new LicenseDto { LicenseNumber = "GP-C-" + tag }));
            Assert.Equal("Guest User is not edit", new LicenseController().Delete(new LicenseDto { Id = b.Id }));
        }

        [Fact]
        public void LicenseListFiltersOnTheirConstructionsThroughSubqueries()
        {
            TestUsers.SignIn("tester");
            TypeOfConstruction parent, well, drain;
            using (var db = new Entities())
            {
                // Parent 0 makes "Nhóm" a top-level type, the well type sits under it, and the
                // drain type sits under group 3. This lets the test filter by either a child type
                // or a group.
                parent = Type(db, 0, "Nhóm " + tag);
                well = Type(db, parent.Id, "Giếng " + tag);
                drain = Type(db, 3, "Xả " + tag);
            }
            // Basin, district and aquifer differ per construction (901/911/921 against
            // 902/912/922). Each Find below must therefore reach the licence's construction to
            // pick the right licence.
            var c1 = Construction("Giếng ", well.Id, 901, 911, 921);
            License("GP-1-", c1.Id, 2020);
            License("GP-2-", Construction("Cống ", drain.Id, 902, 912, 922).Id, 2021);

            Assert.Equal(new[] { "GP-1-" }, Find(basin: 901));
            Assert.Equal(new[] { "GP-2-" }, Find(district: 912));
            Assert.Equal(new[] { "GP-1-" }, Find(aquifer: 921));
            Assert.Equal(new[] { "GP-1-" }, Find(type: well.Id));
            // Filtering by group 3 finds GP-2 because its construction's type is a child of 3, so
            // the type filter matches parent groups as well as exact types.
            Assert.Equal(new[] { "GP-2-" }, Find(type: 3));
            // The row is expected to carry both its exact type and that type's parent, plus the
            // parent's slug on the loaded Construction.
            var row = List(construction: c1.Id).ListData.Single();
            Assert.Equal(new object[] { "Giếng " + tag, parent.Id, well.Id, "Giếng " + tag, "nhóm " + tag }, new object[] { row.ConstructionType, row.ParentConstructionId, row.TypeOfConstructionId, row.Construction.ConstructionName, row.Construction.ParentTypeSlug });
        }

        [Fact]
        public void LicenseListFiltersOnDatesAuthoritiesAndEffectAndRevocationRevokesTheParent()
        {
            TestUsers.SignIn("tester");
            var c = Construction("Hồ ");
            var c2 = Construction("Đập ");
            // GP-0 expired in 2016, GP-1 expires a year from now and GP-2 in 30 days. GP-1 and
            // GP-2 come from authority 1 and GP-0 from authority 0, and only GP-1 has a business
            // id.
            var old = License("GP-0-", c.Id, 2015, new DateTime(2016, 1, 1));
            License("GP-1-", c.Id, 2022, DateTime.Now.AddDays(365), 1, business: 987654);
            License("GP-2-", c.Id, 2023, DateTime.Now.AddDays(30), 1);
            // Before revocation, effect 2 picks out GP-0, the only licence here whose expiry date
            // is already past.
            Assert.Equal(new[] { "GP-0-" }, Find(effect: 2));

            // Type 5 with ParentId set to GP-0 is expected to mark GP-0 as revoked and move it
            // onto GP-R's construction c2.
            License("GP-R-", c2.Id, 2024, null, 0, 5, old.Id);
            var revoked = new LicenseController().GetById(old.Id);
            Assert.Equal(new object[] { true, c2.Id }, new object[] { revoked.IsRevoked, revoked.ConstructionId });
            // Once revoked, GP-0 leaves the effect 2 list and shows up under effect 4 instead.
            Assert.Equal(new[] { "GP-0-" }, Find(effect: 4));
            Assert.Empty(Find(effect: 2));
            // Effect 1 returns both licences with a future expiry, the later one first, while
            // effect 3 keeps only GP-2, which expires within 30 days. GP-R has no expiry date and
            // matches neither.
            Assert.Equal(new[] { "GP-2-", "GP-1-" }, Find(effect: 1));
            Assert.Equal(new[] { "GP-2-" }, Find(effect: 3));
            // Start and end filter on the sign year, so 2022-2023 covers GP-1 and GP-2 but not
            // GP-0 (2015) or GP-R (2024).
            Assert.Equal(new[] { "GP-2-", "GP-1-" }, Find(start: 2022, end: 2023));
            Assert.Equal(new[] { "GP-R-", "GP-0-" }, Find(authorities: 0));
            Assert.Equal(new[] { "GP-1-" }, Find(business: 987654));
            // Filtering on parent lists the revoking licence, with its OldLicense loaded as the
            // licence it replaced.
            var child = List(parent: old.Id).ListData.Single();
            Assert.Equal(new[] { "GP-R-" + tag, "GP-0-" + tag }, new[] { child.LicenseNumber, child.OldLicense.LicenseNumber });
        }

        [Fact]
        public void RoleUsersSeeOnlyTheLicencesAndConstructionsTheyHold()
        {
            TestUsers.SignIn("tester");
            // A random district number keeps other rows in the shared database out of the District
            // user's view.
            int district = new Random().Next(100000, 999999);
            // The Business row's UserName links it to the Business-role user created below.
            var business = new Business { Name = "Công ty " + tag, UserName = "dn-" + tag };
            using (var db = new Entities())
            {
                User(db, "huyen-" + tag, "District", district);
                User(db, "chu-" + tag, "Construction");
                User(db, "dn-" + tag, "Business");
                db.Businesses.Add(business);
                db.SaveChanges();
            }
            // Each licence reaches one role user through a different link: the construction's
            // UserName, the construction's district, or the licence's business id.
            License("GP-1-", Construction("Của chủ ", 9, user: "chu-" + tag).Id, 2020);
            License("GP-2-", Construction("Huyện ", 9, district: district).Id, 2021);
            License("GP-3-", Construction("Doanh nghiệp ", 9).Id, 2022, business: business.Id);

            foreach (var (user, license, construction, chart) in new[] { ("chu-", "GP-1-", "Của chủ ", new[] { 1, 0, 0 }), ("huyen-", "GP-2-", "Huyện ", new[] { 0, 1, 0 }), ("dn-", "GP-3-", "Doanh nghiệp ", null) })
            {
                // WebContext.SignIn switches the current user for the controller calls in this
                // iteration.
                WebContext.SignIn(user + tag);
                Assert.Equal(new[] { license }, Find());
                // CountLicense takes no keyword, so the test keeps only numbers ending with the
                // tag. Null numbers become "" first so that EndsWith can run.
                Assert.Equal(new[] { license }, Names(new LicenseController().CountLicense().ListData.Select(x => x.LicenseNumber ?? "").Where(x => x.EndsWith(tag))));
                Assert.Equal(new[] { construction }, Names(new ConstructionController().GetAll(0, -1, 0, 0, 0, 0, -1, true, -1, tag, 1, 10).ListData.Select(x => x.ConstructionName)));
                if (chart != null)
                {
                    // For type 9 and the years 2020-2022, series[2] counts the user's own licence
                    // in its sign year: 2020 for the owner and 2021 for the district user. The
                    // business user's chart is not checked.
                    Assert.Equal(chart, new LicenseController().CountLicenseForChart(0, 0, 0, 9, 2020, 2022, 0, 0, 0, 0, -1).Result.series[2].data);
                }
            }
        }

        [Fact]
        public void CountLicenseGivesEveryLicenceWithItsConstructionType()
        {
            TestUsers.SignIn("tester");
            TypeOfConstruction parent, well;
            using (var db = new Entities())
            {
                parent = Type(db, 0, "Nhóm " + tag);
                well = Type(db, parent.Id, "Giếng " + tag);
            }
            var c = Construction("Giếng ", well.Id);
            var kept = License("GP-1-", c.Id, 2020);
            // The second licence is saved and deleted at once, so the Single below shows that
            // CountLicense leaves deleted licences out.
            new LicenseController().Delete(License("GP-2-", c.Id, 2020));

            var mine = new LicenseController().CountLicense().ListData.Single(x => (x.LicenseNumber ?? "").EndsWith(tag));
            // CountLicense is expected to return the construction type and, through the loaded
            // Construction, that type's parent.
            Assert.Equal(new object[] { kept.Id, well.Id, parent.Id }, new object[] { mine.Id, mine.TypeOfConstructionId, mine.Construction.ParentConstructionId });
        }

        [Fact]
        public void CountForChartCountsLicencesByCategoryAndYear()
        {
            TestUsers.SignIn("tester");
            var c = Construction("Thăm dò ", 9, 931);
            License("GP-1-", c.Id, 2019);
            License("GP-2-", c.Id, 2021);
            License("GP-3-", c.Id, 2021, authorities: 1);
            // The chart is fixed to construction c and end year 2021, and the lambda varies only
            // type, start year, basin and authority.
            Func<int, int, int, int, LicenseStatisticsDto> chart = (type, start, basin, authorities) => new LicenseController().CountLicenseForChart(c.Id, 0, 0, type, start, 2021, 0, basin, 0, 0, authorities).Result;

            // Each of the years 2019-2021 gets a bucket, including 2020 with no licences. Type 9
            // licences are counted in series[2]: one in 2019 (GP-1) and two in 2021 (GP-2 and
            // GP-3), giving {1, 0, 2}. Series[1] and series[3] stay at zero.
            var all = chart(0, 2019, 0, -1);
            Assert.Equal(new[] { 2019, 2020, 2021 }, all.year);
            Assert.Equal(new[] { "Khai thác sử dụng nước dưới đất", "Thăm dò nước dưới đất", "Hành nghề khoan" }, all.series.Skip(1).Take(3).Select(x => x.name));
            Assert.Equal(new[] { new[] { 0, 0, 0 }, new[] { 1, 0, 2 }, new[] { 0, 0, 0 } }, all.series.Skip(1).Take(3).Select(x => x.data.ToArray()));
            // Authority 0 with basin 931 drops GP-3, leaving {1, 0, 1}.
            Assert.Equal(new[] { 1, 0, 1 }, chart(0, 2019, 931, 0).series[2].data);
            // Starting at 2020 leaves two buckets, 2020 and 2021. GP-1 from 2019 falls outside, so
            // the data is {0, 2}.
            Assert.Equal(new[] { 0, 2 }, chart(9, 2020, 0, -1).series[2].data);
            // Basin 932 matches no construction here, so both buckets are zero.
            Assert.Equal(new[] { 0, 0 }, chart(0, 2020, 932, -1).series[2].data);
        }

        [Fact]
        public void LicenseUploadSavesTheFilesAndDeleteFileRemovesThem()
        {
            using (var http = LiveHost.Client(true))
            {
                // The licence is created over HTTP, and the Id used in the upload route is read
                // from the JSON reply.
                int id = IdOf(http.PostAsync("api/License/save", LiveHost.Json("{\"LicenseNumber\":\"GP-" + tag + "\",\"SignDate\":\"2020-01-01T00:00:00\"}")).Result);
                // Name gives the stored file name and FolderName the folder under
                // LocalFiles/pdf/Licenses. The getbyid check shows that the uploaded file's
                // extension is appended to Name.
                string route = "api/License/upload?Id=" + id + "&FolderName=" + tag + "&Name=";
                // The form field name, LicenseFile or RelatedDocumentFile, decides which licence
                // property records the file.
                Assert.Equal("true", Text(LiveHost.Upload(http, route + "gp-" + tag, "LicenseFile", "gp.pdf", "%PDF giấy phép")));
                Assert.Equal("true", Text(LiveHost.Upload(http, route + "kem-" + tag, "RelatedDocumentFile", "kem.pdf", "%PDF kèm")));
                // A post with no file part is answered with "false".
                Assert.Equal("false", Text(http.PostAsync(route + "x", new StringContent("")).Result));
                string license = http.GetStringAsync("api/License/getbyid?Id=" + id).Result;
                Assert.Contains("\"LicenseFile\":\"gp-" + tag + ".pdf\"", license);
                Assert.Contains("\"RelatedDocumentFile\":\"kem-" + tag + ".pdf\"", license);
                string file = "LocalFiles/pdf/Licenses/" + tag + "/gp-" + tag + ".pdf";
                Assert.Equal("%PDF giấy phép", http.GetStringAsync(file).Result);

                // Deleting both names returns true, and the stored file is then no longer served.
                Assert.Equal("true", Text(http.PostAsync("api/License/deletefile?FileName1=gp-" + tag + ".pdf&FileName2=kem-" + tag + ".pdf&FolderName=" + tag, null).Result));
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync(file).Result.StatusCode);
                // With neither file name given, the delete answers "false".
                Assert.Equal("false", Text(http.PostAsync("api/License/deletefile?FolderName=" + tag, null).Result));
                LiveHost.Upload(http, route + "kem-" + tag, "RelatedDocumentFile", "kem.pdf", "%PDF kèm").Dispose();
                // An empty FileName1 is skipped while FileName2 is still removed, and the call
                // reports true.
                Assert.Equal("true", Text(http.PostAsync("api/License/deletefile?FileName1=&FileName2=kem-" + tag + ".pdf&FolderName=" + tag, null).Result));
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync(file.Replace("gp-", "kem-")).Result.StatusCode);
            }
        }

        [Fact]
        public void SavedLicenseFilesAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            // A random licensing type id keeps the rows filtered by type apart from rows saved by
            // other tests.
            int type = new Random().Next(100000, 999999);
            Func<LicenseFileController> api = () => new LicenseFileController();
            Assert.Equal("Đã thêm chức vụ mới", api().Save(new LicenseFileDto { FileName = "Đơn đề nghị " + tag, LicensingTypeId = type, PortalId = 5, DisplayOrder = 2 }));
            api().Save(new LicenseFileDto { FileName = "Bản đồ " + tag, LicensingTypeId = type, DisplayOrder = 1 });
            api().Save(new LicenseFileDto { FileName = "Báo cáo " + tag, LicensingTypeId = type + 1 });

            // Page 1 of size 1 returns "Bản đồ", saved with DisplayOrder 1, ahead of "Đơn đề nghị"
            // with DisplayOrder 2.
            var page = api().GetAll(0, type, tag, 1, 1);
            Assert.Equal(2, page.TotalCount);
            var first = api().GetById(page.ListData.Single().Id);
            // PortalId comes back as 0 when it was not set, and Status comes back true.
            Assert.Equal(new object[] { "Bản đồ " + tag, 0, true }, new object[] { first.FileName, first.PortalId, first.Status });
            // A type of 0 leaves the type filter off, which brings in the third row saved under
            // type + 1.
            Assert.Equal(3, api().GetAll(0, 0, tag, 1, 10).TotalCount);
            Assert.Equal(0, api().GetAll(5, 0, tag, 1, 10).TotalCount);
            first.FileDescription = "Tỷ lệ 1:10000";
            // Saving a row that has an Id updates it and returns the update message instead of the
            // insert message.
            Assert.Equal("Thông tin chức vụ đã được cập nhật", api().Save(first));
            Assert.Equal("Tỷ lệ 1:10000", api().GetById(first.Id).FileDescription);

            Assert.Equal("Bản đồ " + tag + " is Deleted from db", api().Delete(first));
            Assert.Equal(new[] { "Đơn đề nghị " }, Names(api().GetAll(0, type, tag, 1, 10).ListData.Select(x => x.FileName)));
            Assert.Equal("Invalid item", api().Delete(new LicenseFileDto { Id = -1 }));
            TestUsers.SignIn("guest");
            Assert.Null(api().Save(new LicenseFileDto { FileName = "Khác " + tag }));
            Assert.Equal("Guest user", api().Delete(first));
        }

        [Fact]
        public void LicenseFileSettingKeepsItsNotationWhenConvertedBack()
        {
            // Builds the DTO from an entity and converts it back, checking that Notation survives
            // the round trip.
            var setting = new LicenseFileSettingDto(new LicenseFileSetting { Id = 1, LicenseFileId = 1, Notation = "Mẫu " + tag }, true);
            Assert.Equal("Mẫu " + tag, setting.ToLicenseFileSetting().Notation);
        }

        [Fact]
        public void SavedLicensingTypesAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<LicensingTypeController> api = () => new LicensingTypeController();
            Assert.Equal("Đã thêm chức vụ mới", api().Save(new LicensingTypeDto { Name = "Cấp mới " + tag }));
            api().Save(new LicensingTypeDto { Name = "Gia hạn " + tag });

            // Page 2 of size 1, with the tag upper-cased, must give the later-saved "Gia hạn" row
            // out of the two.
            var page = api().GetAll(tag.ToUpper(), 2, 1);
            Assert.Equal(2, page.TotalCount);
            var second = api().GetById(page.ListData.Single().Id);
            Assert.Equal(new object[] { "Gia hạn " + tag, true, "tester" }, new object[] { second.Name, second.Status, second.CreatedUser });
            second.Description = "Gia hạn giấy phép";
            Assert.Equal("Thông tin chức vụ đã được cập nhật", api().Save(second));
            Assert.Equal("Gia hạn giấy phép", api().GetById(second.Id).Description);

            Assert.Equal("Gia hạn " + tag + " is Deleted from db", api().Delete(second));
            // After the delete, only "Cấp mới" still matches the tag.
            Assert.Equal(new[] { "Cấp mới " }, Names(api().GetAll(tag, 1, 10).ListData.Select(x => x.Name)));
            Assert.Equal("Invalid item", api().Delete(new LicensingTypeDto { Id = -1 }));
            TestUsers.SignIn("guest");
            Assert.Null(api().Save(new LicensingTypeDto { Name = "Thu hồi " + tag }));
            Assert.Equal("Guest user", api().Delete(second));
        }

        [Fact]
        public void SavedLicenseFeesAreLinkedListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<LicenseFeeController> api = () => new LicenseFeeController();
            var c = Construction("Trạm bơm ");
            var license = License("GP-", c.Id, 2021);
            // The second argument is the id of the licence the fee is linked to. The second fee
            // passes 0 and stays unlinked.
            var fee = api().Save(new LicenseFeeDto { LicenseFeeNumber = "TCQ-1-" + tag, SignDate = new DateTime(2021, 3, 1), LicensingAuthorities = 1, TotalMoney = 1500000, Licenses = new List<LicenseDto> { license } }, license.Id);
            api().Save(new LicenseFeeDto { LicenseFeeNumber = "TCQ-0-" + tag, SignDate = new DateTime(2018, 3, 1), LicensingAuthorities = 0 }, 0);
            // Authority 1 resolves to its display name here as well.
            Assert.Equal(new object[] { true, "Ủy ban nhân dân Tỉnh" }, new object[] { fee.Status, fee.LicensingAuthoritiesName });

            // Authority -1 leaves that filter off and counts both fees. Authority 1 lists only
            // TCQ-1, with its linked licence and that licence's construction loaded.
            Assert.Equal(2, api().GetAll(-1, 0, 0, true, tag, 1, 1).TotalCount);
            var listed = api().GetAll(1, 0, 0, true, tag, 1, 10).ListData.Single();
            Assert.Equal(new[] { "GP-" + tag, "Trạm bơm " + tag }, new[] { listed.Licenses.Single().LicenseNumber, listed.Licenses[0].Construction.ConstructionName });
            // Start and end filter on the sign year: from 2020 onwards gives TCQ-1 (2021), and up
            // to 2019 gives TCQ-0 (2018).
            Func<int, int, bool, string[]> find = (start, end, status) => Names(api().GetAll(-1, start, end, status, tag, 1, 10).ListData.Select(x => x.LicenseFeeNumber));
            Assert.Equal(new[] { "TCQ-1-" }, find(2020, 0, true));
            Assert.Equal(new[] { "TCQ-0-" }, find(0, 2019, false));
            // The link runs both ways: the licence listed by construction carries TCQ-1 in its
            // LicenseFees.
            Assert.Equal(new[] { "TCQ-1-" }, Names(List(construction: c.Id).ListData.Single().LicenseFees.Select(x => x.LicenseFeeNumber)));
            Assert.Equal(1500000d, api().GetById(fee.Id).TotalMoney);

            // Delete reports its outcome as a bool here, returning false for a missing id and for
            // a guest.
            Assert.True(api().Delete(fee));
            Assert.Equal(new[] { "TCQ-0-" }, find(0, 0, true));
            Assert.False(api().Delete(new LicenseFeeDto { Id = -1 }));
            TestUsers.SignIn("guest");
            Assert.Null(api().Save(new LicenseFeeDto { LicenseFeeNumber = "TCQ-2-" + tag }, 0));
            Assert.False(api().Delete(listed));
        }

        [Fact]
        public void LicenseFeeUploadSavesThePdfAndDeleteFileRemovesIt()
        {
            using (var http = LiveHost.Client(true))
            {
                // The fee is saved over HTTP with LicenseId 0, so it is linked to no licence.
                int id = IdOf(http.PostAsync("api/LicenseFee/save?LicenseId=0", LiveHost.Json("{\"LicenseFeeNumber\":\"TCQ-" + tag + "\",\"LicensingAuthorities\":0}")).Result);
                // Name sets the stored file name and the .pdf extension comes from the upload. The
                // file lands in LocalFiles/pdf/LicenseFee.
                Assert.Equal("true", Text(LiveHost.Upload(http, "api/LicenseFee/upload?Id=" + id + "&Name=tcq-" + tag, "file", "tcq.pdf", "%PDF tiền")));
                Assert.Contains("\"FilePDF\":\"tcq-" + tag + ".pdf\"", http.GetStringAsync("api/LicenseFee/getbyid?Id=" + id).Result);
                Assert.Equal("%PDF tiền", http.GetStringAsync("LocalFiles/pdf/LicenseFee/tcq-" + tag + ".pdf").Result);
                string delete = "api/LicenseFee/deletefile?FileName=tcq-" + tag + ".pdf";
                Assert.Equal("true", Text(http.PostAsync(delete, null).Result));
                // The second delete finds no file and answers "false".
                Assert.Equal("false", Text(http.PostAsync(delete, null).Result));
            }
        }

        [Fact]
        public void SavedInspectionsAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<InspectionController> api = () => new InspectionController();
            var c = Construction("Kênh ");
            var first = api().Save(new InspectionDto { ConstructionId = c.Id, DecisionNumber = "QĐ-1-" + tag, Fines = 2500000 });
            api().Save(new InspectionDto { ConstructionId = c.Id, DecisionNumber = "QĐ-2-" + tag });
            Assert.Equal(new object[] { true, "tester" }, new object[] { first.Status, first.CreatedUser });

            // The first argument is the construction id, and -1 below leaves that filter off. Page
            // 2 of size 1 gives the later decision, QĐ-2.
            var page = api().GetAll(c.Id, true, tag.ToUpper(), 2, 1);
            Assert.Equal(2, page.TotalCount);
            Assert.Equal("QĐ-2-" + tag, page.ListData.Single().DecisionNumber);
            Assert.Equal(2, api().GetAll(-1, true, tag, 1, 10).TotalCount);
            Assert.Equal(2500000d, api().GetById(first.Id).Fines);

            // Delete here returns a fixed message that does not include the decision number.
            Assert.Equal("Deleted from db", api().Delete(first));
            Assert.Equal(new[] { "QĐ-2-" }, Names(api().GetAll(c.Id, true, tag, 1, 10).ListData.Select(x => x.DecisionNumber)));
            // With the flag false no row is listed, even though both saved rows match the
            // construction and the tag.
            Assert.Equal(0, api().GetAll(c.Id, false, tag, 1, 10).TotalCount);
            Assert.Equal("Invalid item", api().Delete(new InspectionDto { Id = -1 }));
            TestUsers.SignIn("guest");
            Assert.Null(api().Save(new InspectionDto { DecisionNumber = "QĐ-3-" + tag }));
            Assert.Equal("Guest user", api().Delete(first));
        }

        [Fact]
        public void InspectionUploadSavesTheFileInsideItsFolderAndDeleteFileRemovesIt()
        {
            using (var http = LiveHost.Client(true))
            {
                int id = IdOf(http.PostAsync("api/Inspection/save", LiveHost.Json("{\"DecisionNumber\":\"QĐ-" + tag + "\"}")).Result);
                // The stored name is the inspection id, an underscore and the uploaded file's
                // name, placed inside FolderName under LocalFiles/pdf/ThanhTra.
                Assert.Equal("true", Text(LiveHost.Upload(http, "api/Inspection/upload?Id=" + id + "&FolderName=" + tag, "file", "bienban.pdf", "%PDF biên bản")));
                Assert.Contains("\"FilePDF\":\"" + id + "_bienban.pdf\"", http.GetStringAsync("api/Inspection/getbyid?Id=" + id).Result);
                Assert.Equal("%PDF biên bản", http.GetStringAsync("LocalFiles/pdf/ThanhTra/" + tag + "/" + id + "_bienban.pdf").Result);
                // A FolderName starting with "../" is refused with "false".
                Assert.Equal("false", Text(LiveHost.Upload(http, "api/Inspection/upload?Id=" + id + "&FolderName=../" + tag, "file", "x.pdf", "%PDF")));
                string delete = "api/Inspection/deletefile?FileName=" + id + "_bienban.pdf&FolderName=" + tag;
                Assert.Equal("true", Text(http.PostAsync(delete, null).Result));
                Assert.Equal("false", Text(http.PostAsync(delete, null).Result));
            }
        }

        [Fact]
        public void SavedConstructionsAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<ConstructionController> api = () => new ConstructionController();
            // The well uses type 8 in basin 941 from 2010, and the drain uses type 17 in basin 942
            // from 2090. The find arguments are type, licence id, basin, start and authority.
            var well = Construction("Giếng ", 8, 941, start: 2010);
            var drain = Construction("Cống ", 17, 942, start: 2090);
            Func<int, int, int, int, int, string[]> find = (type, licenseId, basin, start, authorities) =>
                Names(api().GetAll(type, licenseId, 0, 0, 0, basin, start, true, authorities, tag, 1, 10).ListData.Select(x => x.ConstructionName));

            // A lower-case keyword matching the "CT-" construction code finds the well.
            Assert.Equal(well.Id, api().GetAll(0, -1, 0, 0, 0, 0, -1, true, -1, "ct-giếng " + tag, 1, 10).ListData.Single().Id);
            Assert.Equal(new[] { "Giếng ", "Cống " }, find(0, -1, 0, -1, -1));
            // Group 2 finds the well and group 3 finds the drain, so types 8 and 17 are expected
            // to sit under those groups.
            Assert.Equal(new[] { "Giếng " }, find(2, -1, 0, -1, -1));
            Assert.Equal(new[] { "Cống " }, find(3, -1, 942, -1, -1));
            // A start of 0 keeps the 2010 well and drops the 2090 drain.
            Assert.Equal(new[] { "Giếng " }, find(0, -1, 0, 0, -1));
            License("GP-", well.Id, 2020, authorities: 1);
            // Once the well has a licence, licence id 0 leaves only the unlicensed drain.
            // Authority 1 then selects the well through that licence's authority.
            Assert.Equal(new[] { "Cống " }, find(0, 0, 0, -1, -1));
            Assert.Equal(new[] { "Giếng " }, find(0, -1, 0, -1, 1));
            // Constructions come back with their Licenses loaded.
            Assert.Equal("GP-" + tag, api().GetAll(0, -1, 0, 0, 0, 941, -1, true, 1, tag, 1, 10).ListData.Single().Licenses.Single().LicenseNumber);
            Assert.Equal(2090, api().GetById(drain.Id).StartDate);

            // Delete answers with the construction name followed by a Vietnamese message.
            Assert.Equal("Cống " + tag + " Đã bị xoá khỏi CSDL", api().Delete(drain));
            Assert.Equal(new[] { "Giếng " }, find(0, -1, 0, -1, -1));
            Assert.Equal("Invalid item", api().Delete(new ConstructionDto { Id = -1 }));
            TestUsers.SignIn("guest");
            Assert.Null(api().Save(new ConstructionDto { ConstructionName = "Khác " + tag }));
            Assert.Equal("Guest user", api().Delete(well));
        }

        [Fact]
        public void CountConstructionGivesEveryConstructionNotDeleted()
        {
            TestUsers.SignIn("tester");
            var kept = Construction("Đập ");
            // The deleted construction must be missing from CountConstruction, so Single finds
            // only the kept one.
            new ConstructionController().Delete(Construction("Kè "));
            Assert.Equal(kept.Id, new ConstructionController().CountConstruction().ListData.Single(x => (x.ConstructionName ?? "").EndsWith(tag)).Id);
        }

        [Fact]
        public void SavedTypesOfConstructionAreListedFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<TypeOfConstructionController> api = () => new TypeOfConstructionController();
            // ParentId 0 makes this a top-level type, which GetAll with parent 0 then finds.
            Assert.Equal("Đã thêm chức vụ mới", api().Save(new TypeOfConstructionDto { ParentId = 0, TypeName = "Nước mặt " + tag, TypeSlug = "nuocmat", Status = true }));
            var parent = api().GetAll(0, true, tag, 1, 10).ListData.Single();
            api().Save(new TypeOfConstructionDto { ParentId = parent.Id, TypeName = "Hồ chứa " + tag, DisplayOrder = 2, Status = true });
            api().Save(new TypeOfConstructionDto { ParentId = parent.Id, TypeName = "Đập dâng " + tag, DisplayOrder = 1, Status = true });

            // Children are listed by DisplayOrder, so "Đập dâng" (1) comes before "Hồ chứa" (2),
            // and TotalCount counts both.
            var page = api().GetAll(parent.Id, true, tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            Assert.Equal("Đập dâng " + tag, page.ListData.Single().TypeName);
            // Parent -1 lists every level: the parent and its two children.
            Assert.Equal(3, api().GetAll(-1, true, tag, 1, 10).TotalCount);
            var found = api().GetById(parent.Id);
            // The order of Childrent is not part of the check, so the names are sorted ordinally
            // before comparing.
            Assert.Equal(new[] { "Hồ chứa ", "Đập dâng " }, Names(found.Childrent.Select(x => x.TypeName).OrderBy(x => x, StringComparer.Ordinal)));
            Assert.Equal(2, api().GetSingle(parent.Id, 1).Childrent.Count);
            found.Description = "Công trình nước mặt";
            // Updating Description keeps the TypeSlug that was set at creation.
            Assert.Equal("Thông tin chức vụ đã được cập nhật", api().Save(found));
            var updated = api().GetById(parent.Id);
            Assert.Equal(new[] { "Công trình nước mặt", "nuocmat" }, new[] { updated.Description, updated.TypeSlug });

            // Deleting a child removes it from the parent's Childrent.
            Assert.Equal("Đập dâng " + tag + " is Deleted from db", api().Delete(page.ListData[0]));
            Assert.Equal(new[] { "Hồ chứa " }, Names(api().GetById(parent.Id).Childrent.Select(x => x.TypeName)));
            Assert.Equal("Invalid item", api().Delete(new TypeOfConstructionDto { Id = -1 }));
            TestUsers.SignIn("guest");
            Assert.Null(api().Save(new TypeOfConstructionDto { TypeName = "Khác " + tag }));
            Assert.Equal("Guest user", api().Delete(parent));
        }
    }
}
