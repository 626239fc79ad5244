/*
 * Carries nothing but an integer Id.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Counter
{
    public int Id { get; set; }
    }
}
