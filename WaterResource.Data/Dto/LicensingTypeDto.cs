/*
 * Copies a LicensingType entity's nine properties into a DTO and back into a new entity through
 * ToLicensingType, returning an empty DTO for a null source.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicensingTypeDto : LicensingType
    {
        public LicensingTypeDto()
        {

        }
        /// <summary>
        /// IsSetting is declared only on the DTO and neither conversion touches it, so it starts
        /// false and is dropped by ToLicensingType.
        /// </summary>
        public bool IsSetting { get; set; }

        public LicensingTypeDto(LicensingType item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            Name = item.Name;
            Description = item.Description;
            CreatedTime = item.CreatedTime;
            ModifiedTime = item.ModifiedTime;
            CreatedUser = item.CreatedUser;
            ModifiedUser = item.ModifiedUser;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }

        /// <summary>
        /// Returns a new object, not this.
        /// </summary>
        public LicensingType ToLicensingType()
        {
            LicensingType item = new LicensingType
            {
                Id = this.Id,
                Name = this.Name,
                Description = this.Description,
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
