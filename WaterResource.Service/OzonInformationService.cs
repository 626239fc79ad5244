/*
 * Manages records in db.OzonInformations and the documents attached to each. Listing hides deleted
 * rows and searches by Agency. Save and Delete block guest users and return the resulting record
 * as a DTO, or null when nothing was done. Upload stores each posted file in a folder named after
 * the record Id and maps numeric form field keys to six file columns of that record. DeleteFile
 * removes the whole per-Id folder from disk in one step.
 */
using System;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;
using System.IO;
using System.Web.Hosting;

namespace WaterResource.Service
{
    public class OzonInformationService
    {
        private readonly Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured at construction, so the service must be created inside a request.
        /// </summary>
        readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<OzonInformationDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalItem = 0;
            // Deleted rows are excluded for either Status value, and ordering by Id keeps paging
            // stable.
            var q = from t in db.OzonInformations.OrderBy(t => t.Id)
                    where t.Status == Status && t.IsDeleted == false
                    select t;

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Case-insensitive substring search on Agency only.
                q = q.Where(x => x.Agency.ToLower().Contains(mykeyword));
            }
            // Counted before Skip/Take so the total covers all matching rows.
            totalItem = q.Count();
            // With a positive PageSize, PageIndex 2 and PageSize 15 skip 15 rows and take the next
            // 15; a PageSize of zero or less returns everything.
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
                return new OzonInformationDto(s);
            }).ToList();
            return new PageResponseDto<OzonInformationDto>(list, totalItem);
        }
        public OzonInformationDto GetById(int Id)
        {
            var t = db.OzonInformations.Where(x => x.Id == Id).FirstOrDefault();
            return new OzonInformationDto(t);
        }
        public OzonInformationDto Save(OzonInformationDto dto)
        {
            // Guests get null instead of a saved record.
            if (userRightService.IsGuestUser(user))
            {

                return null;
            }
            bool isExisted = false;
            // An existing Id means update, anything else means insert.
            if (ExistItem(dto))
            {
                isExisted = true;
            }
            OzonInformation t = new OzonInformation();
            t = dto.ToOzonInformation();
            if (!isExisted)
            {
                t.Status = true;
                t.IsDeleted = false;
                t.CreatedTime = DateTime.Now;
                t.CreatedUser = HttpContext.Current.User.Identity.Name;
                t.ModifiedTime = DateTime.Now;
                t.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.OzonInformations.Add(t);
                db.SaveChanges();
            }
            else
            {
                t.ModifiedTime = DateTime.Now;
                t.ModifiedUser = HttpContext.Current.User.Identity.Name;
                // Marking Modified writes every mapped column from the DTO, not only the audit
                // fields.
                db.Entry(t).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
            }
            return new OzonInformationDto(t);
        }
        public OzonInformationDto Delete(OzonInformationDto dto)
        {
            if (userRightService.IsGuestUser(user))
            {
                return null;
            }
            else
            {
                if (ExistItem(dto))
                {
                    int id = Convert.ToInt32(dto.Id);
                    var query = from t in db.OzonInformations
                                where t.Id == id
                                select t;
                    OzonInformation item = query.FirstOrDefault();
                    // Soft delete; the returned DTO shows Status false and IsDeleted true.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return new OzonInformationDto(item);
                }
                else
                {
                    // An unknown Id returns null, the same as for a guest.
                    return null;
                }
            }
        }
        public bool ExistItem(OzonInformationDto dto)
        {
            return db.OzonInformations.Any(x => x.Id == dto.Id);
        }
        public bool Upload(int Id)
        {
            HttpContext context = HttpContext.Current;
            if (context.Request.Files.Count > 0)
            {
                // Every posted file is processed, each with its own SaveChanges.
                for (int i = 0; i < context.Request.Files.Count; i++)
                {
                    var postedFiles = HttpContext.Current.Request.Files[i];
                    var postedFilesKeyValue = HttpContext.Current.Request.Files.GetKey(i);

                    if (postedFiles.ContentLength != 0 && postedFiles != null && postedFiles.FileName != null)
                    {
                        // Files for a record share one folder, e.g. Id 4 uses
                        // /LocalFiles/pdf/BienDoiKhiHau/OzonInformation/4.
                        var modulePath = "/LocalFiles/pdf/BienDoiKhiHau/OzonInformation/" + Id.ToString();
                        if (!Directory.Exists(HostingEnvironment.MapPath(modulePath)))
                        {
                            Directory.CreateDirectory(HostingEnvironment.MapPath(modulePath));
                        }
                        var fileName = Path.GetFileName(postedFiles.FileName);
                        var fileSavePath = Path.Combine(HostingEnvironment.MapPath(modulePath), fileName);

                        postedFiles.SaveAs(fileSavePath);

                        var item = db.OzonInformations.Where(x => x.Id == Id).FirstOrDefault();
                        // Keys "0" to "5" pick ApplicationForm, UsageReport, ProvisionQuota,
                        // NoticeQuota, SubstanceInformation and CustomInformation in that order.
                        // Any other key leaves the columns unchanged, though the file is still
                        // written and the modified stamp is still set.
                        switch (postedFilesKeyValue)
                        {
                            case "0": item.ApplicationForm = fileName; break;
                            case "1": item.UsageReport = fileName; break;
                            case "2": item.ProvisionQuota = fileName; break;
                            case "3": item.NoticeQuota = fileName; break;
                            case "4": item.SubstanceInformation = fileName; break;
                            case "5": item.CustomInformation = fileName; break;
                        }
                        item.ModifiedTime = DateTime.Now;
                        item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                        db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                        db.SaveChanges();
                    }
                }


                // True whenever any file was posted, even if all were skipped as empty.
                return true;
            }
            return false;
        }
        public bool DeleteFile(int FolderName)
        {
            if (double.IsNaN(FolderName))
            {
                return false;
            }
            // FolderName is the record Id, so this targets the folder Upload created for that
            // record.
            var filePath = HostingEnvironment.MapPath("/LocalFiles/pdf/BienDoiKhiHau/OzonInformation/" + FolderName.ToString());
            if (Directory.Exists(filePath))
            {
                // The recursive delete removes every uploaded file for the record at once; the
                // record's file-name columns are left as they were.
                Directory.Delete(filePath, true);
                return true;

            }
            // False when the folder does not exist, e.g. when no upload has been made for that Id.
            return false;
        }
    }
}
