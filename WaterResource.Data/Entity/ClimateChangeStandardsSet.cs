/*
 * Row per Station with twelve nullable monthly doubles from Jan to Dec, a separate Year value and
 * a nullable TypeOfStandardsSet number, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ClimateChangeStandardsSet
{
    public int Id { get; set; }
    public string Station { get; set; }
    public Nullable<double> Jan { get; set; }
    public Nullable<double> Feb { get; set; }
    public Nullable<double> Mar { get; set; }
    public Nullable<double> Apr { get; set; }
    public Nullable<double> May { get; set; }
    /// <summary>
    /// Month names are not uniform: June and July are spelled out, so name-based mapping must use
    /// them as written.
    /// </summary>
    public Nullable<double> June { get; set; }
    public Nullable<double> July { get; set; }
    public Nullable<double> Aug { get; set; }
    public Nullable<double> Sep { get; set; }
    public Nullable<double> Oct { get; set; }
    public Nullable<double> Nov { get; set; }
    public Nullable<double> Dec { get; set; }
    /// <summary>
    /// Stored, not computed from the months.
    /// </summary>
    public Nullable<double> Year { get; set; }
    public Nullable<int> TypeOfStandardsSet { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
