/*
 * Records one surface-water survey point on a river: location, river name, X/Y position, length,
 * width, depth, flow speed, features and nearby constructions, all as text, plus audit stamps and
 * flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class SurveyfiguresSurfacewater
{
    public int Id { get; set; }
    public string Location { get; set; }
    public string RiverName { get; set; }
    /// <summary>
    /// X and Y are strings, so numeric or spatial comparisons need parsing first.
    /// </summary>
    public string X { get; set; }
    public string Y { get; set; }
    public string RiverLong { get; set; }
    public string RiverWidth { get; set; }
    public string RiverDeep { get; set; }
    public string RiverFlowSpeed { get; set; }
    public string RiverFeature { get; set; }
    public string Constructions { get; set; }
    public string Description { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
