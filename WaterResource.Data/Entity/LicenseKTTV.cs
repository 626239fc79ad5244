/*
 * Stores a license with holder details, activity fields, three dates, three file references and
 * audit fields, plus nullable integer references such as ParentId, BusinessId and LicensingTypeId.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LicenseKTTV
{
    public int Id { get; set; }
    public Nullable<int> ParentId { get; set; }
    public Nullable<int> BusinessId { get; set; }
    public string LicenseNumber { get; set; }
    public string LicenseHolderName { get; set; }
    public string LicenseHolderAddress { get; set; }
    public string ActivityRange { get; set; }
    public string ActivityType { get; set; }
    public string Target { get; set; }
    /// <summary>
    /// Duration is free text held apart from ExpireDate, and nothing in this type keeps the two
    /// consistent.
    /// </summary>
    public string Duration { get; set; }
    public Nullable<System.DateTime> ExpireDate { get; set; }
    /// <summary>
    /// All three dates are nullable, so this type enforces no order among SignDate, IssueDate and
    /// ExpireDate.
    /// </summary>
    public Nullable<System.DateTime> SignDate { get; set; }
    public Nullable<System.DateTime> IssueDate { get; set; }
    public string ActivityResult { get; set; }
    /// <summary>
    /// This string property shares its name with the LicenseFile class, so inside this class the
    /// bare name means the property, and the class must be written as
    /// WaterResource.Data.Entity.LicenseFile.
    /// </summary>
    public string LicenseFile { get; set; }
    public string RelatedDocumentFile { get; set; }
    public string LicenseRequestFile { get; set; }
    public Nullable<int> LicensingAuthorities { get; set; }
    public string LicenseName { get; set; }
    public Nullable<int> LicensingTypeId { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
