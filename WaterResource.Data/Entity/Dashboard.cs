/*
 * Dashboard entry with PortalId and ParentId as nullable numbers, a FileControl string and three
 * nullable permission flags; it has IsDeleted but no Status or audit fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Dashboard
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    public Nullable<int> ParentId { get; set; }
    public string Name { get; set; }
    public string FileControl { get; set; }
    public string Description { get; set; }
    public Nullable<bool> PermitAccess { get; set; }
    public Nullable<bool> PermitByUser { get; set; }
    public Nullable<bool> PermitByPortal { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    }
}
