/*
 * Lists, fetches, saves and soft-deletes document-type records through one Entity Framework
 * context held for the life of each instance. Save and Delete first ask UserRightService whether
 * the current user is a guest, and guests change nothing. Both methods use ExistItem's lookup by
 * Id, either to choose between insert and update or to reject a deletion. The user name is read
 * from HttpContext when the service is constructed, so an instance must be created inside a web
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class DocTypeService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;
        /// <summary>
        /// Keeps rows that are not deleted and whose Status matches exactly, newest Id first, with
        /// an optional case-insensitive substring match on the type name. The total is counted
        /// before paging, so it covers every match. For example, PageIndex 3 with PageSize 10 skips
        /// 20 rows and takes 10, while a PageSize of 0 or less returns all rows.
        /// </summary>
        public PageResponseDto<DocTypeDto> GetAll(int Status, string Keyword, int PageIndex, int PageSize)
        {
            int total = 0;
            var query = db.DocTypes
               .OrderByDescending(t => t.Id)
               .Where(x => x.IsDeleted == false && x.Status == Status);
            if (!String.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                query = query.Where(x => x.DocumentTypeName.ToLower().Contains(mykeyword));
            }
            total = query.Count();
            if (PageSize > 0)
            {
                // A PageIndex below 1 is treated as the first page, so Skip never receives a
                // negative count.
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // The rows are loaded first so that the DTO constructor runs in memory rather than
            // inside the database query.
            List<DocTypeDto> dtos = query.ToList().Select(s => new DocTypeDto(s, false)).ToList();
            return new PageResponseDto<DocTypeDto>(dtos, total);
        }
        public DocTypeDto GetById(int Id)
        {

            var result = db.DocTypes.Where(x => x.Id == Id).FirstOrDefault();
            return new DocTypeDto(result, true);
        }
        /// <summary>
        /// Returns null for guests. An Id already in the table leads to an update, and any other Id
        /// leads to an insert. Each of the other two outcomes returns a fixed confirmation message.
        /// </summary>
        public string Save(DocTypeDto dto)
        {
            if (userRightService.IsGuestUser(user) == false)
            {
                bool exist = false;
                if (ExistItem(dto))
                {
                    exist = true;

                }
                DocType item = new DocType();
                item = dto.ToDocType();

                if (!exist)
                {
                    db.DocTypes.Add(item);
                    db.SaveChanges();
                    return "Đã thêm quốc gia mới";
                }
                else
                {
                    // The mapped entity is attached as Modified without being loaded, so every
                    // mapped column is overwritten with the values carried by the DTO.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin quốc gia đã được cập nhật";
                }
            }
            return null;
        }
        public string Delete(DocTypeDto dto)
        {
            if (userRightService.IsGuestUser(user) == false)
            {
                if (ExistItem(dto))
                {
                    int idx = Convert.ToInt32(dto.Id);
                    DocType item = db.DocTypes.Where(x => x.Id == idx).FirstOrDefault();
                    // This is a soft delete: setting Status to 0 and IsDeleted to true hides the
                    // row from GetAll, but the record stays in the table.
                    item.Status = 0;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }
        //check exist in db or not
        public bool ExistItem(DocTypeDto dto)
        {
            return db.DocTypes.Any(x => x.Id == dto.Id);
        }
    }
}
