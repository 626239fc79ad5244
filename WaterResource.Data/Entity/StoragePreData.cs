/*
 * Holds one measured value like StationData, but adds a construction code, a Status flag and
 * UserCreated, and makes Time nullable.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class StoragePreData
{
    public int Id { get; set; }
    public string ConstructionCode { get; set; }
    public string StationCode { get; set; }
    public string ParameterName { get; set; }
    public Nullable<double> Value { get; set; }
    public string Unit { get; set; }
    public Nullable<System.DateTime> Time { get; set; }
    public Nullable<int> DeviceStatus { get; set; }
    public Nullable<bool> Status { get; set; }
    public string UserCreated { get; set; }

    }
}
