/*
 * Lists, reads, creates, updates and soft-deletes mining purpose rows through a per-instance
 * Entities context. Before writing, Save and Delete ask UserRightService whether the user name
 * captured when the service was built belongs to a guest, and refuse if so. Save chooses insert or
 * update only by whether a row with the DTO's Id exists. Delete only flags rows, and GetAll then
 * hides them by filtering on IsDeleted.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;

using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class MiningPurposeService
    {
        Entities db = new Entities();

        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once in the field initializer, so the service must be constructed inside a web
        /// request; outside one HttpContext.Current is null and construction throws.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<MiningPurposeDto> GetAll(int LicenseId, int ConstructionId,bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var recordCount = 0;
            var data = db.MiningPurposes.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!String.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                data = data.Where(x => x.Purpose.ToLower().Contains(mykeyword));
            }
            // A value of -1 or less turns this filter off, and the same holds for LicenseId below.
            if (ConstructionId > -1)
            {
                data = data.Where(x => x.ConstructionId == ConstructionId);
            }
            if (LicenseId > -1)
            {
                data = data.Where(x => x.LicenseId == LicenseId);
            }
            // Counted before paging so the total covers every matching row; for example, 25
            // matches with PageIndex 3 and PageSize 10 skip 20 rows, return 5 and report 25.
            recordCount = data.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                data = data.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // ToList runs the SQL query, so the DTO constructor runs in memory on the loaded
            // entities.
            var miningPurposes = data.ToList().Select(s =>
            {
                return new MiningPurposeDto(s,true);
            }).ToList();
            var pagedResponse = new PageResponseDto<MiningPurposeDto>(miningPurposes, recordCount);
            return pagedResponse;
        }
        public MiningPurposeDto GetById(int Id)
        {
            var data = db.MiningPurposes.Where(x => x.Id == Id).FirstOrDefault();
            return new MiningPurposeDto(data, true);
        }

        public MiningPurposeDto Save(MiningPurposeDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool check = false;
                if (ExistItem(dto))
                {
                    check = true;
                }
                MiningPurpose data = new MiningPurpose();
                data = dto.ToMiningPurpose();
                if (!check)
                {
                    data.Status = true;
                    data.IsDeleted = false;
                    data.CreatedTime = DateTime.Now;
                    data.CreatedUser = HttpContext.Current.User.Identity.Name;
                    data.ModifiedTime = DateTime.Now;
                    data.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.MiningPurposes.Add(data);
                    db.SaveChanges();
                }
                else
                {
                    data.ModifiedTime = DateTime.Now;
                    data.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    // Marking the mapped entity Modified makes Entity Framework write every column
                    // from the DTO, so Status, IsDeleted and the creation fields are overwritten
                    // with whatever the caller sent.
                    db.Entry(data).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new MiningPurposeDto(data, true);
            }
            else
            {
                return null;
            }
           
        }

        public string Delete(MiningPurposeDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int aid = Convert.ToInt32(dto.Id);
                    var result = db.MiningPurposes.Where(x => x.Id == aid).FirstOrDefault();
                    // Soft delete: the row stays in the table and GetAll no longer returns it, but
                    // GetById still can.
                    result.Status = false;
                    result.IsDeleted = true;
                    db.Entry(result).State = System.Data.Entity.EntityState.Modified;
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

        public bool ExistItem(MiningPurposeDto dto)
        {
            return db.MiningPurposes.Any(x => x.Id == dto.Id);
        }
    }
}
