/*
 * Lists, reads, creates, updates and soft-deletes BaoCaoBieuMauSoHai rows through one Entities
 * context held for the life of each service instance, converting them to and from
 * BaoCaoBieuMauSoHaiDto. Writes depend on UserRightService.IsGuestUser for the user name captured
 * when the instance is built. When it returns true, Save returns null and Delete returns "Guest
 * user", and neither touches the database. GetAll matches its keyword against TenTram and pages
 * the filtered, Id-ordered rows.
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
    public class BaoCaoBieuMauSoHaiService
    {
        Entities db = new Entities();
        /// <summary>
        /// The user name checked by the guest test comes from a field initializer reading
        /// HttpContext.Current once per instance. The instance must therefore be constructed during
        /// a request that has a user, and it keeps that name for later calls.
        /// </summary>
        private UserRightService userRightService = new UserRightService();

        // Hiện thời
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoHaiDto> GetAll(bool Status,string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;

            IQueryable<BaoCaoBieuMauSoHai> _list = db.BaoCaoBieuMauSoHais.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            List<BaoCaoBieuMauSoHaiDto> _dtolist;

            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                _list = _list.Where(x => x.TenTram.ToLower().Contains(mykeyword));
            }

            // The total is counted before Skip and Take, so it reports all rows that pass the
            // Status, IsDeleted and TenTram filters.
            totalCount = _list.Count();

            // With PageSize 25 and PageIndex 2, the query skips 25 rows and takes 25. A PageIndex
            // of 0 or below is raised to 1, and a PageSize of 0 or below turns paging off.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                _list = _list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // Materialising with ToList first lets the DTO constructor with arguments run in
            // memory, since LINQ to Entities cannot translate it.
            _dtolist = _list.ToList().Select(s => { return new BaoCaoBieuMauSoHaiDto(s, false); }).ToList();

            return new PageResponseDto<BaoCaoBieuMauSoHaiDto>(_dtolist, totalCount);
        }
        public BaoCaoBieuMauSoHaiDto GetById(int Id)
        {
            var reg = db.BaoCaoBieuMauSoHais.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoHaiDto(reg, true);
        }

        public string Save(BaoCaoBieuMauSoHaiDto dto)
        {
            // For a guest, control skips this block and reaches the final null return, so callers
            // get null rather than a message.
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var BaoCaoBieuMauSoHai = new BaoCaoBieuMauSoHai();
                // An Id that matches no existing row sends the DTO down the insert branch, which
                // sets Status, IsDeleted and both audit pairs itself.
                BaoCaoBieuMauSoHai = dto.ToBaoCaoBieuMauSoHai();
                if (!isUpdate)
                {
                    BaoCaoBieuMauSoHai.Status = true;
                    BaoCaoBieuMauSoHai.IsDeleted = false;
                    BaoCaoBieuMauSoHai.CreatedTime = DateTime.Now;
                    BaoCaoBieuMauSoHai.CreatedUser = HttpContext.Current.User.Identity.Name;
                    BaoCaoBieuMauSoHai.ModifiedTime = DateTime.Now;
                    BaoCaoBieuMauSoHai.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoHais.Add(BaoCaoBieuMauSoHai);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else //update
                {
                    // Marking the entity Modified attaches it and writes every mapped column.
                    // CreatedTime, CreatedUser, Status and IsDeleted are stored exactly as the DTO
                    // carries them, and the modification fields are not set on this path.
                    db.Entry(BaoCaoBieuMauSoHai).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";

                }
            }
            return null;
        }

        public string Delete(BaoCaoBieuMauSoHaiDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    // The row is loaded and only flagged, so it stays in the table. GetAll then
                    // omits it through its IsDeleted filter, while GetById still finds it.
                    var item = db.BaoCaoBieuMauSoHais.Where(x => x.Id == Id).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                return "Invalid item";
            }
            return "Guest user";
        }
        public bool ExistItem(BaoCaoBieuMauSoHaiDto dto)
        {
            return db.BaoCaoBieuMauSoHais.Any(x => x.Id == dto.Id);
        }
    }
}
