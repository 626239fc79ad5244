/*
 * Maps a Religion entity to a DTO subclass and back, copying eleven columns field by field,
 * including KEY and TEN. No database access takes place.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ReligionDto : Religion
    {
        public ReligionDto()
        { }

        /// <summary>
        /// A null item leaves the DTO at its defaults. Otherwise all eleven columns are copied as
        /// is.
        /// </summary>
        public ReligionDto(Religion item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                KEY = item.KEY;
                TEN = item.TEN;
                Description = item.Description;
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
        /// Returns a new Religion built from the DTO's current values, including any edits made
        /// after construction.
        /// </summary>
        public Religion ToReligion()
        {
            var item = new Religion()
            {
                Id = this.Id,
                KEY = this.KEY,
                TEN = this.TEN,
                Description = this.Description,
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
