/*
 * Business record with contact details, several responsible-person names as text, and a UserName
 * string that links it to an account by name only; audit and flag fields follow.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Business
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    /// <summary>
    /// Free text; nothing here enforces uniqueness or format.
    /// </summary>
    public string IdentifierCode { get; set; }
    public string Phone { get; set; }
    public string Fax { get; set; }
    public string Email { get; set; }
    public string Director { get; set; }
    public string AuthorityPerson { get; set; }
    public string LegalRepresentative { get; set; }
    public string UserName { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
