/*
 * Manages AspNetRoles through one Entities context per service instance. GetAll builds one query
 * from keyword filtering, a count and then paging. Save decides between insert and update with
 * ExistRole, which matches on Id alone. On insert it assigns a new GUID and fills defaults. Delete
 * also checks ExistRole before it loads and removes the row.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class RoleManService
    {
        Entities db = new Entities();
        public PageResponseDto<AspNetRoleDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            int _TotalRecord = 0;
            var tmp = (from t in db.AspNetRoles
                       orderby t.DisplayOrder
                       where true
                       select t);
            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                // The search matches the name case-insensitively as a substring, by lowering both
                // sides.
                tmp = tmp.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            // The count is taken before paging, so the total covers every filtered role and not
            // just one page.
            _TotalRecord = tmp.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                // With PageIndex 3 and PageSize 10, the query skips 20 rows and takes 10. A
                // PageSize of zero or less returns every role, and a PageIndex below 1 is treated
                // as 1.
                tmp = tmp.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var _tmp = tmp.ToList();
            List<AspNetRoleDto> _result = _tmp.Select(s =>
            {
                return new AspNetRoleDto(s, true);
            }).ToList();

            return new PageResponseDto<AspNetRoleDto>(_result, _TotalRecord);
        }
        public AspNetRoleDto GetById(string Id)
        {
            var tmp = db.AspNetRoles.Where(x => x.Id == Id).FirstOrDefault();
            return new AspNetRoleDto(tmp, true);
        }
        public string Save(AspNetRoleDto dto)
        {
            bool exist = false;
            // A DTO whose Id matches no role, including an empty Id, takes the insert branch and
            // gets a fresh GUID in place of its own Id.
            if (ExistRole(dto))
            {
                exist = true;
            }
            AspNetRole item = new AspNetRole();
            item = dto.ToAspNetRole();
            if (!exist)
            {
                string guid = System.Guid.NewGuid().ToString();
                item.Id = guid;
                if (!item.IsDefault.HasValue) item.IsDefault = false;
                // A missing or negative DisplayOrder is stored as 0, so new roles sort first in
                // GetAll's DisplayOrder ordering.
                if (!item.DisplayOrder.HasValue || item.DisplayOrder <= 0) item.DisplayOrder = 0;
                db.AspNetRoles.Add(item);
                db.SaveChanges();
                return "Đã thêm Role mới";
            }
            else
            {
                //Update data to db
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin Role đã được cập nhật";
            }
        }
        public string Delete(AspNetRoleDto dto)
        {
            if (ExistRole(dto))
            {
                var tmp = db.AspNetRoles.Where(x => x.Id == dto.Id).FirstOrDefault();
                db.AspNetRoles.Remove(tmp);
                db.SaveChanges();
                // The name is read from the entity that was just removed, which is still in memory
                // after SaveChanges.
                return tmp.Name + " is Deleted from db";
            }
            else
            {
                return "Invalid item";
            }
        }
        public bool ExistRole(AspNetRoleDto dto)
        {
            return db.AspNetRoles.Any(x => x.Id == dto.Id);
        }
    }
}
