/*
 * Lists, loads, saves and soft-deletes construction type records through one Entity Framework
 * context per service instance. GetAll orders undeleted types of the requested status by
 * DisplayOrder, can narrow them by parent and name keyword, and then counts and pages them. Save
 * picks insert or update from ExistItem's database lookup. Delete marks a row deleted and inactive
 * instead of removing it. Both change nothing for users that UserRightService reports as guests.
 */
using System;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using EntityState = System.Data.Entity.EntityState;

namespace WaterResource.Service
{
    public class TypeOfConstructionService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// The user name is read when the service is constructed, so the service must be created
        /// inside an HTTP request.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<TypeOfConstructionDto> GetAll(int ParentId,
                                                      bool Status,
                                                      string Keyword,
                                                      int PageIndex,
                                                      int PageSize)
        {
            int totalRecords = 0;
            // Status is always filtered, so active and inactive types are never listed together.
            var query = db.TypeOfConstructions.OrderBy(t => t.DisplayOrder).Where(x =>
              x.Status == Status
             && x.IsDeleted == false);
            // A ParentId of 0 or more keeps only rows with exactly that parent; for example, 0
            // keeps rows whose ParentId is 0. Pass a negative value to skip this filter.
            if (ParentId >= 0)
            {
                query = query.Where(x => x.ParentId == ParentId
                 && x.IsDeleted == false);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TypeName.ToLower().Contains(mykeyword));
            }

            // The count covers all rows matching status, parent and keyword, taken before paging.
            totalRecords = query.Count();

            //Page
            if (PageSize > 0)
            {
                // With PageSize 15, PageIndex -2 becomes 1 and the first 15 rows are returned. A
                // PageSize of 0 or less returns everything.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize)
                           .Take(PageSize);
            }

            var response = query.ToList().Select(s => new TypeOfConstructionDto(s, false)).ToList();
            return new PageResponseDto<TypeOfConstructionDto>(response, totalRecords);
        }

        /// <summary>
        /// Performs the same lookup as GetById but also passes IssueState to the DTO constructor.
        /// </summary>
        public TypeOfConstructionDto GetSingle(int Id, int IssueState)
        {
            var item = db.TypeOfConstructions.Where(x => x.Id == Id).FirstOrDefault();
            var dto = new TypeOfConstructionDto(item, IssueState, true);
            return dto;
        }

        public TypeOfConstructionDto GetById(int Id)
        {
            var item = db.TypeOfConstructions.Where(x => x.Id == Id).FirstOrDefault();
            var dto = new TypeOfConstructionDto(item, true);
            return dto;
        }

        public string Save(TypeOfConstructionDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isEdit = false;
                if (ExistItem(dto))
                {
                    isEdit = true;
                }
                var item = new TypeOfConstruction();
                item = dto.ToTypeOfConstruction();
                if (!isEdit)
                {
                    // On insert, PortalId is forced to 0 and the record starts undeleted, with
                    // created and modified stamps set to now and to the current user.
                    item.PortalId = 0;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Any DisplayOrder not above zero is stored as 0.
                    if (!(item.DisplayOrder > 0))
                    {
                        item.DisplayOrder = 0;
                    }
                    db.TypeOfConstructions.Add(item);
                    db.SaveChanges();
                    return "Đã thêm chức vụ mới";
                }
                else
                {
                    // On update the modified stamps are refreshed and the entity is attached as
                    // Modified. All other columns, including the created fields, come from
                    // ToTypeOfConstruction.
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin chức vụ đã được cập nhật";
                }
            }
            return null;
        }

        public string Delete(TypeOfConstructionDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var item = db.TypeOfConstructions.Where(x => x.Id == dto.Id).FirstOrDefault();
                    // This is a soft delete: the row stays, but IsDeleted and a false Status hide
                    // it from GetAll, whose filters require IsDeleted to be false.
                    item.IsDeleted = true;
                    item.Status = false;
                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();
                    return item.TypeName + " is Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

        public bool ExistItem(TypeOfConstructionDto dto)
        {
            // Also matches soft-deleted rows, so Save on a deleted Id updates that row and Delete
            // on it succeeds again.
            return db.TypeOfConstructions.Any(x => x.Id == dto.Id);
        }
    }
}
