/*
 * Maps a Construction entity to a DTO and back; the entity is a wide record of location, flows,
 * water levels, capacities, dam, drain, pump and well data. The constructor copies the stored
 * columns from the item, derives OperatingStatus by comparing MinimumFlowPre with MinimumFlow, and
 * mirrors DamType into DamTypes. ToConstruction copies the stored columns into a new entity. The
 * DTO also declares many extra properties for names, related records and measured values that
 * neither constructor fills, so they keep their defaults until other code sets them.
 */
using System;
using System.Collections.Generic;

namespace WaterResource.Data.Dto
{
    public class ConstructionDto : Entity.Construction
    {
        /// <summary>
        /// Display names for the province, district and commune; the constructor copies only their
        /// ids, so these stay null here.
        /// </summary>
        public string ProvinceName { get; set; }
        public string DistrictName { get; set; }
        public string CommuneName { get; set; }
        /// <summary>
        /// Related collections start null, not empty, so code reading them must check for null
        /// before enumerating.
        /// </summary>
        public List<ConstructionDetailDto> ConstructionItems { get; set; }
        public List<LicenseDto> Licenses { get; set; }
        public List<LicenseFeeDto> LicenseFees { get; set; }
        public List<InspectionDto> Inspection { get; set; }
        /// <summary>
        /// Single related records, also left null by the constructor even though CommuneId is
        /// copied.
        /// </summary>
        public CommuneDto Commune { get; set; }
        public Entity.Business Business { get; set; }
        /// <summary>
        /// Parent and type descriptors: ParentConstructionId starts at 0 and the strings at null,
        /// since nothing here reads a construction type table.
        /// </summary>
        public int ParentConstructionId { get; set; }
        public string ParentConstructionType { get; set; }
        public string ParentTypeSlug { get; set; }
        public string ConstructionTypeName { get; set; }
        public string TypeSlug { get; set; }
        /// <summary>
        /// Measured-value properties declared only on the DTO. Thoigiantruyendulieu starts at
        /// DateTime.MinValue, Trangthaithietbi at 0 and each float at 0f, so a zero cannot be told
        /// apart from a value that was never set.
        /// </summary>
        public DateTime Thoigiantruyendulieu { get; set; }
        public Int32 Trangthaithietbi { get; set; }
        public float Mucnuocho { get; set; }
        public float Mucnuochaluu { get; set; }
        public float Dungtich { get; set; }
        public float Luuluongxatoithieu { get; set; }
        public float Luuluongxaquanhamay { get; set; }
        public float Luuluongxaquatran { get; set; }
        public float Khaithac { get; set; }
        public float Nhietdo { get; set; }
        public float pH { get; set; }
        public float BOD5 { get; set; }
        public float COD { get; set; }
        public float DO { get; set; }
        public float TSS { get; set; }
        public float NH4 { get; set; }
        public float Coliform { get; set; }
        public float Giengkhaithac { get; set; }
        public float Giengquantrac { get; set; }
        public float Xathaixl { get; set; }
        public float Xathaitn { get; set; }
        /// <summary>
        /// Names for RiverId, BasinId and AquiferId are not looked up here and stay null.
        /// </summary>
        public string RiverName { get; set; }
        public string BasinName { get; set; }
        /// <summary>
        /// Set by the entity constructor from the minimum-flow comparison; it stays 0 after the
        /// parameterless constructor or a null item.
        /// </summary>
        public int OperatingStatus { get; set; }
        public String AquiferName { get; set; }
        /// <summary>
        /// Copy of DamType made in the constructor. ToConstruction reads DamType, not this, so
        /// edits here do not reach the entity.
        /// </summary>
        public String DamTypes { get; set; }
        /// <summary>
        /// Context created with each instance; the entity constructor disposes it at its end.
        /// </summary>
        Entity.Entities db = new WaterResource.Data.Entity.Entities();
        /// <summary>
        /// Leaves every field at its default, OperatingStatus included.
        /// </summary>
        public ConstructionDto()
        {

        }
        /// <summary>
        /// Builds the DTO from a stored entity. OperatingStatus is computed last because the
        /// comparison reads the DTO's own MinimumFlowPre and MinimumFlow, which must already be
        /// copied.
        /// </summary>
        public ConstructionDto(Entity.Construction item, Boolean IsDetail = false)
        {
            // A null item returns before any copy or derivation, giving the same state as the
            // parameterless constructor.
            if (item == null)
            {
                return;
            }
            // From here on, each stored column is copied one by one. A column added to the entity
            // needs a line here and one in ToConstruction, or it is dropped on the way through.
            this.Id = item.Id;
            this.TypeOfConstructionId = item.TypeOfConstructionId;
            this.ProvinceId = item.ProvinceId;
            this.DistrictId = item.DistrictId;
            this.CommuneId = item.CommuneId;
            this.RiverId = item.RiverId;
            this.BasinId = item.BasinId;
            this.AquiferId = item.AquiferId;
            this.LicenseNumber = item.LicenseNumber;
            this.ConstructionName = item.ConstructionName;
            this.Name = item.Name;
            this.ConstructionCode = item.ConstructionCode;
            this.ConstructionLocation = item.ConstructionLocation;
            // X, Y and Lat, Lng are copied as independent pairs; nothing here converts between
            // them.
            this.X = item.X;
            this.Y = item.Y;
            this.Lat = item.Lat;
            this.Lng = item.Lng;
            this.StartDate = item.StartDate;
            this.ExploitedWS = item.ExploitedWS;
            this.MiningMode = item.MiningMode;
            this.MiningPurpose = item.MiningPurpose;
            this.DischargeMethod = item.DischargeMethod;
            this.DischargeMode = item.DischargeMode;
            this.DischargeWS = item.DischargeWS;
            // Discharge, mining and overall flow limits are copied as stored; nothing here
            // compares them with each other.
            this.DischargeFlow = item.DischargeFlow;
            this.MaximumDischargeFlow = item.MaximumDischargeFlow;
            this.MiningMaxFlow = item.MiningMaxFlow;
            this.MaximumFlow = item.MaximumFlow;
            this.MinimumFlow = item.MinimumFlow;
            this.MaximumWasteWaterFlow = item.MaximumWasteWaterFlow;
            this.Power = item.Power;
            this.PumpCapacity = item.PumpCapacity;
            this.OverflowFlow = item.OverflowFlow;
            this.RiseWL = item.RiseWL;
            this.DeadWL = item.DeadWL;
            this.PreFlootMaxWL = item.PreFlootMaxWL;
            this.FlootWL = item.FlootWL;
            this.UpstreamWL = item.UpstreamWL;
            this.DownstreamWL = item.DownstreamWL;
            // DeadCapacity, UsefulCapacity and TotalCapacity are copied as stored; no sum is
            // computed or checked.
            this.DeadCapacity = item.DeadCapacity;
            this.UsefulCapacity = item.UsefulCapacity;
            this.TotalCapacity = item.TotalCapacity;
            this.DamHeight = item.DamHeight;
            this.DamWidth = item.DamWidth;
            this.DrainElevation = item.DrainElevation;
            this.DrainLength = item.DrainLength;
            this.DrainDiameter = item.DrainDiameter;
            this.DrainSize = item.DrainSize;
            this.PumpNumber = item.PumpNumber;
            this.PumpDesignFlow = item.PumpDesignFlow;
            this.PumpMaxFlow = item.PumpMaxFlow;
            this.SuctionTankWL = item.SuctionTankWL;
            this.WaterSupplyFlow = item.WaterSupplyFlow;
            this.MiningDuration = item.MiningDuration;
            this.MiningMethod = item.MiningMethod;
            this.DrillingDuration = item.DrillingDuration;
            this.WaterExtractionFlowDesign = item.WaterExtractionFlowDesign;
            this.WaterExtractionFlowReality = item.WaterExtractionFlowReality;
            this.DrillingPurpose = item.DrillingPurpose;
            this.ExplorationPurposes = item.ExplorationPurposes;
            this.DrillingScale = item.DrillingScale;
            this.ConstructionTime = item.ConstructionTime;
            this.DesignFloodLevel = item.DesignFloodLevel;
            this.CheckFloodWL = item.CheckFloodWL;
            this.NumberMiningWells = item.NumberMiningWells;
            this.AmountWaterExploited = item.AmountWaterExploited;
            this.NumberMonitoringWells = item.NumberMonitoringWells;
            this.Description = item.Description;
            this.WellNumber = item.WellNumber;
            this.WellWL = item.WellWL;
            this.MonitoringWellWL = item.MonitoringWellWL;
            this.WaterDepthFrom = item.WaterDepthFrom;
            this.WaterDepthTo = item.WaterDepthTo;
            this.LowWL = item.LowWL;
            this.StaticWL = item.StaticWL;
            this.DynamicWL = item.DynamicWL;
            this.VolumeOfExplorationItems = item.VolumeOfExplorationItems;
            this.ConstructionDetailLocation = item.ConstructionDetailLocation;
            this.RealityWateringArea = item.RealityWateringArea;
            this.WateringAreaDesigned = item.WateringAreaDesigned;
            this.GuaranteedFlow = item.GuaranteedFlow;
            // Hmax, Hmin and Htt are copied as stored, with no range check.
            this.Hmax = item.Hmax;
            this.Hmin = item.Hmin;
            this.Htt = item.Htt;
            this.RealityFlow = item.RealityFlow;
            this.FlowDesigned = item.FlowDesigned;
            this.FlowAvgForYears = item.FlowAvgForYears;
            this.RainAvgForYears = item.RainAvgForYears;
            this.BasinArea = item.BasinArea;
            this.AverageDischargeFlow = item.AverageDischargeFlow;
            this.SmallPlanningArea = item.SmallPlanningArea;
            this.GuaranteedPower = item.GuaranteedPower;
            this.ConstructionLevel = item.ConstructionLevel;
            this.KqKf = item.KqKf;
            // Audit and state columns pass through unchanged, so a row flagged IsDeleted stays
            // flagged in the DTO.
            this.CreatedTime = item.CreatedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
            // The Pre columns, TimePre, IsDisconnect and IsError are copied in here, but
            // ToConstruction does not write them back. An entity built from this DTO leaves them
            // at their defaults.
            this.MuathuongluuPre = item.MuathuongluuPre;
            this.UpstreamWLPre = item.UpstreamWLPre;
            this.DownstreamWLPre = item.DownstreamWLPre;
            this.CapacityPre = item.CapacityPre;
            this.LuuluongdenPre = item.LuuluongdenPre;
            this.MaximumDischargeFlowPre = item.MaximumDischargeFlowPre;
            this.MaximumFlowPre = item.MaximumFlowPre;
            this.MinimumFlowPre = item.MinimumFlowPre;
            this.LuuluonghaduPre = item.LuuluonghaduPre;
            this.DukienluuluonghaduPre = item.DukienluuluonghaduPre;
            this.DukienmucnuochoPre = item.DukienmucnuochoPre;
            this.TimePre = item.TimePre;
            this.IsDisconnect = item.IsDisconnect;
            this.IsError = item.IsError;
            this.UserName = item.UserName;
            // Chained assignment: item.DamType goes into DamType, and that value into DamTypes, so
            // both hold the same string.
            this.DamType = this.DamTypes = item.DamType;
            // The result is 0 when MinimumFlowPre is below MinimumFlow and 1 otherwise. With
            // MinimumFlowPre 2.5 and MinimumFlow 3.0 the result is 0; with 3.0 and 3.0, or 4.0 and
            // 3.0, it is 1.
            OperatingStatus = MinimumFlowPre < MinimumFlow ? 0 : 1;
            // Releases the per-instance context before the constructor returns.
            db.Dispose();
        }
        /// <summary>
        /// Builds a new entity from the stored columns plus UserName and DamType. DTO-only
        /// properties and OperatingStatus are not copied.
        /// </summary>
        public Entity.Construction ToConstruction()
        {
            Entity.Construction item = new Entity.Construction();
            // Id is copied so the returned entity carries the same key as the source row.
            item.Id = this.Id;
            item.TypeOfConstructionId = this.TypeOfConstructionId;
            item.ProvinceId = this.ProvinceId;
            item.DistrictId = this.DistrictId;
            item.CommuneId = this.CommuneId;
            item.RiverId = this.RiverId;
            item.BasinId = this.BasinId;
            item.AquiferId = this.AquiferId;
            item.LicenseNumber = this.LicenseNumber;
            item.ConstructionName = this.ConstructionName;
            item.Name = this.Name;
            item.ConstructionCode = this.ConstructionCode;
            item.ConstructionLocation = this.ConstructionLocation;
            item.X = this.X;
            item.Y = this.Y;
            item.Lat = this.Lat;
            item.Lng = this.Lng;
            item.StartDate = this.StartDate;
            item.ExploitedWS = this.ExploitedWS;
            item.MiningMode = this.MiningMode;
            item.MiningPurpose = this.MiningPurpose;
            item.DischargeMethod = this.DischargeMethod;
            item.DischargeMode = this.DischargeMode;
            item.DischargeWS = this.DischargeWS;
            item.DischargeFlow = this.DischargeFlow;
            item.MaximumDischargeFlow = this.MaximumDischargeFlow;
            item.MiningMaxFlow = this.MiningMaxFlow;
            item.MaximumFlow = this.MaximumFlow;
            item.MinimumFlow = this.MinimumFlow;
            item.MaximumWasteWaterFlow = this.MaximumWasteWaterFlow;
            item.Power = this.Power;
            item.PumpCapacity = this.PumpCapacity;
            item.OverflowFlow = this.OverflowFlow;
            item.RiseWL = this.RiseWL;
            item.DeadWL = this.DeadWL;
            item.PreFlootMaxWL = this.PreFlootMaxWL;
            item.FlootWL = this.FlootWL;
            item.UpstreamWL = this.UpstreamWL;
            item.DownstreamWL = this.DownstreamWL;
            // These assignments are independent of each other, so their order, which differs from
            // the constructor's, does not matter.
            item.UsefulCapacity = this.UsefulCapacity;
            item.DeadCapacity = this.DeadCapacity;
            item.TotalCapacity = this.TotalCapacity;
            item.DamHeight = this.DamHeight;
            item.DamWidth = this.DamWidth;
            item.DrainElevation = this.DrainElevation;
            item.DrainLength = this.DrainLength;
            item.DrainDiameter = this.DrainDiameter;
            item.WaterExtractionFlowDesign = this.WaterExtractionFlowDesign;
            item.WaterExtractionFlowReality = this.WaterExtractionFlowReality;
            item.DrainSize = this.DrainSize;
            item.PumpNumber = this.PumpNumber;
            item.PumpDesignFlow = this.PumpDesignFlow;
            item.PumpMaxFlow = this.PumpMaxFlow;
            item.SuctionTankWL = this.SuctionTankWL;
            item.WaterSupplyFlow = this.WaterSupplyFlow;
            item.MiningDuration = this.MiningDuration;
            item.MiningMethod = this.MiningMethod;
            item.DrillingDuration = this.DrillingDuration;
            item.DrillingPurpose = this.DrillingPurpose;
            item.ExplorationPurposes = this.ExplorationPurposes;
            item.DrillingScale = this.DrillingScale;
            item.ConstructionTime = this.ConstructionTime;
            item.DesignFloodLevel = this.DesignFloodLevel;
            item.CheckFloodWL = this.CheckFloodWL;
            item.NumberMiningWells = this.NumberMiningWells;
            item.AmountWaterExploited = this.AmountWaterExploited;
            item.NumberMonitoringWells = this.NumberMonitoringWells;
            item.Description = this.Description;
            item.WellNumber = this.WellNumber;
            item.WellWL = this.WellWL;
            item.MonitoringWellWL = this.MonitoringWellWL;
            item.WaterDepthFrom = this.WaterDepthFrom;
            item.WaterDepthTo = this.WaterDepthTo;
            item.LowWL = this.LowWL;
            item.StaticWL = this.StaticWL;
            item.DynamicWL = this.DynamicWL;
            item.VolumeOfExplorationItems = this.VolumeOfExplorationItems;
            item.ConstructionDetailLocation = this.ConstructionDetailLocation;
            item.RealityWateringArea = this.RealityWateringArea;
            item.WateringAreaDesigned = this.WateringAreaDesigned;
            item.GuaranteedFlow = this.GuaranteedFlow;
            item.Hmax = this.Hmax;
            item.Hmin = this.Hmin;
            item.Htt = this.Htt;
            item.RealityFlow = this.RealityFlow;
            item.FlowDesigned = this.FlowDesigned;
            item.RainAvgForYears = this.RainAvgForYears;
            item.FlowAvgForYears = this.FlowAvgForYears;
            item.BasinArea = this.BasinArea;
            item.AverageDischargeFlow = this.AverageDischargeFlow;
            item.SmallPlanningArea = this.SmallPlanningArea;
            item.GuaranteedPower = this.GuaranteedPower;
            item.ConstructionLevel = this.ConstructionLevel;
            item.KqKf = this.KqKf;
            // Audit columns and the soft-delete flag go back unchanged; nothing here updates
            // ModifiedTime.
            item.CreatedTime = this.CreatedTime;
            item.CreatedUser = this.CreatedUser;
            item.ModifiedTime = this.ModifiedTime;
            item.ModifiedUser = this.ModifiedUser;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            // UserName and DamType are the last columns written back; DamType takes this DTO's
            // DamType, not DamTypes.
            item.UserName = this.UserName;
            item.DamType = this.DamType;
            return item;
        }

    }
}
