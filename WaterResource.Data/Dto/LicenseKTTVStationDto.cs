/*
 * Represents one LicenseKTTVStation row, its own Id plus a LicenseId and a StationId. The row is
 * copied from the entity into the DTO and back into a new entity.
 */
using System.Data.Entity.Spatial;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicenseKTTVStationDto : LicenseKTTVStation
    {
        public LicenseKTTVStationDto()
        { }

        public LicenseKTTVStationDto(LicenseKTTVStation item, bool IsDetail = false)
        {
            // A null source leaves all three ids at their defaults.
            if (item == null)
                return;
            this.Id = item.Id;
            this.StationId = item.StationId;
            this.LicenseId = item.LicenseId;
        }

        public LicenseKTTVStation ToLicenseKTTVStation()
        {
            var item = new LicenseKTTVStation()
            {
                Id = this.Id,
                StationId = this.StationId,
                LicenseId = this.LicenseId,
            };
            return item;
        }
    }
}
