/*
 * Commune record that stores its city and district names and string codes beside its own
 * CommuneName and CommuneId; its audit fields are named CreatedByUser and ModifiedByUser.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Commune
{
    public int Id { get; set; }
    /// <summary>
    /// Stored copies, so they do not follow later edits to a District record.
    /// </summary>
    public string CityName { get; set; }
    public string CityId { get; set; }
    public string DistrictName { get; set; }
    public string DistrictId { get; set; }
    public string CommuneName { get; set; }
    public string CommuneId { get; set; }
    public string CommuneLevel { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedByUser { get; set; }
    public string ModifiedByUser { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
