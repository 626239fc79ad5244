/*
 * Stores one measured value with its station code, parameter name, unit, time and device status.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class StationData
{
    public int Id { get; set; }
    public string StationCode { get; set; }
    public string ParameterName { get; set; }
    public Nullable<double> Value { get; set; }
    public string Unit { get; set; }
    /// <summary>
    /// Unlike the other timestamps here, Time is not nullable, so an unset value is
    /// DateTime.MinValue rather than null.
    /// </summary>
    public System.DateTime Time { get; set; }
    public Nullable<int> DeviceStatus { get; set; }

    }
}
