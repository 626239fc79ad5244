/*
 * Describes one file entry with ordering, audit and state fields; only Id is non-nullable, so any
 * other member may be absent.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseFile
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    public Nullable<int> LicensingTypeId { get; set; }
    public string FileName { get; set; }
    public string FileDescription { get; set; }
    public string FileTemp { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    /// <summary>
    /// Three-state flag: a test such as IsDeleted == false leaves out records where it is null.
    /// </summary>
    public Nullable<bool> IsDeleted { get; set; }

    }
}
