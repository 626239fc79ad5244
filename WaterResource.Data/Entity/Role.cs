/*
 * Has only a settable integer Id and no other data.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Role
{
    public int Id { get; set; }
    }
}
