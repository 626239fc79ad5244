/*
 * Contains a single settable integer Id and no further data.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Person
{
    public int Id { get; set; }
    }
}
