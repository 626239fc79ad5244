/*
 * Inspection record tied to a construction by nullable ConstructionId, with DecisionNumber,
 * InspectionName, InspectionUnit, InspectionDate, nullable Fines, FilePDF and Description, plus
 * audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Inspection
{
    public int Id { get; set; }
    public Nullable<int> ConstructionId { get; set; }
    public string DecisionNumber { get; set; }
    public string InspectionName { get; set; }
    public string InspectionUnit { get; set; }
    public Nullable<System.DateTime> InspectionDate { get; set; }
    /// <summary>
    /// Null and 0 are distinct values, so any total must decide how to treat null.
    /// </summary>
    public Nullable<double> Fines { get; set; }
    public string FilePDF { get; set; }
    public string Description { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
