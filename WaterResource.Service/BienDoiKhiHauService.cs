/*
 * Serves list, lookup, save, soft-delete and PDF attachment operations for BienDoiKhiHau records
 * through an Entity Framework context, mapping rows to and from BienDoiKhiHauDto. Each instance
 * holds its own context and reads the current request's user name when it is constructed, so it
 * must be created inside an HTTP request. Writes pass a guest check first, and ExistItem decides
 * between insert and update. Upload stores a posted file in a folder beneath
 * /LocalFiles/pdf/BienDoiKhiHau/ and records only the bare file name on the row, so DeleteFile
 * must be given the same FolderName to find the file again.
 */
using System;
using WaterResource.Service.Common;
using System.IO;
using System.Linq;
using System.Web;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web.Hosting;

namespace WaterResource.Service
{
    public class BienDoiKhiHauService
    {
        /// <summary>
        /// One context per service instance, and every method here queries and saves through it.
        /// </summary>
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once when the service is constructed, so the guest checks in Save and Delete use
        /// the user of the request that created the instance.
        /// </summary>
        readonly string user = System.Web.HttpContext.Current.User.Identity.Name;

        public PageResponseDto<BienDoiKhiHauDto> GetAll(int LoaiDuLieu, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int total = 0;
            //Truy vấn danh sách
            var query = db.BienDoiKhiHaus.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            // A LoaiDuLieu of zero or below means no type filter.
            if (LoaiDuLieu > 0)
            {
                query = query.Where(x => x.LoaiDuLieu == LoaiDuLieu);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                // Lowercasing both sides makes the substring match case-insensitive; for example
                // the keyword "ABC" matches a TenDuLieu containing "abc".
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TenDuLieu.ToLower().Contains(mykeyword));
            }
            // Counted after filtering but before paging, so total reports every match and not just
            // the rows on this page.
            total = query.Count();

            #region phan trang //neu PageSize =0 thi hien thi tat ca
            if (PageSize > 0)
            {
                // A PageIndex below 1 is treated as 1. For PageIndex 3 and PageSize 10 this skips
                // 20 rows and takes rows 21 to 30, while a PageSize of 0 or less skips paging so
                // every match is returned.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            #endregion


            // ToList runs the SQL first, and the DTOs are built in memory afterwards because their
            // constructor cannot be translated into a database query.
            var result = query
               .ToList()
               .Select(s =>
               {
                   var item = new BienDoiKhiHauDto(s, true);
                   return item;
               }).ToList();
            return new PageResponseDto<BienDoiKhiHauDto>(result, total);
        }
        public BienDoiKhiHauDto GetById(int Id)
        {
            var data = db.BienDoiKhiHaus.Where(x => x.Id == Id).FirstOrDefault();
            return new BienDoiKhiHauDto(data, true);
        }
        public BienDoiKhiHauDto Save(BienDoiKhiHauDto dto)
        {
            // Guests get null back and nothing is written.
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                // A row that already has the DTO's Id makes this an update; any other Id makes it
                // an insert.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var item = new BienDoiKhiHau();
                item = dto.ToBienDoiKhiHau();
                // New rows start active and not deleted, with both the creation and the
                // modification stamps set to now and the current user.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.BienDoiKhiHaus.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the whole entity Modified makes EF write every mapped property of
                    // item, not only the modification stamps, so the other fields hold whatever
                    // the DTO converter produced.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new BienDoiKhiHauDto(item, true);
            }
            else return null;
        }
        public string Delete(BienDoiKhiHauDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // ExistItem matches on Id alone, so a row that was already soft-deleted passes
                // this check too.
                if (ExistItem(dto))
                {
                    int id = Convert.ToInt32(dto.Id);
                    BienDoiKhiHau item = db.BienDoiKhiHaus.Where(x => x.Id == id).FirstOrDefault();
                    // Deletion is soft: the row stays in the table with Status false and IsDeleted
                    // true, which keeps it out of GetAll whichever Status is requested.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                else return "Invalid item";
            }
            else return "Guest user";
        }
        public bool ExistItem(BienDoiKhiHauDto dto)
        {
            return db.BienDoiKhiHaus.Any(x => x.Id == dto.Id);
        }

        public bool Upload(int Id, string FolderName)
        {
            HttpContext httpContext = HttpContext.Current;
            // Only the first posted file is used. When no files are posted, the method returns
            // false and nothing changes.
            if (httpContext.Request.Files.Count > 0)
            {
                HttpPostedFile file = HttpContext.Current.Request.Files[0];
                if (file.ContentLength == 0 || file == null)//Không cho upload files rỗng 
                {
                    return false;
                }
                string docfile = @"/LocalFiles/pdf/BienDoiKhiHau/" + FolderName;
                // The folder built from FolderName must pass CommonClass.IsInFolder against the
                // base folder, otherwise the method returns false before any folder or file is
                // created.
                if (!CommonClass.IsInFolder(HostingEnvironment.MapPath(@"/LocalFiles/pdf/BienDoiKhiHau/"), HostingEnvironment.MapPath(docfile)))
                {
                    return false;
                }

                //kiểm tra xem đã tồn tại thư mục chứa file chưa, nếu chưa có thì tạo mới
                if (!Directory.Exists(HostingEnvironment.MapPath(docfile)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(docfile));
                }
                // Path.GetFileName drops any directory part of the posted name, and the Id prefix
                // ties the file to its record; for example Id 7 and report.pdf give 7_report.pdf.
                var fileName =  Id.ToString() + '_' + Path.GetFileName(file.FileName) ;
                var path = Path.Combine(HostingEnvironment.MapPath(docfile), fileName);
                #region handle file
                // The file is written to disk before the row is updated.
                file.SaveAs(path);
                #endregion
                var BienDoiKhiHau = db.BienDoiKhiHaus.Where(x => x.Id == Id).FirstOrDefault();
                // Only the bare file name is stored, not FolderName, so the folder must be known
                // separately to locate the file.
                BienDoiKhiHau.FilePDF = fileName;
                BienDoiKhiHau.ModifiedTime = DateTime.Now;
                BienDoiKhiHau.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(BienDoiKhiHau).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            return false;
        }

        public bool DeleteFile(string fileName, string FolderName)
        {
            string path = HostingEnvironment.MapPath(@"/LocalFiles/pdf/BienDoiKhiHau/" + FolderName + "");
            // An empty fileName is refused, and the full file path, not just the folder, must pass
            // the same IsInFolder check.
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(HostingEnvironment.MapPath(@"/LocalFiles/pdf/BienDoiKhiHau/"), Path.Combine(path, fileName)))
            {
                // Returns true only when the file existed and was deleted; a missing file or a
                // rejected path gives false. The row's FilePDF value is not touched here.
                if (File.Exists(Path.Combine(path, fileName)))
                {
                    File.Delete(Path.Combine(path, fileName));
                    return true;
                }
            }
            return false;
        }
    }

}
