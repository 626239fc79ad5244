/*
 * Reads and saves StoragePreData rows, matched by Id and looked up by ConstructionCode. GetAll
 * lists active rows, newest Id first, within a time range. Save inserts or updates a whole batch
 * with one SaveChanges call, and for guest users it throws instead of returning null as the other
 * services' write methods do.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace WaterResource.Service
{
    public class StoragePreDataService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// Exact code match; the first matching row is returned with no ordering applied.
        /// </summary>
        public StoragePreDataDto GetByCode(string ConstructionCode)
        {
            var query = db.StoragePreDatas.Where(x => x.ConstructionCode == ConstructionCode).FirstOrDefault();
            return new StoragePreDataDto(query, true);
        }
        public PageResponseDto<StoragePreDataDto> GetAll(string ConstructionCode, DateTime StartDate, DateTime EndDate, int PageIndex, int PageSize)
        {
            int total = 0;
            var query = db.StoragePreDatas
                .OrderByDescending(t => t.Id)
                .Where(x => x.Status == true);

            if (!string.IsNullOrEmpty(ConstructionCode))
            {
                var mykeyword = ConstructionCode.ToLower();
                query = query.Where(x => x.ConstructionCode.ToLower().Contains(mykeyword));
            }

            // Both bounds are inclusive; a StartDate later than EndDate yields no rows and a total
            // of 0.
            query = query.Where(x => x.Time >= StartDate && x.Time <= EndDate);

            total = query.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var data = query.ToList().Select(s => new StoragePreDataDto(s, false)).ToList();

            return new PageResponseDto<StoragePreDataDto>(data, total);
        }
        /// <summary>
        /// Each dto is added or marked modified on the shared context, and one SaveChanges then
        /// commits the whole batch together. An empty list commits nothing and still returns the
        /// success message.
        /// </summary>
        public string Save(List<StoragePreDataDto> dtos)
        {
            if (!userRightService.IsGuestUser(user))
            {
                foreach (var dto in dtos)
                {
                    bool existItemFlag = false;
                    if (ExistItem(dto))
                    {
                        existItemFlag = true;
                    }

                    StoragePreData item = dto.ToStoragePreData();
                    // Every saved row is marked active, whatever Status the incoming dto carried.
                    item.Status = true;

                    if (existItemFlag == false)
                    {
                        item.UserCreated = HttpContext.Current.User.Identity.Name;
                        db.StoragePreDatas.Add(item);
                    }
                    else
                    {
                        db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    }
                }
                db.SaveChanges();
                // Disposes the shared context, so this instance cannot run further queries after
                // Save; later calls need a new service.
                db.Dispose();
            }
            else
            {
                throw new UnauthorizedAccessException("Guest users are not allowed to perform this operation.");
            }
            return "Cập nhật dữ liệu thành công!";
        }

        public bool ExistItem(StoragePreDataDto dto)
        {
            // A null dto counts as not existing.
            if (dto == null)
            {
                return false;
            }
            return db.StoragePreDatas.Any(x => x.Id == dto.Id);
        }
    }
}
