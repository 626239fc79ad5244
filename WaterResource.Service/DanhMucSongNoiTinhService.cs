/*
 * Gives the DanhMucSongNoiTinh table the same list, lookup, save and soft-delete flow, with one
 * Entities context per instance and guest checks on the writing methods. GetAll searches MaSong
 * and TenSong, and Save inserts a new row or overwrites an existing one depending on ExistItem.
 */
using System;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;

namespace WaterResource.Service
{
    public class DanhMucSongNoiTinhService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<DanhMucSongNoiTinhDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var TotalCount = 0;
            var items = db.DanhMucSongNoiTinhs.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both the column and the keyword are lowered, so the search ignores case, and a
                // row matches if either MaSong or TenSong contains the keyword.
                items = items.Where(x => x.MaSong.ToLower().Contains(mykeyword) || x.TenSong.ToLower().Contains(mykeyword));
            }
            // Counted after filtering but before Skip and Take, so the total covers every match
            // and not only the page returned.
            TotalCount = items.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                items = items.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // ToList runs the query first, because a statement-bodied lambda can't become part of
            // a query expression; each DTO is then built in memory.
            var lstDto = items.ToList().Select(s => { return new DanhMucSongNoiTinhDto(s, true); }).ToList();
            var result = new PageResponseDto<DanhMucSongNoiTinhDto>(lstDto, TotalCount);
            return result;
        }
        public DanhMucSongNoiTinhDto GetById(int Id)
        {
            var data = db.DanhMucSongNoiTinhs.Where(x => x.Id == Id).FirstOrDefault();
            return new DanhMucSongNoiTinhDto(data, true); ;
        }
        public DanhMucSongNoiTinhDto Save(DanhMucSongNoiTinhDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var exist = false;
                if (ExistItem(dto))
                    exist = true;
                DanhMucSongNoiTinh entity = new DanhMucSongNoiTinh();
                entity = dto.ToDanhMucSongNoiTinh();
                if (!exist)
                {
                    // Only new rows get Status true, IsDeleted false and creation stamps; the
                    // update path below sets just the modification stamps on top of what the DTO
                    // maps.
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.DanhMucSongNoiTinhs.Add(entity);
                    db.SaveChanges();
                }
                else
                {
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new DanhMucSongNoiTinhDto(entity, true);
            }

            // Guests get null rather than a saved DTO.
            return null;
        }
        public string Delete(DanhMucSongNoiTinhDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    var data = db.DanhMucSongNoiTinhs.Where(x => x.Id == Id).FirstOrDefault();
                    data.Status = false;
                    data.IsDeleted = true;

                    db.Entry(data).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    // Callers get one of three fixed strings: this one, "Invalid item" when no row
                    // has the Id, or "Guest user".
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            else
            {
                return "Guest user";
            }
        }
        public bool ExistItem(DanhMucSongNoiTinhDto dto)
        {
            // Soft-deleted rows still count, so Save with a deleted Id updates that row instead of
            // inserting, and Delete can mark it again.
            return db.DanhMucSongNoiTinhs.Any(x => x.Id == dto.Id);
        }
    }
}
