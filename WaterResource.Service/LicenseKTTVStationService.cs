/*
 * Keeps one join row per (StationId, LicenseId) pair, adding it only when absent and removing it
 * on request. Save and Delete each look up the pair first in this instance's own Entities context,
 * so a repeated Save inserts nothing and returns the stored row.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class LicenseKTTVStationService
    {
        Entities db = new Entities();

        public LicenseKTTVStationDto Save(LicenseKTTVStationDto dto)
        {
            var existing = db.LicenseKTTVStations.FirstOrDefault(cls => cls.StationId == dto.StationId && cls.LicenseId == dto.LicenseId);
            LicenseKTTVStation data = existing;
            // Only a missing pair is written; an existing row is returned unchanged, whatever
            // other fields the DTO holds.
            if (existing == null)
            {
                data = dto.ToLicenseKTTVStation();
                db.LicenseKTTVStations.Add(data);
                db.SaveChanges();
            }
            return new LicenseKTTVStationDto(data);
        }
        public bool Delete(LicenseKTTVStationDto dto)
        {
            var exist = db.LicenseKTTVStations.FirstOrDefault(cls => cls.StationId == dto.StationId && cls.LicenseId == dto.LicenseId);
            if (exist != null)
            {
                db.LicenseKTTVStations.Remove(exist);
                db.SaveChanges();
                return true;
            }
            return false;
        }
    }
}
