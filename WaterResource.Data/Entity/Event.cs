/*
 * Holds an integer Id and nothing else.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Event
{
    public int Id { get; set; }
    }
}
