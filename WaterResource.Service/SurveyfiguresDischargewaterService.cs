/*
 * Reads and writes discharge survey records through an Entity Framework context, offering paged
 * search, lookup by Id, insert-or-update and soft delete. Save and Delete call ExistItem to decide
 * by Id alone whether a row is already stored. Both do nothing when the current user is reported
 * as a guest. Deleted rows remain in the table with IsDeleted true, which GetAll filters out.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;
using System;

namespace WaterResource.Service
{
    public class SurveyfiguresDischargewaterService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured from HttpContext.Current when the object is constructed, so the service must be
        /// created inside a web request.
        /// </summary>
        private readonly string user = System.Web.HttpContext.Current.User.Identity.Name;
        public PageResponseDto<SurveyfiguresDischargewaterDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            var query = from m in db.SurveyfiguresDischargewaters.OrderBy(t => t.Id)
                        where m.Status == Status && m.IsDeleted == false
                        select m;

            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                query = query.Where(x => x.DischargeName.ToLower().Contains(mykeyword) || x.DischargeLocation.ToLower().Contains(mykeyword));
            }
            // Counted after filtering but before paging, so the total reports every match, not
            // just the rows of the page returned.
            totalItems = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // Example: PageIndex 3 with PageSize 10 skips 20 rows and takes rows 21 to 30; a
                // PageSize of zero or less skips this block and returns all matches.
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<SurveyfiguresDischargewaterDto> lstItemsResult = query.ToList().Select(s =>
            {
                var myItem = new SurveyfiguresDischargewaterDto(s);
                return myItem;
            }).ToList();
            return new PageResponseDto<SurveyfiguresDischargewaterDto>(lstItemsResult, totalItems);
        }

        public SurveyfiguresDischargewaterDto GetById(int Id)
        {
            var item = (from m in db.SurveyfiguresDischargewaters where m.Id == Id select m).FirstOrDefault();
            SurveyfiguresDischargewaterDto result = new SurveyfiguresDischargewaterDto(item);
            return result;
        }

        public SurveyfiguresDischargewaterDto Save(SurveyfiguresDischargewaterDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isExist = false;
                // An Id matching any row, even a soft-deleted one, makes this an update; otherwise
                // the DTO is inserted as a new active row.
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                SurveyfiguresDischargewater item = new SurveyfiguresDischargewater();
                item = dto.ToSurveyfiguresDischargewater();
                if (isExist == false)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.SurveyfiguresDischargewaters.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the converted entity Modified makes the save write every mapped
                    // column from the DTO conversion, not only the ones that changed.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                SurveyfiguresDischargewaterDto result = new SurveyfiguresDischargewaterDto(item);
                return result;
            }
            // Guests get null instead of a saved record.
            return null;
        }

        public string Delete(SurveyfiguresDischargewaterDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    SurveyfiguresDischargewater item = (from m in db.SurveyfiguresDischargewaters where m.Id == Id select m).FirstOrDefault();
                    // Soft delete: the row stays in the table and is hidden from GetAll by these
                    // two flags.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

        public bool ExistItem(SurveyfiguresDischargewaterDto dto)
        {
            // Matches on Id only, ignoring Status and IsDeleted.
            return db.SurveyfiguresDischargewaters.Any(x => x.Id == dto.Id);
        }
    }}
