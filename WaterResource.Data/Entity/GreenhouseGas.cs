/*
 * Record of an Organization, InventoryMethodology text, a nullable integer Year and a FilePDF
 * reference, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class GreenhouseGas
{
    public int Id { get; set; }
    public string Organization { get; set; }
    public string InventoryMethodology { get; set; }
    /// <summary>
    /// An int, not a date; it is null when no year is stored.
    /// </summary>
    public Nullable<int> Year { get; set; }
    public string FilePDF { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
