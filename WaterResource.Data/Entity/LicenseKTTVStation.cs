/*
 * Pairs a nullable StationId with a nullable LicenseId, one link per row.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseKTTVStation
{
    public int Id { get; set; }
    public Nullable<int> StationId { get; set; }
    public Nullable<int> LicenseId { get; set; }

    }
}
