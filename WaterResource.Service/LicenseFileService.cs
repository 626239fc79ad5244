/*
 * Runs paged, filtered queries and guest-gated saves and soft deletes for license file records
 * through one Entity Framework context. GetAll builds a deferred query, counts every match, then
 * pages it and maps rows to DTOs. Save and Delete first look up the current user's guest status,
 * then use ExistItem to decide between insert and update or to confirm the row exists. The context
 * and the user name are instance fields, so all calls on one service instance share tracked
 * entities and the same identity.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class LicenseFileService
    {
        /// <summary>
        /// The context is shared by every method of this instance, so an entity loaded by one call
        /// stays tracked for later calls.
        /// </summary>
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once when the service is constructed, so an HTTP context with a user must exist at
        /// that moment; Save and Delete check guest rights against this name.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// GetAll
        /// </summary>
        /// <param name="PortalId"></param>
        /// <param name="LicensingTypeId"></param>
        /// <param name="Keyword"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public PageResponseDto<LicenseFileDto> GetAll(int PortalId, int LicensingTypeId, string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            // The query stays deferred until Count and ToList run. Ordering comes first so Skip
            // has a defined order, and soft-deleted rows are always excluded.
            var sv_result = db.LicenseFiles.OrderBy(t => t.DisplayOrder).Where(x => x.PortalId == PortalId && x.IsDeleted == false);
            // A type id of zero or below means no type filter.
            if (LicensingTypeId > 0)
            {
                sv_result = sv_result.Where(x => x.LicensingTypeId == LicensingTypeId);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                // Lowercasing both sides makes the file name match a case-insensitive substring
                // search.
                var mykeyword = Keyword.ToLower();
                sv_result = sv_result.Where(x => x.FileName.ToLower().Contains(mykeyword));
            }
            // Counted before paging, so the total covers all matches and not just the returned
            // page.
            totalCount = sv_result.Count();
            // A PageSize of zero or below returns every match. Example: PageIndex 3 with PageSize
            // 10 skips 20 rows and takes the next 10; PageIndex 0 is treated as 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                sv_result = sv_result.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var response = sv_result.ToList().Select(s => new LicenseFileDto(s)).ToList();
            return new PageResponseDto<LicenseFileDto>(response, totalCount);
        }

        public LicenseFileDto GetById(int Id)
        {
            var sv_result = db.LicenseFiles.Where(x => x.Id == Id).FirstOrDefault();
            return new LicenseFileDto(sv_result, true);
        }

        /// <summary>
        /// Guests get null. Otherwise an existing row with the DTO's Id leads to an update and no
        /// such row leads to an insert; either path returns a status message.
        /// </summary>
        public string Save(LicenseFileDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                } 
                LicenseFile entity = new LicenseFile();
                entity = dto.ToLicenseFile();
                
                if (!isUpdate)
                {
                    // New rows get fixed defaults whatever the DTO held: portal 0, active, not
                    // deleted, and created and modified stamped with the current time and user.
                    entity.PortalId = 0;
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // A DisplayOrder of zero or below is stored as 0.
                    if(!(entity.DisplayOrder > 0)){
                        entity.DisplayOrder = 0;
                    }
                    db.LicenseFiles.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm chức vụ mới";
                }
                else
                {
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the built entity Modified writes every mapped column from the DTO's
                    // values, so the DTO must carry existing values such as the creation fields.
                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin chức vụ đã được cập nhật";
                }
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table but is flagged inactive and deleted, so GetAll
        /// no longer returns it.
        /// </summary>
        public string Delete(LicenseFileDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var result = db.LicenseFiles.Where(x => x.Id == dto.Id).FirstOrDefault();
                    result.Status = false;
                    result.IsDeleted = true;
                    db.Entry(result).State = EntityState.Modified;
                    db.SaveChanges();
                    return result.FileName + " is Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            else {
                return "Guest user";
            }
        }

        public bool ExistItem(LicenseFileDto dto)
        {
            return db.LicenseFiles.Any(x => x.Id == dto.Id);
        }
    }
}
