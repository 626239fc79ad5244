/*
 * Document type entry with DocumentTypeId, its name, TypeDetail, IsWebPublic and audit fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class DocType
{
    public int Id { get; set; }
    public Nullable<int> DocumentTypeId { get; set; }
    public string DocumentTypeName { get; set; }
    public string TypeDetail { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<bool> IsWebPublic { get; set; }
    /// <summary>
    /// Status here is int?, not bool? as in most entities, so code shared across types cannot treat
    /// it as a flag.
    /// </summary>
    public Nullable<int> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
