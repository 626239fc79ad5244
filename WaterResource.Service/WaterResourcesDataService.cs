/*
 * Lists, reads, creates, updates and soft-deletes water resources data rows through a per-instance
 * Entities context. The user name is taken from the current web request when the service is
 * constructed and drives the guest check that gates Save and Delete. Save picks insert or update
 * only by whether the DTO's Id exists. Inserts are stamped with creation and modification audit
 * data, while updates store the DTO's values as they are.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;

using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class WaterResourcesDataService
    {
        Entities db = new Entities();

        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// isDetail is passed straight to each DTO constructor; GetById always passes true.
        /// </summary>
        public PageResponseDto<WaterResourcesDataDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            var recordCount = 0;
            var data = db.WaterResourcesDatas.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!String.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                // The keyword, lowered once, matches case-insensitively as a substring of either
                // ZoningPlanning or AdministrativeArena.
                data = data.Where(x => x.ZoningPlanning.ToLower().Contains(mykeyword) || x.AdministrativeArena.ToLower().Contains(mykeyword));
            }
            recordCount = data.Count();
            // A PageSize of 0 or less returns every match; a PageIndex below 1 is treated as the
            // first page, so PageIndex 0 with PageSize 20 returns rows 1 to 20.
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                data = data.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var waterResourcesDatas = data.ToList().Select(s =>
            {
                return new WaterResourcesDataDto(s, isDetail);
            }).ToList();
            var pagedResponse = new PageResponseDto<WaterResourcesDataDto>(waterResourcesDatas, recordCount);
            return pagedResponse;
        }
        public WaterResourcesDataDto GetById(int Id)
        {
            var data = db.WaterResourcesDatas.Where(x => x.Id == Id).FirstOrDefault();
            return new WaterResourcesDataDto(data, true);
        }

        public string Save(WaterResourcesDataDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool check = false;
                if (ExistItem(dto))
                {
                    check = true;
                }
                WaterResourcesData data = new WaterResourcesData();
                data = dto.ToWaterResourcesData(); 
                if (!check)
                {
                    // New rows always start active and not deleted, whatever the DTO carries.
                    data.Status = true;
                    data.IsDeleted = false;
                    data.CreatedTime = DateTime.Now;
                    data.CreatedUser = HttpContext.Current.User.Identity.Name;
                    data.ModifiedTime = DateTime.Now;
                    data.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.WaterResourcesDatas.Add(data);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // Unlike the insert path, ModifiedTime and ModifiedUser are not refreshed
                    // here, and marking the entity Modified writes every column from the DTO,
                    // including Status, IsDeleted and the creation fields.
                    db.Entry(data).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            else
            {
                return null;
            }
           
        }

        public string Delete(WaterResourcesDataDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int aid = Convert.ToInt32(dto.Id);
                    var result = db.WaterResourcesDatas.Where(x => x.Id == aid).FirstOrDefault();
                    // Deletion only flags the row, so GetAll filters it out while it stays in the
                    // table.
                    result.Status = false;
                    result.IsDeleted = true;
                    db.Entry(result).State = System.Data.Entity.EntityState.Modified;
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

        public bool ExistItem(WaterResourcesDataDto dto)
        {
            return db.WaterResourcesDatas.Any(x => x.Id == dto.Id);
        }
       
    }
}
