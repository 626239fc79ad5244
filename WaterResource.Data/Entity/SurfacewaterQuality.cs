/*
 * Pairs a named parameter and unit with a limit type and nullable Min and Max, either of which may
 * be absent.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class SurfacewaterQuality
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Unit { get; set; }
    public string LimitType { get; set; }
    public Nullable<double> Min { get; set; }
    public Nullable<double> Max { get; set; }

    }
}
