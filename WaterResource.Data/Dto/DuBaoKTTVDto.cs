/*
 * Copies DuBaoKTTV records into a subclass DTO and back again. The constructor takes thirteen
 * properties from an entity, and ToDuBaoKTTV creates a new entity from the DTO with the same
 * thirteen. The mapping is symmetric, so a round trip keeps each of those values.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DuBaoKTTVDto : DuBaoKTTV
    {
        /// <summary>
        /// The field initializer gives every instance its own Entities object.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public DuBaoKTTVDto()
        {
        }
        /// <summary>
        /// LoaiDuBao and TenLoaiDuBao are copied separately, and the name is not looked up from the
        /// type here, so nothing in this class keeps them consistent. A null item leaves all
        /// defaults.
        /// </summary>
        public DuBaoKTTVDto(DuBaoKTTV item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                LoaiDuBao = item.LoaiDuBao;
                TenLoaiDuBao = item.TenLoaiDuBao;
                TenBanTinDuBao = item.TenBanTinDuBao;
                NgayGuiBanTin = item.NgayGuiBanTin;
                CoQuanBanHanh = item.CoQuanBanHanh;
                ChiTietBanTin = item.ChiTietBanTin;
                CreatedTime = item.CreatedTime;
                CreatedUser = item.CreatedUser;
                ModifiedTime = item.ModifiedTime;
                ModifiedUser = item.ModifiedUser;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        /// <summary>
        /// Produces a separate object, so later changes to this DTO do not affect the returned
        /// entity.
        /// </summary>
        public DuBaoKTTV ToDuBaoKTTV()
        {
            Data.Entity.DuBaoKTTV s = new Data.Entity.DuBaoKTTV()
            {
                Id = this.Id,
                LoaiDuBao = this.LoaiDuBao,
                TenLoaiDuBao = this.TenLoaiDuBao,
                TenBanTinDuBao = this.TenBanTinDuBao,
                NgayGuiBanTin = this.NgayGuiBanTin,
                CoQuanBanHanh = this.CoQuanBanHanh,
                ChiTietBanTin = this.ChiTietBanTin,
                CreatedTime = this.CreatedTime,
                CreatedUser = this.CreatedUser,
                ModifiedTime = this.ModifiedTime,
                ModifiedUser = this.ModifiedUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
            };
            return s;
        }
    }
}
