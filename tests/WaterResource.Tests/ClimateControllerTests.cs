/*
 * Drives the climate and hydro-meteorological report controllers through direct calls against the
 * database, with one fact per controller. Each fact signs in as "tester" and saves a row whose
 * text carries a fresh tag. It then lists with that tag as the keyword and checks that the saved
 * row comes back alone. Some facts also read the row back with GetById or check its CreatedUser
 * stamp. The assertions use Single and exact TotalCount values, so they count on no other row in
 * the shared database containing the tag. Sign-in comes before Save because the saved rows are
 * expected to carry the signed-in user's name.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class ClimateControllerTests
    {
        [Fact]
        public void SavedBaoCaoBieuMauKTTVIsListedByTypeAndKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Save hands back the stored DTO with its new Id, which the list and GetById checks
            // below compare against.
            var saved = new BaoCaoBieuMauKTTVController().Save(new BaoCaoBieuMauKTTVDto { LoaiDuLieu = 2, TenDuLieu = "Báo cáo " + tag, NgayBanHanh = new DateTime(2020, 5, 1) });
            Assert.True(saved.Id > 0);

            // The first argument 2 matches the LoaiDuLieu saved above. Both the type filter and
            // the keyword on TenDuLieu must let the row through for TotalCount to be 1.
            var page = new BaoCaoBieuMauKTTVController().GetAll(2, true, tag, double.NaN, double.NaN, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(saved.Id, page.ListData.Single().Id);
            Assert.Equal("Báo cáo " + tag, new BaoCaoBieuMauKTTVController().GetById(saved.Id).TenDuLieu);
        }

        // The list filters on the river basin's name with its Keyword.
        [Fact]
        public void SavedBaoCaoBieuMauSoBayIsListed()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // This Save returns a confirmation string, not the DTO, so the new row's Id has to be
            // found through the list below.
            Assert.Equal("Đã thêm lưu vực mới", new BaoCaoBieuMauSoBayController().Save(new BaoCaoBieuMauSoBayDto { LuuVucSong = "Sông Hồng " + tag, DienTich = 12.5 }));

            // A null keyword with page size 0 is expected to list every row. That is why Single
            // needs its own predicate to pick this test's basin.
            var saved = new BaoCaoBieuMauSoBayController().GetAll(true, null, 1, 0).ListData.Single(x => x.LuuVucSong == "Sông Hồng " + tag);
            Assert.Equal(12.5, saved.DienTich);
            // CreatedUser is stamped from the "tester" sign-in at the top of the test.
            Assert.Equal("tester", saved.CreatedUser);
            // A second basin under a different tag gives the keyword filter a row to exclude. The
            // upper-cased tag on the next line then checks that the match ignores case and still
            // returns only the first row.
            new BaoCaoBieuMauSoBayController().Save(new BaoCaoBieuMauSoBayDto { LuuVucSong = "Sông Đà " + TestUsers.Tag() });
            Assert.Equal(saved.Id, new BaoCaoBieuMauSoBayController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Single().Id);
        }

        [Fact]
        public void SavedBaoCaoBieuMauSoMuoiHaiIsListed()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // This follows the river basin pattern, with the district name Huyen as the field the
            // keyword has to match.
            Assert.Equal("Đã thêm lưu vực mới", new BaoCaoBieuMauSoMuoiHaiController().Save(new BaoCaoBieuMauSoMuoiHaiDto { Huyen = "Huyện " + tag, SoCT = 4 }));

            var saved = new BaoCaoBieuMauSoMuoiHaiController().GetAll(true, null, 1, 0).ListData.Single(x => x.Huyen == "Huyện " + tag);
            Assert.Equal(4, saved.SoCT);
            Assert.Equal("Huyện " + tag, new BaoCaoBieuMauSoMuoiHaiController().GetById(saved.Id).Huyen);
            // The extra row under another tag must be left out of the upper-case keyword search
            // that follows.
            new BaoCaoBieuMauSoMuoiHaiController().Save(new BaoCaoBieuMauSoMuoiHaiDto { Huyen = "Huyện " + TestUsers.Tag() });
            Assert.Equal(saved.Id, new BaoCaoBieuMauSoMuoiHaiController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Single().Id);
        }

        [Fact]
        public void SavedBaoCaoBieuMauSoTamIsListed()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // The keyword has to match TangChuaNuoc. The "qp" row saved under another tag below is
            // expected to be left out.
            Assert.Equal("Đã thêm lưu vực mới", new BaoCaoBieuMauSoTamController().Save(new BaoCaoBieuMauSoTamDto { TangChuaNuoc = "qh " + tag, SoLuongGiengQT = 9 }));

            var saved = new BaoCaoBieuMauSoTamController().GetAll(true, null, 1, 0).ListData.Single(x => x.TangChuaNuoc == "qh " + tag);
            Assert.Equal(9, saved.SoLuongGiengQT);
            Assert.Equal("tester", saved.CreatedUser);
            new BaoCaoBieuMauSoTamController().Save(new BaoCaoBieuMauSoTamDto { TangChuaNuoc = "qp " + TestUsers.Tag() });
            Assert.Equal(saved.Id, new BaoCaoBieuMauSoTamController().GetAll(true, tag.ToUpper(), 1, 0).ListData.Single().Id);
        }

        [Fact]
        public void SavedBDKHDocIsListedByTypeAndKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new BDKHDocController().Save(new BDKHDocDto { TypeId = 3, Name = "Đề tài " + tag, Agency = "Viện KTTV" });
            Assert.True(saved.Id > 0);

            // The argument order differs from the report controllers: type, keyword, the flag,
            // then page and size.
            var page = new BDKHDocController().GetAll(3, tag, true, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal("Viện KTTV", page.ListData.Single().Agency);
        }

        [Fact]
        public void SavedBienDoiKhiHauIsListedByTypeAndKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new BienDoiKhiHauController().Save(new BienDoiKhiHauDto { LoaiDuLieu = 1, TenDuLieu = "Kịch bản " + tag });
            Assert.True(saved.Id > 0);

            var page = new BienDoiKhiHauController().GetAll(1, true, tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(saved.Id, page.ListData.Single().Id);
        }

        [Fact]
        public void SavedChuongTrinhKTTVIsListedByTypeAndKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new ChuongTrinhKTTVController().Save(new ChuongTrinhKTTVDto { LoaiDuLieu = 2, TenDuLieu = "Chương trình " + tag });
            Assert.True(saved.Id > 0);

            var page = new ChuongTrinhKTTVController().GetAll(2, true, tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(saved.Id, page.ListData.Single().Id);
        }

        [Fact]
        public void SavedClimateChangeStandardsSetIsListedByTypeAndStation()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // The station name carries the tag, and the list below finds the row with type 2 and
            // the tag as keyword.
            Assert.Equal("Đã thêm lưu vực mới", new ClimateChangeStandardsSetController().Save(new ClimateChangeStandardsSetDto { Station = "Trạm " + tag, TypeOfStandardsSet = 2, Jan = 16.4, Year = 23.5 }));

            var page = new ClimateChangeStandardsSetController().GetAll(2, true, tag, 1, 10);
            Assert.Equal(1, page.TotalCount);
            var saved = page.ListData.Single();
            Assert.Equal(16.4, saved.Jan);
            Assert.Equal("tester", saved.CreatedUser);
            // The same type and keyword with the flag set to false must give no rows, so a freshly
            // saved set only shows up under true.
            Assert.Equal(0, new ClimateChangeStandardsSetController().GetAll(2, false, tag, 1, 10).TotalCount);
        }

        [Fact]
        public void SavedDuBaoKTTVIsListedByTypeKeywordAndAgency()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new DuBaoKTTVController().Save(new DuBaoKTTVDto { LoaiDuBao = 1, TenBanTinDuBao = "Bản tin " + tag, CoQuanBanHanh = "Đài KTTV " + tag, NgayGuiBanTin = new DateTime(2021, 3, 2) });
            Assert.True(saved.Id > 0);

            // The agency filter "đài kttv" is lower case while the stored agency is "Đài KTTV "
            // plus the tag. The test therefore expects a case-insensitive substring match on
            // CoQuanBanHanh alongside the keyword.
            var page = new DuBaoKTTVController().GetAll(1, true, tag, "đài kttv", double.NaN, double.NaN, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(saved.Id, page.ListData.Single().Id);
        }

        [Fact]
        public void SavedGreenhouseGasIsListedByKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new GreenhouseGasController().Save(new GreenhouseGasDto { Organization = "Sở TNMT " + tag, InventoryMethodology = "IPCC 2006", Year = 2020 });
            Assert.True(saved.Id > 0);

            // The keyword must match the organization name. Reading Year 2020 back from the list
            // confirms that the numeric field survives the save.
            var page = new GreenhouseGasController().GetAll(tag, true, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(2020, page.ListData.Single().Year);
            Assert.Equal("Sở TNMT " + tag, new GreenhouseGasController().GetById(saved.Id).Organization);
        }

        [Fact]
        public void SavedKTTVDocIsListedByTypeAndKeyword()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new KTTVDocController().Save(new KTTVDocDto { TypeId = 3, Name = "Quyết định " + tag, DocNumber = "QD-" + tag, AgencyIssued = "Bộ TNMT" });
            Assert.True(saved.Id > 0);

            // The agency filter and the "qd-" keyword are lower case, against "Bộ TNMT" and "QD-"
            // in the saved row. Matching therefore has to ignore case on both the agency and
            // DocNumber.
            var page = new KTTVDocController().GetAll(3, "bộ tnmt", double.NaN, double.NaN, "qd-" + tag, true, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal(saved.Id, page.ListData.Single().Id);
            // Saving a document is expected to write a NotificationKTTV whose Item is the document
            // number. The test reads that notification straight from the Entities context.
            using (var db = new Entities())
            {
                Assert.Equal("đã thêm văn bản mới", db.NotificationKTTVs.Single(x => x.Item == "QD-" + tag).NotifyContent);
            }
        }

        [Fact]
        public void SavedOzonInformationIsListedByAgency()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // The DTO is built from an OzonInformation entity. The list below can only find it if
            // Agency carries over through that constructor.
            var saved = new OzonInformationController().Save(new OzonInformationDto(new OzonInformation { Agency = "Công ty " + tag }));
            Assert.True(saved.Id > 0);

            // Only Agency contains the tag, so the keyword must reach that field. CreatedUser
            // again reflects the tester sign-in.
            var page = new OzonInformationController().GetAll(tag, true, 1, 10);
            Assert.Equal(1, page.TotalCount);
            Assert.Equal("tester", page.ListData.Single().CreatedUser);
        }
    }
}
