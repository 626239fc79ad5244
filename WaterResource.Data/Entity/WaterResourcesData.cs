/*
 * Holds area, rainfall, flow and groundwater figures for one zoning unit and administrative area,
 * each as a nullable double.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class WaterResourcesData
{
    public int Id { get; set; }
    public string ZoningPlanning { get; set; }
    public string AdministrativeArena { get; set; }
    public Nullable<double> Area { get; set; }
    public Nullable<double> RainAmount { get; set; }
    public Nullable<double> Flow { get; set; }
    /// <summary>
    /// TotalAnnualFlow and TotalGroundwaterFlow are stored beside Flow and GroundwaterFlow, not
    /// derived from them, so the two can disagree after an edit.
    /// </summary>
    public Nullable<double> TotalAnnualFlow { get; set; }
    public Nullable<double> GroundwaterFlow { get; set; }
    public Nullable<double> TotalGroundwaterFlow { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    }
}
