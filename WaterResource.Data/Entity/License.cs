/*
 * License record tied by nullable BusinessId, ParentId, LicensingTypeId and ConstructionId,
 * holding name, number, sign, issue and expiry dates, Duration text, a LicensingAuthorities code,
 * three file references, IsRevoked, audit and flag fields, and seven trailing ThietBiQuanTrac and
 * QuanTrac text fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class License
{
    public int Id { get; set; }
    public Nullable<int> BusinessId { get; set; }
    public Nullable<int> ParentId { get; set; }
    public Nullable<int> LicensingTypeId { get; set; }
    public Nullable<int> ConstructionId { get; set; }
    public string LicenseName { get; set; }
    public string LicenseNumber { get; set; }
    /// <summary>
    /// Not nullable, unlike the other dates: if it is never set it holds default(DateTime), the
    /// minimum DateTime value, rather than null.
    /// </summary>
    public System.DateTime SignDate { get; set; }
    public Nullable<System.DateTime> IssueDate { get; set; }
    /// <summary>
    /// Nothing here checks ExpireDate against IssueDate or keeps Duration in step with them.
    /// </summary>
    public Nullable<System.DateTime> ExpireDate { get; set; }
    public string Duration { get; set; }
    public Nullable<int> LicensingAuthorities { get; set; }
    public string LicenseFile { get; set; }
    public string LicenseRequestFile { get; set; }
    public string RelatedDocumentFile { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<bool> IsRevoked { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public string ThietBiQuanTracMucNuoc { get; set; }
    public string ThietBiQuanTracMua { get; set; }
    public string ThietBiQuanTracLuuLuong { get; set; }
    public string ThietBiQuanTracDongChayToiThieu { get; set; }
    public string ThietBiQuanTracDinhKy { get; set; }
    public string QuanTracMuaMua { get; set; }
    public string QuanTracMuaKho { get; set; }

    }
}
