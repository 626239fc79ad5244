/*
 * Document record with a nullable TypeId, Name, DocNumber, IssuedTime, EffectDate, AgencyIssued,
 * Description and a FilePDF reference, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class KTTVDoc
{
    public int Id { get; set; }
    /// <summary>
    /// A numeric link only; no type object is attached or checked here.
    /// </summary>
    public Nullable<int> TypeId { get; set; }
    public string Name { get; set; }
    public string DocNumber { get; set; }
    public Nullable<System.DateTime> IssuedTime { get; set; }
    /// <summary>
    /// Nothing here requires EffectDate to be on or after IssuedTime.
    /// </summary>
    public Nullable<System.DateTime> EffectDate { get; set; }
    public string AgencyIssued { get; set; }
    public string Description { get; set; }
    public string FilePDF { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
