/*
 * Reads, saves and soft-deletes groundwater quality records through one Entity Framework context
 * that each service instance keeps. GetAll and GetById turn entities into DTOs. Save and Delete
 * first turn away guest users through UserRightService. They then use ExistItem's Id lookup,
 * either to choose between insert and update or to confirm a row exists before flagging it
 * deleted. The user name is read when the service is constructed, so it must be constructed during
 * a live HTTP request.
 */
using System;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class ThongTinChatLuongNuocDuoiDatService
    {
        #region Properties

        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Read once at construction, so HttpContext.Current must be non-null then; the guest
        /// checks in Save and Delete use this captured name.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        #endregion

        #region Methods

        /// <summary>
        /// Returns every matching row at once, so total always equals the list length. Rows flagged
        /// IsDeleted are left out whatever Status is passed. A code of zero or less skips its
        /// filter: BasinCode 0 with RiverCode 7 keeps only the river filter.
        /// </summary>
        public PageResponseDto<ThongTinChatLuongNuocDuoiDatDto> GetAll(int BasinCode, int RiverCode, int StationId, bool Status)
        {
            var total = 0;
            var q = db.ThongTinChatLuongNuocDuoiDats.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (BasinCode > 0)
            {
                q = q.Where(x => x.BasinCode == BasinCode);
            }

            if (RiverCode > 0)
            {
                q = q.Where(x => x.RiverCode == RiverCode);
            }
            // Counted in its own query, before the rows are loaded.
            total = q.Count();

            var model =  q.ToList().Select(s => new ThongTinChatLuongNuocDuoiDatDto(s, true)).ToList();
            return new PageResponseDto<ThongTinChatLuongNuocDuoiDatDto>(model, total);
        }

        public ThongTinChatLuongNuocDuoiDatDto GetById(int Id)
        {
            var q = db.ThongTinChatLuongNuocDuoiDats.Where(x => x.Id == Id).FirstOrDefault();
            return new ThongTinChatLuongNuocDuoiDatDto(q, true);
        }
        public string Save(ThongTinChatLuongNuocDuoiDatDto dto)
        {
            // A guest gets null here, where Delete returns a message.
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                var entity = new ThongTinChatLuongNuocDuoiDat();
                // The instance created above is replaced by the mapped one. The update path sets
                // no status or audit fields, so whatever the DTO carries for them is written.
                entity = dto.ToThongTinChatLuongNuocDuoiDat();
                if (!isExist) // Add new
                {
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ThongTinChatLuongNuocDuoiDats.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else // Update
                {
                    // Marking the detached entity Modified attaches it by its key, and SaveChanges
                    // then updates all of its columns.
                    db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            return null;
        }

        public string Delete(ThongTinChatLuongNuocDuoiDatDto dto)
        {
           
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.ThongTinChatLuongNuocDuoiDats.Where(x => x.Id == id).FirstOrDefault();
                    // ExistItem has just matched this Id, so item is found. The row stays in the
                    // table, but GetAll stops returning it because it filters out IsDeleted rows.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();

                    return "Item Deleted";
                }
                return "Invalid item";
            }
            else
            {
                return "Guest user";
            }
        }

        public bool ExistItem(ThongTinChatLuongNuocDuoiDatDto dto)
        {
            // Matches on Id alone. An unmatched Id means insert in Save and "Invalid item" in
            // Delete.
            return db.ThongTinChatLuongNuocDuoiDats.Any(x => x.Id == dto.Id);
        }


        #endregion
    }
}
