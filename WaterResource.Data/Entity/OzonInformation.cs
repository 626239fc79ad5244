/*
 * Groups several free-text fields, such as the application form and usage report, with audit and
 * state fields; each content field is a plain string with no length or format check in this type.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class OzonInformation
{
    public int Id { get; set; }
    public string Agency { get; set; }
    public string ApplicationForm { get; set; }
    public string UsageReport { get; set; }
    public string ProvisionQuota { get; set; }
    public string NoticeQuota { get; set; }
    public string SubstanceInformation { get; set; }
    public string CustomInformation { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
