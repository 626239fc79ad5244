/*
 * Manages sub-area records in the TieuVungTnns table with soft deletion. Rows carry Status and
 * IsDeleted flags, and GetAll only shows rows that match the requested Status and have IsDeleted
 * false. Delete sets Status false and IsDeleted true instead of removing the row. GetAll can also
 * filter by a case-insensitive substring of TenTieuVung and page the result. Save and Delete are
 * refused for guest users as reported by UserRightService, and Save chooses insert or update
 * through ExistItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class TieuVungTNNService
    {

        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured from HttpContext.Current at construction, so the service must be built inside a
        /// request that has a user.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<TieuVungTNNDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            var query = db.TieuVungTnns.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!String.IsNullOrEmpty(Keyword))
            {
                // Both the keyword and TenTieuVung are lowercased, so "ABC" matches a name
                // containing "xabcx".
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TenTieuVung.ToLower().Contains(mykeyword));
            }
            // Counted after both filters and before paging. For example, 25 matches with PageSize
            // 10 and PageIndex 3 gives totalItems 25 and the last 5 rows.
            totalItems = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<TieuVungTNNDto> result = query.ToList().Select(s => {
                return new TieuVungTNNDto(s, isDetail);
            }).ToList();
            return new PageResponseDto<TieuVungTNNDto>(result, totalItems);
        }
        public TieuVungTNNDto GetById(int Id)
        {
            var item = db.TieuVungTnns.Where(x => x.Id == Id).FirstOrDefault();
            return new TieuVungTNNDto(item, true);
        }

        public string Save(TieuVungTNNDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                var item = new TieuVungTnn();
                item = dto.ToTieuVungTNN();
                if (!isExist)
                {
                    // New rows start active and not deleted, with the created and modified fields
                    // set to the current time and the signed-in user.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.TieuVungTnns.Add(item);
                    db.SaveChanges();

                    return "Đã thêm lưu vực mới";
                }
                else
                {

                    // Updates overwrite the stored row with the DTO's values as they are,
                    // including Status, IsDeleted and the audit fields, since none of them are set
                    // on this path.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();

                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            else
            {
                return null;
            }
        }

        public string Delete(TieuVungTNNDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.TieuVungTnns.Where(x => x.Id == id).FirstOrDefault();
                    // Soft delete: the row stays in the table, but GetAll no longer returns it for
                    // any Status because IsDeleted is true.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();

                    return "Item Deleted";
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
        public Boolean ExistItem(TieuVungTNNDto dto)
        {
            return db.TieuVungTnns.Any(x => x.Id == dto.Id);
        }






    }
}
