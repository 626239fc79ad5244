/*
 * Serves dashboard rows from an Entity Framework context: GetAll gives a keyword-filtered page
 * plus the total match count, GetAllForUser and GetAllForRole wrap every non-deleted dashboard of
 * a portal for one user or role, and GetById loads one row. Save and Delete use UserRightService
 * to check whether the request's user is a guest before writing, and each write commits at once
 * with SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;


namespace WaterResource.Service
{
    public class DashboardService
    {
        /// <summary>
        /// Every method of this instance shares this context.
        /// </summary>
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();

        /// <summary>
        /// The user name is read once at construction, so the instance must be built during a web
        /// request and keeps that request's user name for its lifetime.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<DashboardDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            var total = 0;
            var query = db.Dashboards.OrderByDescending(t => t.Id).Where(x => x.IsDeleted == false);

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lowercased, so the match ignores case: the keyword "Main" matches
                // "main pump".
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }

            // The count is taken before paging, so the total covers all matches and not just the
            // returned page.
            total = query.Count();
            // A PageSize of 0 or less returns every match; PageIndex 3 with PageSize 10 skips 20
            // rows and takes 10, and a PageIndex below 1 counts as 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var list = query.ToList().Select(s => new DashboardDto(s, false)).ToList();
            return new PageResponseDto<DashboardDto>(list, total);
        }

        public List<UserDashboardDto> GetAllForUser(int PortalId, string UserName)
        {
            var query = db.Dashboards.Where(x => x.PortalId==PortalId & x.IsDeleted == false);

            return query.ToList().Select(s => new UserDashboardDto(s, UserName)).ToList();
        }

        public List<RoleDashboardDto> GetAllForRole(int PortalId, string RoleName)
        {
            var query = db.Dashboards.Where(x => x.PortalId == PortalId & x.IsDeleted == false);

            return query.ToList().Select(s => new RoleDashboardDto(s, RoleName)).ToList();
        }

        public DashboardDto GetById(int Id)
        {
            var item = db.Dashboards.Where(x => x.Id == Id).FirstOrDefault();

            // FirstOrDefault yields null for an unknown Id, and that null is passed to the DTO
            // constructor unchanged.
            return new DashboardDto(item, true);
        }

        public string Save(DashboardDto dto)
        {
            // A guest gets null back and nothing is written.
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                if (dto.Id > 0)
                {
                    isUpdate = true;
                }

                var entity = new Dashboard();
                entity = dto.ToDashboard();
                if (!isUpdate)
                {
                    entity.IsDeleted = false;
                    // On insert, a PortalId or ParentId below 0, such as -2, becomes 0.
                    if (!(entity.PortalId >= 0))
                    {
                        entity.PortalId = 0;
                    }
                    if (!(entity.ParentId >= 0))
                    {
                        entity.ParentId = 0;
                    }
                    db.Dashboards.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm mới";
                }

                // Marking the detached entity Modified makes SaveChanges write every mapped column
                // from the DTO values.
                db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin đã được cập nhật";
            }
            else
            {
                return null;
            }
        }

        public string Delete(DashboardDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // The row is removed outright rather than flagged IsDeleted, and only when the Id
                // is positive and present in the table.
                if (dto.Id > 0 && db.Dashboards.Any(x => x.Id == dto.Id))
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.Dashboards.Where(x => x.Id == id).FirstOrDefault();
                    db.Dashboards.Remove(item);
                    db.SaveChanges();
                    return "Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            else
            {
                return "Guest user";
            }
        }
    }
}
