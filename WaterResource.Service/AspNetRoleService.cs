/*
 * Reads and writes identity roles through its own Entities context. GetAll and GetRolesByUser map
 * role rows to AspNetRoleDto, while Save and Delete first call ExistRole to choose between insert,
 * update or removal. One context lives as long as the instance, so entities loaded by one call
 * stay tracked for later calls on it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class AspNetRoleService
    {
        private Entities db = new Entities();
        #region AspNetRole
        public PageResponseDto<AspNetRoleDto> GetAll()
        {
            int totalCount = 0;
            // No filter is applied, so totalCount is the number of all roles and equals the length
            // of the returned list.
            var query = db.AspNetRoles.Where(x => true);
            totalCount = query.Count();

            var posts = query.ToList().Select(s =>
            {
                var model = new AspNetRoleDto(s);

                return model;
            }).ToList();

            return new PageResponseDto<AspNetRoleDto>(posts, totalCount);
        }

        public List<AspNetRoleDto> GetRolesByUser(string UserName)
        {
            var userInfo = db.AspNetUsers.Where(x => x.UserName == UserName).FirstOrDefault();
            if (userInfo == null)
            {
                return new List<AspNetRoleDto>();
            }

            // Role ids are fetched first and then matched with Contains, which Entity Framework
            // turns into an IN list; a user with no roles yields an empty list.
            List<string> roleIds =  db.AspNetUserRoles.Where(x => x.UserId == userInfo.Id).Select(s => s.RoleId).ToList();

            var lstRoles = db.AspNetRoles.Where(x => roleIds.Contains(x.Id)).ToList();

            var roles = lstRoles.Select(s =>
            {
                var model = new AspNetRoleDto(s);

                return model;
            }).ToList();

            return roles;    
        }

        public AspNetRoleDto GetById(string Id)
        {
            var item = db.AspNetRoles.Where(x => x.Id == Id).FirstOrDefault();
            return new AspNetRoleDto(item, true);
        }

        public string Save(AspNetRoleDto dto)
        {
            var isUpdate = false;
            // ExistRole only runs an Any query and loads no tracked copy, so attaching the mapped
            // entity under the same key later does not clash.
            if (ExistRole(dto))
            {
                isUpdate = true;
            }

            var entity = new AspNetRole();
            entity = dto.ToAspNetRole();

            if (!isUpdate)
            {
                //Add record to databse
                entity.Id = Guid.NewGuid().ToString();
                // Forces any IsDefault value other than true to false, and any DisplayOrder not
                // above zero to 0, e.g. -3 becomes 0 while 5 stays.
                entity.IsDefault = entity.IsDefault == true ? true : false;
                entity.DisplayOrder = entity.DisplayOrder > 0 ? entity.DisplayOrder : 0;
                db.AspNetRoles.Add(entity);
                db.SaveChanges();

                return "Đã thêm mới";
            }
            else
            {
                //Update record to database
                db.Entry(entity).State = EntityState.Modified;
                db.SaveChanges();

                return "Thông tin đã được cập nhật";
            }
        }

        public string Delete(AspNetRoleDto dto)
        {
            if (ExistRole(dto))
            {
                var item = db.AspNetRoles.Where(x => x.Id == dto.Id).FirstOrDefault();

                db.AspNetRoles.Remove(item);
                db.SaveChanges();

                return "Deleted from db";
            }
            return "Invalid item";
        }

        public bool ExistRole(AspNetRoleDto dto)
        {
            return db.AspNetRoles.Any(x => x.Id == dto.Id);
        }
        #endregion

    }
}
