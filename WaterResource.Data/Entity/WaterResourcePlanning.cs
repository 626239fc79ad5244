using System;

namespace WaterResource.Data.Entity
{
    public class WaterResourcePlanning
{
    public int Id { get; set; }
    public Nullable<int> TypeId { get; set; }
    public string Basin { get; set; }
    public Nullable<double> I { get; set; }
    public Nullable<double> II { get; set; }
    public Nullable<double> III { get; set; }
    public Nullable<double> IV { get; set; }
    public Nullable<double> V { get; set; }
    public Nullable<double> VI { get; set; }
    public Nullable<double> VII { get; set; }
    public Nullable<double> VIII { get; set; }
    public Nullable<double> IX { get; set; }
    /// <summary>
    /// This X is a nullable double, while X in SurveyfiguresSurfacewater is a string.
    /// </summary>
    public Nullable<double> X { get; set; }
    public Nullable<double> XI { get; set; }
    public Nullable<double> XII { get; set; }
    public Nullable<double> AverageYear { get; set; }
    public Nullable<double> Equilibrium { get; set; }
    public string BoreholeNumber { get; set; }
    public string Commune { get; set; }
    public string District { get; set; }
    public string Description { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
