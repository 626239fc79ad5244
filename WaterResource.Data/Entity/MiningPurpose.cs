/*
 * Ties purpose text and a nullable flow value to nullable LicenseId and ConstructionId, with audit
 * and state fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class MiningPurpose
{
    public int Id { get; set; }
    public Nullable<int> LicenseId { get; set; }
    public Nullable<int> ConstructionId { get; set; }
    public string Purpose { get; set; }
    /// <summary>
    /// An unknown flow is null rather than 0, so a total over many rows must skip the nulls or give
    /// them a default.
    /// </summary>
    public Nullable<double> WaterExploitedFlow { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
