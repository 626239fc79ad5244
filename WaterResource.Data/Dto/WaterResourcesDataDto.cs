/*
 * Copies a WaterResourcesData record between the entity and its DTO subtype in both directions.
 * Fifteen properties move each way: the zoning and administrative fields, area, rain amount, flow
 * and groundwater flow values with their totals, audit fields, a status and a deletion flag.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class WaterResourcesDataDto: WaterResourcesData
    {
        /// <summary>
        /// These names exist only on the DTO, and ToWaterResourcesData does not carry them into the
        /// entity.
        /// </summary>
        public string ProvinceName { get; set; }
        public string DistrictName { get; set; }
        public string CommuneName { get; set; }

        Entities db = new Entities();

        public WaterResourcesDataDto()
        { }

        public WaterResourcesDataDto(WaterResourcesData item, bool IsDetail)
        {
            // A null source leaves the DTO at its defaults instead of throwing.
            if (item == null)
                return;
            this.Id = item.Id;
            this.ZoningPlanning = item.ZoningPlanning;
            this.AdministrativeArena = item.AdministrativeArena;
            this.Area = item.Area;
            // TotalAnnualFlow and TotalGroundwaterFlow are copied as stored; this code does not
            // compute them from Flow or GroundwaterFlow.
            this.RainAmount = item.RainAmount;
            this.Flow = item.Flow;
            this.TotalAnnualFlow = item.TotalAnnualFlow;
            this.GroundwaterFlow = item.GroundwaterFlow;
            this.TotalGroundwaterFlow = item.TotalGroundwaterFlow;
            this.CreatedTime = item.CreatedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        public WaterResourcesData ToWaterResourcesData()
        {
            // Builds a new entity instance rather than returning this DTO, so the caller gets a
            // plain WaterResourcesData.
            var item = new WaterResourcesData()
            {
                Id = this.Id,
                ZoningPlanning = this.ZoningPlanning,
                AdministrativeArena = this.AdministrativeArena,
                Area = this.Area,
                RainAmount = this.RainAmount,
                Flow = this.Flow,
                TotalAnnualFlow = this.TotalAnnualFlow,
                GroundwaterFlow = this.GroundwaterFlow,
                TotalGroundwaterFlow = this.TotalGroundwaterFlow,
                CreatedTime = this.CreatedTime,
                CreatedUser = this.CreatedUser,
                ModifiedTime = this.ModifiedTime,
                ModifiedUser = this.ModifiedUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
