/*
 * Manages LicensingType records: a paged listing of active, non-deleted entries filtered by name,
 * lookup by Id, insert-or-update and soft delete. Save and Delete skip all work for guest users,
 * returning null and a status string respectively. ExistItem on dto.Id decides whether Save
 * inserts or updates, and Save returns a different fixed message for each path.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class LicensingTypeService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;
        /// <summary>
        /// Limited to Status true and IsDeleted false; Keyword is a case-insensitive substring of
        /// Name. The total counts matches before paging, and a PageSize of 0 or less returns all of
        /// them.
        /// </summary>
        public PageResponseDto<LicensingTypeDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            int total = 0;
            var query = db.LicensingTypes
                .OrderBy(t => t.Id)
                .Where(x => x.IsDeleted == false
                        && x.Status == true);

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.Name.ToLower().Contains(mykeyword));
            }

            total = query.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var data = query.ToList().Select(s => new LicensingTypeDto(s, false)).ToList();

            return new PageResponseDto<LicensingTypeDto>(data, total);
        }
        public LicensingTypeDto GetById(int Id)
        {
            var item = db.LicensingTypes.Where(x => x.Id == Id).FirstOrDefault();
            return new LicensingTypeDto(item, true);
        }
        /// <summary>
        /// Returns a message string for insert or update, or null for a guest.
        /// </summary>
        public string Save(LicensingTypeDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool existItemFlag = false;
                if (ExistItem(dto))
                {
                    existItemFlag = true;
                }
                LicensingType item = new LicensingType();
                item = dto.ToLicensingType();
                if (existItemFlag == false)
                {
                    // Inserted rows start active and not deleted, with created and modified audit
                    // values set to the same time and user.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.LicensingTypes.Add(item);
                    db.SaveChanges();
                    return "Đã thêm chức vụ mới";
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // The update writes every mapped column from the dto, so Status, IsDeleted and
                    // the created audit fields take whatever values the dto holds.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin chức vụ đã được cập nhật";
                }
            }
            return null;
        }
        /// <summary>
        /// Soft delete by setting Status false and IsDeleted true, which drops the entry from
        /// GetAll; the returned message includes the entry's Name.
        /// </summary>
        public string Delete(LicensingTypeDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var item = db.LicensingTypes.Where(x => x.Id == dto.Id).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return item.Name + " is Deleted from db";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest user";
        }
        /// <summary>
        /// True when at least one row has dto.Id.
        /// </summary>
        public bool ExistItem(LicensingTypeDto dto)
        {
            bool check = false;
            int count = db.LicensingTypes.Where(x => x.Id == dto.Id).Count();
            if (count > 0) check = true;
            return check;
        }
    }
}
