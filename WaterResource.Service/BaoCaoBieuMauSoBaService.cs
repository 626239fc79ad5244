/*
 * Lists, reads, saves and soft-deletes BaoCaoBieuMauSoBa rows through one Entities context owned
 * by each service instance. GetAll drops deleted rows, optionally matches a keyword against
 * LuuVucSong, counts the matches and then pages them. Save and Delete first ask UserRightService
 * whether the user captured at construction is a guest. They then use ExistItem, an Id lookup, to
 * choose between insert and update or to reject a delete. Deletion keeps the row and flips its
 * flags, so GetAll stops returning it.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class BaoCaoBieuMauSoBaService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once from HttpContext when the service is built, so it must be constructed inside a
        /// request; Save's audit fields read the name again at call time.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoBaDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var count = 0;
            // Status must equal the argument and deleted rows are always excluded; the Id ordering
            // is needed because LINQ to Entities requires an ordered query before Skip.
            var items = (from t in db.BaoCaoBieuMauSoBas
                         orderby t.Id
                         where t.Status == Status &&
                         t.IsDeleted == false
                         select t);
            // A null or empty Keyword leaves the query unfiltered; otherwise both sides are
            // lowercased so the match ignores case.
            if (!string.IsNullOrEmpty(Keyword))
            {
                var keyword = Keyword.ToLower();
                items = items.Where(x => x.LuuVucSong.ToLower().Contains(keyword));
            }

            // Counted before paging, so the total covers every match, not just the returned page.
            count = items.Count();
            // A PageSize of zero or less returns all matches; otherwise PageIndex 3 with PageSize
            // 10 skips 20 rows and takes rows 21 to 30, and a PageIndex below 1 becomes page 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                items = items.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var listItems = items.ToList().Select(s => new BaoCaoBieuMauSoBaDto(s, false)).ToList();
            return new PageResponseDto<BaoCaoBieuMauSoBaDto>(listItems, count);
        }

        public BaoCaoBieuMauSoBaDto GetById(int Id)
        {
            var item = db.BaoCaoBieuMauSoBas.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoBaDto(item, true);
        }

        public string Save(BaoCaoBieuMauSoBaDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;

                // An Id already in the table means update; any other Id leads to an insert.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var item = new BaoCaoBieuMauSoBa();
                item = dto.ToBaoCaoBieuMauSoBa();
                // New rows are forced active and stamped with the current time and user for both
                // creation and modification.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = System.Web.HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = System.Web.HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoBas.Add(item);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // Marking the entity Modified makes SaveChanges write every mapped column from
                    // the DTO's values without loading the stored row first.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            // Guest users get null instead of a message, and nothing is written.
            return null;
        }
        public string Delete(BaoCaoBieuMauSoBaDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    BaoCaoBieuMauSoBa soba = db.BaoCaoBieuMauSoBas.Where(x => x.Id == Id).FirstOrDefault();
                    // Soft delete: the row stays in the table with Status false and IsDeleted
                    // true, which GetAll always filters out.
                    soba.Status = false;
                    soba.IsDeleted = true;
                    db.Entry(soba).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest user";
        }

        public bool ExistItem(BaoCaoBieuMauSoBaDto dto)
        {
            return db.BaoCaoBieuMauSoBas.Any(x => x.Id == dto.Id);
        }
    }
}
