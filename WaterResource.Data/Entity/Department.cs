/*
 * Department record with Name, Description and DisplayOrder, plus audit and flag fields; its
 * nullable ParentId holds another Id by number, and nothing here checks it.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Department
{
    public int Id { get; set; }
    public Nullable<int> ParentId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    }
}
