/*
 * Maintains department rows, listed by DisplayOrder, with the same keyword filtering and paging
 * scheme as the dashboard listing. Save and Delete choose between insert, update and delete
 * through ExistItem, which checks whether a row with the DTO's Id exists. Both return without
 * touching the database when UserRightService reports the current user as a guest. Inserts stamp
 * creation and modification times and user names, while updates refresh only the modification
 * stamp.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class DepartmentService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();

        /// <summary>
        /// The user name is read at construction, so the instance reflects the user of the request
        /// that created it.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<DepartmentDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            var total = 0;
            // Rows come out with the lowest DisplayOrder first, and soft-deleted rows are left
            // out.
            var query = db.Departments.OrderBy(t => t.DisplayOrder).Where(x => x.IsDeleted == false);

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }

            total = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // For example, PageIndex 2 with PageSize 25 skips 25 rows and takes 25; a PageSize
                // of 0 or less skips paging entirely.
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            var list = query.ToList().Select(s => new DepartmentDto(s, false)).ToList();

            return new PageResponseDto<DepartmentDto>(list, total);
        }

        public DepartmentDto GetById(int Id)
        {
            var item = db.Departments.Where(x => x.Id == Id).FirstOrDefault();

            return new DepartmentDto(item, true);
        }

        public string Save(DepartmentDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                // Update versus insert depends on whether the Id already exists, so a positive Id
                // that is not in the table is inserted as a new row.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }

                var entity = new Department();
                entity = dto.ToDepartment();
                if (!isUpdate)
                {
                    entity.IsDeleted = false;
                    entity.CreatedTime = System.DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = System.DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // On insert, a DisplayOrder or ParentId that is not positive is set to 0.
                    if (!(entity.DisplayOrder > 0))
                    {
                        entity.DisplayOrder = 0;
                    }
                    if (!(entity.ParentId > 0))
                    {
                        entity.ParentId = 0;
                    }
                    db.Departments.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm phòng ban";
                }
                // Only the modification stamp is refreshed here; every other column, creation
                // fields included, is written from the values ToDepartment produced.
                entity.ModifiedTime = System.DateTime.Now;
                entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin phòng ban đã được cập nhật";
            }
            else
            {
                return null;
            }
        }

        public string Delete(DepartmentDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
            // The existence check and the load are separate queries, and the removed row's Name is
            // put into the returned message.
            if (ExistItem(dto))
            {
                    var item = db.Departments.Where(x => x.Id == (dto.Id)).FirstOrDefault();
                    db.Departments.Remove(item);
                    db.SaveChanges();
                    return item.Name + " is Deleted from db";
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

        public bool ExistItem(DepartmentDto dto)
        {
            return db.Departments.Any(x => x.Id == dto.Id);
        }
    }
}
