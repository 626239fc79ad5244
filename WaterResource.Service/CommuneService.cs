/*
 * Lists, loads, saves and deletes commune records through one Entity Framework context per service
 * instance. GetAll can turn a district id into city and district codes. It filters undeleted
 * communes by those codes and by a name keyword, counts the matches and then pages them. Save and
 * Delete first ask UserRightService whether the current request's user is a guest, and they change
 * nothing for guests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class CommuneService
    {
        /// <summary>
        /// Every call on this instance shares this context, and Save and Delete commit through it
        /// with SaveChanges.
        /// </summary>
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// The user name is read once, when the service is built, so the service must be
        /// constructed during an HTTP request. Outside a request HttpContext.Current is null and
        /// this initializer throws.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<CommuneDto> GetAll(int DistrictId,
                                                   string CityCode,
                                                   string DistrictCode,
                                                   string Keyword,
                                                   int PageIndex,
                                                   int PageSize)
        {
            int totalRecords = 0;
            // A positive DistrictId replaces both codes passed in with the city and district codes
            // of that district. An unknown or deleted district leaves them unchanged.
            if (DistrictId > 0)
            {
                var Dis = db.Districts.Where(x => x.IsDeleted == false && x.Id == DistrictId).FirstOrDefault();
                if (Dis != null)
                {
                    CityCode = Dis.CityId;
                    DistrictCode = Dis.DistrictId;
                }
            }
            // The query is ordered before Skip because LINQ to Entities only pages an ordered
            // query.
            var query = db.Communes.OrderBy(t => t.Id).Where(x =>
              x.IsDeleted == false);

            if (!string.IsNullOrEmpty(CityCode))
            {
                query = query.Where(x => x.CityId.ToLower() == CityCode);
            }
            if (!string.IsNullOrEmpty(DistrictCode))
            {
                query = query.Where(x => x.DistrictId.ToLower() == DistrictCode);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.CommuneName.ToLower().Contains(mykeyword));
            }

            // The count is taken after filtering but before paging, so the caller gets the full
            // number of matches. For example, 45 matches with PageSize 20 still reports 45, while
            // page 3 holds only 5 rows.
            totalRecords = query.Count();

            //Page
            if (PageSize > 0)
            {
                // A PageSize of zero or less returns every match. Otherwise a PageIndex below 1 is
                // treated as 1, and page 3 of size 20 skips 40 rows and takes 20.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize)
                            .Take(PageSize);
            }

            // Rows are loaded first so the CommuneDto constructor runs in memory instead of being
            // translated into the SQL query.
            var response = query.ToList().Select(s => new CommuneDto(s, false)).ToList();
            return new PageResponseDto<CommuneDto>(response, totalRecords);
        }

        public CommuneDto GetById(int Id)
        {
            var item = db.Communes.Where(x => x.Id == Id).FirstOrDefault();
            var dto = new CommuneDto(item, true);
            return dto;
        }

        public string Save(CommuneDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isEdit = false;
                // A positive Id means update and anything else means insert; no lookup checks that
                // the row exists.
                if (dto.Id > 0)
                {
                    isEdit = true;
                }
                var item = new Commune();
                item = dto.ToCommune();
                if (!isEdit)
                {
                    db.Communes.Add(item);
                    db.SaveChanges();
                    return "Đã thêm quốc gia mới";
                }
                // The mapped entity is attached as Modified, so every mapped column is written
                // from the DTO.
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin quốc gia đã được cập nhật";
            }
            // Guests get null here, whereas Delete returns a message for them.
            return null;
        }

        public string Delete(CommuneDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (dto.Id > 0)
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.Communes.Where(x => x.Id == id).FirstOrDefault();

                    db.Communes.Remove(item);
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

    }
}
