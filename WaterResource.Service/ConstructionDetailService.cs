/*
 * Reads, pages, creates, updates and soft-deletes construction detail records through the Entity
 * Framework context in db, converting between entities and ConstructionDetailDto. Save and Delete
 * first ask UserRightService whether the name captured in user is a guest, and they touch no data
 * when it is. ExistItem looks for a row with the DTO's Id, and that result decides between insert
 * and update. Deleted rows stay in the table with IsDeleted set and Status cleared, so GetAll,
 * which filters on both, stops returning them.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace WaterResource.Service
{
    public class ConstructionDetailService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read from the current request once, when the service is created, so an instance needs an
        /// HttpContext with a user and keeps that name for its whole lifetime.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        //--------------------------------------------------------------------
        public PageResponseDto<Data.Dto.ConstructionDetailDto> GetAll(int ConstructionId, Boolean Status, string Keyword, int PageIndex, int PageSize)
        {
            var Total = 0;


            // Ordering by Id before filtering gives Skip and Take a defined row order, which
            // Entity Framework requires before Skip can run.
            var query = db.ConstructionDetails.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            // A ConstructionId of 0 or less applies no filter on the parent construction.
            if (ConstructionId > 0) query = query.Where(x => x.ConstructionId == ConstructionId);
            
            if (!string.IsNullOrEmpty(Keyword))
            {
                // Both sides are lowered so the match ignores case, e.g. keyword "Pump" matches a
                // Name of "main pump house".
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // Counted before paging so the caller gets the full number of matches, not the size of
            // one page.
            Total = query.Count();
            // A PageSize of 0 or less returns every match; with PageIndex 3 and PageSize 10 the
            // query skips 20 rows and takes 10, and a PageIndex below 1 is treated as 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // The query runs against the database here, and the DTOs are then built in memory.
            var Lst = query.ToList()
                .Select(s => new Data.Dto.ConstructionDetailDto(s, false)).ToList();
            return new PageResponseDto<Data.Dto.ConstructionDetailDto>(Lst, Total);
        }

        public Data.Dto.ConstructionDetailDto GetById(int Id)
        {
            var obj = db.ConstructionDetails.Where(x => x.Id == Id).FirstOrDefault();
            return new Data.Dto.ConstructionDetailDto(obj, true);
        }

        public string Save(Data.Dto.ConstructionDetailDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                // An Id already in the table means update; any other Id, including 0, inserts a
                // new row.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var Item = new Data.Entity.ConstructionDetail();
                Item = dto.ToConstructionDetail();
                var notification = new NotificationTNN();
                string msg = null;
                if (!isUpdate)
                {
                    // New rows start active and not deleted, with the created and modified stamps
                    // both set to now and the current user.
                    Item.Status = true;
                    Item.IsDeleted = false;
                    Item.CreatedTime = DateTime.Now;
                    Item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    Item.ModifiedTime = DateTime.Now;
                    Item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ConstructionDetails.Add(Item);
                    db.SaveChanges();
                    notification.NotifyContent = HttpContext.Current.User.Identity.Name + " đã thêm mới " + Item.Name;
                    msg = "Thêm mới hạng mục công trình thành công!";
                }
                else
                {
                    Item.ModifiedTime = DateTime.Now;
                    Item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Attaching the detached entity as Modified makes SaveChanges write every
                    // column of the row from Item, not only the two stamps set just above.
                    db.Entry(Item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    notification.NotifyContent = HttpContext.Current.User.Identity.Name + " đã chỉnh sửa " + Item.Name;
                    msg = "Chỉnh sửa thành công hạng mục công trình";
                }
                return msg;
            }
            // Guests get null instead of a message, and nothing is saved.
            return null;
        }
        public string Delete(Data.Dto.ConstructionDetailDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    // The row is loaded and flagged instead of removed, so it stays in the table.
                    var ItemVal = db.ConstructionDetails.Where(x => x.Id == dto.Id).FirstOrDefault();
                    ItemVal.IsDeleted = true;
                    ItemVal.Status = false;
                    db.Entry(ItemVal).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return ItemVal.Name + " Đã bị xoá!";
                }
                else return "Invalid item";
            }
            return "Guest user";
        }
        public bool ExistItem(Data.Dto.ConstructionDetailDto dto)
        {
            return db.ConstructionDetails.Any(x => x.Id == dto.Id);
        }
    }
}
