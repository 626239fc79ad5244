/*
 * Links a required LicenseId to a LicenseFeeId that may be null.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseLicenseFee
{
    public int Id { get; set; }
    public int LicenseId { get; set; }
    public Nullable<int> LicenseFeeId { get; set; }

    }
}
