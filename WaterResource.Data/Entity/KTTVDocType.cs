/*
 * Holds an Id with Category and TypeName strings only.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class KTTVDocType
{
    public int Id { get; set; }
    public string Category { get; set; }
    public string TypeName { get; set; }

    }
}
