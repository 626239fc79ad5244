/*
 * Lookup entry with KEY and TEN strings, Description, DisplayOrder and an IsWebPublic flag, plus
 * audit fields in the CreatedUser and ModifiedUser form and the Status and IsDeleted flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Ethnic
{
    public int Id { get; set; }
    public string KEY { get; set; }
    public string TEN { get; set; }
    public string Description { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<bool> IsWebPublic { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
