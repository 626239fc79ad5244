/*
 * Maps a Province entity to a DTO subclass and back, copying ten columns including CityId and
 * CityName. No queries are involved.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ProvinceDto : Province
    {
        public ProvinceDto()
        { }

        /// <summary>
        /// A null item returns before any copy and leaves the DTO at its defaults. Otherwise every
        /// listed column is copied unchanged.
        /// </summary>
        public ProvinceDto(Province item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                CityId = item.CityId;
                CityName = item.CityName;
                DisplayOrder = item.DisplayOrder;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedByUser = item.CreatedByUser;
                ModifiedByUser = item.ModifiedByUser;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }

        /// <summary>
        /// Returns a new Province holding the same ten columns, taken from the DTO's current
        /// values.
        /// </summary>
        public Province ToProvince()
        {
            var item = new Province()
            {
                Id = this.Id,
                CityId = this.CityId,
                CityName = this.CityName,                
                DisplayOrder = this.DisplayOrder,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedByUser = this.CreatedByUser,
                ModifiedByUser = this.ModifiedByUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
