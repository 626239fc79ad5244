/*
 * Lists, loads, saves and deletes province records through one Entity Framework context per
 * service instance. GetAll returns undeleted provinces, highest Id first, optionally filtered by a
 * case-insensitive name keyword. It also returns the full match count and can return a single
 * page. Save and Delete act only when UserRightService does not report the current user as a
 * guest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class ProvinceService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// The user name is taken from the current request when the service is constructed, so
        /// construction needs an active HTTP request.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<ProvinceDto> GetAll(string Keyword,
                                                   int PageIndex,
                                                   int PageSize)
        {
            int totalRecords = 0;
            // Provinces are sorted by Id descending, so the highest Ids appear on page 1.
            var query = db.Provinces.OrderByDescending(t => t.Id).Where(x =>
              x.IsDeleted == false);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lowercased, so the keyword "ha" matches names containing "HA" or
                // "Ha".
                query = query.Where(x => x.CityName.ToLower().Contains(mykeyword));
            }

            // The count includes every filtered row, not just the page returned.
            totalRecords = query.Count();

            //Page
            if (PageSize > 0)
            {
                // A PageIndex below 1 is treated as 1, so page 1 of size 10 returns rows 1 to 10.
                // A PageSize of 0 or less returns all rows.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize)
                            .Take(PageSize);
            }

            var response = query.ToList().Select(s => new ProvinceDto(s, false)).ToList();
            return new PageResponseDto<ProvinceDto>(response, totalRecords);
        }

        public ProvinceDto GetById(int Id)
        {
            var item = db.Provinces.Where(x => x.Id == Id).FirstOrDefault();
            var dto = new ProvinceDto(item, true);
            return dto;
        }

        public string Save(ProvinceDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isEdit = false;
                // A positive Id selects update, which attaches the mapped entity as Modified and
                // writes all its columns. Any other Id inserts the DTO as a new row.
                if (dto.Id > 0)
                {
                    isEdit = true;
                }
                var item = new Province();
                item = dto.ToProvince();
                if (!isEdit)
                {
                    db.Provinces.Add(item);
                    db.SaveChanges();
                    return "Đã thêm mới";
                }
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin đã được cập nhật";
            }
            return null;
        }

        public string Delete(ProvinceDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // Ids of zero or less are rejected with a message before any lookup. Otherwise the
                // removal is a hard delete.
                if (dto.Id > 0)
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.Provinces.Where(x => x.Id == id).FirstOrDefault();

                    db.Provinces.Remove(item);
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

    }
}
