/*
 * Returns NotificationKTTVs newest first by Time, together with the total row count and an
 * optional page of results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class NotificationKTTVService
    {
        Entities db = new Entities();
        public PageResponseDto<NotificationKTTVDto> GetAll(int PageIndex, int PageSize)
        {
            int totalItems = 0;
            IQueryable<NotificationKTTV> query = db.NotificationKTTVs.OrderByDescending(t => t.Time);
            totalItems = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                // Example: PageIndex 3 with PageSize 10 skips 20 rows and takes 10. A PageSize of
                // 0 or less returns every row, and a PageIndex below 1 is treated as 1.
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            List<NotificationKTTVDto> result = query.ToList().Select(s => {
                return new NotificationKTTVDto(s);
            }).ToList();
            return new PageResponseDto<NotificationKTTVDto>(result, totalItems);
        }
    }
}
