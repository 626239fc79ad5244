/*
 * Lists, fetches, saves and soft-deletes ThongTinKhaoSatDiaChat rows through one Entity Framework
 * context kept for the life of the service. GetAll narrows a deferred query by status, by
 * not-deleted, optionally by TieuVung and by a keyword in VungDieuTra, then counts it and pages
 * it. Save and Delete refuse guest users, whose user name is taken from the HTTP request when the
 * service is built. ExistItem, which compares Id only, decides between insert and update, or
 * between soft delete and rejection.
 */
using System;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class ThongTinKhaoSatDiaChatService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Because this is captured in the field initializer, the service can only be built while a
        /// request context exists.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<ThongTinKhaoSatDiaChatDto> GetAll(int TieuVung, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int TotalCount = 0;
            // Sorting by Id before Skip and Take keeps pages in a fixed order, and rows with
            // IsDeleted set never appear, whatever the Status.
            var list = db.ThongTinKhaoSatDiaChats.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            // A TieuVung of zero or less means no filter on that column.
            if (TieuVung > 0)
            {
                list = list.Where(x => x.TieuVung == TieuVung);
            }

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // The keyword and the column are both lower-cased, so "ABC" and "abc" match the
                // same rows.
                list = list.Where(x => x.VungDieuTra.ToLower().Contains(mykeyword));
            }

            // The total is counted before paging, so it reports every match for the pager, not
            // just the current page.
            TotalCount = list.Count();

            if (PageSize > 0)
            {
                // For example, PageIndex 0 becomes 1, and with PageSize 25 it skips 0 rows and
                // takes 25. A PageSize of 0 skips paging entirely.
                if (PageIndex < 1) PageIndex = 1;
                list = list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // The query runs at ToList, and the DTOs are built afterwards in memory.
            var data = list.ToList().Select(s => new ThongTinKhaoSatDiaChatDto(s, true)).ToList();
            var result = new PageResponseDto<ThongTinKhaoSatDiaChatDto>(data, TotalCount);
            return result;
        }

        public ThongTinKhaoSatDiaChatDto GetById(int Id)
        {
            var item = db.ThongTinKhaoSatDiaChats.Where(x => x.Id == Id).FirstOrDefault();
            var result = new ThongTinKhaoSatDiaChatDto(item, true);
            return result;
        }

        public string Save(ThongTinKhaoSatDiaChatDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdated = false;
                if (this.ExistItem(dto))
                {
                    isUpdated = true;
                }

                var item = new ThongTinKhaoSatDiaChat();
                item = dto.ToThongTinKhaoSatDiaChat();

                if (!isUpdated)
                {
                    // Only inserts set these flags and audit stamps; the insert path does not use
                    // the values the DTO carries for them.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;

                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                    db.ThongTinKhaoSatDiaChats.Add(item);
                    db.SaveChanges();
                    return ("Đã thêm lưu vực mới");
                }
                else
                {
                    // The mapped object is attached as Modified, so every column, audit fields
                    // included, is written exactly as the DTO supplied it.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return ("Thông tin lưu vực đã được cập nhật");
                }
            }
            else
            {
                // Guests receive null, and no change is made.
                return null;
            }
        }

        public string Delete(ThongTinKhaoSatDiaChatDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (this.ExistItem(dto))
                {
                    // The row is reloaded by Id, so only Status and IsDeleted change and the other
                    // stored values stay as they were.
                    int myId = Convert.ToInt32(dto.Id);
                    var item = db.ThongTinKhaoSatDiaChats.Where(x => x.Id == myId).FirstOrDefault();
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
                // Guests get a message here rather than the null that Save returns.
                return ("Guest user");
            }
        }

        public bool ExistItem(ThongTinKhaoSatDiaChatDto dto)
        {
            return db.ThongTinKhaoSatDiaChats.Any(x => x.Id == dto.Id);
        }
    }
}
