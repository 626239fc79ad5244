/*
 * User account record keyed by a string Id, holding login, contact, lockout and approval data as
 * plain properties with no logic; any code that reads it must enforce lockout or confirmation
 * itself.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class AspNetUser
{
    public string Id { get; set; }
    public string Email { get; set; }
    public Nullable<bool> EmailConfirmed { get; set; }
    public string PasswordHash { get; set; }
    public string SecurityStamp { get; set; }
    public string PhoneNumber { get; set; }
    public Nullable<bool> PhoneNumberConfirmed { get; set; }
    public Nullable<bool> TwoFactorEnabled { get; set; }
    public Nullable<System.DateTime> LockoutEndDateUtc { get; set; }
    public Nullable<bool> LockoutEnabled { get; set; }
    /// <summary>
    /// Nullable, so a counter that was never set is null, not zero; in C# incrementing a null int?
    /// yields null, not 1.
    /// </summary>
    public Nullable<int> AccessFailedCount { get; set; }
    public string UserName { get; set; }
    public string FullName { get; set; }
    public string BusinessCode { get; set; }
    public string Address { get; set; }
    public Nullable<bool> IsSuperUser { get; set; }
    public Nullable<bool> IsApproved { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public Nullable<int> AccountType { get; set; }
    }
}
