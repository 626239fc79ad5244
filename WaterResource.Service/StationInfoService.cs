/*
 * Manages station info records through one Entity Framework context: paged listing filtered by
 * portal, status, station and name, lookup by id, guest-gated insert or update, and soft delete.
 * GetAll defers its query until counting and paging are done. Save and Delete check the current
 * user's guest status, then use ExistItem to choose insert or update or to confirm the row exists.
 * The context and the user name are captured when the service is constructed and shared by all
 * calls.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class StationInfoService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured at construction, so a current HTTP user must exist then; it is the name checked
        /// for guest rights.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// GetAll
        /// </summary>
        /// <param name="PortalId"></param>
        /// <param name="StationId"></param>
        /// <param name="Status"></param>
        /// <param name="Keyword"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public PageResponseDto<StationInfoDto> GetAll(int PortalId, int StationId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            // Status must equal the argument exactly, and deleted rows are always excluded.
            // Ordering by Id descending puts the highest ids first and gives Skip a defined order.
            var sv_result = db.StationInfoes.OrderByDescending(t => t.Id).Where(x => x.PortalId == PortalId && x.Status == Status && x.IsDeleted == false);
            if (StationId > 0)
            {
                sv_result = sv_result.Where(x => x.StationId == StationId);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                sv_result = sv_result.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // Counted before paging, so the total reflects every match.
            totalCount = sv_result.Count();
            // A PageSize of zero or below returns all matches, and PageIndex below 1 becomes 1.
            // Example: PageIndex 2 with PageSize 25 skips 25 rows.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                sv_result = sv_result.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var response = sv_result.ToList().Select(s => new StationInfoDto(s)).ToList();
            return new PageResponseDto<StationInfoDto>(response, totalCount);
        }

        public StationInfoDto GetById(int Id)
        {
            var sv_result = db.StationInfoes.Where(x => x.Id == Id).FirstOrDefault();
            // When no row has this Id, null is passed to the DTO constructor.
            return new StationInfoDto(sv_result, true);
        }

        public string Save(StationInfoDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                // Whether a row with the DTO's Id already exists decides between update and
                // insert.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                } 
                StationInfo entity = new StationInfo();
                entity = dto.ToStationInfo();
                
                if (!isUpdate)
                {
                    // Inserts ignore the DTO's portal and flags: portal 0, active, not deleted,
                    // with both timestamps and users set to now and the current user.
                    entity.PortalId = 0;
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.ModifiedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.StationInfoes.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm quốc gia mới";
                }
                else
                {
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Attaching as Modified writes all columns from the DTO, including creation
                    // fields, so the DTO must carry their current values.
                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin quốc gia đã được cập nhật";
                }
            }
            else {
                return null;
            }
        }

        public string Delete(StationInfoDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    // The entity loaded here is tracked by the context, so SaveChanges picks up
                    // the flag changes without its state being set explicitly.
                    var Id = Convert.ToInt32(dto.Id);
                    var result = db.StationInfoes.Where(x => x.Id == Id).FirstOrDefault();
                    // Because IsDeleted is also set, the row stays hidden from GetAll even when it
                    // is queried with Status false.
                    result.Status = false;
                    result.IsDeleted = true;
                    db.SaveChanges();
                    return "Item is Deleted";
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

        public bool ExistItem(StationInfoDto dto)
        {
            return db.StationInfoes.Any(x => x.Id == dto.Id);
        }
    }
}
