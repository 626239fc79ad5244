/*
 * Only an integer Id is stored; the type has no other data.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Monitoring
{
    public int Id { get; set; }

    }
}
