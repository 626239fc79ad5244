/*
 * Maps a Department entity to a DTO subclass and back, copying the same eleven columns field by
 * field in each direction. No database access takes place.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DepartmentDto : Department
    {
        public DepartmentDto()
        { }

        /// <summary>
        /// A null item returns before anything is copied, so the DTO keeps default values.
        /// Otherwise every column, including the audit fields and IsDeleted, is copied as is.
        /// </summary>
        public DepartmentDto(Department item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                ParentId = item.ParentId;
                Name = item.Name;
                Description = item.Description;
                DisplayOrder = item.DisplayOrder;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedUser = item.CreatedUser;
                ModifiedUser = item.ModifiedUser;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }

        /// <summary>
        /// Returns a new Department rather than this instance, so the result is the plain entity
        /// type, with the values copied at the time of the call.
        /// </summary>
        public Department ToDepartment()
        {
            var item = new Department()
            {
                Id = this.Id,
                ParentId = this.ParentId,
                Name = this.Name,
                Description = this.Description,
                DisplayOrder = this.DisplayOrder,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
