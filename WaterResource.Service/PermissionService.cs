/*
 * Manages permission rows that link a portal, a role or user name, a dashboard and a permit code
 * to a comma-separated PermitIds list. GetPermissions filters these rows. GetItemsByUser merges
 * the VIEW lists of a user's non-system roles with the user's own VIEW row into one list of ids.
 * Save removes the earlier rows for a dashboard and right, then writes the new row, with its
 * permit code and name copied from the matching function row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class PermissionService
    {
        private Entities db = new Entities();
        private CommonClass cmm = new CommonClass();
        private readonly AspNetUserService _userService = new AspNetUserService();

        public List<PermissionDto> GetPermissions(int PortalId, string RoleName, string UserName, int DashboardId, string PermitCode)
        {

            // PortalId always filters; the other criteria apply only when given, and an empty
            // string or a DashboardId of 0 or less means no filter on that field.
            var query = db.Permissions.Where(x => x.PortalId == PortalId);

            if (!string.IsNullOrEmpty(RoleName))
            {
                query = query.Where(x => x.RoleName == RoleName);
            }
            if (!string.IsNullOrEmpty(UserName))
            {
                query = query.Where(x => x.UserName == UserName);
            }
            if (DashboardId > 0)
            {
                query = query.Where(x => x.DashboardId == DashboardId);
            }
            if (!string.IsNullOrEmpty(PermitCode))
            {
                query = query.Where(x => x.PermitCode == PermitCode);
            }
            var list = query.ToList().Select(s => new PermissionDto(s)).ToList();

            return list;
        }

        public List<int> GetItemsByUser(int PortalId, string UserName, string DashboardName)
        {
            List<int> list = new List<int>();
            // The dashboard is found by its FileControl value; if none matches, the empty list is
            // returned.
            var DashItem = db.Dashboards.Where(x => x.FileControl == DashboardName).FirstOrDefault();
            if (DashItem != null)
            {
                var UserItem = _userService.GetByUserName(UserName);
                AspNetRoleService aspNetRoleService = new AspNetRoleService();
                var roles = aspNetRoleService.GetRolesByUser(UserName);
                foreach (var r in roles)
                {
                    // System roles contribute nothing; for each other role, only the first VIEW
                    // row for this dashboard is read.
                    if (r.IsSystemRole == false)
                    {
                        var Perm = db.Permissions.Where(x => x.RoleName == r.Name && x.DashboardId == DashItem.Id &&  x.PermitCode=="VIEW").FirstOrDefault();
                        if(Perm != null)
                        {
                            if (Perm.PermitIds != null)
                            {
                                // Entries that cmm.IsNumeric accepts are converted and added once
                                // each, so a role list "1,2,2" adds 1 and 2.
                                var arr = Perm.PermitIds.Split(new char[] { ',' }).ToArray();
                                foreach (var pe in arr)
                                {
                                    if (cmm.IsNumeric(pe))
                                    {
                                        var myid = Convert.ToInt32(pe);
                                        if (!(list.Contains(myid)))
                                        {
                                            list.Add(myid);
                                        }

                                    }
                                }
                            }
                        }

                    }
                }
                // The user's own VIEW row is read after the roles, and its ids are appended to the
                // same list: roles giving [1,2] and a user row "5" produce [1,2,5].
                var UserPerm = db.Permissions.Where(x => x.UserName == UserName && x.DashboardId == DashItem.Id && x.PermitCode == "VIEW").FirstOrDefault();
                if (UserPerm != null)
                {
                    if (UserPerm.PermitIds != null)
                    {
                        var arr = UserPerm.PermitIds.Split(new char[] { ',' }).ToArray();
                        foreach (var pe in arr)
                        {
                            if (cmm.IsNumeric(pe))
                            {
                                var myid = Convert.ToInt32(pe);
                                list.Add(myid);
                            }
                        }
                    }
                }
            }
            return list;
        }
        public PermissionDto GetById(int Id)
        {
            return new PermissionDto(db.Permissions.Where(x => x.Id == Id).FirstOrDefault());
        }

        public string Save(PermissionDto dto)
        {
            //Xóa các phân quyền cũ
            try
            {
                // Earlier rows for the same dashboard and right are removed first, narrowed to the
                // DTO's RoleId when it is non-empty and to its UserName when it is not null; any
                // exception here is swallowed and saving continues.
                var query = db.Permissions.Where(x =>x.DashboardId == dto.DashboardId & x.RightId == dto.RightId);
                if (!string.IsNullOrEmpty(dto.RoleId))
                {
                    query = query.Where(x => x.RoleId == dto.RoleId);
                }
                if (dto.UserName != null)
                {
                    query = query.Where(x => x.UserName == dto.UserName);
                }
                var old_perms = query.ToList();
                if (old_perms != null)
                {
                    db.Permissions.RemoveRange(old_perms);
                    db.SaveChanges();
                }
            }
            catch{
            }

            var isUpdate = false;
            var entity = new Permission();
            if (dto != null)
            {
                if (dto.Id > 0)
                {
                    isUpdate = true;
                }
            }
            // Nhận các thông tin từ dto 
            var function = db.Functions.Where(x => x.Id == dto.RightId).FirstOrDefault();

            // PermitCode and PermitName come from the Function row whose Id is the DTO's RightId,
            // replacing what the DTO carried.
            dto.PermitCode = function.PermitCode;
            dto.PermitName = function.PermitName;
            entity = dto.ToPermission();

            // If the removal above already deleted the row with this Id, Any finds nothing and the
            // entity is inserted rather than updated.
            if (isUpdate && db.Permissions.Any(x => x.Id == entity.Id))
            {
                db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Updated";
            }

            // Replacing the shared context means this insert and any later call on the instance
            // use a context with nothing tracked from the queries above.
            db = new Entities();
            db.Permissions.Add(entity);
            db.SaveChanges();
            return "Add New Success";
        }

        public string Delete(PermissionDto dto)
        {
            // Only a positive Id is looked up and removed.
            if (dto.Id > 0)
            {
                var id = System.Convert.ToInt32(dto.Id);
                var item = db.Permissions.Where(x => x.Id == id).FirstOrDefault();
                db.Permissions.Remove(item);
                db.SaveChanges();
                return "Đã xóa quyền";
            }
            else
            {
                return "Invalid";
            }
        }
    }
}
