/*
 * Copies a MiningPurpose record between the entity and its DTO subtype in both directions. A
 * record ties a Purpose and a WaterExploitedFlow value to a LicenseId and a ConstructionId, along
 * with audit fields, a status and a deletion flag. All eleven properties move each way.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class MiningPurposeDto : MiningPurpose
    {
        Entities db = new Entities();
        public MiningPurposeDto()
        { }

        public MiningPurposeDto(MiningPurpose item, bool IsDetail = false)
        {
            // A null source returns a DTO with every property at its default.
            if (item == null)
                return;
            this.Id = item.Id;
            this.LicenseId = item.LicenseId;
            this.ConstructionId = item.ConstructionId;
            this.Purpose = item.Purpose;
            this.WaterExploitedFlow = item.WaterExploitedFlow;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        public MiningPurpose ToMiningPurpose()
        {
            // Builds a new entity rather than returning this, so the caller gets a plain
            // MiningPurpose.
            var item = new MiningPurpose()
            {
                Id = this.Id,
                LicenseId = this.LicenseId,
                ConstructionId = this.ConstructionId,
                Purpose = this.Purpose,
                WaterExploitedFlow = this.WaterExploitedFlow,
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
