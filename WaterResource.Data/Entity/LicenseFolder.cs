/*
 * Holds only a settable integer Id and no other data.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseFolder
{
    public int Id { get; set; }

    }
}
