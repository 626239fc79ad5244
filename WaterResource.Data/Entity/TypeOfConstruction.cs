/*
 * Defines one construction type within a tree, each row pointing to its parent through ParentId,
 * with name, slug, display order and portal.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class TypeOfConstruction
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    /// <summary>
    /// This is a plain nullable int, so nothing here stops a row from naming itself or a missing
    /// row as its parent.
    /// </summary>
    public Nullable<int> ParentId { get; set; }
    public string TypeName { get; set; }
    public string TypeSlug { get; set; }
    public string Description { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<int> IsWebPublic { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
