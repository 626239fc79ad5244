/*
 * Manages AspNetUsers through one Entities context per service instance. GetAll combines a
 * deleted-and-approval filter, an optional role filter and keyword filter, a count and paging into
 * one query, and maps each row to a DTO. Save and Delete rely on ExistUser, which matches on Id:
 * it picks insert or update and guards removal. ExistUserByCode checks by user name instead.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class UserManService
    {
        Entities db = new Entities();
        public PageResponseDto<AspNetUserDto> GetAll(string RoleId, bool IsApproved, string Keyword, int PageIndex, int PageSize)
        {
            int _TotalRecord = 0;
            var tmp = (from t in db.AspNetUsers
                       orderby t.FullName
                       where t.IsDeleted == false && t.IsApproved == IsApproved
                       select t);
            if (!string.IsNullOrEmpty(RoleId))
            {
                // The role's user ids are loaded into memory first; Contains on that list becomes
                // an IN clause in the main query.
                List<string> userroles = db.AspNetUserRoles.Where(x => x.RoleId == RoleId).Select(s => s.UserId).ToList();
                tmp = tmp.Where(x => userroles.Contains(x.Id));
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                // The keyword matches the full name or the user name, case-insensitively, as a
                // substring.
                tmp = tmp.Where(x => x.FullName.ToLower().Contains(mykeyword) || x.UserName.ToLower().Contains(mykeyword));
            }
            // The total is counted after filtering and before paging, so it covers every page.
            _TotalRecord = tmp.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                // Page 2 with PageSize 25 skips 25 rows; a PageSize of zero or less returns every
                // match.
                tmp = tmp.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var _tmp = tmp.ToList();
            List<AspNetUserDto> _result = _tmp.Select(s =>
            {
                return new AspNetUserDto(s, true);
            }).ToList();

            return new PageResponseDto<AspNetUserDto>(_result, _TotalRecord);
        }
        public AspNetUserDto GetById(string Id)
        {
            var tmp = db.AspNetUsers.Where(x => x.Id == Id).FirstOrDefault();
            return new AspNetUserDto(tmp, true);
        }
        public UserInfoDto GetUserInfoById(string Id)
        {
            var tmp = db.AspNetUsers.Where(x => x.Id == Id).FirstOrDefault();
            return new UserInfoDto(tmp, true);
        }
        public string Save(AspNetUserDto dto)
        {
            // A null DTO is answered with an error string before ExistUser or the mapping runs.
            if (dto == null) return "Error data";
            bool exist = false;
            if (ExistUser(dto))
            {
                exist = true;
            }
            AspNetUser item = new AspNetUser();
            item = dto.ToAspNetUser();
            if (!exist)
            {
                // New users always get a fresh GUID, and any Id the DTO carried is replaced.
                string guid = System.Guid.NewGuid().ToString();
                item.Id = guid;
                db.AspNetUsers.Add(item);
                db.SaveChanges();
                return "Đã thêm người dùng mới";
            }
            else
            {
                //Update data to db
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin người dùng đã được cập nhật";
            }
        }
        public string Delete(AspNetUserDto dto)
        {
            if (ExistUser(dto))
            {
                var tmp = db.AspNetUsers.Where(x => x.Id == dto.Id).FirstOrDefault();
                // Remove deletes the row itself; it does not set the IsDeleted flag that GetAll
                // filters on.
                db.AspNetUsers.Remove(tmp);
                db.SaveChanges();
                return tmp.FullName + " is Deleted from db";
            }
            else
            {
                return "Invalid item";
            }
        }
        public bool ExistUser(AspNetUserDto dto)
        {
            if (dto == null) return false;
            return db.AspNetUsers.Any(x => x.Id == dto.Id);
        }
        public bool ExistUserByCode(string Username)
        {
            // The user name must match exactly, and the Id plays no part.
            return db.AspNetUsers.Any(x => x.UserName==Username);
        }
    }
}
