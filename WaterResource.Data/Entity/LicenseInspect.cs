/*
 * Records one inspection with a dispatch number, day, file reference, description, audit and state
 * fields, tied to another record through LicenseId.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseInspect
{
    public int Id { get; set; }
    /// <summary>
    /// Nullable, so an inspection can be stored with no linked id.
    /// </summary>
    public Nullable<int> LicenseId { get; set; }
    public string DispatchNumber { get; set; }
    public Nullable<System.DateTime> InspectionDay { get; set; }
    public string InspectionFile { get; set; }
    public string Description { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
