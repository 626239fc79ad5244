/*
 * Returns NotificationTNNs newest first by Time, keeping only rows whose IsError flag matches the
 * argument, with the count of matches and an optional page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;

namespace WaterResource.Service
{
    public class NotificationTNNService
    {
        Entities db = new Entities();
        public PageResponseDto<NotificationTNNDto> GetAll(bool isError, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            // The whole table is loaded into a list at this point, so the IsError filter, the
            // count and the paging below all run on that in-memory list.
            var query = db.NotificationTNNs.OrderByDescending(t => t.Time).ToList();
            if (isError)
            {
                query = query.Where(x => x.IsError == true).ToList();
            } else
            {
                query = query.Where(x => x.IsError == false).ToList();
            }
            // Counted after filtering and before paging, so it reports all matching rows rather
            // than the page size.
            totalItems = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize).ToList();
            }

            List<NotificationTNNDto> result = query.ToList().Select(s => {
                return new NotificationTNNDto(s);
            }).ToList();
            return new PageResponseDto<NotificationTNNDto>(result, totalItems);
        }
    }
}
