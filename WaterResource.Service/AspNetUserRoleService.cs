/*
 * Manages user-to-role links identified by the pair of UserId and RoleId, using its own Entities
 * context. Save and Delete rely on ExistUserRole matching that pair to choose between insert,
 * update or removal.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class AspNetUserRoleService
    {
        private Entities db = new Entities();

        #region AspNetUserRole
        public List<AspNetUserRoleDto> GetAll(string UserId, string RoleId)
        {
            // With neither id given the method returns null, not an empty list, so callers must
            // handle both outcomes.
            if(String.IsNullOrEmpty(UserId) && String.IsNullOrEmpty(RoleId))
            {
                return null;
            }

            var query = db.AspNetUserRoles.Where(x => true);
            // Each supplied id adds a filter and the two combine as AND, so passing both returns
            // only the links for that exact pair.
            if (!String.IsNullOrEmpty(UserId))
            {
                query = query.Where(x => x.UserId == UserId);
            }

            if (!String.IsNullOrEmpty(RoleId))
            {
                query = query.Where(x => x.RoleId == RoleId);
            }

            var posts = query.ToList().Select(s =>
            {
                var model = new AspNetUserRoleDto(s);

                return model;
            }).ToList();

            return posts;
        }

        public string Save(AspNetUserRoleDto dto)
        {
            var isUpdate = false;
            if (ExistUserRole(dto))
            {
                isUpdate = true;
            }

            var entity = new AspNetUserRole();
            entity = dto.ToAspNetUserRole();

            if (!isUpdate)
            {
                db.AspNetUserRoles.Add(entity);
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

        public string Delete(AspNetUserRoleDto dto)
        {
            if (ExistUserRole(dto))
            {
                // The row is looked up again by both ids because ExistUserRole only reports
                // presence and does not return the tracked entity that Remove needs.
                var item = db.AspNetUserRoles.Where(x => x.UserId == dto.UserId && x.RoleId == dto.RoleId).FirstOrDefault();

                db.AspNetUserRoles.Remove(item);
                db.SaveChanges();

                return "Deleted from db";
            }
            return "Invalid item";
        }

        public bool ExistUserRole(AspNetUserRoleDto dto)
        {
            return db.AspNetUserRoles.Any(x => x.UserId == dto.UserId && x.RoleId == dto.RoleId);
        }
        #endregion
    }
}
