/*
 * Lists, reads, saves and soft-deletes climate change standards sets through its own Entities
 * context. Writes are gated by UserRightService.IsGuestUser with the user name captured when the
 * service is built, so an instance must be created while HttpContext.Current holds a request.
 * Deleted rows stay in the table with IsDeleted set and Status cleared; GetAll hides them, while
 * GetById reads by key without that filter.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class ClimateChangeStandardsSetService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<ClimateChangeStandardsSetDto> GetAll(int TypeOfStandardsSet, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            // OrderBy comes first because Entity Framework needs an ordered query before Skip can
            // be applied.
            var query = db.ClimateChangeStandardsSets.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (TypeOfStandardsSet > 0)
            {
                query = query.Where(x => x.TypeOfStandardsSet == TypeOfStandardsSet);
            }

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lower-cased so the Station match ignores case, e.g. keyword
                // "North" matches "north station".
                query = query.Where(x => x.Station.ToLower().Contains(mykeyword));
            }

            // The count is taken after filtering but before paging, so it is the total the caller
            // pages through.
            totalCount = query.Count();

            // A PageSize of zero or less returns every matching row; a PageIndex below 1 is
            // treated as 1, e.g. PageIndex 3 with PageSize 10 skips 20 rows and takes 10.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            var posts = query.ToList().Select(s =>
            {
                var model = new ClimateChangeStandardsSetDto(s, true);

                return model;
            }).ToList();

            return new PageResponseDto<ClimateChangeStandardsSetDto>(posts, totalCount);
        }
        public ClimateChangeStandardsSetDto GetById(int Id)
        {
            var item = db.ClimateChangeStandardsSets.Where(x => x.Id == Id).FirstOrDefault();

            var dto = new ClimateChangeStandardsSetDto(item, true);

            return dto;
        }
        public string Save(ClimateChangeStandardsSetDto dto)
        {
            // A guest user gets null back and nothing is written.
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }

                var entity = new ClimateChangeStandardsSet();
                entity = dto.ToClimateChangeStandardsSet();

                if (!isUpdate)
                {
                    //Add record to databse
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ClimateChangeStandardsSets.Add(entity);
                    db.SaveChanges();

                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    //Update record to database
                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();

                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            return null;
        }
        public string Delete(ClimateChangeStandardsSetDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);

                    var entity = db.ClimateChangeStandardsSets.Where(x => x.Id == Id).FirstOrDefault();
                    // Soft delete: the row is kept but flagged, so GetAll no longer returns it.
                    entity.Status = false;
                    entity.IsDeleted = true;

                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();

                    return "Item Deleted";
                }
                return "Invalid item";
            }
            return "Guest user";
        }
        public bool ExistItem(ClimateChangeStandardsSetDto dto)
        {
            return db.ClimateChangeStandardsSets.Any(x => x.Id == dto.Id);
        }
    }
}
