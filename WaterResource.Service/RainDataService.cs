/*
 * Reads and edits rain measurements in the RainDatas table. GetAll pages one station's rows
 * ordered by Id, and GetById returns a single row in detail form. Save and Delete change data only
 * when UserRightService does not report the current user as a guest. Save inserts or overwrites
 * depending on whether ExistItem finds the DTO's Id, and Delete removes the row outright.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class RainDataService
    {

        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read from HttpContext.Current when the service is constructed, so an instance must be
        /// created during a request that has a user. That name is then kept for all later calls.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<RainDataDto> GetAll(string StationCode, string DataType, bool isDetail, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            var query = db.RainDatas.OrderBy(t => t.Id).Where(x => x.StationCode == StationCode);
            totalItems = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<RainDataDto> result = query.ToList().Select(s => {
                // isDetail is passed straight to the DTO constructor; GetById always passes true.
                return new RainDataDto(s, isDetail);
            }).ToList();
            return new PageResponseDto<RainDataDto>(result, totalItems);
        }
        public RainDataDto GetById(int Id)
        {
            var item = db.RainDatas.Where(x => x.Id == Id).FirstOrDefault();
            return new RainDataDto(item, true);
        }

        public string Save(RainDataDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                // The DTO is mapped to a new entity. On insert it is added; on update it is
                // attached as Modified, so all its columns replace the stored row.
                var item = new RainData();
                item = dto.ToRainData();
                if (!isExist)
                {
                    db.RainDatas.Add(item);
                    db.SaveChanges();
                    return "Đã thêm dữ liệu mới";
                }
                else
                {
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Dữ liệu đã được cập nhật";
                }
            }
            else
            {
                // Guests get null from Save, while Delete returns a message for them.
                return null;
            }
        }

        public string Delete(RainDataDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.RainDatas.Where(x => x.Id == id).FirstOrDefault();
                    // This is a hard delete: the row is removed from the table.
                    db.RainDatas.Remove(item);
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
        public Boolean ExistItem(RainDataDto dto)
        {
            return db.RainDatas.Any(x => x.Id == dto.Id);
        }






    }
}
