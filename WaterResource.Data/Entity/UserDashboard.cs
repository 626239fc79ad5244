/*
 * Links one user, by string id and name, to one dashboard and a FileControl value, with three
 * nullable permission flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class UserDashboard
{
    public int Id { get; set; }
    public string UserId { get; set; }
    public string UserName { get; set; }
    public Nullable<int> DashboardId { get; set; }
    public string FileControl { get; set; }
    public Nullable<bool> PermitAccess { get; set; }
    public Nullable<bool> PermitByUser { get; set; }
    public Nullable<bool> PermitByPortal { get; set; }
    }
}
