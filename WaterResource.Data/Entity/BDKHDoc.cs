/*
 * Document record with project, agency, leader, duration, funding and result text and a FilePDF
 * reference, plus audit and flag fields; Duration and Funding are free strings, not numbers or
 * dates.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BDKHDoc
{
    public int Id { get; set; }
    /// <summary>
    /// A nullable number only; nothing here checks that it matches anything.
    /// </summary>
    public Nullable<int> TypeId { get; set; }
    public string ProjectName { get; set; }
    public string Name { get; set; }
    public string Agency { get; set; }
    public string Leader { get; set; }
    public string Duration { get; set; }
    public string Funding { get; set; }
    public string Result { get; set; }
    public string FilePDF { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
