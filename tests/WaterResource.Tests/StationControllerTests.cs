/*
 * Integration tests that drive the station, licence, notification, rain, station-data,
 * station-info, station-type and water-quality controllers against the shared test database. Most
 * tests sign in as "tester" first, then call controller methods directly and check what the
 * matching list and get-by-id calls return. One test goes over HTTP through LiveHost to upload a
 * licence file, fetch it and delete it again. Every test stamps its records with TestUsers.Tag()
 * or a large random id, so that Single and TotalCount checks only see that test's own rows.
 */
using System;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class StationControllerTests
    {
        /// <summary>
        /// Saves a licence through the controller, checks the save message, then finds it again by
        /// number. Single throws if the keyword search returns no row or more than one, so the
        /// number passed in must be unique.
        /// </summary>
        private static int SaveLicenseKTTV(string number)
        {
            var dto = new LicenseKTTVDto(null) { LicenseNumber = number, LicenseName = "Giấy phép KTTV " + number, LicensingTypeId = 1, LicensingAuthorities = 0 };
            Assert.Equal("Đã thêm mới", new LicenseKTTVController().Save(dto));
            return new LicenseKTTVController().GetAll(number, true, 1, 10).ListData.Single().Id;
        }

        /// <summary>
        /// StationTypeId 3 is the type filter used later by SavedStationIsListedByNameOrCode, and
        /// the "Trạm Láng" name prefix is the text that test searches for.
        /// </summary>
        private static StationDto SaveStation(string tag)
        {
            return new StationController().Save(new StationDto { Name = "Trạm Láng " + tag, StationCode = "ST" + tag, StationTypeId = 3, Lat = 21.02, Lng = 105.8 });
        }

        [Fact]
        public void LicenseKTTVFileUploadedIsRemovedByDeleteFile()
        {
            string tag = TestUsers.Tag();
            using (var http = LiveHost.Client(true))
            {
                // The licence id is not returned by the save, so it is read back from the keyword
                // list before building the upload and file paths.
                http.PostAsync("api/LicenseKTTV/save", LiveHost.Json("{\"LicenseNumber\":\"GP-" + tag + "\",\"LicensingTypeId\":1}")).Wait();
                string list = http.GetStringAsync("api/LicenseKTTV/list?Keyword=GP-" + tag + "&Status=true&PageIndex=1&PageSize=10").Result;
                int id = new JavaScriptSerializer().Deserialize<PageResponseDto<LicenseKTTV>>(list).ListData.Single().Id;

                // The upload stores the file under a folder named after the licence id. With id 42
                // and tag ab12cd34, the path is "LocalFiles/pdf/License/42/gp-ab12cd34.pdf".
                string file = "LocalFiles/pdf/License/" + id + "/gp-" + tag + ".pdf";
                Assert.Equal("true", LiveHost.Upload(http, "api/LicenseKTTV/upload?Id=" + id, "LicenseFile", "gp-" + tag + ".pdf", "%PDF").Content.ReadAsStringAsync().Result);
                Assert.Equal("%PDF", http.GetStringAsync(file).Result);

                // FileName1 carries the same "id/name" part of the path; the other two names are
                // sent empty. After the delete, a GET of the file must answer 404.
                var answer = http.PostAsync("api/LicenseKTTV/deletefile?FileName1=" + id + "/gp-" + tag + ".pdf&FileName2=&FileName3=", null).Result;
                Assert.Equal("true", answer.Content.ReadAsStringAsync().Result);
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync(file).Result.StatusCode);
            }
        }

        [Fact]
        public void SavedLicenseKTTVStationIsTheLicenceStation()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int licenseId = SaveLicenseKTTV("GP-" + tag);
            var station = SaveStation(tag);

            // Links the licence to the station; GetById must then expose the linked station with
            // its name.
            var link = new LicenseKTTVStationController().Save(new LicenseKTTVStationDto { LicenseId = licenseId, StationId = station.Id });
            Assert.True(link.Id > 0);
            Assert.Equal("Trạm Láng " + tag, new LicenseKTTVController().GetById(licenseId).Station.Name);
        }

        [Fact]
        public void SavedLicenseLicenseFeeIsKeptOnce()
        {
            TestUsers.SignIn("tester");
            // A random id from 1000000 up keeps this licence's fee rows apart from other runs,
            // because no licence record is created for it.
            int licenseId = new Random().Next(1000000, int.MaxValue);
            var saved = new LicenseLicenseFeeController().Save(new LicenseLicenseFeeDto { LicenseId = licenseId, LicenseFeeId = 17 });
            Assert.True(saved.Id > 0);
            // Saving the same licence and fee pair twice must return the first row's Id, and the
            // database query below must find exactly one row.
            Assert.Equal(saved.Id, new LicenseLicenseFeeController().Save(new LicenseLicenseFeeDto { LicenseId = licenseId, LicenseFeeId = 17 }).Id);

            using (var db = new Entities())
            {
                var row = db.LicenseLicenseFees.Single(x => x.LicenseId == licenseId);
                Assert.Equal(saved.Id, row.Id);
                Assert.Equal(17, row.LicenseFeeId);
            }
        }

        [Fact]
        public void SavedMiningPurposeIsListedForItsLicence()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int licenseId = new Random().Next(1000000, int.MaxValue);
            var saved = new MiningPurposeController().Save(new MiningPurposeDto { LicenseId = licenseId, ConstructionId = 5, Purpose = "Tưới tiêu " + tag, WaterExploitedFlow = 120.5 });
            Assert.True(saved.Id > 0);

            // The tag is passed as the keyword, and it appears only in this purpose text, so
            // Assert.Single expects exactly one match.
            var listed = Assert.Single(new MiningPurposeController().GetAll(licenseId, -1, true, tag, 1, 10).ListData);
            Assert.Equal(saved.Id, listed.Id);
            Assert.Equal("Tưới tiêu " + tag, listed.Purpose);
            Assert.Equal(120.5, listed.WaterExploitedFlow);
        }

        [Fact]
        public void NotificationKTTVIsListedWithItsTypeName()
        {
            string tag = TestUsers.Tag();
            using (var db = new Entities())
            {
                var type = new KTTVDocType { Category = "Báo cáo", TypeName = "Khí tượng " + tag };
                // The type is saved first so that its generated Id is set before the notification
                // refers to it through TypeId.
                db.KTTVDocTypes.Add(type);
                db.SaveChanges();
                db.NotificationKTTVs.Add(new NotificationKTTV { TypeId = type.Id, NotifyContent = "Đã gửi báo cáo " + tag, Time = DateTime.Now, NotifyUser = "tester", Item = tag });
                db.SaveChanges();
            }
            TestUsers.SignIn("tester");

            // Filtering on Item picks this test's notification out of every other notification in
            // the shared database.
            var listed = new NotificationKTTVController().GetAll(1, 0).ListData.Single(x => x.Item == tag);
            Assert.Equal("Đã gửi báo cáo " + tag, listed.NotifyContent);
            // The listed TypeName joins Category and TypeName with a space, for example "Báo cáo
            // Khí tượng ab12cd34".
            Assert.Equal("Báo cáo Khí tượng " + tag, listed.TypeName);
        }

        [Fact]
        public void NotificationTNNIsListedUnderItsErrorState()
        {
            string tag = TestUsers.Tag();
            using (var db = new Entities())
            {
                db.NotificationTNNs.Add(new NotificationTNN { NotifyTitle = "Lỗi " + tag, NotifyContent = tag, Time = DateTime.Now, IsError = true, Url = "/loi" });
                db.NotificationTNNs.Add(new NotificationTNN { NotifyTitle = "Tin " + tag, NotifyContent = tag, Time = DateTime.Now, IsError = false, Url = "/tin" });
                db.SaveChanges();
            }
            TestUsers.SignIn("tester");

            // The first argument filters on IsError. The error row must appear only under true and
            // the plain row only under false.
            Assert.Equal(new[] { "Lỗi " + tag }, new NotificationTNNController().GetAll(true, 1, 0).ListData.Where(x => x.NotifyContent == tag).Select(x => x.NotifyTitle));
            Assert.Equal(new[] { "Tin " + tag }, new NotificationTNNController().GetAll(false, 1, 0).ListData.Where(x => x.NotifyContent == tag).Select(x => x.NotifyTitle));
        }

        [Fact]
        public void SavedRainDataIsListedForItsStation()
        {
            TestUsers.SignIn("tester");
            string code = "R" + TestUsers.Tag();
            Assert.Equal("Đã thêm dữ liệu mới", new RainDataController().Save(new RainDataDto { StationCode = code, Date = 12, Month = 7, Year = 2020, Value = 35.5 }));

            // The list is called with an empty second filter and false as the third argument, and
            // must still return the new row as the only one for this code.
            var page = new RainDataController().GetAll(code, "", false, 1, 10);
            var listed = Assert.Single(page.ListData);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(35.5, listed.Value);
            Assert.Equal(7, listed.Month);
            Assert.Equal(35.5, new RainDataController().GetById(listed.Id).Value);
            // After the delete, the same query must report a TotalCount of 0.
            Assert.Equal("Item Deleted", new RainDataController().Delete(new RainDataDto { Id = listed.Id }));
            Assert.Equal(0, new RainDataController().GetAll(code, "", false, 1, 10).TotalCount);
        }

        [Fact]
        public void StationDataIsListedAndLaidOutByDayAndMonth()
        {
            string code = "SD" + TestUsers.Tag();
            using (var db = new Entities())
            {
                // Two readings in different months and on different days test both the list order
                // and the day-by-month layout.
                db.StationDatas.Add(new StationData { StationCode = code, ParameterName = "Lượng mưa", Value = 12.5, Unit = "mm", Time = new DateTime(2019, 3, 5, 7, 0, 0) });
                db.StationDatas.Add(new StationData { StationCode = code, ParameterName = "Lượng mưa", Value = 40, Unit = "mm", Time = new DateTime(2019, 7, 20, 7, 0, 0) });
                db.SaveChanges();
            }
            TestUsers.SignIn("tester");

            var all = new StationDataController().GetAll(code, 0, 0);
            Assert.Equal(2, all.TotalCount);
            // The list comes back newest first: the July value 40 comes before the March value
            // 12.5.
            Assert.Equal(new double?[] { 40, 12.5 }, all.ListData.Select(x => x.Value));

            var year = new StationDataController().GetByYear(code, 0);
            Assert.Equal(2, year.TotalCount);
            // GetByYear returns 31 rows, one for each day, each indexed by month. A reading sits
            // at [day-1][month-1]: 5 March is at [4][2] and 20 July is at [19][6].
            Assert.Equal(31, year.ListDatas.Count);
            Assert.Equal(12.5, year.ListDatas[4][2].Value);
            Assert.Equal(40, year.ListDatas[19][6].Value);
            // A cell with no reading, such as 1 January, is null.
            Assert.Null(year.ListDatas[0][0]);
        }

        [Fact]
        public void SavedStationInfoIsListedForItsStation()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int stationId = new Random().Next(1000000, int.MaxValue);
            // A random station id keeps the search below to this one record.
            Assert.Equal("Đã thêm quốc gia mới", new StationInfoController().Save(new StationInfoDto { PortalId = 9, StationId = stationId, Name = "Mực nước " + tag, Notation = "H", MesureUnit = "cm", Frequency = 60 }));

            var listed = Assert.Single(new StationInfoController().GetAll(0, stationId, true, tag, 1, 10).ListData);
            Assert.Equal("Mực nước " + tag, listed.Name);
            // PortalId 9 is sent with the save, but the listed item shows PortalId 0.
            Assert.Equal(0, listed.PortalId);
            Assert.Equal("cm", new StationInfoController().GetById(listed.Id).MesureUnit);
        }

        [Fact]
        public void SavedStationIsListedByNameOrCode()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = SaveStation(tag);
            Assert.True(saved.Id > 0);

            // The search is case-insensitive and matches part of the name: "láng " plus the tag
            // finds "Trạm Láng " plus the tag, with the type filter set to 3.
            var byName = Assert.Single(new StationController().GetAll(0, 0, 3, true, "láng " + tag, 0, 0, 1, 10).ListData);
            Assert.Equal(saved.Id, byName.Id);
            Assert.True(byName.Active);
            // With the type filter at 0, the lower-case "st" plus the tag finds the station by its
            // upper-case code.
            Assert.Equal(saved.Id, new StationController().GetAll(0, 0, 0, true, "st" + tag, 0, 0, 1, 10).ListData.Single().Id);
            Assert.Equal("ST" + tag, new StationController().GetById(saved.Id).StationCode);
        }

        [Fact]
        public void SavedStationTypesAreListedWithTheirChildren()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm quốc gia mới", new StationTypeController().Save(new StationTypeDto { Name = "Trạm thủy văn " + tag, TypeSlug = "thuy-van-" + tag }));
            // The parent has to be looked up by keyword to get its Id, because the save returns
            // only a message.
            var parent = Assert.Single(new StationTypeController().GetAll(true, "thủy văn " + tag, 1, 10).ListData);
            Assert.Equal("Đã thêm quốc gia mới", new StationTypeController().Save(new StationTypeDto { ParentId = parent.Id, Name = "Trạm đo mưa " + tag, TypeSlug = "do-mua-" + tag }));

            // Both type names contain the tag, so the tag-only search counts the parent and the
            // child.
            Assert.Equal(2, new StationTypeController().GetAll(true, tag, 1, 10).TotalCount);
            Assert.Equal(new[] { "Trạm đo mưa " + tag }, new StationTypeController().GetById(parent.Id).Childrent.Select(x => x.Name));
        }

        [Fact]
        public void SavedSurfacewaterQualityIsListedByLimitType()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm lưu vực mới", new SurfacewaterQualityController().Save(new SurfacewaterQualityDto { Name = "BOD5", Unit = "mg/l", LimitType = "A1-" + tag, Min = 0, Max = 4 }));

            // The lower-case "a1-" keyword finds the upper-case LimitType, so this lookup ignores
            // case.
            var listed = Assert.Single(new SurfacewaterQualityController().GetAll("a1-" + tag).ListData);
            Assert.Equal("BOD5", listed.Name);
            Assert.Equal(4, listed.Max);
            Assert.Equal("mg/l", new SurfacewaterQualityController().GetById(listed.Id).Unit);
        }
    }
}
