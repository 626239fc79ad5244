/*
 * Represents one user-to-role link as a pair of ids. It is built either from an existing link
 * entity or from a user DTO and a role DTO, and ToAspNetUserRole turns it back into an
 * AspNetUserRole.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class AspNetUserRoleDto : AspNetUserRole
    {
        public AspNetUserRoleDto()
        { }

        public AspNetUserRoleDto(AspNetUserRole item, bool IsDetail = false)
        {
            if (item == null)
                return;
            this.UserId = item.UserId;
            this.RoleId = item.RoleId;
        }

        public AspNetUserRoleDto(AspNetUserDto user, AspNetRoleDto role, bool IsDetail)
        {
            // If either side is null, both ids stay unset, so the pair is never half filled.
            if (user == null || role == null)
                return;
            this.UserId = user.Id;
            this.RoleId = role.Id;
        }

        public AspNetUserRole ToAspNetUserRole()
        {
            var item = new AspNetUserRole()
            {
                UserId = this.UserId,
                RoleId = this.RoleId,
            };
            return item;
        }
    }
}
