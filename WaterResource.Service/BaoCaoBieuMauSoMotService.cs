/*
 * Provides paged listing, lookup by Id, insert-or-update and soft deletion for BaoCaoBieuMauSoMot
 * rows, using one Entities context per service instance and BaoCaoBieuMauSoMotDto for conversion
 * in both directions. Save and Delete first ask UserRightService.IsGuestUser about the user name
 * taken when the instance was created. A guest gets null from Save and "Guest user" from Delete,
 * with no database write. Otherwise ExistItem on dto.Id decides between insert and update, or
 * between flagging and rejecting.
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
    public class BaoCaoBieuMauSoMotService
    {
        Entities db = new Entities();
        /// <summary>
        /// The guest check uses the user field below, which is filled from HttpContext.Current when
        /// the instance is constructed. Creating the service therefore needs an active request, and
        /// the captured name is not refreshed afterwards.
        /// </summary>
        private UserRightService userRightService = new UserRightService();

        // Hiện thời
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<BaoCaoBieuMauSoMotDto> GetAll(bool Status,string Keyword, int PageIndex, int PageSize)
        {
            int totalCount = 0;

            IQueryable<BaoCaoBieuMauSoMot> _list = db.BaoCaoBieuMauSoMots.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            List<BaoCaoBieuMauSoMotDto> _dtolist;

            if (!string.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                _list = _list.Where(x => x.LuuVucSong.ToLower().Contains(mykeyword));
            }

            // Counting here, ahead of paging, gives the caller the size of the whole filtered set,
            // including rows matched on LuuVucSong, so page counts can be computed from it.
            totalCount = _list.Count();

            // Paging applies only for a positive PageSize. For example, PageIndex 4 with PageSize
            // 5 skips 15 rows and takes 5, and a PageIndex of -2 becomes 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                _list = _list.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            // The query executes at ToList, and only then are DTOs built in memory, since a
            // constructor with arguments has no SQL translation.
            _dtolist = _list.ToList().Select(s => { return new BaoCaoBieuMauSoMotDto(s, false); }).ToList();

            return new PageResponseDto<BaoCaoBieuMauSoMotDto>(_dtolist, totalCount);
        }
        public BaoCaoBieuMauSoMotDto GetById(int Id)
        {
            var reg = db.BaoCaoBieuMauSoMots.Where(x => x.Id == Id).FirstOrDefault();
            return new BaoCaoBieuMauSoMotDto(reg, true);
        }

        public string Save(BaoCaoBieuMauSoMotDto dto)
        {
            // A guest bypasses every write and falls through to return null.
            if (!userRightService.IsGuestUser(user))
            {
                bool isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var BaoCaoBieuMauSoMot = new BaoCaoBieuMauSoMot();
                // The entity comes wholly from the DTO. On insert, the flags and audit fields are
                // then overwritten with defaults and the current user.
                BaoCaoBieuMauSoMot = dto.ToBaoCaoBieuMauSoMot();
                if (!isUpdate)
                {
                    BaoCaoBieuMauSoMot.Status = true;
                    BaoCaoBieuMauSoMot.IsDeleted = false;
                    BaoCaoBieuMauSoMot.CreatedTime = DateTime.Now;
                    BaoCaoBieuMauSoMot.CreatedUser = HttpContext.Current.User.Identity.Name;
                    BaoCaoBieuMauSoMot.ModifiedTime = DateTime.Now;
                    BaoCaoBieuMauSoMot.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.BaoCaoBieuMauSoMots.Add(BaoCaoBieuMauSoMot);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else //update
                {
                    // Setting the state to Modified makes SaveChanges update every mapped column
                    // from the DTO, including the creation and flag fields. The modification time
                    // and user are left as the DTO supplies them.
                    db.Entry(BaoCaoBieuMauSoMot).State = EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";

                }
            }
            return null;
        }

        public string Delete(BaoCaoBieuMauSoMotDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    // The row is kept and marked Status false and IsDeleted true. GetAll hides it
                    // from then on, but GetById, which has no IsDeleted filter, still returns it.
                    var item = db.BaoCaoBieuMauSoMots.Where(x => x.Id == Id).FirstOrDefault();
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
        public bool ExistItem(BaoCaoBieuMauSoMotDto dto)
        {
            return db.BaoCaoBieuMauSoMots.Any(x => x.Id == dto.Id);
        }
    }
}
