/*
 * Records one surveyed wastewater discharge point, keeping every observed detail as free text
 * alongside audit stamps and nullable status flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class SurveyfiguresDischargewater
{
    public int Id { get; set; }
    public string DischargeName { get; set; }
    public string DischargeLocation { get; set; }
    public string DischargeCoordinates { get; set; }
    public string WastewaterFlow { get; set; }
    public string WaterQuality { get; set; }
    public string CitizensOpinion { get; set; }
    public string Description { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    /// <summary>
    /// Because this is nullable, a filter such as IsDeleted == false skips rows where it was never
    /// set.
    /// </summary>
    public Nullable<bool> IsDeleted { get; set; }

    }
}
