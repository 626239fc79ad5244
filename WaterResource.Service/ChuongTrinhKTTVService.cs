/*
 * Manages ChuongTrinhKTTV records through the Entities context: a filtered, paged listing, lookup
 * by Id, insert-or-update, soft delete, and attaching a PDF stored on disk under
 * /LocalFiles/pdf/ChuongTrinhKTTV/. Save and Delete first ask UserRightService whether the user
 * captured when the service was constructed is a guest, and do nothing for guests. Both use
 * ExistItem on dto.Id to choose between the new-record path and the existing-record path. Upload
 * writes the file and then stores its name in FilePDF, while DeleteFile removes only the file and
 * leaves FilePDF as it is.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Linq;
using System.Web;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class ChuongTrinhKTTVService
    {
        /// <summary>
        /// One context per service instance, shared by all methods, so entities loaded or attached
        /// by one call stay tracked for later calls on the same instance.
        /// </summary>
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read from the HTTP context when the service is constructed, so the service must be
        /// created inside a request; the guest checks use this value, while the audit fields read
        /// the name again at write time.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        /// <summary>
        /// Returns one page of records matching Status and not soft-deleted, plus the total before
        /// paging; a LoaiDuLieu of 0 or less skips the type filter, and an empty Keyword skips the
        /// case-insensitive substring match on TenDuLieu.
        /// </summary>
        public PageResponseDto<ChuongTrinhKTTVDto> GetAll(int LoaiDuLieu, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int total = 0;
            var query = db.ChuongTrinhKTTVs
                .OrderBy(t => t.Id)
                .Where(x => x.Status == Status && x.IsDeleted == false);

            if (LoaiDuLieu > 0)
            {
                query = query.Where(x => x.LoaiDuLieu == LoaiDuLieu);
            }

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TenDuLieu.ToLower().Contains(mykeyword));
            }

            // Counted before Skip/Take so the total covers every matching row, not just the
            // returned page.
            total = query.Count();

            // A PageSize of 0 or less returns every match unpaged. Example: PageIndex 3 with
            // PageSize 10 skips 20 rows and takes rows 21 to 30, and a PageIndex of 0 is treated
            // as 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // ToList runs the SQL query first, so the Dto constructor runs in memory and is not
            // translated to SQL.
            var data = query.ToList().Select(s => new ChuongTrinhKTTVDto(s, true)).ToList();

            return new PageResponseDto<ChuongTrinhKTTVDto>(data, total);
        }
        public ChuongTrinhKTTVDto GetById(int Id)
        {
            var item = db.ChuongTrinhKTTVs.Where(x => x.Id == Id).FirstOrDefault();
            return new ChuongTrinhKTTVDto(item, true);
        }
        /// <summary>
        /// Inserts when no row has dto.Id, otherwise updates that row; returns the saved record as
        /// a Dto, or null for a guest.
        /// </summary>
        public ChuongTrinhKTTVDto Save(ChuongTrinhKTTVDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool existItemFlag = false;
                if (ExistItem(dto))
                {
                    existItemFlag = true;
                }
                ChuongTrinhKTTV item = new ChuongTrinhKTTV();
                item = dto.ToChuongTrinhKTTV();
                if (existItemFlag == false)
                {
                    // New records start active and not deleted, with the created and modified
                    // audit fields set to the current time and user.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ChuongTrinhKTTVs.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Attaching the mapped object as Modified updates the row with that Id using
                    // every mapped column as the dto supplied it, including the created audit
                    // fields.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new ChuongTrinhKTTVDto(item, true);
            }
            return null;
        }
        /// <summary>
        /// Soft delete: sets Status false and IsDeleted true so GetAll no longer lists the record,
        /// and keeps the row in the table; returns a status string describing the outcome.
        /// </summary>
        public string Delete(ChuongTrinhKTTVDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int id = Convert.ToInt32(dto.Id);
                    var item = db.ChuongTrinhKTTVs.Where(x => x.Id == id).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest user";
        }
        public bool ExistItem(ChuongTrinhKTTVDto dto)
        {
            bool check = false;
            int count = db.ChuongTrinhKTTVs.Where(x => x.Id == dto.Id).Count();
            if (count > 0) check = true;
            return check;
        }
        /// <summary>
        /// Saves the first file of the current request as Id, an underscore and the original name
        /// inside the FolderName subfolder, then records that name in FilePDF. Example: Id 7 and
        /// report.pdf become 7_report.pdf. Returns false when there is no file, the file is empty,
        /// or CommonClass.IsInFolder rejects a path.
        /// </summary>
        public bool Upload(int Id, string FolderName)
        {
            var httpRequest = HttpContext.Current;
            if (httpRequest.Request.Files.Count > 0)
            {
                var postedFile = HttpContext.Current.Request.Files[0];
                if (postedFile.ContentLength == 0 || postedFile == null)
                {
                    return false;
                }
                else
                {
                    var rootFolder = System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/ChuongTrinhKTTV/");
                    string pathfolder = String.Concat("/LocalFiles/pdf/ChuongTrinhKTTV/" + FolderName);
                    var physicalFolder = System.Web.Hosting.HostingEnvironment.MapPath(pathfolder);
                    // The target folder must pass IsInFolder against the root, and the file path
                    // must pass it against that folder, before anything is written.
                    if (!CommonClass.IsInFolder(rootFolder, physicalFolder))
                    {
                        return false;
                    }
                    // GetFileName drops any directory part the client sent with the file name, so
                    // only the last segment is kept.
                    var filename = Id.ToString() + "_" + System.IO.Path.GetFileName(postedFile.FileName);
                    var filePath = System.IO.Path.Combine(physicalFolder, filename);
                    if (!CommonClass.IsInFolder(physicalFolder, filePath))
                    {
                        return false;
                    }
                    // Created on the first upload to this folder; CreateDirectory also creates any
                    // missing parent folders.
                    if (!System.IO.Directory.Exists(physicalFolder))
                    {
                        System.IO.Directory.CreateDirectory(physicalFolder);
                    }
                    postedFile.SaveAs(filePath);

                    // The file is already on disk before the record is loaded and its FilePDF and
                    // modified audit fields are updated.
                    var item = db.ChuongTrinhKTTVs.Where(x => x.Id == Id).FirstOrDefault();
                    item.FilePDF = filename;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Deletes fileName from the FolderName subfolder; returns true only when the file existed
        /// and was removed, and false for an empty name, a path rejected by IsInFolder, or a
        /// missing file.
        /// </summary>
        public bool DeleteFile(string fileName, string FolderName)
        {
            var rootFolder = System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/ChuongTrinhKTTV/");
            var path = System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/ChuongTrinhKTTV/" + FolderName);
            if (!String.IsNullOrEmpty(fileName))
            {
                var fullPath = System.IO.Path.Combine(path, fileName);
                if (!CommonClass.IsInFolder(rootFolder, path) || !CommonClass.IsInFolder(path, fullPath))
                {
                    return false;
                }
                if (System.IO.File.Exists(fullPath))
                {
                    System.IO.File.Delete(fullPath);
                    return true;
                }
            }
            return false;
        }
    }
}
