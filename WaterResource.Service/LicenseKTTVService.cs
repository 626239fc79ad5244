/*
 * Manages license records in db.LicenseKTTVs and up to three attached files per record kept on
 * disk. Listing, lookup, insert-or-update and soft delete follow one pattern: deleted rows are
 * filtered out and guest users are blocked. Save and Delete report their outcome as message
 * strings instead of DTOs. Upload saves every posted file into a folder named after the record Id
 * and uses each form field name to decide which file column receives the saved name. DeleteFile
 * works against the base license folder and removes up to three named files independently of one
 * another.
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
    public class LicenseKTTVService
    {
        private readonly Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured when the service is built, so construction must happen during a request.
        /// </summary>
        readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<LicenseKTTVDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalItem = 0;
            // Deleted rows never appear, whatever Status is requested.
            var q = from t in db.LicenseKTTVs.OrderBy(t => t.Id)
                    where t.Status == Status && t.IsDeleted == false
                    select t;

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Case-insensitive substring search on LicenseNumber only.
                q = q.Where(x => x.LicenseNumber.ToLower().Contains(mykeyword));
            }
            // Taken before paging so it counts all matches.
            totalItem = q.Count();
            // PageIndex below 1 is raised to 1, so PageIndex 0 with PageSize 20 returns the first
            // 20 rows.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                q = q.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var list = q.ToList().Select(s =>
            {
                return new LicenseKTTVDto(s);
            }).ToList();
            return new PageResponseDto<LicenseKTTVDto>(list, totalItem);
        }
        public LicenseKTTVDto GetById(int Id)
        {
            var t = db.LicenseKTTVs.Where(x => x.Id == Id).FirstOrDefault();
            return new LicenseKTTVDto(t);
        }
        public string Save(LicenseKTTVDto dto)
        {
            // Guests get null, which callers can tell apart from the two message strings returned
            // below.
            if (userRightService.IsGuestUser(user))
            {

                return null;
            }
            bool isExisted = false;
            // An existing Id leads to an update; any other Id to an insert.
            if (ExistItem(dto))
            {
                isExisted = true;
            }
            LicenseKTTV t = new LicenseKTTV();
            t = dto.ToLicenseKTTV();
            if (!isExisted)
            {
                t.Status = true;
                t.IsDeleted = false;
                t.CreatedTime = DateTime.Now;
                t.CreatedUser = HttpContext.Current.User.Identity.Name;
                t.ModifiedTime = DateTime.Now;
                t.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.LicenseKTTVs.Add(t);
                db.SaveChanges();
                return "Đã thêm mới";
            }
            else
            {
                t.ModifiedTime = DateTime.Now;
                t.ModifiedUser = HttpContext.Current.User.Identity.Name;
                // The detached entity is marked Modified, so every mapped column is overwritten
                // with the DTO values.
                db.Entry(t).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin lưu vực đã được cập nhật";
            }
        }
        public string Delete(LicenseKTTVDto dto)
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
                    var query = from t in db.LicenseKTTVs
                                where t.Id == id
                                select t;
                    LicenseKTTV item = query.FirstOrDefault();
                    // Soft delete keeps the row but hides it from GetAll.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                else
                {
                    // An unknown Id returns null, while a guest gets a message string instead.
                    return null;
                }
            }
        }
        public bool ExistItem(LicenseKTTVDto dto)
        {
            return db.LicenseKTTVs.Any(x => x.Id == dto.Id);
        }
        public bool Upload(int Id)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request.Files.Count > 0)
            {
                // Each posted file is saved and recorded separately, with one SaveChanges per
                // file.
                for (int i = 0; i < context.Request.Files.Count; i++)
                {
                    var postedFiles = HttpContext.Current.Request.Files[i];
                    var postedFilesKeyValue = HttpContext.Current.Request.Files.GetKey(i);

                    // Files with no content are skipped without stopping the loop.
                    if (postedFiles.ContentLength != 0 && postedFiles != null && postedFiles.FileName != null)
                    {
                        // Files for one record share a folder named after its Id, e.g. Id 12 uses
                        // /LocalFiles/pdf/License/12.
                        var modulePath = "/LocalFiles/pdf/License/" + Id.ToString();
                        if (!Directory.Exists(HostingEnvironment.MapPath(modulePath)))
                        {
                            Directory.CreateDirectory(HostingEnvironment.MapPath(modulePath));
                        }
                        // The stored name has no Id prefix, so two uploads of the same name for
                        // the same Id go to the same path.
                        var fileName = Path.GetFileName(postedFiles.FileName);
                        var fileSavePath = Path.Combine(HostingEnvironment.MapPath(modulePath), fileName);

                        postedFiles.SaveAs(fileSavePath);

                        var item = db.LicenseKTTVs.Where(x => x.Id == Id).FirstOrDefault();
                        // The form field key picks the column: LicenseFile, RelatedDocumentFile or
                        // LicenseRequestFile. A file under any other key is still written to disk
                        // and still updates the modified stamp, but no column records it.
                        if (postedFilesKeyValue.Equals("LicenseFile"))
                        {
                            item.LicenseFile = fileName;
                        }
                        if (postedFilesKeyValue.Equals("RelatedDocumentFile"))
                        {
                            item.RelatedDocumentFile = fileName;
                        }
                        if (postedFilesKeyValue.Equals("LicenseRequestFile"))
                        {
                            item.LicenseRequestFile = fileName;
                        }
                        item.ModifiedTime = DateTime.Now;
                        item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                        db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                    }
                }


                // True whenever at least one file was posted, even if every file was skipped as
                // empty.
                return true;
            }
            return false;
        }
        public bool DeleteFile(string FileName1, string FileName2, string FileName3)
        {
            // Names are combined with the base license folder, so a file saved by Upload is
            // reached only when the name includes its Id subfolder, e.g. 12\permit.pdf.
            var filePath = HostingEnvironment.MapPath("/LocalFiles/pdf/License/");
            // False only when all three names are empty.
            if (string.IsNullOrEmpty(FileName1) && string.IsNullOrEmpty(FileName2) && string.IsNullOrEmpty(FileName3))
            {
                return false;
            }
            // Each name is checked and deleted on its own, so a missing or rejected name does not
            // stop the others.
            if (!string.IsNullOrEmpty(FileName1) && CommonClass.IsInFolder(filePath, Path.Combine(filePath, FileName1)) && File.Exists(Path.Combine(filePath, FileName1)))
            {
                File.Delete(Path.Combine(filePath, FileName1));
            }
            if (!string.IsNullOrEmpty(FileName2) && CommonClass.IsInFolder(filePath, Path.Combine(filePath, FileName2)) && File.Exists(Path.Combine(filePath, FileName2)))
            {
                File.Delete(Path.Combine(filePath, FileName2));
            }
            if (!string.IsNullOrEmpty(FileName3) && CommonClass.IsInFolder(filePath, Path.Combine(filePath, FileName3)) && File.Exists(Path.Combine(filePath, FileName3)))
            {
                File.Delete(Path.Combine(filePath, FileName3));
            }
            // True once any name was supplied, whether or not a file was actually removed.
            return true;

        }
    }
}
