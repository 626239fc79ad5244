/*
 * Manages license fee records in LicenseFees. It offers a paged listing that attaches each fee's
 * linked licenses and their constructions, lookup by id, create-or-update that adds missing
 * license links, soft delete, and PDF upload and removal. Save and Delete reject guest users and
 * use ExistItem to tell an update from a create. They then write a NotificationTNN row linking
 * back to the listing page and dispose the shared Entities context. After either write an instance
 * is not reused for database work. The user name is read from the current HTTP context when the
 * service is built.
 */
using System;
using WaterResource.Service.Common;
using System.Collections.Generic;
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
    public class LicenseFeeService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<LicenseFeeDto> GetAll(int LicensingAuthorities, int StartYear, int EndYear, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            // Soft-deleted rows are always excluded, and rows are ordered by SignDate so paging is
            // stable.
            var query = db.LicenseFees.OrderBy(t => t.SignDate).Where(x => x.IsDeleted == false);
            // Status filters only when true; passing false returns active and inactive fees alike.
            if (Status)
                query = query.Where(x => x.Status == Status);
            // A LicensingAuthorities of -1 or lower turns off the authority filter.
            if (LicensingAuthorities > -1)
                query = query.Where(x => x.LicensingAuthorities == LicensingAuthorities);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();

                query = query.Where(x =>
                   x.LicenseFeeNumber.ToLower().Contains(mykeyword)
                    );
            }

            // Year bounds are calendar dates: StartYear 2019 and EndYear 2020 keep fees with
            // SignDate from 2019-01-01 up to 2020-12-31 00:00.
            if (StartYear > 0)
            {
                System.DateTime start = new System.DateTime(StartYear, 1, 1);
                query = query.Where(x => x.SignDate >= start);
            }

            if (EndYear > 0)
            {
                DateTime end = new DateTime(EndYear, 12, 31);
                query = query.Where(x => x.SignDate <= end);
            }

            // The count is taken before paging. A PageSize of zero or less returns all matches,
            // and a PageIndex below 1 becomes 1, so page 2 of size 25 skips 25 rows.
            totalCount = query.Count();
            if (PageSize > 0)
            {

                if (PageIndex < 1)
                    PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);

            }
            // After the page is loaded, each fee runs its own queries: its link rows, the matching
            // Licenses, then each license's Construction. The construction stays null when no row
            // has that ConstructionId.
            var list = query.ToList().Select(s =>
            {
                var feeDto = new LicenseFeeDto(s, false);
                var licenseIds = db.LicenseLicenseFees.Where(x => x.LicenseFeeId == s.Id).Select(x => x.LicenseId).ToList();
                var licenses = db.Licenses.Where(x => licenseIds.Contains(x.Id)).ToList();
                feeDto.Licenses = licenses?.Select(l =>
                {
                    var licenseDto = new LicenseDto(l, false);
                    var construction = db.Constructions.FirstOrDefault(c => c.Id == l.ConstructionId);
                    licenseDto.Construction = construction != null ? new ConstructionDto(construction, false) : null;
                    return licenseDto;
                }).ToList() ?? new List<LicenseDto>();
                return feeDto;
            }).ToList();
            return new PageResponseDto<LicenseFeeDto>(list, totalCount);
        }

        public LicenseFeeDto GetById(int Id)
        {
            var entity = db.LicenseFees.Where(x => x.Id == Id).FirstOrDefault();
            return new LicenseFeeDto(entity, true);
        }

        /// <summary>
        /// LicenseId is not read here; the links come from dto.Licenses.
        /// </summary>
        public LicenseFeeDto Save(LicenseFeeDto dto, int LicenseId)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }

                var item = new LicenseFee();
                item = dto.ToLicenseFee();

                var notification = new NotificationTNN();

                // New fees start active and not deleted, with created and modified audit fields
                // set to the current user and time.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.LicenseFees.Add(item);
                    db.SaveChanges();
                    notification.NotifyContent = HttpContext.Current.User.Identity.Name + " đã thêm mới " + item.LicenseFeeNumber;
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the mapped item Modified writes every mapped column from the DTO
                    // instead of merging with the stored row.
                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();
                    notification.NotifyContent = HttpContext.Current.User.Identity.Name + " đã cập nhật " + item.LicenseFeeNumber;
                }

                db.SaveChanges();

                // Each license in dto.Licenses gets a LicenseLicenseFees row unless that pair
                // already exists; this loop adds nothing for duplicates and removes no links
                // absent from the DTO.
                if (dto.Licenses != null && dto.Licenses.Count() > 0)
                {
                    foreach (var license in dto.Licenses)
                    {
                        LicenseLicenseFeeService licenseLicenseFeeService = new LicenseLicenseFeeService();
                        var liclicFee = new LicenseLicenseFeeDto() { LicenseId = license.Id, LicenseFeeId = item.Id };
                        var check = db.LicenseLicenseFees.Where(x => x.LicenseId == liclicFee.LicenseId && x.LicenseFeeId == liclicFee.LicenseFeeId).FirstOrDefault();
                        if (check == null)
                        {
                            licenseLicenseFeeService.Save(liclicFee);
                        }

                    }
                }


                notification.IsError = false;
                notification.NotifyTitle = item.LicenseFeeNumber;
                // The URL opens the listing filtered by this fee's number. LicensingAuthorities 1
                // and number ABC give /tien-cap-quyen/tinh-cap?kw=ABC; a null authority maps
                // through -1 to an empty segment.
                notification.Url = "/tien-cap-quyen/" + GetUrl(dto.LicensingAuthorities ?? -1) + "?kw=" + item.LicenseFeeNumber;
                notification.Time = DateTime.Now;
                db.NotificationTNNs.Add(notification);
                db.SaveChanges();
                // The context is disposed once the notification is saved, so later database calls
                // on this instance would throw ObjectDisposedException.
                db.Dispose();
                return new LicenseFeeDto(item, false);
            }
            else return null;
        }
        /// <summary>
        /// Maps authority 0 to bo-cap and 1 to tinh-cap for notification URLs; any other value,
        /// including -1, gives an empty string.
        /// </summary>
        private string GetUrl(int type)
        {
            switch (type)
            {
                case 0:
                    return "bo-cap";
                case 1:
                    return "tinh-cap";
                default:
                    return "";

            }
        }

        /// <summary>
        /// Returns false for guests and for ids with no stored row. Otherwise it soft-deletes with
        /// audit fields, always records a notification, and disposes the context.
        /// </summary>
        public bool Delete(LicenseFeeDto dto)
        {

            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    var item = db.LicenseFees.Where(x => x.Id == Id).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();

                    var notification = new NotificationTNN
                    {
                        IsError = false,
                        Time = DateTime.Now,
                        NotifyContent = HttpContext.Current.User.Identity.Name + " đã xóa " + item.LicenseFeeNumber,
                        Url = "/tien-cap-quyen/" + GetUrl(dto.LicensingAuthorities ?? -1) + "?kw=" + item.LicenseFeeNumber,
                        NotifyTitle = item.LicenseFeeNumber
                    };
                    db.NotificationTNNs.Add(notification);
                    db.SaveChanges();
                    db.Dispose();

                    return true;
                }
                return false;
            }
            else return false;
        }

        public bool ExistItem(LicenseFeeDto dto)
        {
            // Checks only the id, so soft-deleted fees still count as existing.
            return db.LicenseFees.Any(x => x.Id == dto.Id);
        }


        #region UploadFile
        /// <summary>
        /// Saves the first posted file as Name plus .pdf in the fixed LicenseFee folder and records
        /// that name on the fee with id Id.
        /// </summary>
        public bool Upload(int Id, string Name)
        {
            var httpContext = HttpContext.Current;

            if (httpContext.Request.Files.Count > 0)
            {


                var file = System.Web.HttpContext.Current.Request.Files[0];


                // An empty first file returns false before any folder or record is touched.
                if (file.ContentLength == 0 || file == null) return false;
                var folderReport = "/LocalFiles/pdf/LicenseFee/";
                if (!Directory.Exists(HostingEnvironment.MapPath(folderReport)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(folderReport));
                }
                var fileName = Name + ".pdf";

                var path = Path.Combine(HostingEnvironment.MapPath(folderReport), fileName);
                // If IsInFolder does not place the combined path inside the folder, the method
                // returns false before the file is written, so a Name with directory parts is
                // checked after combining.
                if (!CommonClass.IsInFolder(HostingEnvironment.MapPath(folderReport), path)) return false;

                file.SaveAs(path);


                // FilePDF keeps only the file name; the folder is fixed and rebuilt by DeleteFile.
                var entityToUpdate = db.LicenseFees.Where(x => x.Id == Id).FirstOrDefault();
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
        /// Returns true only when the name is non-empty, its combined path lies within the
        /// LicenseFee folder, and a file existed there and was deleted.
        /// </summary>
        public bool DeleteFile(string fileName)
        {
            string folderReport = HostingEnvironment.MapPath("/LocalFiles/pdf/LicenseFee/");
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(folderReport, Path.Combine(folderReport, fileName)))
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

        #endregion
    }
}
