/*
 * Exercises the site's data controllers one entity at a time, calling them in process under
 * TestUsers.SignIn, with one upload test going over HTTP through LiveHost. Each test saves rows
 * whose names carry a fresh TestUsers.Tag(), so keyword listings see only its own rows. It then
 * checks paging, lookup by id, updates, the delete answer and the answer for an unknown id.
 * Report<T> runs that same cycle for the five report forms through delegates, and the guest test
 * checks that the listed controllers refuse writes to the "guest" user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class SiteTests
    {
        [Fact]
        public void SavedAquifersAreListedFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            // A new controller is made for every call, so no instance is reused between steps.
            Func<AquiferController> api = () => new AquiferController();
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm lưu vực mới", api().Save(new AquiferDto { Name = "Tầng Holocen " + tag }));
            Assert.Equal("Đã thêm lưu vực mới", api().Save(new AquiferDto { Name = "Tầng Pleistocen " + tag }));

            // Page 1 of size 1 holds the first saved aquifer while TotalCount still counts 2, and
            // the upper-cased tag still matches, so the keyword filter ignores case.
            var page = api().GetAll(true, tag.ToUpper(), 1, 1);
            Assert.Equal(2, page.TotalCount);
            var first = Assert.Single(page.ListData);
            // Page 2 of size 1 is the second save, so the listing runs oldest first.
            Assert.Equal("Tầng Pleistocen " + tag, api().GetAll(true, tag, 2, 1).ListData.Single().Name);

            var found = api().GetById(first.Id);
            Assert.Equal("Tầng Holocen " + tag, found.Name);
            // CreatedUser comes from the user set by TestUsers.SignIn, not from the DTO.
            Assert.Equal("tester", found.CreatedUser);
            found.Name = "Tầng Holocen sửa " + tag;
            // Saving a DTO that carries an existing Id updates that row and answers with the
            // update text instead of the add text.
            Assert.Equal("Thông tin lưu vực đã được cập nhật", api().Save(found));
            Assert.Equal("Tầng Holocen sửa " + tag, api().GetById(first.Id).Name);

            Assert.Equal("Item Deleted", api().Delete(new AquiferDto { Id = first.Id }));
            Assert.Equal(new[] { "Tầng Pleistocen " + tag }, api().GetAll(true, tag, 1, 10).ListData.Select(x => x.Name));
            // The test expects a status argument of false to list neither the remaining aquifer
            // nor the deleted one, so deleting an aquifer leaves no status-false row behind.
            Assert.Equal(0, api().GetAll(false, tag, 1, 10).TotalCount);
            Assert.Equal("Invalid item", api().Delete(new AquiferDto { Id = 0 }));
        }

        // The report forms: saved by "tester", listed (all, then the newest on the last page), found, updated, deleted; answers the deleted record.
        private static T Report<T>(T dto, Func<T, string> name, Action<T, string> rename, Func<T, int> id,
            Func<T, string> save, Func<int, int, PageResponseDto<T>> list, Func<int, T> get, Func<T, string> delete)
        {
            TestUsers.SignIn("tester");
            // The key must be unique, because Single below fails if two rows share a name; the tag
            // in each caller's name provides that.
            string key = name(dto);
            Assert.Equal("Đã thêm lưu vực mới", save(dto));
            // Page size 0 is expected to return every row on one page, so ListData holds as many
            // rows as TotalCount.
            var all = list(1, 0);
            Assert.Equal(all.TotalCount, all.ListData.Count);
            int saved = id(all.ListData.Single(x => name(x) == key));
            // With page size 1, page N holds the Nth row, so page TotalCount is the last one and
            // the newest save must be there. For example, with 37 rows, page 37 must hold the row
            // just found by name.
            Assert.Equal(saved, id(list(all.TotalCount, 1).ListData.Single()));

            var found = get(saved);
            Assert.Equal(key, name(found));
            rename(found, key + " sửa");
            Assert.Equal("Thông tin lưu vực đã được cập nhật", save(found));
            Assert.Equal(key + " sửa", name(get(saved)));

            // Delete gets a freshly loaded DTO rather than the renamed one, and the page-size-0
            // list afterwards must no longer show its id.
            Assert.Equal("Item Deleted", delete(get(saved)));
            Assert.DoesNotContain(list(1, 0).ListData, x => id(x) == saved);
            // GetById(-1) finds no row, and deleting whatever it gives back answers "Invalid
            // item".
            Assert.Equal("Invalid item", delete(get(-1)));
            // Reading the id after delete must still succeed, since callers check numeric fields
            // on the result.
            return get(saved);
        }

        [Fact]
        public void SavedReportFormOneIsListedFoundAndDeleted()
        {
            string tag = TestUsers.Tag();
            var saved = Report(new BaoCaoBieuMauSoMotDto { LuuVucSong = "Sông Hồng " + tag, TongTramBaoCao = 42, TramTVThayDoi = -3 },
                x => x.LuuVucSong, (x, v) => x.LuuVucSong = v, x => x.Id,
                x => new BaoCaoBieuMauSoMotController().Save(x), (p, s) => new BaoCaoBieuMauSoMotController().GetAll(true, null, p, s),
                i => new BaoCaoBieuMauSoMotController().GetById(i), x => new BaoCaoBieuMauSoMotController().Delete(x));
            // Negative values such as -3 are kept through save, update and delete.
            Assert.Equal(new int?[] { 42, -3 }, new[] { saved.TongTramBaoCao, saved.TramTVThayDoi });
            new BaoCaoBieuMauSoMotController().Save(new BaoCaoBieuMauSoMotDto { LuuVucSong = "Sông Đà " + tag });
            new BaoCaoBieuMauSoMotController().Save(new BaoCaoBieuMauSoMotDto { LuuVucSong = "Sông Lô " + TestUsers.Tag() });
            // The renamed "Sông Hồng <tag> sửa" also holds the tag but is deleted, and "Sông Lô"
            // carries a different tag, so only "Sông Đà" remains. The keyword listing therefore
            // skips deleted rows and ignores case.
            Assert.Equal(new[] { "Sông Đà " + tag }, new BaoCaoBieuMauSoMotController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Select(x => x.LuuVucSong));
        }

        [Fact]
        public void SavedReportFormTwoIsListedFoundAndDeleted()
        {
            string tag = TestUsers.Tag();
            var saved = Report(new BaoCaoBieuMauSoHaiDto { TenTram = "Trạm Láng " + tag, MuaNamBaoCao = 1650.5, MuaKhoThayDoi = -12 },
                x => x.TenTram, (x, v) => x.TenTram = v, x => x.Id,
                x => new BaoCaoBieuMauSoHaiController().Save(x), (p, s) => new BaoCaoBieuMauSoHaiController().GetAll(true, null, p, s),
                i => new BaoCaoBieuMauSoHaiController().GetById(i), x => new BaoCaoBieuMauSoHaiController().Delete(x));
            Assert.Equal(1650.5, saved.MuaNamBaoCao);
            new BaoCaoBieuMauSoHaiController().Save(new BaoCaoBieuMauSoHaiDto { TenTram = "Trạm Hà Đông " + tag });
            new BaoCaoBieuMauSoHaiController().Save(new BaoCaoBieuMauSoHaiDto { TenTram = "Trạm Sơn Tây " + TestUsers.Tag() });
            // Of the rows saved here, only "Trạm Hà Đông" is both live and marked with this tag.
            Assert.Equal(new[] { "Trạm Hà Đông " + tag }, new BaoCaoBieuMauSoHaiController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Select(x => x.TenTram));
        }

        [Fact]
        public void SavedReportFormThreeIsListedFoundAndDeleted()
        {
            string tag = TestUsers.Tag();
            var saved = Report(new BaoCaoBieuMauSoBaDto { LuuVucSong = "Sông Cả " + tag, LuongMuaThangXII = 35.2, LuongMuaNam = 1800 },
                x => x.LuuVucSong, (x, v) => x.LuuVucSong = v, x => x.Id,
                x => new BaoCaoBieuMauSoBaController().Save(x), (p, s) => new BaoCaoBieuMauSoBaController().GetAll(true, null, p, s),
                i => new BaoCaoBieuMauSoBaController().GetById(i), x => new BaoCaoBieuMauSoBaController().Delete(x));
            Assert.Equal(35.2, saved.LuongMuaThangXII);
            new BaoCaoBieuMauSoBaController().Save(new BaoCaoBieuMauSoBaDto { LuuVucSong = "Sông Đà " + tag });
            new BaoCaoBieuMauSoBaController().Save(new BaoCaoBieuMauSoBaDto { LuuVucSong = "Sông Lô " + TestUsers.Tag() });
            Assert.Equal(new[] { "Sông Đà " + tag }, new BaoCaoBieuMauSoBaController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Select(x => x.LuuVucSong));
        }

        [Fact]
        public void SavedReportFormFourIsListedFoundAndDeleted()
        {
            string tag = TestUsers.Tag();
            var saved = Report(new BaoCaoBieuMauSoBonDto { LuuVucSong = "Sông Mã " + tag, WLuBaoCao = 7.25, WCanThayDoi = -0.5 },
                x => x.LuuVucSong, (x, v) => x.LuuVucSong = v, x => x.Id,
                x => new BaoCaoBieuMauSoBonController().Save(x), (p, s) => new BaoCaoBieuMauSoBonController().GetAll(true, null, p, s),
                i => new BaoCaoBieuMauSoBonController().GetById(i), x => new BaoCaoBieuMauSoBonController().Delete(x));
            Assert.Equal(-0.5, saved.WCanThayDoi);
            new BaoCaoBieuMauSoBonController().Save(new BaoCaoBieuMauSoBonDto { LuuVucSong = "Sông Đà " + tag });
            new BaoCaoBieuMauSoBonController().Save(new BaoCaoBieuMauSoBonDto { LuuVucSong = "Sông Lô " + TestUsers.Tag() });
            Assert.Equal(new[] { "Sông Đà " + tag }, new BaoCaoBieuMauSoBonController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Select(x => x.LuuVucSong));
        }

        [Fact]
        public void SavedReportFormFiveIsListedFoundAndDeleted()
        {
            string tag = TestUsers.Tag();
            var saved = Report(new BaoCaoBieuMauSoNamDto { TenTram = "Trạm Sơn Tây " + tag, LuuluongthangII = 410, LuuLuongBQnam = 2600.5 },
                x => x.TenTram, (x, v) => x.TenTram = v, x => x.Id,
                x => new BaoCaoBieuMauSoNamController().Save(x), (p, s) => new BaoCaoBieuMauSoNamController().GetAll(true, null, p, s),
                i => new BaoCaoBieuMauSoNamController().GetById(i), x => new BaoCaoBieuMauSoNamController().Delete(x));
            Assert.Equal(410, saved.LuuluongthangII);
            new BaoCaoBieuMauSoNamController().Save(new BaoCaoBieuMauSoNamDto { TenTram = "Trạm Hòa Bình " + tag });
            new BaoCaoBieuMauSoNamController().Save(new BaoCaoBieuMauSoNamDto { TenTram = "Trạm Lai Châu " + TestUsers.Tag() });
            // Unlike the other forms, this listing uses page size 10 and Single, so it fails if
            // the tag matched more than one live row.
            Assert.Equal("Trạm Hòa Bình " + tag, new BaoCaoBieuMauSoNamController().GetAll(true, tag.ToUpper(), 1, 10).ListData.Single().TenTram);
        }

        [Fact]
        public void SavedPondsAreListedFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<DanhMucAoHoController> api = () => new DanhMucAoHoController();
            string tag = TestUsers.Tag();
            // Save returns the stored DTO with its new Id and the defaults it filled: Status true,
            // IsDeleted false, and the creator taken from the signed-in user.
            var pond = api().Save(new DanhMucAoHoDto { MaHo = "HO-" + tag, TenHoChua = "Hồ Kẻ Gỗ", Huyen = "Cẩm Xuyên" });
            Assert.True(pond.Id > 0);
            Assert.Equal(new object[] { true, false, "tester" }, new object[] { pond.Status, pond.IsDeleted, pond.CreatedUser });
            // This pond carries the tag only in TenHoChua, while the first carries it only in
            // MaHo.
            api().Save(new DanhMucAoHoDto { MaHo = "HX-1", TenHoChua = "Hồ Núi Cốc " + tag });

            var page = api().GetAll(true, tag.ToUpper(), 1, 10);
            // Both ponds match, so the keyword is searched in both MaHo and TenHoChua, and rows
            // come oldest first.
            Assert.Equal(new[] { "Hồ Kẻ Gỗ", "Hồ Núi Cốc " + tag }, page.ListData.Select(x => x.TenHoChua));
            Assert.Equal("Hồ Núi Cốc " + tag, api().GetAll(true, tag, 2, 1).ListData.Single().TenHoChua);

            var found = api().GetById(pond.Id);
            Assert.Equal("Cẩm Xuyên", found.Huyen);
            found.GhiChu = "Đã nạo vét";
            // Unlike the report forms, Save here answers with the saved DTO, so the new GhiChu can
            // be read straight from it.
            Assert.Equal("Đã nạo vét", api().Save(found).GhiChu);
            Assert.Equal("Đã nạo vét", api().GetById(pond.Id).GhiChu);

            // This controller answers "Deleted from db", and the tag listing then counts only the
            // second pond.
            Assert.Equal("Deleted from db", api().Delete(new DanhMucAoHoDto { Id = pond.Id }));
            Assert.Equal(1, api().GetAll(true, tag, 1, 10).TotalCount);
            Assert.Equal("Invalid item", api().Delete(new DanhMucAoHoDto { Id = 0 }));
        }

        [Fact]
        public void SavedProvincialRiversAreListedFoundUpdatedAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<DanhMucSongNoiTinhController> api = () => new DanhMucSongNoiTinhController();
            string tag = TestUsers.Tag();
            var river = api().Save(new DanhMucSongNoiTinhDto
            {
                MaSong = "S-" + tag, TenSong = "Sông Ngàn Phố", CapSong = 2, ChieuDai = 85.5, ToaDoXDau = 105.2, XaPhuongCuoi = "Sơn Giang"
            });
            Assert.True(river.Id > 0);
            // This river matches the tag only through TenSong and the first only through MaSong,
            // so the listing below needs the keyword checked against both.
            api().Save(new DanhMucSongNoiTinhDto { MaSong = "SX-1", TenSong = "Sông Ngàn Sâu " + tag });

            var page = api().GetAll(true, tag.ToUpper(), 1, 10);
            Assert.Equal(new[] { "Sông Ngàn Phố", "Sông Ngàn Sâu " + tag }, page.ListData.Select(x => x.TenSong));
            // Page 2 of size 1 is the second save, identified here by its code.
            Assert.Equal("SX-1", api().GetAll(true, tag, 2, 1).ListData.Single().MaSong);

            var found = api().GetById(river.Id);
            Assert.Equal(new object[] { 2, 85.5, 105.2, "Sơn Giang", "tester" },
                new object[] { found.CapSong, found.ChieuDai, found.ToaDoXDau, found.XaPhuongCuoi, found.CreatedUser });
            found.DienTich = 1060;
            // DienTich holds a double, so 1060 comes back as 1060.0 from both Save and GetById.
            Assert.Equal(1060.0, api().Save(found).DienTich);
            Assert.Equal(1060.0, api().GetById(river.Id).DienTich);

            Assert.Equal("Deleted from db", api().Delete(new DanhMucSongNoiTinhDto { Id = river.Id }));
            Assert.Equal(1, api().GetAll(true, tag, 1, 10).TotalCount);
            Assert.Equal("Invalid item", api().Delete(new DanhMucSongNoiTinhDto { Id = 0 }));
        }

        [Fact]
        public void SavedTransmissionAccountsAreListedFoundEnabledAndDisabled()
        {
            TestUsers.SignIn("tester");
            Func<DataTransmissionController> api = () => new DataTransmissionController();
            string tag = TestUsers.Tag();
            var rain = api().Save(new DataTransmissionAccountDto { UserName = "TramMua" + tag, Password = "p@ss", DataType = "Rain" });
            // Save lower-cases UserName, turning "TramMua<tag>" into "trammua<tag>". It also fills
            // FTPAddress, Protocol, port 21, Status false and the creator itself.
            Assert.Equal(new object[] { "trammua" + tag, "203.0.113.10", "ftp", 21, false, "tester" },
                new object[] { rain.UserName, rain.FTPAddress, rain.Protocol, rain.Port, rain.Status, rain.CreatedUser });
            // A second account with the same lower-cased name is refused with null, even with a
            // different DataType.
            Assert.Null(api().Save(new DataTransmissionAccountDto { UserName = "trammua" + tag, DataType = "Flow" }));
            api().Save(new DataTransmissionAccountDto { UserName = "tramluu" + tag, DataType = "Flow" });

            // Null as the data type lists both types, and both new accounts have Status false, so
            // TotalCount is 2 even on a page of size 1.
            Assert.Equal(2, api().GetAll(null, false, tag.ToUpper(), 1, 1).TotalCount);
            // The data type filter ignores case: "FLOW" finds the account saved as "Flow".
            Assert.Equal("tramluu" + tag, api().GetAll("FLOW", false, tag, 1, 10).ListData.Single().UserName);
            Assert.Empty(api().GetAll(null, true, tag, 1, 10).ListData);

            var found = api().GetById(rain.Id);
            // GetById hands the password back as it was saved.
            Assert.Equal("p@ss", found.Password);
            found.Status = true;
            found.WorkingDirectory = "/mua";
            Assert.Equal("/mua", api().Save(found).WorkingDirectory);
            // Turning Status on moves the account into the status-true listing, where lower-case
            // "rain" finds it.
            Assert.Equal(rain.Id, api().GetAll("rain", true, tag, 1, 10).ListData.Single().Id);

            Assert.Equal("Item Deleted", api().Delete(new DataTransmissionAccountDto { Id = rain.Id }));
            Assert.Empty(api().GetAll(null, true, tag, 1, 10).ListData);
            // The deleted account is counted again under status false, so delete here is expected
            // to switch the row off rather than drop it; page index 0 is passed and only
            // TotalCount is read.
            Assert.Equal(2, api().GetAll(null, false, tag, 0, 10).TotalCount);
            Assert.Equal("Invalid item", api().Delete(new DataTransmissionAccountDto { Id = 0 }));
        }

        [Fact]
        public void SavedPreDataIsListedByCodeAndTimeAndUpdated()
        {
            TestUsers.SignIn("tester");
            Func<StoragePreDataController> api = () => new StoragePreDataController();
            // The tag in the construction code keeps this test's rows apart, since the listing
            // filters by code.
            string code = "CT-" + TestUsers.Tag();
            var day = new DateTime(2024, 3, 1, 8, 0, 0);
            Assert.Equal("Cập nhật dữ liệu thành công!", api().Save(new List<StoragePreDataDto>
            {
                new StoragePreDataDto { ConstructionCode = code, ParameterName = "Q", Value = 12.5, Unit = "m3/s", Time = day },
                new StoragePreDataDto { ConstructionCode = code, ParameterName = "Q", Value = 13, Unit = "m3/s", Time = day.AddDays(1) }
            }));

            // Searching by the lower-cased code still matches, and values come back newest first,
            // 13 then 12.5, unlike the oldest-first lists of the other tests.
            var page = api().GetAll(code.ToLower(), day.Date, day.AddDays(30), 1, 10);
            Assert.Equal(new double?[] { 13, 12.5 }, page.ListData.Select(x => x.Value));
            Assert.All(page.ListData, x => Assert.Equal(new object[] { true, "tester" }, new object[] { x.Status, x.UserCreated }));
            Assert.Equal(12.5, api().GetAll(code, day.Date, day.AddDays(30), 2, 1).ListData.Single().Value);
            // Starting the range one hour after the first reading drops that reading, leaving only
            // the one taken a day later.
            Assert.Equal(13, api().GetAll(code, day.AddHours(1), day.AddDays(30), 1, 10).ListData.Single().Value);
            // Starting two days later also excludes the second reading, which falls one day after
            // the first.
            Assert.Equal(0, api().GetAll(code, day.AddDays(2), day.AddDays(30), 1, 10).TotalCount);

            // The last row of the newest-first page is the oldest reading, 12.5. Saving it back
            // with its Id changes its value in place, so the list still holds two rows, now 13 and
            // 99.
            var first = page.ListData.Last();
            first.Value = 99;
            Assert.Equal("Cập nhật dữ liệu thành công!", api().Save(new List<StoragePreDataDto> { first }));
            Assert.Equal(new double?[] { 13, 99 }, api().GetAll(code, day.Date, day.AddDays(30), 1, 10).ListData.Select(x => x.Value));
        }

        [Fact]
        public void SavedGroundwaterQualityIsListedByBasinAndRiverFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<ThongTinChatLuongNuocDuoiDatController> api = () => new ThongTinChatLuongNuocDuoiDatController();
            string tag = TestUsers.Tag();
            // The basin is written straight through the Entities context so the quality rows have
            // a real basin to join for BasinName; SaveChanges fills basin.Id.
            var basin = new Basin { Name = "Lưu vực Cả " + tag, Status = true, IsDeleted = false };
            using (var db = new Entities())
            {
                db.Basins.Add(basin);
                db.SaveChanges();
            }
            Assert.Equal("Đã thêm lưu vực mới", api().Save(new ThongTinChatLuongNuocDuoiDatDto
            {
                BasinCode = basin.Id, RiverCode = 1, ViTriQuanTrac = "Giếng QT1 " + tag, pHAvg = 6.8, AsenMax = 0.05
            }));
            api().Save(new ThongTinChatLuongNuocDuoiDatDto { BasinCode = basin.Id, RiverCode = 2, ViTriQuanTrac = "Giếng QT2 " + tag });

            // With 0 and 1 as the middle arguments, both wells of the basin are listed.
            var all = api().GetAll(basin.Id, 0, 1, true);
            Assert.Equal(2, all.TotalCount);
            Assert.All(all.ListData, x => Assert.Equal("Lưu vực Cả " + tag, x.BasinName));
            // Swapping the middle arguments to 1 and 0 leaves only the well saved with RiverCode
            // 1.
            Assert.Equal(1, api().GetAll(basin.Id, 1, 0, true).TotalCount);
            var one = api().GetAll(basin.Id, 1, 0, true).ListData.Single();
            Assert.Equal("Giếng QT1 " + tag, one.ViTriQuanTrac);

            var found = api().GetById(one.Id);
            // BasinName was not set on save; it is read back from the basin row inserted above.
            Assert.Equal(new object[] { 6.8, 0.05, "tester", "Lưu vực Cả " + tag },
                new object[] { found.pHAvg, found.AsenMax, found.CreatedUser, found.BasinName });
            found.NitratAvg = 3.2;
            Assert.Equal("Thông tin lưu vực đã được cập nhật", api().Save(found));
            Assert.Equal(3.2, api().GetById(one.Id).NitratAvg);

            Assert.Equal("Item Deleted", api().Delete(new ThongTinChatLuongNuocDuoiDatDto { Id = one.Id }));
            // After the first well is deleted, the same listing holds only the second.
            Assert.Equal("Giếng QT2 " + tag, api().GetAll(basin.Id, 0, 1, true).ListData.Single().ViTriQuanTrac);
            Assert.Equal("Invalid item", api().Delete(new ThongTinChatLuongNuocDuoiDatDto { Id = 0 }));
        }

        [Fact]
        public void SavedStationRecordsAreListedByTypeAndKeywordFoundAndDeleted()
        {
            TestUsers.SignIn("tester");
            Func<ThongTinDuLieuHoSoTramController> api = () => new ThongTinDuLieuHoSoTramController();
            string tag = TestUsers.Tag();
            var hanoi = api().Save(new ThongTinDuLieuHoSoTramDto
            {
                TenTaiLieuCongTrinhQuanTrac = "Hồ sơ trạm Hà Nội " + tag, LoaiHoSoTram = 1, KyHieuCongTrinh = "HN-01"
            });
            // Save answers with the stored DTO, already carrying Status true and the signed-in
            // creator.
            Assert.Equal(new object[] { true, "tester" }, new object[] { hanoi.Status, hanoi.CreatedUser });
            api().Save(new ThongTinDuLieuHoSoTramDto { TenTaiLieuCongTrinhQuanTrac = "Hồ sơ trạm Sơn Tây " + tag, LoaiHoSoTram = 2 });

            Assert.Equal(2, api().GetAll(0, true, tag.ToUpper(), 1, 1).TotalCount);
            Assert.Equal("Hồ sơ trạm Sơn Tây " + tag, api().GetAll(0, true, tag, 2, 1).ListData.Single().TenTaiLieuCongTrinhQuanTrac);
            // A type of 0 lists every LoaiHoSoTram, while 1 lists only the record saved with that
            // type.
            Assert.Equal(hanoi.Id, api().GetAll(1, true, tag, 1, 10).ListData.Single().Id);

            var found = api().GetById(hanoi.Id);
            Assert.Equal("HN-01", found.KyHieuCongTrinh);
            found.NguoiKiemTraHoSo = "Nguyễn Văn An";
            // Updating sets ModifiedUser from the signed-in user.
            Assert.Equal("tester", api().Save(found).ModifiedUser);
            Assert.Equal("Nguyễn Văn An", api().GetById(hanoi.Id).NguoiKiemTraHoSo);

            Assert.Equal("Deleted from db", api().Delete(new ThongTinDuLieuHoSoTramDto { Id = hanoi.Id }));
            // After "Deleted from db", only the second record counts under the tag.
            Assert.Equal(1, api().GetAll(0, true, tag, 1, 10).TotalCount);
            Assert.Equal("Invalid item", api().Delete(new ThongTinDuLieuHoSoTramDto { Id = 0 }));
        }

        [Fact]
        public void UploadedStationFileIsKeptAndDeleted()
        {
            string tag = TestUsers.Tag();
            string fileName = "ho-so-" + tag + ".pdf";
            using (var admin = LiveHost.Client(true))
            {
                var saved = admin.PostAsync("api/ThongTinDuLieuHoSoTram/save",
                    LiveHost.Json("{\"TenTaiLieuCongTrinhQuanTrac\":\"Hồ sơ tải lên " + tag + "\",\"LoaiHoSoTram\":1}")).Result;
                // JavaScriptSerializer reads the JSON number Id as an int, hence the direct cast.
                var id = (int)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(saved.Content.ReadAsStringAsync().Result)["Id"];
                string upload = "api/ThongTinDuLieuHoSoTram/upload?Id=" + id;

                // A multipart body with only a text field and no file part answers false.
                Assert.Equal("false", admin.PostAsync(upload, new MultipartFormDataContent { { new StringContent("x"), "note" } }).Result.Content.ReadAsStringAsync().Result);
                Assert.Equal("true", LiveHost.Upload(admin, upload, "file", fileName, "%PDF-1.4").Content.ReadAsStringAsync().Result);
                // The stored file name is the record Id, an underscore and the uploaded name; for
                // Id 15 and "ho-so-x.pdf" it is "15_ho-so-x.pdf".
                Assert.Contains("\"FilePDF\":\"" + id + "_" + fileName + "\"", admin.GetStringAsync("api/ThongTinDuLieuHoSoTram/getbyid?Id=" + id).Result);

                string deleteFile = "api/ThongTinDuLieuHoSoTram/deletefile?FileName=" + id + "_" + fileName;
                Assert.Equal("true", admin.PostAsync(deleteFile, null).Result.Content.ReadAsStringAsync().Result);
                // Deleting the same file name a second time answers false, as the file is gone.
                Assert.Equal("false", admin.PostAsync(deleteFile, null).Result.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void GuestIsRefusedSavesAndDeletes()
        {
            // Every call below runs as the "guest" user set through TestUsers.SignIn.
            TestUsers.SignIn("guest");
            string tag = TestUsers.Tag();
            // Save answers differ in type between controllers, some text and some a DTO, so they
            // are gathered as objects; for the guest each must be null.
            Assert.All(new object[]
            {
                new BaoCaoBieuMauSoMotController().Save(new BaoCaoBieuMauSoMotDto { LuuVucSong = tag }),
                new BaoCaoBieuMauSoHaiController().Save(new BaoCaoBieuMauSoHaiDto { TenTram = tag }),
                new BaoCaoBieuMauSoBaController().Save(new BaoCaoBieuMauSoBaDto { LuuVucSong = tag }),
                new BaoCaoBieuMauSoBonController().Save(new BaoCaoBieuMauSoBonDto { LuuVucSong = tag }),
                new BaoCaoBieuMauSoNamController().Save(new BaoCaoBieuMauSoNamDto { TenTram = tag }),
                new DanhMucAoHoController().Save(new DanhMucAoHoDto { MaHo = tag }),
                new DanhMucSongNoiTinhController().Save(new DanhMucSongNoiTinhDto { MaSong = tag }),
                new DataTransmissionController().Save(new DataTransmissionAccountDto { UserName = tag }),
                new ThongTinChatLuongNuocDuoiDatController().Save(new ThongTinChatLuongNuocDuoiDatDto { ViTriQuanTrac = tag }),
                new ThongTinDuLieuHoSoTramController().Save(new ThongTinDuLieuHoSoTramDto { TenTaiLieuCongTrinhQuanTrac = tag })
            }, Assert.Null);
            // StoragePreData refuses by throwing rather than by answering null.
            Assert.Throws<UnauthorizedAccessException>(() => new StoragePreDataController().Save(new List<StoragePreDataDto> { new StoragePreDataDto { ConstructionCode = tag } }));

            // Distinct folds the ten delete answers into one entry, so any controller answering
            // something other than "Guest user" makes the array longer and fails.
            Assert.Equal(new[] { "Guest user" }, new[]
            {
                new BaoCaoBieuMauSoMotController().Delete(new BaoCaoBieuMauSoMotDto()),
                new BaoCaoBieuMauSoHaiController().Delete(new BaoCaoBieuMauSoHaiDto()),
                new BaoCaoBieuMauSoBaController().Delete(new BaoCaoBieuMauSoBaDto()),
                new BaoCaoBieuMauSoBonController().Delete(new BaoCaoBieuMauSoBonDto()),
                new BaoCaoBieuMauSoNamController().Delete(new BaoCaoBieuMauSoNamDto()),
                new DanhMucAoHoController().Delete(new DanhMucAoHoDto()),
                new DanhMucSongNoiTinhController().Delete(new DanhMucSongNoiTinhDto()),
                new DataTransmissionController().Delete(new DataTransmissionAccountDto()),
                new ThongTinChatLuongNuocDuoiDatController().Delete(new ThongTinChatLuongNuocDuoiDatDto()),
                new ThongTinDuLieuHoSoTramController().Delete(new ThongTinDuLieuHoSoTramDto())
            }.Distinct());
            // Nothing the guest tried to save is found by its tag, including pre-data searched
            // across a wide time range.
            Assert.Equal(0, new DanhMucAoHoController().GetAll(true, tag, 1, 10).TotalCount);
            Assert.Equal(0, new StoragePreDataController().GetAll(tag, new DateTime(2000, 1, 1), new DateTime(2100, 1, 1), 1, 10).TotalCount);
        }
    }
}
