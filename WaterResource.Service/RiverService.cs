/*
 * Lists, reads, inserts, updates and soft-deletes River rows through one Entity Framework context
 * kept for the life of the service. GetAll builds a filtered query that can be paged. Save and
 * Delete first turn away guest users through UserRightService. They then use ExistItem's lookup by
 * Id to choose between insert and update, or to check that there is a row to mark deleted.
 */
using System;
using System.Linq;
using System.Web;

using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
namespace WaterResource.Service
{
    public class RiverService
    {
        /// <summary>
        /// One context per service instance, shared by every method, so entities loaded by one call
        /// stay tracked for later calls on the same instance.
        /// </summary>
        Entities db = new Entities();
        private readonly UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once when the service is built, so it must be built inside a request where
        /// HttpContext.Current is set; the guest checks use this captured name.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<RiverDto> GetAll(int BasinId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalRecords = 0;
            // The query is ordered by Id before any Skip because Entity Framework only pages
            // ordered queries; the Status match and the IsDeleted exclusion apply to every call.
            IQueryable<River> objList = db.Rivers.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            if (BasinId > 0)
            {
                objList = objList.Where(x => x.BasinId == BasinId);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                objList = objList.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // Counted before paging, so the total covers every filtered row, not just the returned
            // page.
            totalRecords = objList.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // Example: PageIndex 3 with PageSize 10 skips 20 rows and takes rows 21 to 30;
                // PageSize 0 or less returns every filtered row.
                objList = objList.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var lst = objList.ToList().Select(s => new RiverDto(s, true)).ToList();

            return new PageResponseDto<RiverDto>(lst, totalRecords);
        }
        public RiverDto GetById(int Id)
        {
            var model = db.Rivers.Where(x => x.Id == Id).FirstOrDefault();
            return new RiverDto(model, true);
        }

        public string Save(RiverDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isItemExist = false;
                if (ExistItem(dto))
                {
                    isItemExist = true;
                }
                River m = new River();
                m = dto.ToRiver();
                if (!isItemExist)
                {
                    m.Status = true;
                    m.IsDeleted = false;
                    m.CreatedTime = System.DateTime.Now;
                    m.ModifiedTime = System.DateTime.Now;
                    m.CreatedUser = HttpContext.Current.User.Identity.Name;
                    m.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Rivers.Add(m);
                    db.SaveChanges();
                    return "Đã thêm quốc gia mới";
                }
                else
                {
                    m.ModifiedTime = System.DateTime.Now;
                    m.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // With the state set to Modified, every mapped column is written from what
                    // ToRiver produced, including the creation fields carried in the DTO.
                    db.Entry(m).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin quốc gia đã được cập nhật";
                }

            }
            else
            {
                return null;
            }
        }
        public string Delete(RiverDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    var item = db.Rivers.Where(x => x.Id == Id).FirstOrDefault();
                    // Soft delete: the row stays in the table, and GetAll hides it through its
                    // IsDeleted filter.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.SaveChanges();
                    return "Item is Deleted";
                }
                else
                {
                    return "Invalid item";
                }
            }
            else
            {
                return "Guest user";
            }
        }
        public bool ExistItem(RiverDto dto)
        {
            // Matches on Id alone, so soft-deleted rows also count as existing.
            var exist = db.Rivers.Any(x => x.Id == dto.Id);
            return exist;
        }
    }
}
