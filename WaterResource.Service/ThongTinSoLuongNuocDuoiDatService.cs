/*
 * Handles groundwater quantity records through an Entity Framework context owned by each service
 * instance. GetAll filters by Status, the deleted flag and optionally basin. Save and Delete are
 * refused for guest users, as judged from the user name captured at construction. Both then
 * consult ExistItem, which matches on Id: Save inserts or updates on that result, and Delete
 * soft-deletes only a row it finds.
 */
using System;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class ThongTinSoLuongNuocDuoiDatService
    {
        #region Properties

        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Requires HttpContext.Current when the service is constructed. The name then stays fixed
        /// for this instance.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        #endregion

        #region Methods

        /// <summary>
        /// The page holds every matching row, with no paging. A BasinCode above zero narrows to
        /// that basin, so 0 returns all non-deleted rows whose Status matches.
        /// </summary>
        public PageResponseDto<ThongTinSoLuongNuocDuoiDatDto> GetAll(int BasinCode, int RiverCode, int StationId, bool Status)
        {
            var total = 0;
            var q = db.ThongTinSoLuongNuocDuoiDats.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (BasinCode > 0)
            {
                q = q.Where(x => x.BasinCode == BasinCode);
            }
            // Taken in a separate query before the rows are materialised.
            total = q.Count();
            var model = q.ToList().Select(s => new ThongTinSoLuongNuocDuoiDatDto(s, true)).ToList();
            return new PageResponseDto<ThongTinSoLuongNuocDuoiDatDto>(model, total);
        }

        public ThongTinSoLuongNuocDuoiDatDto GetById(int Id)
        {
            var q = db.ThongTinSoLuongNuocDuoiDats.Where(x => x.Id == Id).FirstOrDefault();
            return new ThongTinSoLuongNuocDuoiDatDto(q, true);
        }
        public string Save(ThongTinSoLuongNuocDuoiDatDto dto)
        {
            // Returns null for a guest. Delete reports "Guest user" in the same case.
            if (!userRightService.IsGuestUser(user))
            {
                var isExist = false;
                if (ExistItem(dto))
                {
                    isExist = true;
                }
                var entity = new ThongTinSoLuongNuocDuoiDat();
                // The mapped entity replaces the empty one. On update, no field is set here, so
                // status and audit values come as the DTO holds them.
                entity = dto.ToThongTinSoLuongNuocDuoiDat();
                if (!isExist) // Add new
                {
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ThongTinSoLuongNuocDuoiDats.Add(entity);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else // Update
                {
                    // Attaching by key as Modified makes SaveChanges write every column of the row
                    // from the DTO.
                    db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            return null;
        }

        public string Delete(ThongTinSoLuongNuocDuoiDatDto dto)
        {

            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var id = Convert.ToInt32(dto.Id);
                    var item = db.ThongTinSoLuongNuocDuoiDats.Where(x => x.Id == id).FirstOrDefault();
                    // The row is kept but excluded from GetAll from now on. The lookup finds it
                    // because ExistItem matched this Id.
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

        public bool ExistItem(ThongTinSoLuongNuocDuoiDatDto dto)
        {
            // Id alone decides existence, driving both the insert-or-update choice and the delete
            // check.
            return db.ThongTinSoLuongNuocDuoiDats.Any(x => x.Id == dto.Id);
        }


        #endregion
    }
}
