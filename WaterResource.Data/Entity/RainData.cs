/*
 * Stores one value for a station code on a date split into three nullable integers.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class RainData
{
    public int Id { get; set; }
    public string StationCode { get; set; }
    /// <summary>
    /// new DateTime(Year.Value, Month.Value, Date.Value) throws if any of the three is null, so all
    /// must be set before a full date is built.
    /// </summary>
    public Nullable<int> Date { get; set; }
    public Nullable<int> Month { get; set; }
    public Nullable<int> Year { get; set; }
    public Nullable<double> Value { get; set; }

    }
}
