/*
 * Lists, fetches, saves and soft-deletes ThongTinDanhGiaTiemNangNuoc rows through one Entity
 * Framework context that lives as long as the service. GetAll builds a single deferred query in
 * stages: a status filter, a not-deleted filter, an optional keyword match on TangChuaNuoc, then a
 * count and a page. Save and Delete first ask UserRightService whether the user name captured at
 * construction is a guest. They then use ExistItem, which matches on Id alone, to choose between
 * insert and update, or between soft delete and rejection.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class ThongTinDanhGiaTiemNangNuocService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// This is read from the current HTTP request when the service is built, so creating an
        /// instance needs a live request, and the instance keeps that user name for every guest
        /// check.
        /// </summary>
        private readonly string user = System.Web.HttpContext.Current.User.Identity.Name;

        public PageResponseDto<ThongTinDanhGiaTiemNangNuocDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int TotalCount = 0;
            // Ordering by Id comes before paging so that Skip and Take work on a stable order.
            // Only rows with the requested Status and IsDeleted false are kept.
            var list = db.ThongTinDanhGiaTiemNangNuocs.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lower-cased so the match ignores case, and the condition is added
                // to the same query that runs in the store.
                list = list.Where(x => x.TangChuaNuoc.ToLower().Contains(mykeyword));
            }

            // The count is taken after filtering and before paging, so TotalCount is the full
            // number of matches rather than the size of one page.
            TotalCount = list.Count();

            // A PageSize of zero or less returns every match. For example, PageIndex 3 with
            // PageSize 10 skips 20 rows and takes 10, and a PageIndex below 1 is treated as page
            // 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                list = list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // ToList runs the query first, so the DTO constructor runs in memory and is never
            // translated into the store query.
            var data = list.ToList().Select(s => new ThongTinDanhGiaTiemNangNuocDto(s, true)).ToList();
            var result = new PageResponseDto<ThongTinDanhGiaTiemNangNuocDto>(data, TotalCount);
            return result;
        }

        public ThongTinDanhGiaTiemNangNuocDto GetById(int Id)
        {
            var item = db.ThongTinDanhGiaTiemNangNuocs.Where(x => x.Id == Id).FirstOrDefault();
            var result = new ThongTinDanhGiaTiemNangNuocDto(item, true);
            return result;
        }

        public string Save(ThongTinDanhGiaTiemNangNuocDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdated = false;
                if (this.ExistItem(dto))
                {
                    isUpdated = true;
                }

                var item = new ThongTinDanhGiaTiemNangNuoc();
                item = dto.ToThongTinDanhGiaTiemNangNuoc();

                // A new row starts active and not deleted, with both the creation and modification
                // stamps set to now and to the current user.
                if (!isUpdated)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;

                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                    db.ThongTinDanhGiaTiemNangNuocs.Add(item);
                    db.SaveChanges();
                    return ("Đã thêm lưu vực mới");
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the mapped object Modified makes SaveChanges write all its columns
                    // from the DTO, including CreatedTime and CreatedUser.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return ("Thông tin lưu vực đã được cập nhật");
                }
            }
            else
            {
                // A guest gets null instead of a message, and nothing is written.
                return null;
            }
        }

        public string Delete(ThongTinDanhGiaTiemNangNuocDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // Deletion is soft: the row stays in the table, and setting IsDeleted to true and
                // Status to false hides it from GetAll.
                if (this.ExistItem(dto))
                {
                    int myId = Convert.ToInt32(dto.Id);
                    var item = db.ThongTinDanhGiaTiemNangNuocs.Where(x => x.Id == myId).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return ("Item Deleted");
                }
                else
                {
                    return ("Invalid item");
                }
            }
            else
            {
                return ("Guest user");
            }
        }

        public bool ExistItem(ThongTinDanhGiaTiemNangNuocDto dto)
        {
            // Only Id is compared, so any row with that Id counts as existing, whatever its Status
            // or IsDeleted.
            return db.ThongTinDanhGiaTiemNangNuocs.Any(x => x.Id == dto.Id);
        }
    }
}
