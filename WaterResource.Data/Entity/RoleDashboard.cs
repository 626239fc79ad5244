using System;

namespace WaterResource.Data.Entity
{
    /// <summary>
    /// Relates a string RoleId and name to a nullable DashboardId, with a file control string and
    /// three nullable permit flags that can each be null as well as true or false.
    /// </summary>
    public class RoleDashboard
{
    public int Id { get; set; }
    public string RoleId { get; set; }
    public string RoleName { get; set; }
    public Nullable<int> DashboardId { get; set; }
    public string FileControl { get; set; }
    public Nullable<bool> PermitAccess { get; set; }
    public Nullable<bool> PermitByRole { get; set; }
    public Nullable<bool> PermitByPortal { get; set; }
    }
}
