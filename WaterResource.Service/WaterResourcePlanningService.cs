/*
 * Lists, fetches, saves and soft-deletes WaterResourcePlanning rows through one Entity Framework
 * context kept for the life of the service. GetAll filters by status and not-deleted, optionally
 * by TypeId and by a keyword in Basin, then counts and pages the same query. Save and Delete first
 * check that the user name read from the HTTP request at construction is not a guest's. Both then
 * use ExistItem's Id match to pick insert or update, or soft delete or rejection. Unlike the
 * string messages returned by Delete, Save returns the saved record as a DTO.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Linq;
using System.Web;

namespace WaterResource.Service
{
    public class WaterResourcePlanningService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// This is taken from the HTTP request when the object is created, so an instance needs a
        /// request context and keeps that user for all its checks.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<WaterResourcePlanningDto> GetAll(int TypeId, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int TotalCount = 0;
            // Id order is fixed before paging so consecutive pages neither overlap nor skip rows,
            // and soft-deleted rows are always excluded.
            var list = db.WaterResourcePlannings.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            // A TypeId of zero or less leaves the type unfiltered.
            if (TypeId > 0)
            {
                list = list.Where(x => x.TypeId == TypeId);
            }

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // This is a case-insensitive substring match: both the column and the keyword are
                // lower-cased.
                list = list.Where(x => x.Basin.ToLower().Contains(mykeyword));
            }

            // TotalCount counts all filtered rows before Skip and Take cut them down to one page.
            TotalCount = list.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                // For example, page 2 of size 50 skips 50 rows and takes the next 50. A page index
                // below 1 is clamped to 1, and a non-positive size returns all rows.
                list = list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // ToList runs the store query, and the DTO mapping then runs in memory.
            var data = list.ToList().Select(s => new WaterResourcePlanningDto(s)).ToList();
            var result = new PageResponseDto<WaterResourcePlanningDto>(data, TotalCount);
            return result;
        }

        public WaterResourcePlanningDto GetById(int Id)
        {
            var item = db.WaterResourcePlannings.Where(x => x.Id == Id).FirstOrDefault();
            var result = new WaterResourcePlanningDto(item);
            return result;
        }

        public WaterResourcePlanningDto Save(WaterResourcePlanningDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdated = false;
                // An existing Id makes this an update; otherwise the DTO is inserted as a new row.
                if (this.ExistItem(dto))
                {
                    isUpdated = true;
                }

                var item = new WaterResourcePlanning();

                item = dto.ToWaterResourcePlanning();

                if (!isUpdated)
                {
                    // A new row is made active and not deleted, with both its creation and
                    // modification audit fields stamped now by the current user.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;

                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                    db.WaterResourcePlannings.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                    // Setting the state to Modified on the mapped object makes SaveChanges write
                    // all its columns, so CreatedTime and CreatedUser keep whatever the DTO held.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                // The DTO is built after SaveChanges, so it includes the stamps set above and any
                // values the store filled in on save.
                return new WaterResourcePlanningDto(item);
            }
            else
            {
                // Guests get null, and nothing is saved.
                return null;
            }
        }

        public string Delete(WaterResourcePlanningDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (this.ExistItem(dto))
                {
                    int myId = Convert.ToInt32(dto.Id);
                    var item = db.WaterResourcePlannings.Where(x => x.Id == myId).FirstOrDefault();
                    // This is a soft delete: the row stays, and GetAll hides it through IsDeleted.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return ("Item Deleted");
                }
                else
                {
                    return ("Invalid item");
                }
            }
            else
            {
                return ("Guest user");
            }
        }

        public bool ExistItem(WaterResourcePlanningDto dto)
        {
            // Only Id is compared, so soft-deleted rows still count as existing.
            return db.WaterResourcePlannings.Any(x => x.Id == dto.Id);
        }
    }
}
