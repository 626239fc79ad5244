/*
 * Role keyed by a string Id; IsDefault, DisplayOrder and IsSystemRole are nullable, so an unset
 * value is null, not false or zero.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class AspNetRole
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public Nullable<bool> IsDefault { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public Nullable<bool> IsSystemRole { get; set; }
    }
}
