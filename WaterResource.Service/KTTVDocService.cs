/*
 * Manages documents in the KTTVDocs table. It offers a filtered paged listing, lookup by id,
 * create-or-update and soft delete that also add a NotificationKTTV row, and PDF upload and
 * removal on disk. All methods share one Entities context made with the service. The user name is
 * read from the HTTP context when the service is built, so an instance must be created inside a
 * request.
 */
using System;
using WaterResource.Service.Common;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Security.Claims;

namespace WaterResource.Service
{
    public class KTTVDocService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once at construction and used for the guest checks; the audit fields read the
        /// identity again at write time.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<KTTVDocDto> GetAll(int TypeId, string AgencyIssued, double TuNgay, double DenNgay, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            // Lists only rows whose Status equals the argument and that are not soft-deleted;
            // ordering by Id keeps Skip/Take paging stable.
            var query = db.KTTVDocs.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (TypeId > 0)
                query = query.Where(x => x.TypeId == TypeId);
            if (!string.IsNullOrEmpty(AgencyIssued))
            {
                var agencyissued = AgencyIssued.ToLower();
                query = query.Where(x => x.AgencyIssued.ToLower().Contains(agencyissued));
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();

                query = query.Where(x =>

                   x.Name.ToLower().Contains(mykeyword) ||
                   x.DocNumber.ToLower().Contains(mykeyword)

                    );
            }
            // TuNgay and DenNgay are milliseconds since 1970-01-01 in local time; NaN, zero or a
            // negative value skips that bound.
            if (!double.IsNaN(TuNgay) && TuNgay > 0)
            {
                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(TuNgay);
                query = query.Where(x => x.IssuedTime >= start);
            }
            if (!double.IsNaN(DenNgay) && DenNgay > 0)
            {
                // The end bound starts one day later, on 2 January 1970, so the whole end day is
                // included. DenNgay 86,400,000 gives an end of 1970-01-03 00:00, while the same
                // TuNgay gives a start of 1970-01-02 00:00.
                DateTime end = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(DenNgay);
                query = query.Where(x => x.IssuedTime <= end);
            }
            // The total is counted before paging. A PageSize of zero or less returns every match;
            // PageIndex 3 with PageSize 10 skips 20 rows and takes 10, and a PageIndex below 1
            // counts as 1.
            totalCount = query.Count();
            if (PageSize > 0)
            {

                if (PageIndex < 1)
                    PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);

            }
            // Rows are loaded first so the DTO constructor runs in memory, not in the SQL
            // translation.
            var list = query.ToList().Select(s => new KTTVDocDto(s, true)).ToList();

            return new PageResponseDto<KTTVDocDto>(list, totalCount);
        }
        public KTTVDocDto GetById(int Id)
        {
            var entity = db.KTTVDocs.Where(x => x.Id == Id).FirstOrDefault();
            return new KTTVDocDto(entity, true);
        }

        public KTTVDocDto Save(KTTVDocDto dto)
        {
            // Guests get null and nothing is written.
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }

                var item = new KTTVDoc();
                item = dto.ToKTTVDoc();

                var Ntf = new NotificationKTTV();

                // New documents start active and not deleted, with created and modified audit
                // fields set to the current user and time.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.KTTVDocs.Add(item);
                    db.SaveChanges();
                    Ntf.NotifyContent = "đã thêm văn bản mới";

                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // The mapped item is attached as Modified, so every mapped column is written
                    // from the DTO rather than merged with the stored row.
                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();
                    Ntf.NotifyContent = "đã cập nhập";
                }
                Ntf.Item = item.DocNumber;
                Ntf.TypeId = item.TypeId;
                Ntf.NotifyUser = HttpContext.Current.User.Identity.Name;
                Ntf.Time = DateTime.Now;
                // Documents with TypeId 24 or 25 are saved without a notification; other types get
                // one carrying the number, type, user and time.
                if ((item.TypeId == 24 || item.TypeId == 25)) { /* do nothing */ }
                else
                {
                    db.NotificationKTTVs.Add(Ntf);
                    db.SaveChanges();
                }
                return new KTTVDocDto(item, true);
            }
            else return null;
        }

        /// <summary>
        /// Soft-deletes by setting Status false and IsDeleted true. Returns "Guest user" for
        /// guests, "Invalid item" when no row has the DTO's id, and "Deleted from db" otherwise.
        /// </summary>
        public string Delete(KTTVDocDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    var item = db.KTTVDocs.Where(x => x.Id == Id).FirstOrDefault();

                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();

                    if ((item.TypeId == 24 || item.TypeId == 25)) { /* do nothing */ }
                    else
                    {
                        var Ntf = new NotificationKTTV();
                        Ntf.NotifyContent = "đã xóa";
                        Ntf.Item = item.DocNumber;
                        Ntf.TypeId = item.TypeId;
                        Ntf.NotifyUser = HttpContext.Current.User.Identity.Name;
                        Ntf.Time = DateTime.Now;
                        db.NotificationKTTVs.Add(Ntf);
                        db.SaveChanges();
                    }

                    
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            else return "Guest user";
        }

        /// <summary>
        /// Checks only the id, so a soft-deleted row still counts as present.
        /// </summary>
        public bool ExistItem(KTTVDocDto dto)
        {
            return db.KTTVDocs.Any(x => x.Id == dto.Id);
        }

        public bool ExistItem(BienDoiKhiHauDto dto)
        {
            return db.BienDoiKhiHaus.Any(x => x.Id == dto.Id);
        }


        /// <summary>
        /// Returns false when the request has no files or the first file is empty; only the first
        /// posted file is used.
        /// </summary>
        public bool Upload(int Id, string FolderName)
        {
            var httpContext = HttpContext.Current;

            if (httpContext.Request.Files.Count > 0)
            {


                var file = System.Web.HttpContext.Current.Request.Files[0];


                if (file.ContentLength == 0 || file == null) return false;
                var folderReport = "/LocalFiles/pdf/DuBaoKTTV/" + FolderName;
                // FolderName is accepted only when CommonClass.IsInFolder places its mapped path
                // within the DuBaoKTTV root, checked before any folder is created.
                if (!CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/DuBaoKTTV/"), HostingEnvironment.MapPath(folderReport))) return false;
                if (!Directory.Exists(HostingEnvironment.MapPath(folderReport)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(folderReport));
                }
                // Path.GetFileName drops any client directory, and the id prefix keeps documents
                // apart: Id 7 with report.pdf is stored as 7_report.pdf.
                var fileName = Id.ToString() + "_" + Path.GetFileName(file.FileName);

                var path = Path.Combine(HostingEnvironment.MapPath(folderReport), fileName);

                file.SaveAs(path);


                // FilePDF gets only the stored name, not the full path, along with the modified
                // audit fields.
                var entityToUpdate = db.KTTVDocs.Where(x => x.Id == Id).FirstOrDefault();
                entityToUpdate.FilePDF = fileName;
                entityToUpdate.ModifiedTime = DateTime.Now;
                entityToUpdate.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(entityToUpdate).State = EntityState.Modified;
                db.SaveChanges();


                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns true only when the name is non-empty, the combined path lies within the
        /// DuBaoKTTV root, and a file existed there and was deleted.
        /// </summary>
        public bool DeleteFile(string fileName, string FolderName)
        {
            string folderReport = HostingEnvironment.MapPath("/LocalFiles/pdf/DuBaoKTTV/" + FolderName);
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/pdf/DuBaoKTTV/"), Path.Combine(folderReport, fileName)))
            {
                if (File.Exists(Path.Combine(folderReport, fileName)))
                {
                    File.Delete(Path.Combine(folderReport, fileName));
                    return true;
                }
                return false;
            }
            else
                return false;
        }

    }
}
