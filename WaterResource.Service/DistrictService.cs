/*
 * Lists, loads, saves and deletes district records through one Entity Framework context per
 * service instance. GetAll orders undeleted districts by DisplayOrder and can narrow them by a
 * city code, which a province id may supply. It then filters by a name keyword, counts the matches
 * and pages them. Save and Delete use ExistItem's database lookup to choose between update and
 * insert, or to decide whether a row can be removed. Both do nothing for users that
 * UserRightService reports as guests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class DistrictService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// The user name is read once at construction, so the service must be created during an
        /// HTTP request.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<DistrictDto> GetAll(int CityId,
                                                   string CityCode,
                                                   string Keyword,
                                                   int PageIndex,
                                                   int PageSize)
        {
            int totalRecords = 0;
            var query = db.Districts.OrderBy(t => t.DisplayOrder).Where(x =>
              x.IsDeleted == false);
            // A positive CityId replaces CityCode with the code of that province. The province
            // lookup does not filter on IsDeleted.
            if (CityId > 0)
            {
                var City = db.Provinces.Where(x => x.Id == CityId).FirstOrDefault();
                if (City != null)
                {
                    CityCode = City.CityId;
                }

            }
            if (!string.IsNullOrEmpty(CityCode))
            {
                query = query.Where(x => x.CityId.ToLower() == CityCode);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.DistrictName.ToLower().Contains(mykeyword));
            }

            // This is the total of all filtered rows, taken before Skip and Take narrow the query
            // to one page.
            totalRecords = query.Count();

            //Page
            if (PageSize > 0)
            {
                // With PageSize 10 and PageIndex 0, the index becomes 1 and the first 10 rows are
                // returned. A PageSize of 0 or less skips paging.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize)
                            .Take(PageSize);
            }

            var response = query.ToList().Select(s => new DistrictDto(s, false)).ToList();
            return new PageResponseDto<DistrictDto>(response, totalRecords);
        }

        public DistrictDto GetById(int Id)
        {
            var item = db.Districts.Where(x => x.Id == Id).FirstOrDefault();
            var dto = new DistrictDto(item, true);
            return dto;
        }

        public string Save(DistrictDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isEdit = false;
                // Update or insert is chosen by whether a row with the DTO's Id already exists in
                // the table, not by the sign of the Id.
                if (ExistItem(dto))
                {
                    isEdit = true;
                }
                var item = new District();
                item = dto.ToDistrict();
                if (!isEdit)
                {
                    // On insert the record starts undeleted, and its created and modified stamps
                    // are set to now and to the current user name.
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedByUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedByUser = HttpContext.Current.User.Identity.Name;
                    // Any DisplayOrder that is not above zero is stored as 0; for example, -3
                    // becomes 0.
                    if (!(item.DisplayOrder > 0))
                    {
                        item.DisplayOrder = 0;
                    }
                    db.Districts.Add(item);
                    db.SaveChanges();
                    return "Đã thêm chức vụ mới";
                }
                else
                {
                    // On update only the modified stamps are set here. The entity is then attached
                    // as Modified, so the created fields are written with whatever ToDistrict
                    // copied from the DTO.
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedByUser = HttpContext.Current.User.Identity.Name;

                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin chức vụ đã được cập nhật";
                }

            }
            return null;
        }

        public string Delete(DistrictDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    // This is a hard delete that removes the row. The name for the message is
                    // still read afterwards from the loaded entity.
                    var item = db.Districts.Where(x => x.Id == dto.Id).FirstOrDefault();

                    db.Districts.Remove(item);
                    db.SaveChanges();
                    return item.DistrictName + " is Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

        public bool ExistItem(DistrictDto dto)
        {
            // Returns true when any row has the DTO's Id, whether or not that row is flagged
            // deleted.
            return db.Districts.Any(x => x.Id == dto.Id);
        }


    }
}
