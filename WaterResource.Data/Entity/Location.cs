/*
 * Declares a single settable integer Id and nothing else.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Location
{
    public int Id { get; set; }

    }
}
