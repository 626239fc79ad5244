/*
 * Describes one configured item for a station, with name, notation, unit, frequency, connect type,
 * order, and audit fields that also record the creating and modifying IP.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class StationInfo
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    public Nullable<int> StationId { get; set; }
    public string Name { get; set; }
    public string Notation { get; set; }
    public string MesureUnit { get; set; }
    /// <summary>
    /// Nullable, so an item with no frequency is null rather than 0.
    /// </summary>
    public Nullable<int> Frequency { get; set; }
    public Nullable<int> ConnectType { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string CreatedIP { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string ModifiedIP { get; set; }
    /// <summary>
    /// IsWebPublic is a nullable int, while Status and IsDeleted are nullable bools, so it is
    /// tested as a number rather than as true or false.
    /// </summary>
    public Nullable<int> IsWebPublic { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
