/*
 * Lists, fetches, saves and soft-deletes ThongTinSoLuongNuocMat records through the db context,
 * converting to and from ThongTinSoLuongNuocMatDto. GetAll keeps rows with the given status that
 * are not deleted, then optionally narrows by basin, river and station codes, with no paging. Save
 * and Delete touch no data for a user that UserRightService reports as a guest, judged by the name
 * captured when the service was built. ExistItem's lookup by Id chooses between insert and update.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;
using WaterResource.Data;

namespace WaterResource.Service
{
    public class ThongTinSoLuongNuocMatService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured once at construction; Save and Delete check this name, while the audit stamps
        /// in Save read the request user again.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        //--------------------------------------------------------------------
        public ThongTinSoLuongNuocMatService()
        {
        }

        public PageResponseDto<Data.Dto.ThongTinSoLuongNuocMatDto> GetAll(int BasinCode, int RiverCode, int StationId, Boolean Status)
        {
            var Total = 0;
            var query = db.ThongTinSoLuongNuocMats.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            // Each code of 0 or less skips its filter, and the filters combine with AND, e.g.
            // BasinCode 2 with StationId 7 matches only rows having both values.
            if (BasinCode > 0) query = query.Where(x => x.BasinCode == BasinCode);
            if (RiverCode > 0) query = query.Where(x => x.RiverCode == RiverCode);
            if (StationId > 0) query = query.Where(x => x.StationId == StationId);
            // With no paging, Total equals the number of rows returned.
            Total = query.Count();

            var Lst = query.ToList()
                .Select(s => new Data.Dto.ThongTinSoLuongNuocMatDto(s, true)).ToList();

            return new PageResponseDto<Data.Dto.ThongTinSoLuongNuocMatDto>(Lst, Total);
        }

        public Data.Dto.ThongTinSoLuongNuocMatDto GetById(int Id)
        {
            var obj = db.ThongTinSoLuongNuocMats.Where(x => x.Id == Id).FirstOrDefault();
            return new Data.Dto.ThongTinSoLuongNuocMatDto(obj, true);
        }

        public string Save(Data.Dto.ThongTinSoLuongNuocMatDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                // An Id already in the table updates that row; any other Id inserts a new one.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }


                var Item = new Data.Entity.ThongTinSoLuongNuocMat();
                Item = dto.ToThongTinSoLuongNuocMat();

                if (!isUpdate)
                {
                    Item.Status = true;
                    Item.IsDeleted = false;
                    Item.CreatedTime = DateTime.Now;
                    Item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    Item.ModifiedTime = DateTime.Now;
                    Item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.ThongTinSoLuongNuocMats.Add(Item);
                    db.SaveChanges();
                    return "Đã thêm lưu vực mới";
                }
                else
                {
                    // Updates set no modified stamps, and every column takes the value mapped from
                    // the DTO.
                    db.Entry(Item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Thông tin lưu vực đã được cập nhật";
                }
            }
            // Guests get null, and nothing is saved.
            return null;
        }
        public string Delete(Data.Dto.ThongTinSoLuongNuocMatDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    var ItemVal = db.ThongTinSoLuongNuocMats.Where(x => x.Id == Id).FirstOrDefault();
                    // The row is kept and flagged; IsDeleted excludes it from GetAll whichever
                    // Status is requested.
                    ItemVal.Status = false;
                    ItemVal.IsDeleted = true;
                    db.Entry(ItemVal).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                else return "Invalid item";
            }
            return "Guest user";
        }

        public bool ExistItem(Data.Dto.ThongTinSoLuongNuocMatDto dto)
        {
            // Delete also relies on this check to reject unknown Ids before loading the row.
            return db.ThongTinSoLuongNuocMats.Any(x => x.Id == dto.Id);
        }
    }
}
