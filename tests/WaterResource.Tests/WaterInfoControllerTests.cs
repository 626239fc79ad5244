/*
 * Exercises the water-resource API controllers end to end. Most tests sign in a user, save a DTO
 * through a controller, then read it back through the same controller's list and by-id methods.
 * They filter on a fresh tag or random code, so Assert.Single proves the saved row is the one
 * found. The file tests instead post to a running host through LiveHost.Client, check what lands
 * on disk, and delete what they made. One test feeds names that climb with "../" to the upload,
 * folder and delete routes and checks that nothing is made or removed outside each route's folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class WaterInfoControllerTests
    {
        /// <summary>
        /// Returns a number in [1000000, int.MaxValue) to use as a foreign key or type value, so
        /// that filtering on it should match only the row the test saves.
        /// </summary>
        private static int NewCode()
        {
            return new Random().Next(1000000, int.MaxValue);
        }

        /// <summary>
        /// Inserts an active, undeleted Basin whose code is the tag and whose name ends with it.
        /// SaveChanges runs before return so basin.Id is filled in for the DTOs that point at it;
        /// the context is disposed on return, so callers use only the entity's Id.
        /// </summary>
        private static Basin NewBasin(string tag)
        {
            using (var db = new Entities())
            {
                var basin = new Basin { Name = "Lưu vực sông Cầu " + tag, BasinCode = tag, Status = true, IsDeleted = false };
                db.Basins.Add(basin);
                db.SaveChanges();
                return basin;
            }
        }

        [Fact]
        public void SavedConstructionDetailIsListedForItsConstruction()
        {
            // Signs in first because the saved row's CreatedUser is later expected to be "tester".
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int constructionId = NewCode();
            var dto = new ConstructionDetailDto { ConstructionId = constructionId, AquiferId = 4, Name = "Giếng khoan " + tag, Location = "Xã Tân Lập", MiningMaxFlow = 250, PumpCapacity = 30 };
            Assert.Equal("Thêm mới hạng mục công trình thành công!", new ConstructionDetailController().Save(dto));

            // Page 1 of size 10, filtered by the random construction id and the tag; Assert.Single
            // fails on zero matches as well as on several.
            var listed = Assert.Single(new ConstructionDetailController().GetAll(constructionId, true, tag, 1, 10).ListData);
            Assert.Equal("Giếng khoan " + tag, listed.Name);
            Assert.Equal(4, listed.AquiferId);
            Assert.Equal(250, listed.MiningMaxFlow);
            // Reloads the row by id to show that CreatedUser came from the signed-in user rather
            // than from the DTO.
            Assert.Equal("tester", new ConstructionDetailController().GetById(listed.Id).CreatedUser);
        }

        [Fact]
        public void SavedFileAttachmentIsListedForItsDocument()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int documentId = NewCode();
            var dto = new FileAttachmentDto { DocumentId = documentId, AttachmentType = 1, FileName = tag + ".pdf", FileDescription = "Quyết định " + tag, FileUrl = "/LocalFiles/DocumentFiles/" + tag + ".pdf" };
            // Save answers with a message string, not the saved entity, so the new id is only
            // known from the listing.
            Assert.Equal("Đã thêm mới", new FileAttachmentController().Save(dto));

            var page = new FileAttachmentController().GetAll(documentId, 1, 10);
            var listed = Assert.Single(page.ListData);
            // A TotalCount of 1 shows the count agrees with the single row on the page.
            Assert.Equal(1, page.TotalCount);
            Assert.Equal("Quyết định " + tag, listed.FileDescription);
            Assert.Equal(tag + ".pdf", new FileAttachmentController().GetById(listed.Id).FileName);
        }

        [Fact]
        public void WordTemplateIsConvertedToPdfByTheLiveHost()
        {
            // A fresh code makes the generated file name unique to this run.
            string code = "SV" + TestUsers.Tag();
            using (var http = LiveHost.Client(true))
            {
                // The post has no body; the only input is the StudentCode query value.
                var answer = http.PostAsync("api/FileAttachment/convertwordtopdf?StudentCode=" + code, null).Result;
                string body = answer.Content.ReadAsStringAsync().Result;
                Assert.True(answer.IsSuccessStatusCode, body);
                var now = DateTime.Now;
                string pdf = new JavaScriptSerializer().Deserialize<string>(body);
                // The day and month are not zero-padded, so for code SVabc on 5 March the expected
                // path is "/LocalFiles/2021/SVabc-5-3-" plus the year plus ".pdf". The folder is
                // fixed at 2021 while the suffix uses the current year.
                Assert.Equal("/LocalFiles/2021/" + code + "-" + now.Day + "-" + now.Month + "-" + now.Year + ".pdf", pdf);

                // Trimming the leading slash makes the path relative to the client's base address,
                // so the file is fetched from the same host.
                var file = http.GetAsync(pdf.TrimStart('/')).Result;
                Assert.True(file.IsSuccessStatusCode);
                // The first four bytes must be the ASCII "%PDF" signature that opens every PDF
                // file.
                Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(file.Content.ReadAsByteArrayAsync().Result, 0, 4));
                // deletefile takes the name relative to LocalFiles, so the "/LocalFiles/" prefix
                // is cut off, leaving, for example, "2021/SVabc-5-3-…pdf".
                http.PostAsync("api/FileAttachment/deletefile?fileName=" + pdf.Substring("/LocalFiles/".Length), null).Wait();
            }
        }

        [Fact]
        public void Base64FileIsStoredInTheFolderOfTheYear()
        {
            string name = TestUsers.Tag() + ".txt";
            string year = DateTime.Now.Year.ToString();
            using (var http = LiveHost.Client(true))
            {
                // The JSON is built by hand. The content is the UTF-8 bytes of a non-ASCII word in
                // base64, so reading it back checks that the bytes survive unchanged.
                var answer = http.PostAsync("api/FileAttachment/uploadfile", LiveHost.Json("{\"FileName\":\"" + name + "\",\"Base64Content\":\"" + Convert.ToBase64String(Encoding.UTF8.GetBytes("nước")) + "\"}")).Result;
                string body = answer.Content.ReadAsStringAsync().Result;
                Assert.True(answer.IsSuccessStatusCode, body);
                // The answer is a JSON string holding the full server path. The test opens that
                // path directly, so host and test must share a filesystem.
                string path = new JavaScriptSerializer().Deserialize<string>(body);
                // Only the part from the last "LocalFiles" onward is compared, so the check holds
                // wherever the host's root sits.
                Assert.Equal(Path.Combine("LocalFiles", year, name), path.Substring(path.LastIndexOf("LocalFiles")));
                Assert.Equal("nước", File.ReadAllText(path));

                // Cleanup removes the file by its year-relative name, then removes the year folder
                // by its full path.
                http.PostAsync("api/FileAttachment/deletefile?fileName=" + year + "/" + name, null).Wait();
                http.PostAsync("api/FileAttachment/deletefolder?folderName=" + Uri.EscapeDataString(Path.GetDirectoryName(path)), null).Wait();
            }
        }

        [Fact]
        public void FolderMadeByCreateFolderIsDeleted()
        {
            string name = TestUsers.Tag();
            using (var http = LiveHost.Client(true))
            {
                // With an empty curentFolder the answer is a JSON array; Single requires exactly
                // one entry, the base folder the new folder was made under.
                string made = http.PostAsync("api/FileAttachment/creatfolder?curentFolder=&newFolderName=" + name, null).Result.Content.ReadAsStringAsync().Result;
                string baseFolder = new JavaScriptSerializer().Deserialize<string[]>(made).Single();
                string folder = Path.Combine(baseFolder, name);
                Assert.True(Directory.Exists(folder));
                // Passing the new folder's full path as curentFolder makes the child "con" inside
                // it.
                http.PostAsync("api/FileAttachment/creatfolder?curentFolder=" + Uri.EscapeDataString(folder) + "&newFolderName=con", null).Wait();
                Assert.True(Directory.Exists(Path.Combine(folder, "con")));
                // The child is removed locally, so only the folder itself is left for the route to
                // delete.
                Directory.Delete(Path.Combine(folder, "con"));

                var answer = http.PostAsync("api/FileAttachment/deletefolder?folderName=" + Uri.EscapeDataString(folder), null).Result;
                string body = answer.Content.ReadAsStringAsync().Result;
                Assert.True(answer.IsSuccessStatusCode, body);
                // deletefolder answers with the parent folder, compared after trailing slashes are
                // trimmed from the base.
                Assert.Equal(baseFolder.TrimEnd('/'), new JavaScriptSerializer().Deserialize<string>(body));
                Assert.False(Directory.Exists(folder));
            }
        }

        // Names and folders that climb out of a route's folder write, make and delete nothing outside it.
        [Fact]
        public void FileRoutesKeepToTheirFolders()
        {
            string tag = TestUsers.Tag();
            // up(n) repeats "../" n times, for example up(3) gives "../../../".
            Func<int, string> up = n => string.Concat(Enumerable.Repeat("../", n));
            using (var http = LiveHost.Client(true))
            {
                // A folder name climbing one level is refused with a one-message array.
                string made = http.PostAsync("api/FileAttachment/creatfolder?curentFolder=&newFolderName=" + up(1) + tag, null).Result.Content.ReadAsStringAsync().Result;
                Assert.Equal(new[] { "Thư mục không hợp lệ !" }, new JavaScriptSerializer().Deserialize<string[]>(made));
                // An empty upload is made only to learn where stored files land; the file is
                // deleted at once.
                string stored = new JavaScriptSerializer().Deserialize<string>(http.PostAsync("api/FileAttachment/uploadfile",
                    LiveHost.Json("{\"FileName\":\"" + tag + ".txt\",\"Base64Content\":\"\"}")).Result.Content.ReadAsStringAsync().Result);
                File.Delete(stored);
                // Three ".." steps go from the stored file to its year folder, then to LocalFiles,
                // then to the folder holding LocalFiles; the later checks watch this folder.
                string sources = Path.GetFullPath(Path.Combine(stored, "..", "..", ".."));
                // Confirms the refused creatfolder left no folder named after the tag here.
                Assert.False(Directory.Exists(Path.Combine(sources, tag)));
                // An upload name that climbs two levels is refused with the JSON string "False".
                Assert.Equal("\"False\"", http.PostAsync("api/FileAttachment/uploadfile", LiveHost.Json("{\"FileName\":\"" + up(2) + tag + ".txt\",\"Base64Content\":\"\"}")).Result.Content.ReadAsStringAsync().Result);

                string outside = Path.Combine(sources, tag + ".pdf");
                // A decoy file and folder are planted outside the route folders; every following
                // route must leave them in place.
                File.WriteAllText(outside, "%PDF");
                Directory.CreateDirectory(Path.Combine(sources, tag));
                // deletefolder is aimed at the decoy folder by its full path; the folder must
                // still exist afterwards.
                http.PostAsync("api/FileAttachment/deletefolder?folderName=" + Uri.EscapeDataString(Path.Combine(sources, tag)), null).Wait();
                Assert.True(Directory.Exists(Path.Combine(sources, tag)));
                Directory.Delete(Path.Combine(sources, tag));
                // Each delete route is paired with its own number of "../" segments ahead of the
                // decoy's name.
                foreach (string route in new[]
                {
                    "FileAttachment/deletefile?fileName=" + up(1), "FilePDF/deletefile?fileName=" + up(2), "LicenseFee/deletefile?FileName=" + up(3),
                    "ThongTinDuLieuHoSoTram/deletefile?FileName=" + up(3), "GreenhouseGas/deletefile?fileName=" + up(4),
                    "LicenseKTTV/deletefile?FileName2=&FileName3=&FileName1=" + up(3), "Station/deletefile?FileName2=&FolderName=&FileName1=" + up(3),
                    "License/deletefile?FileName2=&FolderName=&FileName1=" + up(3), "KTTVDoc/deletefile?FolderName=&fileName=" + up(3),
                    "DuBaoKTTV/deletefile?FolderName=&fileName=" + up(3), "BDKHDoc/deletefile?FolderName=&fileName=" + up(3),
                    "BienDoiKhiHau/deletefile?FolderName=&fileName=" + up(3), "BaoCaoBieuMauKTTV/deletefile?FolderName=&fileName=" + up(3)
                })
                {
                    // The response is ignored; only the decoy file's survival is checked.
                    http.PostAsync("api/" + route + tag + ".pdf", null).Wait();
                    Assert.True(File.Exists(outside), route);
                }
                // The decoy is removed here, so any file found at that path later can only come
                // from an upload.
                File.Delete(outside);

                foreach (string route in new[] { "BaoCaoBieuMauKTTV", "BDKHDoc", "KTTVDoc", "DuBaoKTTV", "BienDoiKhiHau", "Station", "License" })
                {
                    // A FolderName that climbs three levels is refused with the body "false" and
                    // must not create the tag folder.
                    Assert.Equal("false", LiveHost.Upload(http, "api/" + route + "/upload?Id=0&Name=x&FolderName=" + up(3) + tag, "file", "x.pdf", "%PDF").Content.ReadAsStringAsync().Result);
                    Assert.False(Directory.Exists(Path.Combine(sources, tag)), route);
                }
                // These routes take the climb in the multipart file name instead, each with its
                // own depth.
                foreach (var (route, depth) in new[] { ("ThongTinDuLieuHoSoTram/upload?Id=0", 5), ("GreenhouseGas/upload?Id=0", 6), ("LicenseKTTV/upload?Id=0", 4),
                    ("OzonInformation/upload?Id=0", 5), ("FileAttachment/postdocumentfile?DocumentId=0&PortalId=0&AttachmentType=1", 4) })
                {
                    // The response is disposed unread; only the absence of the decoy path matters.
                    LiveHost.Upload(http, "api/" + route, "file", up(depth) + tag + ".pdf", "%PDF").Dispose();
                    Assert.False(File.Exists(outside), route);
                }
            }
        }

        [Fact]
        public void SavedFilePDFIsListedUnderItsType()
        {
            string id = "page-" + TestUsers.Tag();
            int type = NewCode();
            using (var db = new Entities())
            {
                // A row with this id and type is inserted directly, so the following Save works on
                // an existing row.
                db.FilePDFs.Add(new FilePDF { Id = id, Page = "Trang chủ", FileName = "cu.pdf", Type = type });
                db.SaveChanges();
            }
            TestUsers.SignIn("tester");

            var saved = new FilePDFController().Save(new FilePDFDto { Id = id, Page = "Giới thiệu", FileName = "moi.pdf", Type = type });
            // ModifiedUser being "tester" shows Save treated the DTO as an update of the existing
            // row.
            Assert.Equal("tester", saved.ModifiedUser);
            // A single row under the type shows the update did not add a second one.
            var listed = Assert.Single(new FilePDFController().List(type).ListData);
            Assert.Equal("Giới thiệu", listed.Page);
            Assert.Equal("moi.pdf", new FilePDFController().GetById(id, type).FileName);
        }

        [Fact]
        public void SavedSurveyfiguresDischargewaterIsListedByName()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            // Save returns the entity with its database Id assigned, hence the positive Id check.
            var saved = new SurveyfiguresDischargewaterController().Save(new SurveyfiguresDischargewaterDto { DischargeName = "Cống xả " + tag, DischargeLocation = "Phường 3", WastewaterFlow = "120 m3/ngày" });
            Assert.True(saved.Id > 0);

            var listed = Assert.Single(new SurveyfiguresDischargewaterController().GetAll(tag, true, 1, 10).ListData);
            Assert.Equal(saved.Id, listed.Id);
            Assert.Equal("120 m3/ngày", listed.WastewaterFlow);
        }

        [Fact]
        public void SavedSurveyfiguresSurfacewaterIsListedByRiver()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var saved = new SurveyfiguresSurfacewaterController().Save(new SurveyfiguresSurfacewaterDto { Location = "Cầu Mới", RiverName = "Sông Cầu " + tag, RiverWidth = "80 m" });
            Assert.True(saved.Id > 0);

            // The search term is lower case while the saved river name starts with a capital, so
            // the listing must match regardless of case.
            var listed = Assert.Single(new SurveyfiguresSurfacewaterController().GetAll("sông cầu " + tag, true, 1, 10).ListData);
            Assert.Equal(saved.Id, listed.Id);
            Assert.Equal("80 m", listed.RiverWidth);
        }

        [Fact]
        public void SavedThongTinChatLuongNuocMatIsListedForItsBasin()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var basin = NewBasin(tag);
            // BasinCode holds the basin's numeric Id, not its code string.
            var dto = new ThongTinChatLuongNuocMatDto { BasinCode = basin.Id, RiverCode = 2, StationId = 3, ViTriQuanTrac = "Cầu Gia Bảy " + tag, BOD5Avg = 6.5 };
            // Several unrelated controllers answer with the same success message.
            Assert.Equal("Đã thêm lưu vực mới", new ThongTinChatLuongNuocMatController().Save(dto));

            var listed = Assert.Single(new ThongTinChatLuongNuocMatController().GetAll(basin.Id, 2, 3, true).ListData);
            Assert.Equal("Cầu Gia Bảy " + tag, listed.ViTriQuanTrac);
            Assert.Equal(6.5, listed.BOD5Avg);
            // BasinName is not in the DTO that was saved; it must come from the Basin row made by
            // NewBasin.
            Assert.Equal("Lưu vực sông Cầu " + tag, listed.BasinName);
        }

        [Fact]
        public void SavedThongTinDanhGiaTiemNangNuocIsListedByAquifer()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm lưu vực mới", new ThongTinDanhGiaTiemNangNuocController().Save(new ThongTinDanhGiaTiemNangNuocDto { TangChuaNuoc = "qp " + tag, DienTich = 152.3, TruLuongDong = 41000 }));

            var listed = Assert.Single(new ThongTinDanhGiaTiemNangNuocController().GetAll(tag, true, 1, 10).ListData);
            Assert.Equal(152.3, listed.DienTich);
            Assert.Equal(41000, new ThongTinDanhGiaTiemNangNuocController().GetById(listed.Id).TruLuongDong);
        }

        [Fact]
        public void SavedThongTinKhaoSatDiaChatIsListedForItsSubzone()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int tieuVung = NewCode();
            Assert.Equal("Đã thêm lưu vực mới", new ThongTinKhaoSatDiaChatController().Save(new ThongTinKhaoSatDiaChatDto { TieuVung = tieuVung, VungDieuTra = "Vùng Đồng Hỷ " + tag, SoHieuLoKhoan = "LK-" + tag, ChieuSau = 45 }));

            var listed = Assert.Single(new ThongTinKhaoSatDiaChatController().GetAll(tieuVung, tag, true, 1, 10).ListData);
            Assert.Equal("LK-" + tag, listed.SoHieuLoKhoan);
            Assert.Equal(45, listed.ChieuSau);
        }

        [Fact]
        public void SavedThongTinSoLuongNuocDuoiDatIsListedForItsBasin()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var basin = NewBasin(tag);
            Assert.Equal("Đã thêm lưu vực mới", new ThongTinSoLuongNuocDuoiDatController().Save(new ThongTinSoLuongNuocDuoiDatDto { BasinCode = basin.Id, WaterLayerCode = 1, SoLuongGiengQuanTrac = "12", MucNuocTBKyBaoCao = 8.4 }));

            // Passes 0 for the other two filters, yet still expects the row whose WaterLayerCode
            // is 1.
            var listed = Assert.Single(new ThongTinSoLuongNuocDuoiDatController().GetAll(basin.Id, 0, 0, true).ListData);
            Assert.Equal("12", listed.SoLuongGiengQuanTrac);
            Assert.Equal(8.4, listed.MucNuocTBKyBaoCao);
            Assert.Equal("Lưu vực sông Cầu " + tag, listed.BasinName);
        }

        [Fact]
        public void SavedThongTinSoLuongNuocMatIsListedForItsBasinRiverAndStation()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var basin = NewBasin(tag);
            Assert.Equal("Đã thêm lưu vực mới", new ThongTinSoLuongNuocMatController().Save(new ThongTinSoLuongNuocMatDto { BasinCode = basin.Id, RiverCode = 5, StationId = 6, WNamTB = 1250, DuLieuThuThap = "Trạm Gia Bảy " + tag }));

            var listed = Assert.Single(new ThongTinSoLuongNuocMatController().GetAll(basin.Id, 5, 6, true).ListData);
            Assert.Equal(1250, listed.WNamTB);
            Assert.Equal("Trạm Gia Bảy " + tag, listed.DuLieuThuThap);
            Assert.Equal("Lưu vực sông Cầu " + tag, listed.BasinName);
        }

        [Fact]
        public void SavedTieuVungTNNIsListedByName()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm lưu vực mới", new TieuVungTNNController().Save(new TieuVungTNNDto { TenTieuVung = "tiểu vùng " + tag, DienTich = 320.5, LoaiTNN = "Nước mặt" }));

            // The tag is the search term; the remaining arguments are the same flags and page as
            // elsewhere.
            var page = new TieuVungTNNController().GetAll(true, tag, true, 1, 10);
            var listed = Assert.Single(page.ListData);
            Assert.Equal(320.5, listed.DienTich);
            Assert.Equal("Nước mặt", new TieuVungTNNController().GetById(listed.Id).LoaiTNN);
        }

        [Fact]
        public void SavedWaterResourcePlanningIsListedForItsType()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            int typeId = NewCode();
            var saved = new WaterResourcePlanningController().Save(new WaterResourcePlanningDto { TypeId = typeId, Basin = "sông công " + tag, I = 10, XII = 12, AverageYear = 11 });
            Assert.True(saved.Id > 0);

            var listed = Assert.Single(new WaterResourcePlanningController().GetAll(typeId, tag, true, 1, 10).ListData);
            Assert.Equal(saved.Id, listed.Id);
            Assert.Equal(11, listed.AverageYear);
            Assert.Equal(12, listed.XII);
        }

        [Fact]
        public void SavedWaterResourcesDataIsListed()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            Assert.Equal("Đã thêm lưu vực mới", new WaterResourcesDataController().Save(new WaterResourcesDataDto { ZoningPlanning = "Vùng " + tag, AdministrativeArena = "Đại Từ", Area = 574.3, Flow = 21.5 }));

            // No search term and a page size of 0 are passed. The row is then picked in memory by
            // its ZoningPlanning, since other rows may also be listed.
            var listed = new WaterResourcesDataController().GetAll(true, null, false, 1, 0).ListData.Single(x => x.ZoningPlanning == "Vùng " + tag);
            Assert.Equal(574.3, listed.Area);
            Assert.Equal("Đại Từ", new WaterResourcesDataController().GetById(listed.Id).AdministrativeArena);
            // A second row with a different tag is saved, so the next search must exclude it.
            new WaterResourcesDataController().Save(new WaterResourcesDataDto { ZoningPlanning = "Vùng " + TestUsers.Tag(), AdministrativeArena = "Phú Lương" });
            // Searching with the tag in upper case must return only the first row, which shows
            // that the search ignores case and filters out other rows.
            Assert.Equal(listed.Id, new WaterResourcesDataController().GetAll(true, tag.ToUpper(), false, 1, 0).ListData.Single().Id);
        }
    }
}
