/*
 * Detail row tied to a construction and an aquifer by nullable ConstructionId and AquiferId,
 * holding location text, coordinates, exploitation figures, filter and water depths, pump and
 * water-level values and discharge settings, with audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ConstructionDetail
{
    public int Id { get; set; }
    public Nullable<int> ConstructionId { get; set; }
    /// <summary>
    /// A plain number matching an Aquifer Id; no Aquifer object is loaded or checked here.
    /// </summary>
    public Nullable<int> AquiferId { get; set; }
    public string Name { get; set; }
    public string Location { get; set; }
    public string Description { get; set; }
    public Nullable<double> X { get; set; }
    public Nullable<double> Y { get; set; }
    /// <summary>
    /// Lat and Lng are stored beside X and Y as separate values; nothing here converts one pair to
    /// the other.
    /// </summary>
    public Nullable<double> Lat { get; set; }
    public Nullable<double> Lng { get; set; }
    public Nullable<double> MiningMaxFlow { get; set; }
    public Nullable<double> AmountWaterExploited { get; set; }
    public string MiningMode { get; set; }
    /// <summary>
    /// From and To are separate nullables; nothing here requires From to be less than To.
    /// </summary>
    public Nullable<double> DepthFilterTubeFrom { get; set; }
    public Nullable<double> DepthFilterTubeTo { get; set; }
    public Nullable<double> WaterDepthFrom { get; set; }
    public Nullable<double> WaterDepthTo { get; set; }
    public Nullable<double> PumpCapacity { get; set; }
    public Nullable<double> StaticWL { get; set; }
    public Nullable<double> DynamicWL { get; set; }
    public string DischargeWS { get; set; }
    public string DischargeMethod { get; set; }
    public string DischargeMode { get; set; }
    public Nullable<double> MaximumWasteWaterFlow { get; set; }
    public Nullable<double> AverageDischargeFlow { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
