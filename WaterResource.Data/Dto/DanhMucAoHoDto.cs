/*
 * Maps the DanhMucAoHo entity to and from its DTO subclass. The constructor copies fourteen
 * properties, audit fields included, from a given entity. ToDanhMucAoHo builds a separate entity
 * from the DTO's current values using the same fourteen properties. Edits made on the DTO appear
 * only in that returned object.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DanhMucAoHoDto : DanhMucAoHo
    {
        /// <summary>
        /// Each instance, however it is constructed, creates its own Entities object through this
        /// initializer.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public DanhMucAoHoDto()
        {
        }
        /// <summary>
        /// With a null item the body is skipped and the DTO keeps default values rather than
        /// throwing.
        /// </summary>
        public DanhMucAoHoDto(DanhMucAoHo item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                MaHo = item.MaHo;
                TenHoChua = item.TenHoChua;
                ThonXaPhuong = item.ThonXaPhuong;
                Huyen = item.Huyen;
                NguonNuoc = item.NguonNuoc;
                ThuocHeThongSong = item.ThuocHeThongSong;
                GhiChu = item.GhiChu;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedUser = item.CreatedUser;
                ModifiedUser = item.ModifiedUser;
            }
        }
        #endregion
        /// <summary>
        /// When a column is added to the entity, extend both this initializer and the constructor,
        /// or the value is lost on one leg of the round trip.
        /// </summary>
        public DanhMucAoHo ToDanhMucAoHo()
        {
            Data.Entity.DanhMucAoHo s = new Data.Entity.DanhMucAoHo()
            {
                Id = this.Id,
                MaHo = this.MaHo,
                TenHoChua = this.TenHoChua,
                ThonXaPhuong = this.ThonXaPhuong,
                Huyen = this.Huyen,
                NguonNuoc = this.NguonNuoc,
                ThuocHeThongSong = this.ThuocHeThongSong,
                GhiChu = this.GhiChu,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
            	CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser,
            };
            return s;
        }
    }
}
