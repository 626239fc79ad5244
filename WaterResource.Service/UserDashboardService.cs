/*
 * Lets callers create, read, update and delete UserDashboards rows, which are keyed by UserId and
 * DashboardId together. All of it runs through the Entities context that the service instance
 * owns. ExistUserDashboard is the gate for both Save and Delete: it decides between insert and
 * update, and between removing a row and returning "Invalid item".
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class UserDashboardService
    {
        Entities db = new Entities();

        public PageResponseDto<UserDashboardDto> GetAll()
        {
            int _TotalRecord = 0;
            // Ordered by the row's own Id, newest first, assuming Ids grow. The total passed to
            // the response stays 0.
            var tmp = (from t in db.UserDashboards
                       orderby t.Id descending
                       select t).ToList();
            List<UserDashboardDto> _result = tmp.Select(s =>
            {
                return new UserDashboardDto(s, false);
            }).ToList();
            return new PageResponseDto<UserDashboardDto>(_result, _TotalRecord);
        }
        public UserDashboardDto GetById(string UserId, int DashboardId)
        {
            var tmp = db.UserDashboards.Where(x => x.UserId == UserId && x.DashboardId == DashboardId).FirstOrDefault();
            // When no row matches, the DTO constructor receives null.
            return new UserDashboardDto(tmp, true);
        }
        public string Save(UserDashboardDto dto)
        {
            bool exist = false;
            // Any checks only for existence and leaves nothing tracked, so the mapped object can
            // be attached for update without clashing with a loaded copy from this call.
            if (ExistUserDashboard(dto))
            {
                exist = true;
            }
            UserDashboard item = new UserDashboard();
            item = dto.ToUserDashboard();
            if (!exist)
            {
                db.UserDashboards.Add(item);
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
        public string Delete(UserDashboardDto dto)
        {
            if (ExistUserDashboard(dto))
            {
                // Fetches the entity to be deleted, because Remove works only on entities this
                // context tracks.
                var tmp = db.UserDashboards.Where(x => x.UserId == dto.UserId && x.DashboardId == dto.DashboardId).FirstOrDefault();
                db.UserDashboards.Remove(tmp);
                db.SaveChanges();
                return "Deleted from db";
            }
            else
            {
                return "Invalid item";
            }
        }
        public bool ExistUserDashboard(UserDashboardDto dto)
        {
            return db.UserDashboards.Any(x => x.UserId == dto.UserId && x.DashboardId == dto.DashboardId);
        }
    }
}
