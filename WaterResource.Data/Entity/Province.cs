using System;

namespace WaterResource.Data.Entity
{
    /// <summary>
    /// Stores a city id and name as strings beside the integer Id, with display order, audit and
    /// state fields; like Position, it uses the CreatedByUser naming.
    /// </summary>
    public class Province
{
    public int Id { get; set; }
    public string CityId { get; set; }
    public string CityName { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedByUser { get; set; }
    public string ModifiedByUser { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
