/*
 * Lists, reads, saves and soft-deletes BaoCaoBieuMauSoNam rows through one Entities context
 * belonging to each service instance. GetAll excludes deleted rows, optionally matches a keyword
 * against TenTram, counts the matches, then pages them. Save and Delete run only when
 * UserRightService reports the user captured at construction is not a guest. ExistItem, a lookup
 * by Id, makes Save choose insert or update and lets Delete refuse unknown Ids. Deletion marks
 * rows instead of removing them.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class BaoCaoBieuMauSoNamService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Evaluated from HttpContext when the service is created, so it must be created within a
        /// request; audit stamps in Save re-read the current name.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoNamDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var count = 0;
            // Matches the requested Status, always leaves out deleted rows, and orders by Id
            // because LINQ to Entities needs an ordered query before Skip.
            var items = (from t in db.BaoCaoBieuMauSoNams
                         orderby t.Id
                         where t.Status == Status &&
                         t.IsDeleted == false
                         select t);
            // Searches TenTram case-insensitively by lowercasing both sides; a null or empty
            // keyword applies no filter.
            if (!string.IsNullOrEmpty(Keyword))
            {
                var keyword = Keyword.ToLower();
                items = items.Where(x => x.TenTram.ToLower().Contains(keyword));
            }

            // The count precedes paging, so it reports all matches rather than the page size.
            count = items.Count();
            // With PageSize 20 and PageIndex 2, rows 21 to 40 are returned; PageIndex below 1
            // becomes 1, and PageSize 0 or less returns all rows.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                items = items.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var listItems = items.ToList().Select(s => new BaoCaoBieuMauSoNamDto(s, false)).ToList();
            return new PageResponseDto<BaoCaoBieuMauSoNamDto>(listItems, count);
        }

        public BaoCaoBieuMauSoNamDto GetById(int Id)
        {
            var item = db.BaoCaoBieuMauSoNams.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoNamDto(item, true);
        }

        public string Save(BaoCaoBieuMauSoNamDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;

                // Only whether the Id already exists decides between update and insert.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var item = new BaoCaoBieuMauSoNam();
                item = dto.ToBaoCaoBieuMauSoNam();
                // Inserted rows are made active and stamped with the current time and user as both
                // creator and last modifier.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = System.Web.HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = System.Web.HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoNams.Add(item);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // Attaching as Modified causes SaveChanges to update every mapped column from
                    // the converted DTO.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            // Guests get null and nothing is stored.
            return null;
        }
        public string Delete(BaoCaoBieuMauSoNamDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // Unknown Ids return a message before any row is loaded or changed.
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    BaoCaoBieuMauSoNam sonam = db.BaoCaoBieuMauSoNams.Where(x => x.Id == Id).FirstOrDefault();
                    // The row is kept but flagged inactive and deleted, so GetAll never returns it
                    // again.
                    sonam.Status = false;
                    sonam.IsDeleted = true;
                    db.Entry(sonam).State = System.Data.Entity.EntityState.Modified;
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

        public bool ExistItem(BaoCaoBieuMauSoNamDto dto)
        {
            return db.BaoCaoBieuMauSoNams.Any(x => x.Id == dto.Id);
        }
    }
}
