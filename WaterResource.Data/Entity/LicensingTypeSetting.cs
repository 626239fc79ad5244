/*
 * Relates portal, construction type and licensing type by nullable ids, and also stores each
 * type's name beside its id without tying the two together.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicensingTypeSetting
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    public Nullable<int> TypeOfConstructionId { get; set; }
    public string TypeOfConstructionName { get; set; }
    public Nullable<int> LicensingTypeId { get; set; }
    public Nullable<int> IssueState { get; set; }
    public string LicensingTypeName { get; set; }

    }
}
