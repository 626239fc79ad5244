/*
 * Manages document records stored in db.BDKHDocs and their PDF attachments. It lists records with
 * filtering and paging, looks them up, inserts or updates them, soft-deletes them, and saves or
 * removes an uploaded file on disk. Each instance owns one Entities context and captures the
 * current user name when it is built, so it must be created during an HTTP request. Save and
 * Delete first ask UserRightService whether that user is a guest and stop early if so. Upload
 * writes the file under a per-folder path but stores only the bare file name on the record, so
 * DeleteFile must be given the same FolderName to find it again.
 */
using System;
using WaterResource.Service.Common;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;
using System.IO;
using System.Web.Hosting;

namespace WaterResource.Service
{
    public class BDKHDocService
    {
        private readonly Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once at construction; HttpContext.Current is null outside a request, so building
        /// the service there makes this initializer throw.
        /// </summary>
        readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BDKHDocDto> GetAll(int TypeId, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalItem = 0;
            // Rows marked IsDeleted are excluded whichever Status is asked for, and ordering by Id
            // gives Skip/Take a stable order.
            var q = from t in db.BDKHDocs.OrderBy(t => t.Id)
                    where t.Status == Status && t.IsDeleted == false
                    select t;
            // A TypeId of zero or below means no type filter.
            if (TypeId > 0)
            {
                q = q.Where(x => x.TypeId == TypeId);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lowered so the match ignores case; a null or empty keyword skips
                // this filter entirely.
                q = q.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // Counted before paging so the total covers every matching row, not just the returned
            // page.
            totalItem = q.Count();
            // A PageSize of zero or less returns all matches; otherwise pages are 1-based, e.g.
            // PageIndex 3 with PageSize 10 skips 20 rows and takes 10.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                q = q.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // ToList runs the query first, so the DTO constructor is called in memory rather than
            // translated into SQL.
            var list = q.ToList().Select(s =>
            {
                return new BDKHDocDto(s, true);
            }).ToList();
            return new PageResponseDto<BDKHDocDto>(list, totalItem);
        }
        public BDKHDocDto GetById(int Id)
        {
            // No match yields null, which is passed straight to the DTO constructor.
            var t = db.BDKHDocs.Where(x => x.Id == Id).FirstOrDefault();
            return new BDKHDocDto(t, true);
        }
        public BDKHDocDto Save(BDKHDocDto dto)
        {
            if (userRightService.IsGuestUser(user))
            {
                return null;
            }

            bool isExisted = false;
            // An Id already in the table means update; any other Id means insert.
            if (ExistItem(dto))
            {
                isExisted = true;
            }
            BDKHDoc t = new BDKHDoc();
            t = dto.ToBDKHDoc();
            if (!isExisted)
            {
                t.Status = true;
                t.IsDeleted = false;
                t.CreatedTime = DateTime.Now;
                t.CreatedUser = HttpContext.Current.User.Identity.Name;
                t.ModifiedTime = DateTime.Now;
                t.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.BDKHDocs.Add(t);
                db.SaveChanges();
            }
            else
            {
                t.ModifiedTime = DateTime.Now;
                t.ModifiedUser = HttpContext.Current.User.Identity.Name;
                // Marking the detached entity Modified makes the context write every mapped column
                // from the DTO values, not only the audit fields set here.
                db.Entry(t).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
            }
            return new BDKHDocDto(t, true);
        }
        public string Delete(BDKHDocDto dto)
        {
            if (userRightService.IsGuestUser(user))
            {
                return "Guest user";
            }
            else
            {
                if (ExistItem(dto))
                {
                    int id = Convert.ToInt32(dto.Id);
                    var query = from t in db.BDKHDocs
                                where t.Id == id
                                select t;
                    BDKHDoc item = query.FirstOrDefault();
                    // Soft delete: the row stays in the table but GetAll no longer returns it.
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
        }
        public bool ExistItem(BDKHDocDto dto)
        {
            return db.BDKHDocs.Any(x => x.Id == dto.Id);
        }
        public bool Upload(int Id, string FolderName)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request.Files.Count > 0)
            {
                var postedFiles = HttpContext.Current.Request.Files[0];
                // Only the first posted file is handled, and an empty upload is refused.
                if (postedFiles.ContentLength == 0 || postedFiles == null)
                {
                    return false;
                }
                var modulePath = "/LocalFiles/pdf/BienDoiKhiHau/" + FolderName;
                // Refuses the upload when CommonClass.IsInFolder reports that the FolderName
                // target does not lie within the base folder.
                if (!CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/BienDoiKhiHau/"), HostingEnvironment.MapPath(modulePath)))
                {
                    return false;
                }
                if (!Directory.Exists(HostingEnvironment.MapPath(modulePath)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(modulePath));
                }
                // Path.GetFileName drops any directory part of the client name, and the Id prefix
                // ties the file to its record, e.g. Id 7 and report.pdf give 7_report.pdf.
                var fileName = Id.ToString() + "_" + Path.GetFileName(postedFiles.FileName);
                var fileSavePath = Path.Combine(HostingEnvironment.MapPath(modulePath), fileName);

                postedFiles.SaveAs(fileSavePath);

                var item = db.BDKHDocs.Where(x => x.Id == Id).FirstOrDefault();

                item.FilePDF = fileName;
                item.ModifiedTime = DateTime.Now;
                item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            return false;
        }
        public bool DeleteFile(string fileName, string FolderName)
        {
            var filePath = HostingEnvironment.MapPath("/LocalFiles/pdf/BienDoiKhiHau/" + FolderName);
            // Only a non-empty name whose combined path passes the same folder check and exists is
            // deleted; otherwise nothing happens and false is returned.
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/BienDoiKhiHau/"), Path.Combine(filePath, fileName)) && File.Exists(Path.Combine(filePath, fileName)))
            {
                File.Delete(Path.Combine(filePath, fileName));
                return true;
            }
            return false;
        }
    }
}
