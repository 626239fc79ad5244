/*
 * Lists, reads, saves and soft-deletes BaoCaoBieuMauSoBay rows through one Entities context per
 * instance. The keyword search matches against LuuVucSong. Save and Delete are guarded by
 * UserRightService.IsGuestUser, called with the user name captured when the service is built, and
 * they report their outcome as message strings.
 */
using System;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public  class BaoCaoBieuMauSoBayService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// This is read in a field initializer, so the service needs HttpContext.Current when it is
        /// constructed, and the name stays fixed for the instance.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoBayDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int vTotalRecord = 0;
            // Status must match exactly, and soft-deleted rows are always left out.
            var query = db.BaoCaoBieuMauSoBays.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // The match is a case-insensitive substring match on LuuVucSong only.
                query = query.Where(x => x.LuuVucSong.ToLower().Contains(mykeyword));
            }
            // The count is taken before paging, so it covers every match. PageSize zero or less
            // returns all rows, and PageIndex below 1 becomes 1.
            vTotalRecord = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }

                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var items = query.ToList().Select(s => new BaoCaoBieuMauSoBayDto(s, false)).ToList();
            return new PageResponseDto<BaoCaoBieuMauSoBayDto>(items, vTotalRecord);
        }
        public BaoCaoBieuMauSoBayDto GetById(int Id)
        {
            var item = db.BaoCaoBieuMauSoBays.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoBayDto(item, true);
        }
        public string Save(BaoCaoBieuMauSoBayDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                BaoCaoBieuMauSoBay item = new BaoCaoBieuMauSoBay();
                item = dto.ToBaoCaoBieuMauSoBay();
                if (!isUpdate)
                {
                    // Inserts ignore the DTO's flags and audit fields and stamp the row as active
                    // and not deleted, with the current time and user.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoBays.Add(item);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // The update path writes every column from the DTO, including the audit
                    // fields, which are not restamped here.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }

            // Guests get null and nothing is written.
            return null;
        }

        public string Delete(BaoCaoBieuMauSoBayDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    // The DTO Id is converted to int for the lookup.
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.BaoCaoBieuMauSoBays.Where(x => x.Id == id).FirstOrDefault();
                    // This is a soft delete: the row is kept but hidden from GetAll.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                else
                    return "Invalid item";
            }
            return "Guest user";
        }
        public bool ExistItem(BaoCaoBieuMauSoBayDto dto)
        {
            return db.BaoCaoBieuMauSoBays.Any(x => x.Id == dto.Id);
        }
    }
}
