/*
 * Relates a portal, construction type, licensing type and license file by nullable integer ids,
 * and adds notation and template text.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseFileSetting
{
    public int Id { get; set; }
    public Nullable<int> PortalId { get; set; }
    public Nullable<int> TypeOfConstructionId { get; set; }
    public Nullable<int> LicensingTypeId { get; set; }
    public Nullable<int> LicenseFileId { get; set; }
    public string Notation { get; set; }
    public string FileTemplate { get; set; }
    public string TemplateName { get; set; }

    }
}
