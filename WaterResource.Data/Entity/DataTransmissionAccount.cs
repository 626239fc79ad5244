/*
 * Connection settings record with UserName, Password, FTPAddress, Protocol, a nullable Port,
 * WorkingDirectory, DataType and CameraLink, plus audit fields and Status; unlike most entities
 * here it has no IsDeleted.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class DataTransmissionAccount
{
    public int Id { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string FTPAddress { get; set; }
    public string Protocol { get; set; }
    /// <summary>
    /// Nullable; an unset value reads as null, not as a default port.
    /// </summary>
    public Nullable<int> Port { get; set; }
    public string WorkingDirectory { get; set; }
    public string DataType { get; set; }
    public string CameraLink { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }

    }
}
