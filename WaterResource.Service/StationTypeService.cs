using System;
using System.Linq;
using System.Data.Entity;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class StationTypeService
    {
        /// <summary>
        /// Each instance holds its own context and reads the current user when it is built, so it
        /// must be created inside an HTTP request.
        /// </summary>
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// GetAll
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="Keyword"></param>
        /// <param name="PageIndex"></param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public PageResponseDto<StationTypeDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            // Status must match exactly, and soft-deleted rows are always excluded. Ordering by Id
            // gives Skip the ordered query it needs.
            var sv_result = db.StationTypes.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // The match ignores case and runs in SQL as a substring match.
                sv_result = sv_result.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // Counted before paging, so totalCount is the whole filtered set.
            totalCount = sv_result.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // For example, PageIndex 4 with PageSize 5 skips 15 rows. A PageSize of 0 or less
                // returns every row.
                sv_result = sv_result.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var response = sv_result.ToList().Select(s => new StationTypeDto(s)).ToList();
            return new PageResponseDto<StationTypeDto>(response, totalCount);
        }

        public StationTypeDto GetById(int Id)
        {
            var sv_result = db.StationTypes.Where(x => x.Id == Id).FirstOrDefault();
            return new StationTypeDto(sv_result, true);
        }

        public string Save(StationTypeDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                // Insert or update is decided by Id alone.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                } 
                StationType entity = new StationType();
                entity = dto.ToStationType();
                
                if (!isUpdate)
                {
                    // Unlike the other services, no PortalId is set here, since the type list is
                    // not filtered by portal.
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.ModifiedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.StationTypes.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm quốc gia mới";
                }
                else
                {
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Every column is written from the DTO, so the Created fields and Status must
                    // come back unchanged in the DTO.
                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin quốc gia đã được cập nhật";
                }
            }
            else {
                // A guest gets null here, while Delete returns a message instead.
                return null;
            }
        }

        public string Delete(StationTypeDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    var result = db.StationTypes.Where(x => x.Id == Id).FirstOrDefault();
                    // This is a soft delete. The tracked entity is saved without setting its
                    // state.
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

        public bool ExistItem(StationTypeDto dto)
        {
            // Soft-deleted rows still count as existing.
            return db.StationTypes.Any(x => x.Id == dto.Id);
        }
    }
}
