/*
 * Describes one station: district, commune and type ids, code, names, nullable coordinates, start
 * and end values, camera and online fields, the strings HoSoThanhLap and HoSoHoatDong, and audit
 * and state fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Station
{
    public int Id { get; set; }
    public Nullable<int> DistrictId { get; set; }
    public Nullable<int> CommuneId { get; set; }
    public Nullable<int> StationTypeId { get; set; }
    public string StationCode { get; set; }
    public string Name { get; set; }
    public string LocationName { get; set; }
    public Nullable<double> Lat { get; set; }
    public Nullable<double> Lng { get; set; }
    /// <summary>
    /// StartDate and EndDate are nullable integers, not DateTime, so comparing either with a
    /// DateTime first needs a conversion.
    /// </summary>
    public Nullable<int> StartDate { get; set; }
    public Nullable<int> EndDate { get; set; }
    public string CameraLine { get; set; }
    /// <summary>
    /// Three-state: null here is neither online nor offline, so OnlineStatus == true and
    /// OnlineStatus != false give different results for it.
    /// </summary>
    public Nullable<bool> OnlineStatus { get; set; }
    public string Description { get; set; }
    public string HoSoThanhLap { get; set; }
    public string HoSoHoatDong { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
