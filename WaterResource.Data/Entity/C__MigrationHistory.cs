/*
 * Declares only an integer Id and no other properties.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class C__MigrationHistory
{
    public int Id { get; set; }
    }
}
