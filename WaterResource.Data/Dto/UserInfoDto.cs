/*
 * Builds a user data object from one of three sources: an AspNetUser entity, an Identity framework
 * IdentityUser, or a user name looked up in the database. Each instance opens its own Entities
 * context and disposes it before every constructor returns, including the early returns on null or
 * empty input. When IsDetail is true, the entity and user-name constructors also load role data,
 * and the entity constructor loads dashboards too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class UserInfoDto
    {
        public List<DashboardDto> dashboards { get; set; }
        public List<AspNetRoleDto> MyRoles { get; set; }
        public List<int> DashboardIds { get; set; }
        public string Id { get; set; }
        public string FullName { get; set; }
        public string Address { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmNewPassword { get; set; }
        public string PasswordQuestion { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public bool? IsSuperUser { get; set; }
        /// <summary>
        /// Created during field initialization before any constructor body runs, so every
        /// constructor path must dispose it.
        /// </summary>
        Entities db = new Entities();
        /// <summary>
        /// The context is disposed at once, so an instance built this way is filled only through
        /// its property setters.
        /// </summary>
        public UserInfoDto() { db.Dispose(); }
        public UserInfoDto(AspNetUser item, bool IsDetail)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.FullName = item.FullName;
            this.Address = item.Address;
            this.UserName = item.UserName;
            this.Email = item.Email;
            this.PhoneNumber = item.PhoneNumber;
            if (IsDetail)
            {
                this.DashboardIds = db.UserDashboards.Where(x => x.UserName == item.UserName).Select(s => s.DashboardId.Value).ToList();
                // The in-memory id list becomes a Contains filter in the query, and dashboards are
                // mapped without their own detail.
                var dash = db.Dashboards.Where(x => this.DashboardIds.Contains(x.Id)).ToList();
                this.dashboards = dash.Select(s => new DashboardDto(s, false)).ToList();
                var roleIds = db.AspNetUserRoles.Where(x => x.UserId == item.Id).Select(s => s.RoleId).ToList();
                // ToList runs the query first, so the DTO constructor is called in memory rather
                // than inside the database query.
                this.MyRoles = db.AspNetRoles.Where(x => roleIds.Contains(x.Id)).ToList().Select(s => new AspNetRoleDto(s, false)).ToList();
            }
            db.Dispose();
            return;
        }

        public UserInfoDto(Microsoft.AspNet.Identity.EntityFramework.IdentityUser item, bool IsDetail)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            // FullName and Address become empty strings rather than null, and Id stays unset.
            this.FullName = "";
            this.Address = "";
            this.UserName = item.UserName;
            this.Email = item.Email;
            this.PhoneNumber = item.PhoneNumber;
            db.Dispose();
            return;
        }

        public UserInfoDto(string UserName, bool IsDetail)
        {
            if (string.IsNullOrEmpty(UserName))
            {
                db.Dispose();
                return;
            }
            // FirstOrDefault yields null when no user has this name, which the next check handles.
            var item = db.AspNetUsers.Where(x => x.UserName == UserName).FirstOrDefault();
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.FullName = item.FullName;
            this.Address = item.Address;
            this.UserName = item.UserName;
            this.Email = item.Email;
            this.PhoneNumber = item.PhoneNumber;
            // Only this constructor copies IsSuperUser; the other constructors leave it null.
            this.IsSuperUser = item.IsSuperUser;
            if (IsDetail)
            {
                // Only roles are loaded in this detail path; dashboards and DashboardIds stay
                // null.
                var roleIds = db.AspNetUserRoles.Where(x => x.UserId == item.Id).Select(s => s.RoleId).ToList();
                this.MyRoles = db.AspNetRoles.Where(x => roleIds.Contains(x.Id)).ToList().Select(s => new AspNetRoleDto(s, false)).ToList();
            }
            db.Dispose();
            return;
        }
    }
}
