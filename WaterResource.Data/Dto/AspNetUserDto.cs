/*
 * Builds a user DTO from either the application's AspNetUser entity or an ASP.NET Identity
 * IdentityUser, and converts it back to an AspNetUser. From the entity, all its columns are
 * copied. In detail mode, the user's roles are then loaded by reading AspNetUserRoles for the user
 * id and wrapping the matching AspNetRoles as AspNetRoleDto objects without their dashboards. From
 * an IdentityUser, only the Identity columns are copied and the profile fields get fixed values.
 * Each constructor disposes the context that the field initializer opens.
 */
using Microsoft.AspNet.Identity.EntityFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class AspNetUserDto : AspNetUser
    {
        /// <summary>
        /// Filled only by the AspNetUser constructor in detail mode, and left null otherwise.
        /// </summary>
        public List<AspNetRoleDto> MyRoles { get; set; }
        /// <summary>
        /// Created before any constructor body runs, so every path disposes it, including the early
        /// null returns.
        /// </summary>
        Entities db = new Entities();

        public AspNetUserDto()
        { db.Dispose(); }

        public AspNetUserDto(AspNetUser item, bool IsDetail)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.Email = item.Email;
            this.EmailConfirmed = item.EmailConfirmed;
            this.PasswordHash = item.PasswordHash;
            this.SecurityStamp = item.SecurityStamp;
            this.PhoneNumber = item.PhoneNumber;
            this.PhoneNumberConfirmed = item.PhoneNumberConfirmed;
            this.TwoFactorEnabled = item.TwoFactorEnabled;
            this.LockoutEndDateUtc = item.LockoutEndDateUtc;
            this.LockoutEnabled = item.LockoutEnabled;
            this.AccessFailedCount = item.AccessFailedCount;
            this.UserName = item.UserName;
            this.FullName = item.FullName;
            this.BusinessCode = item.BusinessCode;
            this.Address = item.Address;
            this.IsSuperUser = item.IsSuperUser;
            this.IsApproved = item.IsApproved;
            this.IsDeleted = item.IsDeleted;
            this.AccountType = item.AccountType;
            if (IsDetail)
            {
                // Role ids are fetched first and then used in a Contains filter, which Entity
                // Framework turns into an IN list. A user with no roles ends up with an empty
                // MyRoles.
                var roleIds = db.AspNetUserRoles.Where(x => x.UserId == item.Id).Select(s => s.RoleId).ToList();
                // ToList before Select loads the roles into memory so AspNetRoleDto's constructor
                // runs outside the query. Passing false keeps each role from querying its
                // dashboards.
                this.MyRoles = db.AspNetRoles.Where(x => roleIds.Contains(x.Id)).ToList().Select(s => new AspNetRoleDto(s, false)).ToList();
            }
            db.Dispose();
        }

        public AspNetUserDto(IdentityUser item, bool IsDetail)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.Email = item.Email;
            this.EmailConfirmed = item.EmailConfirmed;
            this.PasswordHash = item.PasswordHash;
            this.SecurityStamp = item.SecurityStamp;
            this.PhoneNumber = item.PhoneNumber;
            this.PhoneNumberConfirmed = item.PhoneNumberConfirmed;
            this.TwoFactorEnabled = item.TwoFactorEnabled;
            this.LockoutEndDateUtc = item.LockoutEndDateUtc;
            this.LockoutEnabled = item.LockoutEnabled;
            this.AccessFailedCount = item.AccessFailedCount;
            this.UserName = item.UserName;
            // IdentityUser has none of these profile columns. The name and address become empty
            // strings, and the user is marked approved, not a super user and not deleted.
            // BusinessCode and AccountType keep their defaults.
            this.FullName = "";
            this.Address = "";
            this.IsSuperUser = false;
            this.IsApproved = true;
            this.IsDeleted = false;
            db.Dispose();
        }

        public AspNetUser ToAspNetUser()
        {
            // Copies all the entity columns back into a new AspNetUser; MyRoles is not carried
            // over.
            var item = new AspNetUser()
            {
                Id = this.Id,
                Email = this.Email,
                EmailConfirmed = this.EmailConfirmed,
                PasswordHash = this.PasswordHash,
                SecurityStamp = this.SecurityStamp,
                PhoneNumber = this.PhoneNumber,
                PhoneNumberConfirmed = this.PhoneNumberConfirmed,
                TwoFactorEnabled = this.TwoFactorEnabled,
                LockoutEndDateUtc = this.LockoutEndDateUtc,
                LockoutEnabled = this.LockoutEnabled,
                AccessFailedCount = this.AccessFailedCount,
                UserName = this.UserName,
                FullName = this.FullName,
                BusinessCode = this.BusinessCode,
                Address = this.Address,
                IsSuperUser = this.IsSuperUser,
                IsApproved = this.IsApproved,
                IsDeleted = this.IsDeleted,
                AccountType = this.AccountType
            };
            return item;
        }
    }
}
