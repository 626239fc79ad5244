/*
 * Lists, reads, saves and soft-deletes DanhMucAoHo rows through one Entities context held by each
 * instance. Save and Delete first ask UserRightService whether the user name captured at
 * construction is a guest, and do nothing for guests. ExistItem looks only at the Id, and it
 * decides both whether Save inserts or updates and whether Delete goes ahead.
 */
using System;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;

namespace WaterResource.Service
{
    public class DanhMucAoHoService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once when the service is constructed, so an instance must be created during a
        /// request; Save stamps rows with the name read again from the current request.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<DanhMucAoHoDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var TotalCount = 0;
            // Ordering by Id before paging keeps Skip stable from one page to the next.
            var items = db.DanhMucAoHoes.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                items = items.Where(x => x.MaHo.ToLower().Contains(mykeyword) ||  x.TenHoChua.ToLower().Contains(mykeyword));
            }
            TotalCount = items.Count();
            // A PageSize of zero or less returns every match. Otherwise a PageIndex below 1 is
            // read as 1, and PageIndex 3 with PageSize 10 skips 20 rows and takes 10.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                items = items.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var lstDto = items.ToList().Select(s => { return new DanhMucAoHoDto(s, true); }).ToList();
            var result = new PageResponseDto<DanhMucAoHoDto>(lstDto, TotalCount);
            return result;
        }
        public DanhMucAoHoDto GetById(int Id)
        {
            var data = db.DanhMucAoHoes.Where(x => x.Id == Id).FirstOrDefault();
            return new DanhMucAoHoDto(data, true); ;
        }
        public DanhMucAoHoDto Save(DanhMucAoHoDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var exist = false;
                if (ExistItem(dto))
                    exist = true;
                DanhMucAoHo entity = new DanhMucAoHo();
                entity = dto.ToDanhMucAoHo();
                if (!exist)
                {
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.DanhMucAoHoes.Add(entity);
                    db.SaveChanges();
                }
                else
                {
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the detached entity Modified makes SaveChanges update every mapped
                    // column of the row with that Id from the DTO's values.
                    db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new DanhMucAoHoDto(entity, true);
            }

            return null;
        }
        public string Delete(DanhMucAoHoDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    var data = db.DanhMucAoHoes.Where(x => x.Id == Id).FirstOrDefault();
                    // The row stays in the table, but with IsDeleted true GetAll no longer lists
                    // it for either Status value.
                    data.Status = false;
                    data.IsDeleted = true;

                    db.Entry(data).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            else
            {
                return "Guest user";
            }
        }
        public bool ExistItem(DanhMucAoHoDto dto)
        {
            return db.DanhMucAoHoes.Any(x => x.Id == dto.Id);
        }
    }

}
