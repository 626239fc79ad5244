/*
 * Represents one LicenseLicenseFee row, its own Id plus a LicenseId and a LicenseFeeId. The row is
 * copied from the entity into the DTO and back into a new entity.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicenseLicenseFeeDto : LicenseLicenseFee
    {
        public LicenseLicenseFeeDto()
        { }

        public LicenseLicenseFeeDto(LicenseLicenseFee item, bool IsDetail = false)
        {
            // A null source leaves all three ids at their defaults.
            if (item == null)
                return;
            this.Id = item.Id;
            this.LicenseId = item.LicenseId;
            this.LicenseFeeId = item.LicenseFeeId;
        }

        public LicenseLicenseFee ToLicenseLicenseFee()
        {
            var item = new LicenseLicenseFee()
            {
                Id = this.Id,
                LicenseId = this.LicenseId,
                LicenseFeeId = this.LicenseFeeId,
            };
            return item;
        }
    }
}
