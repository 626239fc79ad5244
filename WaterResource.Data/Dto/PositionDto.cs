/*
 * Maps a Position entity to a DTO subclass and back, copying ten columns field by field in each
 * direction. No database work is done.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class PositionDto : Position
    {
        public PositionDto()
        { }

        /// <summary>
        /// A null item leaves every property at its default. Otherwise all ten columns are copied
        /// as is.
        /// </summary>
        public PositionDto(Position item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                Name = item.Name;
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
        /// Builds a new Position from the DTO's current values, so changes made after construction
        /// are included.
        /// </summary>
        public Position ToPosition()
        {
            var item = new Position()
            {
                Id = this.Id,
                Name = this.Name,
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
