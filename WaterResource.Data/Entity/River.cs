/*
 * Describes a river with basin and commune ids, a code and name, several nullable doubles, a
 * description, display order, audit and state fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class River
{
    public int Id { get; set; }
    public Nullable<int> BasinId { get; set; }
    public Nullable<int> CommuneId { get; set; }
    public string RiverCode { get; set; }
    public string Name { get; set; }
    public Nullable<double> X { get; set; }
    public Nullable<double> Y { get; set; }
    /// <summary>
    /// Long is an ordinary identifier here: C# is case-sensitive, so it does not clash with the
    /// keyword long.
    /// </summary>
    public Nullable<double> Long { get; set; }
    public Nullable<double> Lat { get; set; }
    /// <summary>
    /// Nullable double, so a river with no value stored reads as null rather than 0.
    /// </summary>
    public Nullable<double> Qtt { get; set; }
    public string Description { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
