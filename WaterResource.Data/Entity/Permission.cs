/*
 * Holds one permission: portal and dashboard ids, role and user as string ids with names, a permit
 * code and name, a flag and an optional date range.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Permission
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    public string RoleId { get; set; }
    public string RoleName { get; set; }
    public string UserId { get; set; }
    public string UserName { get; set; }
    public Nullable<int> DashboardId { get; set; }
    public Nullable<int> RightId { get; set; }
    public string PermitCode { get; set; }
    public string PermitName { get; set; }
    /// <summary>
    /// Three-state: a test such as PermitValue == true treats null as not granted, while
    /// PermitValue != false treats it as granted.
    /// </summary>
    public Nullable<bool> PermitValue { get; set; }
    public Nullable<System.DateTime> PermitFromDate { get; set; }
    public Nullable<System.DateTime> PermitToDate { get; set; }
    public string PermitIds { get; set; }
    }
}
