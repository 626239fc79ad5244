/*
 * Copies Dashboard rows into a DTO that can carry extra data loaded from the database, and turns
 * the DTO back into a plain Dashboard. The detail constructor attaches the full function list. The
 * user-and-action constructor gathers one user's permission records for one dashboard and one
 * permit code, both granted directly and granted through roles. Each instance opens its own
 * Entities context through the field initializer, and the querying constructors dispose it before
 * they return. ToDashboard copies back only the entity's own columns, so Functions and permission
 * are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DashboardDto : Dashboard
    {
        /// <summary>
        /// Filled by the detail constructor with every Function row in the table, not only rows
        /// tied to this dashboard.
        /// </summary>
        public List<FunctionDto> Functions { get; set; }
        /// <summary>
        /// Filled only by the user-and-action constructor. It stays null when the user name or the
        /// action name is empty.
        /// </summary>
        public List<PermissionDto> permission { get; set; }
        private Entities db = new Entities();

        public DashboardDto()
        { }

        /// <summary>
        /// Copies the ten entity columns from item. A null item returns at once and leaves every
        /// property at its default.
        /// </summary>
        public DashboardDto(Dashboard item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                PortalId = item.PortalId;
                ParentId = item.ParentId;
                Name = item.Name;
                FileControl = item.FileControl;
                Description = item.Description;
                PermitAccess = item.PermitAccess;
                PermitByUser = item.PermitByUser;
                PermitByPortal = item.PermitByPortal;
                IsDeleted = item.IsDeleted;
                // Loads the whole Functions table into memory before projecting, so every DTO
                // built this way carries the same full list.
                Functions = db.Functions.ToList().Select(s => new FunctionDto(s, false)).ToList();
            }
            db.Dispose();
        }

        /// <summary>
        /// Builds permission from this dashboard's rows whose PermitCode equals actionName. Rows
        /// granted directly to the user come first, then rows granted to any of the user's roles.
        /// </summary>
        public DashboardDto(Dashboard item, string UserName, string actionName)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                PortalId = item.PortalId;
                ParentId = item.ParentId;
                Name = item.Name;
                FileControl = item.FileControl;
                Description = item.Description;
                PermitAccess = item.PermitAccess;
                PermitByUser = item.PermitByUser;
                PermitByPortal = item.PermitByPortal;
                IsDeleted = item.IsDeleted;
                if (!string.IsNullOrEmpty(UserName))
                {
                    // The query stays deferred, so the Where calls below narrow it before it runs
                    // against the database.
                    var data = db.Permissions.Where(x => x.DashboardId == item.Id);
                    if (!string.IsNullOrEmpty(actionName))
                    {
                        data = data.Where(x => x.PermitCode == actionName);
                        // The user is found by exact UserName match, and its Id keys both the
                        // direct lookup and the role lookup below.
                        var userInfo = db.AspNetUsers.Where(x => x.UserName == UserName).FirstOrDefault();
                        var getPermissionByUserName = data.Where(x => x.UserId == userInfo.Id).ToList().Select(s => new PermissionDto(s)).ToList();
                        permission = getPermissionByUserName;
                        var myroleIds = db.AspNetUserRoles.Where(x => x.UserId == userInfo.Id).Select(s => s.RoleId).ToList();
                        var getPermissionByRole = new List<PermissionDto>();
                        // With no roles the role query is skipped, and permission holds only the
                        // rows granted directly to the user.
                        if (myroleIds.Count > 0)
                        {
                            getPermissionByRole = data.Where(x => myroleIds.Contains(x.RoleId)).ToList().Select(s => new PermissionDto(s)).ToList();
                            if (getPermissionByRole.Count > 0)
                            {
                                // A role row is appended only when Contains does not already find
                                // it in the list. For example, two direct rows and three role rows
                                // give at most five entries, with the direct rows first.
                                foreach (var item2 in getPermissionByRole)
                                {
                                    if (!permission.Contains(item2))
                                    {
                                        permission.Add(item2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            db.Dispose();
        }             

        /// <summary>
        /// Returns a new Dashboard built from the ten copied columns. The DTO-only lists are not
        /// carried over.
        /// </summary>
        public Dashboard ToDashboard()
        {
            var item = new Dashboard()
            {
                Id = this.Id,
                PortalId = this.PortalId,
                ParentId = this.ParentId,
                Name = this.Name,
                FileControl = this.FileControl,
                Description = this.Description,
                PermitAccess = this.PermitAccess,
                PermitByUser = this.PermitByUser,
                PermitByPortal = this.PermitByPortal,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
