/*
 * Does the same paged search, lookup, insert-or-update and soft delete as the discharge service,
 * but for surface water survey records, with keyword search over location and river name. Writes
 * are skipped for guest users, and an Id already present in the table turns Save into an update.
 * Soft-deleted rows keep their data but are excluded from GetAll.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;
using System;

namespace WaterResource.Service
{
    public class SurveyfiguresSurfacewaterService
    {
        Entities db = new Entities();
        UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Taken when the object is built; the guest checks in Save and Delete use this value,
        /// while the audit fields are read from the context at save time.
        /// </summary>
        private readonly string user = System.Web.HttpContext.Current.User.Identity.Name;
        public PageResponseDto<SurveyfiguresSurfacewaterDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalItems = 0;
            var query = from m in db.SurveyfiguresSurfacewaters.OrderBy(t => t.Id)
                        where m.Status == Status && m.IsDeleted == false
                        select m;

            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                // Case-insensitive: both the column and the keyword are lowered before the
                // substring test.
                query = query.Where(x => x.Location.ToLower().Contains(mykeyword) || x.RiverName.ToLower().Contains(mykeyword));
            }
            // The total ignores paging; for 45 matches and PageSize 20 it is 45 while the page
            // holds at most 20 rows.
            totalItems = query.Count();
            if (PageSize > 0)
            {
                // A PageIndex of 0 or below is treated as the first page.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<SurveyfiguresSurfacewaterDto> lstItemsResult = query.ToList().Select(s =>
            {
                var myItem = new SurveyfiguresSurfacewaterDto(s);
                return myItem;
            }).ToList();
            return new PageResponseDto<SurveyfiguresSurfacewaterDto>(lstItemsResult, totalItems);
        }

        public SurveyfiguresSurfacewaterDto GetById(int Id)
        {
            var item = (from m in db.SurveyfiguresSurfacewaters where m.Id == Id select m).FirstOrDefault();
            SurveyfiguresSurfacewaterDto result = new SurveyfiguresSurfacewaterDto(item);
            return result;
        }

        public SurveyfiguresSurfacewaterDto Save(SurveyfiguresSurfacewaterDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isExist = false;
                // ExistItem checks the Id across all rows, including deactivated and deleted ones.
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                SurveyfiguresSurfacewater item = new SurveyfiguresSurfacewater();
                item = dto.ToSurveyfiguresSurfacewater();
                if (isExist == false)
                {
                    // New rows start active and undeleted, with created and modified stamps set to
                    // the same moment and user.
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.SurveyfiguresSurfacewaters.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // The converted entity is attached as Modified, so SaveChanges updates the row
                    // with that Id using all of its property values.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                SurveyfiguresSurfacewaterDto result = new SurveyfiguresSurfacewaterDto(item);
                return result;
            }
            return null;
        }

        public string Delete(SurveyfiguresSurfacewaterDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    // Loaded again from the context so only Status and IsDeleted change, leaving
                    // the other columns as stored.
                    SurveyfiguresSurfacewater item = (from m in db.SurveyfiguresSurfacewaters where m.Id == Id select m).FirstOrDefault();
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

        public bool ExistItem(SurveyfiguresSurfacewaterDto dto)
        {
            return db.SurveyfiguresSurfacewaters.Any(x => x.Id == dto.Id);
        }
    }}
