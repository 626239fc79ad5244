/*
 * Lists, reads, saves and soft-deletes BaoCaoBieuMauSoBon rows through one Entities context held
 * by each service instance. GetAll drops deleted rows, optionally matches a keyword against
 * LuuVucSong, counts the matches and pages them. Save and Delete only act when UserRightService
 * says the user captured at construction is not a guest. They use ExistItem, an Id lookup, to pick
 * insert or update, or to reject a delete. Deletion flips Status and IsDeleted instead of removing
 * the row.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class BaoCaoBieuMauSoBonService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured from HttpContext at construction, so the service has to be created during a
        /// request; later audit stamps read the current name again.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoBonDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var count = 0;
            // Only rows whose Status equals the argument and that are not deleted; ordering by Id
            // is what allows the later Skip to run in LINQ to Entities.
            var items = (from t in db.BaoCaoBieuMauSoBons
                         orderby t.Id
                         where t.Status == Status &&
                         t.IsDeleted == false
                         select t);
            // Without a keyword every row passes; with one, both sides are lowercased for a
            // case-insensitive substring match.
            if (!string.IsNullOrEmpty(Keyword))
            {
                var keyword = Keyword.ToLower();
                items = items.Where(x => x.LuuVucSong.ToLower().Contains(keyword));
            }

            // Taken before Skip and Take, so it is the total across all pages.
            count = items.Count();
            // PageSize 0 or below disables paging; PageIndex 2 with PageSize 25 skips 25 rows and
            // returns rows 26 to 50, and PageIndex 0 is treated as 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                items = items.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // ToList executes the query first, so the DTO constructor runs in memory rather than
            // being translated to SQL.
            var listItems = items.ToList().Select(s => new BaoCaoBieuMauSoBonDto(s, false)).ToList();
            return new PageResponseDto<BaoCaoBieuMauSoBonDto>(listItems, count);
        }

        public BaoCaoBieuMauSoBonDto GetById(int Id)
        {
            var item = db.BaoCaoBieuMauSoBons.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoBonDto(item, true);
        }

        public string Save(BaoCaoBieuMauSoBonDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;

                // The choice between insert and update rests only on whether the DTO's Id is
                // already in the table.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var item = new BaoCaoBieuMauSoBon();
                item = dto.ToBaoCaoBieuMauSoBon();
                // Inserts are forced active and get the same time and user for the created and
                // modified stamps.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = System.Web.HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = System.Web.HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoBons.Add(item);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // Attaching as Modified overwrites every mapped column with the converted
                    // DTO's values in one update.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            // A guest receives null and no change is saved.
            return null;
        }
        public string Delete(BaoCaoBieuMauSoBonDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    BaoCaoBieuMauSoBon sobon = db.BaoCaoBieuMauSoBons.Where(x => x.Id == Id).FirstOrDefault();
                    // Marks the row deleted and inactive so GetAll excludes it, while the row
                    // itself remains in the table.
                    sobon.Status = false;
                    sobon.IsDeleted = true;
                    db.Entry(sobon).State = System.Data.Entity.EntityState.Modified;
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

        public bool ExistItem(BaoCaoBieuMauSoBonDto dto)
        {
            return db.BaoCaoBieuMauSoBons.Any(x => x.Id == dto.Id);
        }
    }
}
