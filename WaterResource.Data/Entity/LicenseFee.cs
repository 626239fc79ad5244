/*
 * Carries one fee record as settable properties with no logic of its own; apart from Id, every
 * member is nullable or a string, so an unset value reads as null rather than zero.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseFee
{
    public int Id { get; set; }
    public Nullable<int> ChildrenId { get; set; }
    public string LicenseFeeNumber { get; set; }
    public Nullable<System.DateTime> SignDate { get; set; }
    public Nullable<int> LicensingAuthorities { get; set; }
    /// <summary>
    /// Nullable, so a fee with no amount is null; a lifted sum such as a + b yields null if either
    /// side is null.
    /// </summary>
    public Nullable<double> TotalMoney { get; set; }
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
