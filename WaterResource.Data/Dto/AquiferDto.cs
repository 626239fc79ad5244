/*
 * Converts between the Aquifer entity and its DTO subtype field by field. The constructor copies
 * an entity's id, name, audit fields, status and deletion flag into the DTO, and ToAquifer copies
 * the same eight values back into a new entity.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class AquiferDto : Aquifer
    {
        public AquiferDto()
        { }

        public AquiferDto(Aquifer item, bool IsDetail)
        {
            // A null source leaves every inherited property at its default instead of throwing.
            if (item == null)
                return;
            this.Id = item.Id;
            this.Name = item.Name;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        public Aquifer ToAquifer()
        {
            // Builds a fresh Aquifer rather than returning this, so the caller gets a plain
            // base-type instance.
            var item = new Aquifer()
            {
                Id = this.Id,
                Name = this.Name,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
            };
            return item;
        }
    }
}
