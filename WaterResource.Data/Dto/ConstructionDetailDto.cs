/*
 * Mirrors a ConstructionDetail row as a DTO and converts it back. The entity constructor copies
 * thirty-one values, from the identity and the parent ConstructionId and AquiferId through
 * location, coordinates and the measurement fields to the audit and status fields.
 * ToConstructionDetail builds a new entity from the same thirty-one values, so a round trip keeps
 * each of them unchanged. No lookup or calculation happens in either direction.
 */
using System.Data.Entity;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ConstructionDetailDto : ConstructionDetail
    {
        Entities db = new Entities();
        public ConstructionDetailDto()
        {

        }
        /// <summary>
        /// A null item returns before any assignment and leaves every property at its type default.
        /// Unlike BusinessDto, the flag has no default here and must be passed. Keep this list and
        /// the initializer in ToConstructionDetail in step: a column added to one and not the other
        /// is silently lost on a round trip.
        /// </summary>
        public ConstructionDetailDto (ConstructionDetail item, bool IsDetail)
        {
            if (item == null)
                return;
      
            this.Id = item.Id;
            this.ConstructionId = item.ConstructionId;
            this.AquiferId = item.AquiferId;
            this.Name = item.Name;
            this.Location = item.Location;
            this.Description = item.Description;
            this.X = item.X;
            this.Y = item.Y;
            this.Lat = item.Lat;
            this.Lng = item.Lng;
            this.MiningMaxFlow = item.MiningMaxFlow;
            this.AmountWaterExploited = item.AmountWaterExploited;
            this.MiningMode = item.MiningMode;
            this.DepthFilterTubeFrom = item.DepthFilterTubeFrom;
            this.DepthFilterTubeTo = item.DepthFilterTubeTo;
            // From/To pairs such as WaterDepthFrom and WaterDepthTo are copied as they stand; no
            // ordering between the two bounds is checked here.
            this.WaterDepthTo = item.WaterDepthTo;
            this.WaterDepthFrom = item.WaterDepthFrom;
            this.PumpCapacity = item.PumpCapacity;
            this.DynamicWL = item.DynamicWL;
            this.StaticWL = item.StaticWL;
            this.DischargeWS = item.DischargeWS;
            this.DischargeMethod = item.DischargeMethod;
            this.DischargeMode = item.DischargeMode;
            this.MaximumWasteWaterFlow = item.MaximumWasteWaterFlow;
            this.AverageDischargeFlow = item.AverageDischargeFlow;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        /// <summary>
        /// Builds a fresh entity rather than returning this, so the result is a plain
        /// ConstructionDetail rather than the DTO subtype and holds no reference back to this
        /// instance.
        /// </summary>
        public ConstructionDetail ToConstructionDetail()
        {
            var _data = new ConstructionDetail
            {
            Id = this.Id,
            ConstructionId = this.ConstructionId,
            AquiferId = this.AquiferId,
            Name = this.Name,
            Location = this.Location,
            Description = this.Description,
            X = this.X,
            Y = this.Y,
            Lat = this.Lat,
            Lng = this.Lng,
            MiningMaxFlow = this.MiningMaxFlow,
            AmountWaterExploited = this.AmountWaterExploited,
            MiningMode = this.MiningMode,
            DepthFilterTubeFrom = this.DepthFilterTubeFrom,
            DepthFilterTubeTo = this.DepthFilterTubeTo,
            WaterDepthTo = this.WaterDepthTo,
            WaterDepthFrom = this.WaterDepthFrom,
            PumpCapacity = this.PumpCapacity,
            DynamicWL = this.DynamicWL,
            StaticWL = this.StaticWL,
            DischargeWS = this.DischargeWS,
            DischargeMethod = this.DischargeMethod,
            DischargeMode = this.DischargeMode,
            MaximumWasteWaterFlow = this.MaximumWasteWaterFlow,
            AverageDischargeFlow = this.AverageDischargeFlow,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            };
            return _data;
        }
    }  
}
