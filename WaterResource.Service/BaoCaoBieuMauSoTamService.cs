/*
 * Handles BaoCaoBieuMauSoTam records for callers: a filtered, paged list, a single record by Id, a
 * combined insert-or-update, and a delete that only flags the row. One Entities context is created
 * per service instance and shared by all calls on it. Writes run only when
 * UserRightService.IsGuestUser returns false for the user name captured at construction, and
 * ExistItem on dto.Id picks the write path. The keyword search in GetAll looks at TangChuaNuoc.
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
    public class BaoCaoBieuMauSoTamService
    {
        Entities db = new Entities();
        /// <summary>
        /// The user field below reads HttpContext.Current during construction, so each instance is
        /// bound to the user of the request it was created in. Building one with no current request
        /// cannot succeed.
        /// </summary>
        private UserRightService userRightService = new UserRightService();

        // Hiện thời
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoTamDto> GetAll(bool Status,string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;

            IQueryable<BaoCaoBieuMauSoTam> _list = db.BaoCaoBieuMauSoTams.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            List<BaoCaoBieuMauSoTamDto> _dtolist;

            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                _list = _list.Where(x => x.TangChuaNuoc.ToLower().Contains(mykeyword));
            }

            // The count is taken from the filtered but unpaged query, so it counts all records
            // matching the Status, IsDeleted and TangChuaNuoc conditions.
            totalCount = _list.Count();

            // A PageSize above zero turns paging on. PageIndex 1 with PageSize 20 skips nothing
            // and takes 20, PageIndex 0 is corrected to 1, and a PageSize of 0 returns everything.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                _list = _list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // ToList fetches the rows before projection, because the DTO constructor takes
            // arguments and cannot be translated into SQL.
            _dtolist = _list.ToList().Select(s => { return new BaoCaoBieuMauSoTamDto(s, false); }).ToList();

            return new PageResponseDto<BaoCaoBieuMauSoTamDto>(_dtolist, totalCount);
        }
        public BaoCaoBieuMauSoTamDto GetById(int Id)
        {
            var reg = db.BaoCaoBieuMauSoTams.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoTamDto(reg, true);
        }

        public string Save(BaoCaoBieuMauSoTamDto dto)
        {
            // A guest caller gets null back and nothing is saved.
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var BaoCaoBieuMauSoTam = new BaoCaoBieuMauSoTam();
                // ExistItem decided the path above, and the entity built here carries every field
                // from the DTO. Only the insert branch overrides the flags and audit fields.
                BaoCaoBieuMauSoTam = dto.ToBaoCaoBieuMauSoTam();
                if (!isUpdate)
                {
                    BaoCaoBieuMauSoTam.Status = true;
                    BaoCaoBieuMauSoTam.IsDeleted = false;
                    BaoCaoBieuMauSoTam.CreatedTime = DateTime.Now;
                    BaoCaoBieuMauSoTam.CreatedUser = HttpContext.Current.User.Identity.Name;
                    BaoCaoBieuMauSoTam.ModifiedTime = DateTime.Now;
                    BaoCaoBieuMauSoTam.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoTams.Add(BaoCaoBieuMauSoTam);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else //update
                {
                    // Marking the entity Modified updates every mapped column to the DTO's values,
                    // CreatedTime and CreatedUser included. The modification fields are not set on
                    // this path.
                    db.Entry(BaoCaoBieuMauSoTam).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";

                }
            }
            return null;
        }

        public string Delete(BaoCaoBieuMauSoTamDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    // The record is loaded and flagged rather than removed, so GetAll stops
                    // listing it through the IsDeleted filter, while GetById can still read it.
                    var item = db.BaoCaoBieuMauSoTams.Where(x => x.Id == Id).FirstOrDefault();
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
        public bool ExistItem(BaoCaoBieuMauSoTamDto dto)
        {
            return db.BaoCaoBieuMauSoTams.Any(x => x.Id == dto.Id);
        }
    }
}
