/*
 * Maps a Permission row to a DTO and back, copying fourteen columns that tie a portal, role, user
 * and dashboard to a permit code, value and date range. DashboardDto builds its permission list
 * from instances made this way. The extra function property is not filled by the constructor and
 * is not copied back.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class PermissionDto : Permission
    {
        /// <summary>
        /// Never set by this class. It stays null unless a caller assigns it.
        /// </summary>
        public FunctionDto function { get; set; }
        public PermissionDto()
        { }

        /// <summary>
        /// A null item returns at once and leaves the DTO at its defaults. Otherwise the fourteen
        /// columns are copied unchanged.
        /// </summary>
        public PermissionDto(Permission item)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                PortalId = item.PortalId;
                RoleId = item.RoleId;
                RoleName = item.RoleName;
                UserId = item.UserId;
                UserName = item.UserName;
                DashboardId = item.DashboardId;
                RightId = item.RightId;
                PermitCode = item.PermitCode;
                PermitName = item.PermitName;
                PermitValue = item.PermitValue;
                PermitFromDate = item.PermitFromDate;
                PermitToDate = item.PermitToDate;
                PermitIds = item.PermitIds;
            }
        }

        /// <summary>
        /// Returns a new Permission with the fourteen columns. The function property is left
        /// behind.
        /// </summary>
        public Permission ToPermission()
        {
            var item = new Permission()
            {
                Id = this.Id,
                PortalId = this.PortalId,
                RoleId = this.RoleId,
                RoleName = this.RoleName,
                UserId = this.UserId,
                UserName = this.UserName,
                DashboardId = this.DashboardId,
                RightId = this.RightId,
                PermitCode = this.PermitCode,
                PermitName = this.PermitName,
                PermitValue = this.PermitValue,
                PermitFromDate = this.PermitFromDate,
                PermitToDate = this.PermitToDate,
                PermitIds = this.PermitIds
            };
            return item;
        }
    }
}
