/*
 * Copies fields both ways between the DanhMucSongNoiTinh entity and a DTO that inherits from it.
 * The constructor reads twenty-eight properties from an entity: the MaSong values, the Dau and
 * Cuoi coordinate and location groups, ChieuDai, DienTich, GhiChu and the status and audit fields.
 * ToDanhMucSongNoiTinh writes the same set into a newly created entity. Both directions must list
 * identical properties, because one missing on either side drops that value when a DTO is turned
 * back into an entity.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DanhMucSongNoiTinhDto : DanhMucSongNoiTinh
    {
        /// <summary>
        /// Created by a field initializer, so each DTO instance gets its own Entities object.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public DanhMucSongNoiTinhDto()
        {
        }
        /// <summary>
        /// A null item leaves every property at its default instead of throwing, so callers get an
        /// empty DTO when they pass null.
        /// </summary>
        public DanhMucSongNoiTinhDto(DanhMucSongNoiTinh item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                CapSong = item.CapSong;
                // MaSong and the six numbered MaSong0 to MaSong5 values are copied as independent
                // properties. Nothing here derives one from another or checks them against
                // CapSong.
                MaSong = item.MaSong;
                MaSong0 = item.MaSong0;
                MaSong1 = item.MaSong1;
                MaSong2 = item.MaSong2;
                MaSong3 = item.MaSong3;
                MaSong4 = item.MaSong4;
                MaSong5 = item.MaSong5;
                TenSong = item.TenSong;
                ChayRa = item.ChayRa;
                ChieuDai = item.ChieuDai;
                // The four Dau values are copied here and the matching four Cuoi values follow.
                // Keep the two groups parallel when editing, in this constructor and in the
                // initializer below.
                ToaDoXDau = item.ToaDoXDau;
                ToaDoYDau = item.ToaDoYDau;
                XaPhuongDau = item.XaPhuongDau;
                HuyenThanhPhoDau = item.HuyenThanhPhoDau;
                ToaDoXCuoi = item.ToaDoXCuoi;
                ToaDoYCuoi = item.ToaDoYCuoi;
                XaPhuongCuoi = item.XaPhuongCuoi;
                HuyenThanhPhoCuoi = item.HuyenThanhPhoCuoi;
                DienTich = item.DienTich;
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
        /// Returns a new entity rather than this DTO, so the result holds only entity properties
        /// and is a separate object from the DTO.
        /// </summary>
        public DanhMucSongNoiTinh ToDanhMucSongNoiTinh()
        {
            Data.Entity.DanhMucSongNoiTinh s = new Data.Entity.DanhMucSongNoiTinh()
            {
                Id = this.Id,
                CapSong = this.CapSong,
                MaSong = this.MaSong,
                MaSong0 = this.MaSong0,
                MaSong1 = this.MaSong1,
                MaSong2 = this.MaSong2,
                MaSong3 = this.MaSong3,
                MaSong4 = this.MaSong4,
                MaSong5 = this.MaSong5,
                TenSong = this.TenSong,
                ChayRa = this.ChayRa,
                ChieuDai = this.ChieuDai,
                ToaDoXDau = this.ToaDoXDau,
                ToaDoYDau = this.ToaDoYDau,
                XaPhuongDau = this.XaPhuongDau,
                HuyenThanhPhoDau = this.HuyenThanhPhoDau,
                ToaDoXCuoi = this.ToaDoXCuoi,
                ToaDoYCuoi = this.ToaDoYCuoi,
                XaPhuongCuoi = this.XaPhuongCuoi,
                HuyenThanhPhoCuoi = this.HuyenThanhPhoCuoi,
                DienTich = this.DienTich,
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
