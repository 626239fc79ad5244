/*
 * Manages station record documents: paged search filtered by record type and document name, lookup
 * by Id, insert-or-update, soft delete, and storage of PDF files under
 * /LocalFiles/pdf/StationFile/. Upload writes the first posted file to that folder and stores its
 * generated name in the record's FilePDF column. DeleteFile removes a named file from the same
 * folder. Save, Delete and Upload do nothing for guest users. Save treats a DTO whose Id already
 * exists as an update, and deleted rows stay in the table flagged IsDeleted.
 */
using System;
using WaterResource.Service.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class ThongTinDuLieuHoSoTramService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<ThongTinDuLieuHoSoTramDto> GetAll(int LoaiHoSoTram, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            var query = from m in db.ThongTinDuLieuHoSoTrams.OrderBy(t => t.Id)
                        where m.Status == Status && m.IsDeleted == false
                        select m;
            // Zero or a negative type means no type filter; for example, 2 keeps only records of
            // type 2.
            if (LoaiHoSoTram > 0)
            {
                query = query.Where(x => x.LoaiHoSoTram == LoaiHoSoTram);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                // Only the document name column is searched, case-insensitively.
                query = query.Where(x => x.TenTaiLieuCongTrinhQuanTrac.ToLower().Contains(mykeyword));
            }
            totalItems = query.Count();
            //Neu PageSize = 0: tra ve tat ca
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // With PageIndex 2 and PageSize 15 this skips 15 rows and returns rows 16 to 30.
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<ThongTinDuLieuHoSoTramDto> lstItemsResult = query.ToList().Select(s =>
            {
                var myItem = new ThongTinDuLieuHoSoTramDto(s, true);
                return myItem;
            }).ToList();
            return new PageResponseDto<ThongTinDuLieuHoSoTramDto>(lstItemsResult, totalItems);
        }

        public ThongTinDuLieuHoSoTramDto GetById(int Id)
        {
            var item = (from m in db.ThongTinDuLieuHoSoTrams where m.Id == Id select m).FirstOrDefault();
            ThongTinDuLieuHoSoTramDto result = new ThongTinDuLieuHoSoTramDto(item, true);
            return result;
        }

        public ThongTinDuLieuHoSoTramDto Save(ThongTinDuLieuHoSoTramDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isExist = false;
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                ThongTinDuLieuHoSoTram item = new ThongTinDuLieuHoSoTram();
                // The entity comes wholly from the DTO; on update every mapped column is
                // overwritten with the values the conversion produced.
                item = dto.ToThongTinDuLieuHoSoTram();
                if (isExist == false)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ThongTinDuLieuHoSoTrams.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                ThongTinDuLieuHoSoTramDto result = new ThongTinDuLieuHoSoTramDto(item, true);
                return result;
            }
            return null;
        }

        public string Delete(ThongTinDuLieuHoSoTramDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {

                    int Id = Convert.ToInt32(dto.Id);
                    // Reloaded from the context so only the two flags change; any PDF on disk is
                    // left in place.
                    ThongTinDuLieuHoSoTram item = (from m in db.ThongTinDuLieuHoSoTrams where m.Id == Id select m).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

        public bool ExistItem(ThongTinDuLieuHoSoTramDto dto)
        {
            return db.ThongTinDuLieuHoSoTrams.Any(x => x.Id == dto.Id);
        }

        public bool Upload(int Id)
        {
            if (userRightService.IsGuestUser(user))
            {
                return false;
            }
            var httpRequest = HttpContext.Current;
            if (httpRequest.Request.Files.Count > 0)
            {
                HttpPostedFile file = HttpContext.Current.Request.Files[0];
                // Files whose length is zero are rejected before anything is written.
                if (file.ContentLength == 0 || file == null)
                {
                    return false;
                }
                var folderPath = "/LocalFiles/pdf/StationFile/";

                // MapPath turns the virtual folder into a physical path, and the folder is created
                // on the first upload.
                if (!Directory.Exists(HostingEnvironment.MapPath(folderPath)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(folderPath));
                }
                // Prefixing the Id keeps names from different records apart: Id 7 with an upload
                // named report.pdf becomes 7_report.pdf, and GetFileName drops any client-side
                // directory part.
                var fileName = Id.ToString() + "_" + Path.GetFileName(file.FileName);
                var path = Path.Combine(HostingEnvironment.MapPath(folderPath), fileName);
                // The file is written before the record is looked up, so it is on disk even if the
                // later save fails.
                file.SaveAs(path);

                var item = (from p in db.ThongTinDuLieuHoSoTrams where p.Id == Id select p).FirstOrDefault();
                // Only the generated name is stored, not the full path, which is the same
                // folder-relative form DeleteFile takes.
                item.FilePDF = fileName;
                item.ModifiedTime = DateTime.Now;
                item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            return false;
        }

        public bool DeleteFile(string fileName)
        {
            var folderPath = "/LocalFiles/pdf/StationFile/";
            // Deletes only when the name is non-empty, CommonClass.IsInFolder accepts the combined
            // path for that folder, and the file exists; any failing check returns false without
            // touching the disk.
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(HostingEnvironment.MapPath(folderPath), Path.Combine(HostingEnvironment.MapPath(folderPath), fileName)) && File.Exists(Path.Combine(HostingEnvironment.MapPath(folderPath), fileName)))
            {
                // The record's FilePDF value is not changed here.
                System.IO.File.Delete(Path.Combine(HostingEnvironment.MapPath(folderPath), fileName));
                return true;
            }
            return false;
        }
    }
}
