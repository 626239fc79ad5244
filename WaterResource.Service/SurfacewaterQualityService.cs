/*
 * Lists, reads, creates, updates and removes surface water quality rows through a per-instance
 * Entities context. Save and Delete are refused for guest users, judged by the user name read when
 * the service was constructed. Save decides between insert and update only by whether the DTO's Id
 * already exists. Unlike the soft-deleting services, Delete here removes the row from the table.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class SurfacewaterQualityService
    {
        Entities db = new Entities();

        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// Returns every match with no paging, so the record count always equals the list length;
        /// an empty or null LimitType returns all rows with a positive Id.
        /// </summary>
        public PageResponseDto<SurfacewaterQualityDto> GetAll(string LimitType)
        {
            var recordCount = 0;
            var data = db.SurfacewaterQualities.OrderBy(t => t.Id).Where(x => x.Id > 0);
            if (!String.IsNullOrEmpty(LimitType))
            {
                data = data.Where(x => x.LimitType.ToLower().Contains(LimitType.ToLower()));
            }
            recordCount = data.Count();
            var surfacewaterQualities = data.ToList().Select(s =>
            {
                // List items are built with the flag set to false, while GetById passes true.
                return new SurfacewaterQualityDto(s,false);
            }).ToList();
            var pagedResponse = new PageResponseDto<SurfacewaterQualityDto>(surfacewaterQualities, recordCount);
            return pagedResponse;
        }
        public SurfacewaterQualityDto GetById(int Id)
        {
            var data = db.SurfacewaterQualities.Where(x => x.Id == Id).FirstOrDefault();
            return new SurfacewaterQualityDto(data, true);
        }

        public string Save(SurfacewaterQualityDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool check = false;
                if (ExistItem(dto))
                {
                    check = true;
                }
                SurfacewaterQuality data = new SurfacewaterQuality();
                // No audit fields are set on either path; the row holds exactly what the DTO maps
                // to.
                data = dto.ToSurfacewaterQuality();
                if (!check)
                {
                    db.SurfacewaterQualities.Add(data);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // All columns are marked as changed, so the stored row is replaced by the
                    // DTO's values.
                    db.Entry(data).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            else
            {
                // Guests get null rather than a message, unlike Delete, which returns text.
                return null;
            }

        }

        public string Delete(SurfacewaterQualityDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int aid = Convert.ToInt32(dto.Id);
                    var result = db.SurfacewaterQualities.Where(x => x.Id == aid).FirstOrDefault();
                    db.SurfacewaterQualities.Remove(result);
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

        public bool ExistItem(SurfacewaterQualityDto dto)
        {
            return db.SurfacewaterQualities.Any(x => x.Id == dto.Id);
        }
        
    }
}
