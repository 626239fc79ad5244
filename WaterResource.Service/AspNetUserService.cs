/*
 * Reads, pages, saves and deletes user rows through one Entities context, created once per service
 * instance and shared by every method. GetAll filters by the approval flag and an optional
 * keyword, counts the matches, then cuts out one page and turns the rows into DTOs. Save and
 * Delete both call ExistUser first: Save uses the answer to choose between insert and update, and
 * Delete uses it to decide whether to remove anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class AspNetUserService
    {
        Entities db = new Entities();

        public PageResponseDto<AspNetUserDto> GetAll(bool IsApproved, string Keyword, int PageIndex, int PageSize)
        {
            int vTotalRecord = 0;
            // The descending Id order is set before filtering, so the Skip further down runs on a
            // sorted query and pages come out in a fixed order.
            var query = db.AspNetUsers.OrderByDescending(t => t.Id).Where(x => x.IsApproved == IsApproved);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // User name and email must equal the whole keyword, while address and full name
                // only need to contain it. Both sides are lower-cased, so the match ignores case.
                query = query.Where(x => x.UserName.ToLower() == mykeyword || x.Email.ToLower() == mykeyword || x.Address.ToLower().Contains(mykeyword) || x.FullName.ToLower().Contains(mykeyword));
            }
            // The count is taken before Skip and Take, so it is the number of all matches and not
            // the size of the page.
            vTotalRecord = query.Count();
            // A PageSize of zero or less returns every match. For example, PageIndex 3 with
            // PageSize 10 skips 20 rows and takes 10, and a PageIndex of 0 is treated as page 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // ToList runs the query first, so the DTO constructor runs in memory and is not
            // translated into SQL.
            var items = query.ToList().Select(s => new AspNetUserDto(s, false)).ToList();
            return new PageResponseDto<AspNetUserDto>(items, vTotalRecord);
        }
        public AspNetUserDto GetById(string Id)
        {
            var item = db.AspNetUsers.Where(x => x.Id == Id).FirstOrDefault();
            return new AspNetUserDto(item, true);
        }
        public AspNetUserDto GetByUserName(string userName)
        {
            var item = db.AspNetUsers.Where(x => x.UserName == userName).FirstOrDefault();
            return new AspNetUserDto(item, true);
        }
        public string Save(AspNetUserDto dto)
        {
            bool isUpdate = false;
            // A row counts as existing when a row with the same Id is already stored, and that is
            // what turns this save into an update.
            if (ExistUser(dto))
            {
                isUpdate = true;
            }
            AspNetUser item = new AspNetUser();
            item = dto.ToAspNetUser();
            if (!isUpdate)
            {
                db.AspNetUsers.Add(item);
                db.SaveChanges();
                return "Đã thêm mới";
            }
            else
            {
                // Marking the whole entity Modified makes SaveChanges write every mapped column
                // from the DTO's values.
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin đã được cập nhật";
            }
        }

        public string Delete(AspNetUserDto dto)
        {
            if (ExistUser(dto))
            {
                // The row is loaded again by Id, so Remove acts on an entity this context is
                // tracking.
                var item = db.AspNetUsers.Where(x => x.Id == dto.Id).FirstOrDefault();
                db.AspNetUsers.Remove(item);
                db.SaveChanges();
                return "Deleted from db";
            }
            else
                return "Invalid item";
        }
        public bool ExistUser(AspNetUserDto dto)
        {
            return db.AspNetUsers.Any(x => x.Id == dto.Id);
        }
    }
}
