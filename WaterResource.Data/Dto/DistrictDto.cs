/*
 * Maps a District entity to a DTO subclass and back. Twelve columns are copied field by field in
 * each direction, and the city's id and name travel alongside the district's own id and name.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DistrictDto : District
    {
        public DistrictDto()
        { }

        /// <summary>
        /// A null item returns at once and leaves the DTO at its defaults. Otherwise all twelve
        /// columns are copied, with no lookups or transformation.
        /// </summary>
        public DistrictDto(District item, bool IsDetail)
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
                DistrictId = item.DistrictId;
                DistrictName = item.DistrictName;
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
        /// Builds a new District from the DTO's current values, so edits made to the DTO after
        /// construction are carried into the result.
        /// </summary>
        public District ToDistrict()
        {
            var item = new District()
            {
                Id = this.Id,
                CityId = this.CityId,
                CityName = this.CityName,
                DistrictId = this.DistrictId,
                DistrictName = this.DistrictName,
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
