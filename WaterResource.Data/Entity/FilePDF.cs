/*
 * Record keyed by a string Id with Page and FileName strings, a nullable integer Type and audit
 * fields, but no Status or IsDeleted.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class FilePDF
{
    public string Id { get; set; }
    public string Page { get; set; }
    public string FileName { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<int> Type { get; set; }

    }
}
