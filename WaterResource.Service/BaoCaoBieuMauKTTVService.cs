/*
 * Lists, reads, saves and soft-deletes BaoCaoBieuMauKTTV rows, and stores one uploaded PDF per row
 * under a folder given by the caller. The current user name is taken from the HTTP context when
 * the service is built. Save and Delete pass that name to UserRightService.IsGuestUser and write
 * nothing for a guest. Delete clears Status and sets IsDeleted instead of removing the row, and
 * GetAll leaves out rows with IsDeleted set. Upload writes the first posted file to disk and then
 * records its name on the row; DeleteFile removes a file by name from the same folder tree.
 */
using System;
using WaterResource.Service.Common;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public  class BaoCaoBieuMauKTTVService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// This is read in a field initializer, so the service can only be built while
        /// HttpContext.Current exists, and the name stays fixed for the life of the instance.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<BaoCaoBieuMauKTTVDto> GetAll(int LoaiDuLieu, bool Status, string Keyword, double TuNgay, double DenNgay, int PageIndex, int PageSize)
        {
            int vTotalRecord = 0;
            // Status must match exactly, and rows with IsDeleted true never appear in the list.
            var query = db.BaoCaoBieuMauKTTVs.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            // A LoaiDuLieu of zero or less applies no type filter.
            if (LoaiDuLieu > 0)
            {
                query = query.Where(x => x.LoaiDuLieu == LoaiDuLieu);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TenDuLieu.ToLower().Contains(mykeyword));
            }
            // TuNgay is a count of milliseconds since 1970-01-01 00:00 local time, and NaN skips
            // this bound. For example, 86400000 gives 1970-01-02 00:00 local.
            if (!Double.IsNaN(TuNgay))
            {
                DateTime tuNgay = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(TuNgay);
                query = query.Where(x => x.NgayBanHanh >= tuNgay);
            }
            if (!Double.IsNaN(DenNgay))
            {
                // The upper bound counts from one day later than the lower bound. A DenNgay equal
                // to some day's midnight therefore admits every NgayBanHanh up to the next
                // midnight; for example, DenNgay 0 gives a limit of 1970-01-02 00:00.
                DateTime denNgay = new DateTime(1970, 1, 2, 0, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(DenNgay);
                query = query.Where(x => x.NgayBanHanh <= denNgay);
            }
            vTotalRecord = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }

                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var items = query.ToList().Select(s => new BaoCaoBieuMauKTTVDto(s, true)).ToList();
            return new PageResponseDto<BaoCaoBieuMauKTTVDto>(items, vTotalRecord);
        }

        public BaoCaoBieuMauKTTVDto GetById(int Id)
        {
            var item = db.BaoCaoBieuMauKTTVs.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauKTTVDto(item, true);
        }
        public BaoCaoBieuMauKTTVDto Save(BaoCaoBieuMauKTTVDto dto)
        {
            if(!userRightService.IsGuestUser(user)) {
                bool isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                BaoCaoBieuMauKTTV item = new BaoCaoBieuMauKTTV();
                item = dto.ToBaoCaoBieuMauKTTV();
                if (!isUpdate)
                {
                    // New rows always start active and not deleted, whatever the DTO says. Updates
                    // keep whatever Status and IsDeleted the DTO carries.
                    item.Status = true;
                    item.IsDeleted = false;
                    db.BaoCaoBieuMauKTTVs.Add(item);
                    db.SaveChanges();

                }
                else
                {
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                // The returned DTO is built from the entity after SaveChanges has run.
                return new BaoCaoBieuMauKTTVDto(item, true);
            }

            // A guest caller gets null and nothing is written.
            return null;
        }

        public string Delete(BaoCaoBieuMauKTTVDto dto)
        {
            if (!userRightService.IsGuestUser(user)) {
                if (ExistItem(dto))
                {
                    // The DTO's Id is converted to int for the lookup against the entity key.
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.BaoCaoBieuMauKTTVs.Where(x => x.Id == id).FirstOrDefault();
                    // This is a soft delete: the row stays in the table but GetAll no longer
                    // returns it.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                else
                    return "Invalid item";
            }
            return "Guest user";
        }
        public bool ExistItem(BaoCaoBieuMauKTTVDto dto)
        {
            return db.BaoCaoBieuMauKTTVs.Any(x => x.Id == dto.Id);
        }

        public bool Upload(int Id, string FolderName)
        {
            var httpRequest = HttpContext.Current;
            // If no file was posted, the method returns false and changes nothing.
            if (httpRequest.Request.Files.Count > 0)
            {
                var FileObj = HttpContext.Current.Request.Files[0];
                if (FileObj.ContentLength == 0 || FileObj == null) return false;
                string _FolderPath = "/LocalFiles/pdf/BaoCaoBieuMauKTTV/" + FolderName;
                // FolderName is added to the base folder, and the upload stops before any
                // directory is created if IsInFolder rejects the mapped target against the base
                // folder.
                if (!CommonClass.IsInFolder(System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/BaoCaoBieuMauKTTV/"), System.Web.Hosting.HostingEnvironment.MapPath(_FolderPath))) return false;
                if (!System.IO.Directory.Exists(System.Web.Hosting.HostingEnvironment.MapPath(_FolderPath)))
                {
                    System.IO.Directory.CreateDirectory(System.Web.Hosting.HostingEnvironment.MapPath(_FolderPath));
                }
                // The stored name is the row Id, an underscore and the client file name with any
                // path removed. For example, Id 12 and "a.pdf" give "12_a.pdf".
                var strName = Id.ToString() + "_" + System.IO.Path.GetFileName(FileObj.FileName);
                var fullPath = System.IO.Path.Combine(System.Web.Hosting.HostingEnvironment.MapPath(_FolderPath), strName);
                // The file is saved first; then the row is loaded and gets the file name, the
                // modified time and the current user.
                FileObj.SaveAs(fullPath);
                var item = db.BaoCaoBieuMauKTTVs.Where(x => x.Id == Id).FirstOrDefault();
                item.FilePDF = strName;
                item.ModifiedTime = DateTime.Now;
                item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            return false;
        }
        public bool DeleteFile(string fileName,string FolderName)
        {
            var folderFile = System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/BaoCaoBieuMauKTTV/" + FolderName);
            // The file name joined to the folder must pass IsInFolder against the base folder. An
            // empty file name returns false.
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/BaoCaoBieuMauKTTV/"), System.IO.Path.Combine(folderFile, fileName)))
            {
                // A file that is not there also returns false, so false does not say which check
                // failed.
                if (System.IO.File.Exists(System.IO.Path.Combine(folderFile, fileName)))
                {
                    System.IO.File.Delete(System.IO.Path.Combine(folderFile, fileName));
                    return true;
                }
            }
            return false;
        }
    }
}
