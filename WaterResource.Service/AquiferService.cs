/*
 * Reads and writes Aquifer rows through one Entities context that each AquiferService instance
 * creates and keeps for its lifetime, converting rows to and from AquiferDto. GetAll keeps rows
 * with the requested Status that are not flagged IsDeleted, optionally matches a keyword against
 * Name, and pages the result. Save and Delete both call ExistItem first to choose their path.
 * Delete only flags a row, so the row stays in the table and GetById still returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Data;
using System.Data.Entity;
namespace WaterResource.Service
{
    public class AquiferService
    {
        /// <summary>
        /// Every method shares this context, so entities loaded or attached by one call stay
        /// tracked for later calls on the same instance.
        /// </summary>
        Entities db = new Entities();
        public PageResponseDto<AquiferDto> GetAll(bool Status,string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;

            IQueryable<Aquifer> _list = db.Aquifers.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                _list = _list.Where(x => x.Name.ToLower().Contains(mykeyword));
            }

            // The count is taken after the keyword filter but before paging, so it covers every
            // matching row and not just the returned page.
            totalCount = _list.Count();

            // A PageSize of zero or less returns every match. Otherwise, PageIndex 3 with PageSize
            // 10 skips 20 rows and takes 10, and a PageIndex below 1 is treated as 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                _list = _list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // ToList runs the query first so the DTO constructor runs in memory, because LINQ to
            // Entities cannot translate a constructor call with arguments.
            List<AquiferDto> dtolist = _list.ToList().Select(s => { return new AquiferDto(s, true); }).ToList();

            return new PageResponseDto<AquiferDto>(dtolist, totalCount);
        }
        public AquiferDto GetById(int Id)
        {
            var reg = db.Aquifers.Where(x => x.Id == Id).FirstOrDefault();
            return new AquiferDto(reg, true);
        }

        public string Save(AquiferDto dto)
        {
            bool isUpdate = false;
            // The choice between insert and update rests only on whether a row with dto.Id already
            // exists.
            if (ExistItem(dto))
            {
                isUpdate = true;
            }
            var Aquifer = new Aquifer();
            Aquifer = dto.ToAquifer();
            if (!isUpdate)
            {
                Aquifer.Status = true;
                Aquifer.IsDeleted = false;
                Aquifer.CreatedTime = DateTime.Now;
                Aquifer.CreatedUser = HttpContext.Current.User.Identity.Name;
                Aquifer.ModifiedTime = DateTime.Now;
                Aquifer.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Aquifers.Add(Aquifer);
                db.SaveChanges();
                return "Đã thêm lưu vực mới";
            }
            else //update
            {
                Aquifer.ModifiedTime = DateTime.Now;
                Aquifer.ModifiedUser = HttpContext.Current.User.Identity.Name;
                // Marking the entity Modified writes every mapped column from the DTO. The two
                // creation fields are then excluded, so the stored creator and creation time
                // survive an update.
                db.Entry(Aquifer).State = EntityState.Modified;
                db.Entry(Aquifer).Property(x => x.CreatedTime).IsModified = false;
                db.Entry(Aquifer).Property(x => x.CreatedUser).IsModified = false;
                db.SaveChanges();
                return "Thông tin lưu vực đã được cập nhật";

            }
        }

        public string Delete(AquiferDto dto)
        {
            if (ExistItem(dto))
            {
                int Id = Convert.ToInt32(dto.Id);
                var item = db.Aquifers.Where(x => x.Id == Id).FirstOrDefault();
                item.Status = false;
                item.IsDeleted = true;
                db.Entry(item).State = EntityState.Modified;
                db.SaveChanges();
                return "Item Deleted";
            }
            return "Invalid item";
        }
        public bool ExistItem(AquiferDto dto)
        {
            return db.Aquifers.Any(x => x.Id == dto.Id);
        }
    }
}
