/*
 * Permission entry with PermitCode, PermitName, Description, nullable DisplayOrder and Status, and
 * no audit fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Function
{
    public int Id { get; set; }
    public string PermitCode { get; set; }
    public string PermitName { get; set; }
    public string Description { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public Nullable<bool> Status { get; set; }
    }
}
