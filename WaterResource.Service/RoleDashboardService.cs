/*
 * Lets callers create, read, update and delete RoleDashboards rows, which are keyed by RoleId and
 * DashboardId together. Every method uses the one Entities context that the service instance owns.
 * Save and Delete first call ExistRoleDashboard, and its answer decides between insert and update,
 * or between remove and a rejection string.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class RoleDashboardService
    {
        Entities db = new Entities();

        public PageResponseDto<RoleDashboardDto> GetAll()
        {
            int _TotalRecord = 0;
            var tmp = (from t in db.RoleDashboards
                       orderby t.RoleId descending
                       select t).ToList();
            List<RoleDashboardDto> _result = tmp.Select(s =>
            {
                return new RoleDashboardDto(s, false);
            }).ToList();
            // The reported total stays 0 here, while the list holds every row.
            return new PageResponseDto<RoleDashboardDto>(_result, _TotalRecord);
        }
        public RoleDashboardDto GetById(string RoleId, int DashboardId)
        {
            var tmp = db.RoleDashboards.Where(x => x.RoleId == RoleId && x.DashboardId == DashboardId).FirstOrDefault();
            // FirstOrDefault yields null when no row matches, and that null is passed to the DTO
            // constructor.
            return new RoleDashboardDto(tmp, true);
        }
        public string Save(RoleDashboardDto dto)
        {
            bool exist = false;
            // Any queries the database without loading an entity, so the update below can attach
            // the mapped object. If this context already tracks a row with the same key, EF raises
            // an error when it is marked Modified.
            if (ExistRoleDashboard(dto))
            {
                exist = true;
            }
            RoleDashboard item = new RoleDashboard();
            item = dto.ToRoleDashboard();
            if (!exist)
            {
                db.RoleDashboards.Add(item);
                db.SaveChanges();
                return "Đã thêm quốc gia mới";
            }
            else
            {
                //Update data to db
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin quốc gia đã được cập nhật";
            }
        }
        public string Delete(RoleDashboardDto dto)
        {
            if (ExistRoleDashboard(dto))
            {
                // Loads the tracked row, because Remove needs an entity this context tracks.
                var tmp = db.RoleDashboards.Where(x => x.RoleId == dto.RoleId && x.DashboardId == dto.DashboardId).FirstOrDefault();
                db.RoleDashboards.Remove(tmp);
                db.SaveChanges();
                return "Deleted from db";
            }
            else
            {
                return "Invalid item";
            }
        }
        public bool ExistRoleDashboard(RoleDashboardDto dto)
        {
            return db.RoleDashboards.Any(x => x.RoleId == dto.RoleId && x.DashboardId == dto.DashboardId);
        }
    }
}
