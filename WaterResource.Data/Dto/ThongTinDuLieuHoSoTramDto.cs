/*
 * Maps ThongTinDuLieuHoSoTram entities to and from their DTO subclass. The two-argument
 * constructor copies fifteen properties from an entity, and ToThongTinDuLieuHoSoTram writes the
 * same fifteen into a new entity. Both directions must stay in step, because a property present in
 * only one of them is lost on the round trip.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ThongTinDuLieuHoSoTramDto : ThongTinDuLieuHoSoTram
    {
        /// <summary>
        /// Each instance creates its own Entities object through this initializer, whichever
        /// constructor is called.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public ThongTinDuLieuHoSoTramDto()
        {
        }
        /// <summary>
        /// A null item skips every assignment, so the DTO keeps its default values instead of
        /// throwing.
        /// </summary>
        public ThongTinDuLieuHoSoTramDto(ThongTinDuLieuHoSoTram item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                // KyHieuCongTrinh and LoaiHoSoTram are copied as plain values; nothing here
                // resolves them against other records.
                KyHieuCongTrinh = item.KyHieuCongTrinh;
                LoaiHoSoTram = item.LoaiHoSoTram;
                TenTaiLieuCongTrinhQuanTrac = item.TenTaiLieuCongTrinhQuanTrac;
                TenToChucThucHienQuanTrac = item.TenToChucThucHienQuanTrac;
                NguoiThanhLapHoSo = item.NguoiThanhLapHoSo;
                NguoiKiemTraHoSo = item.NguoiKiemTraHoSo;
                FilePDF = item.FilePDF;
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
        /// Creates a new entity from the DTO's current values, so the result and this DTO can
        /// change independently.
        /// </summary>
        public ThongTinDuLieuHoSoTram ToThongTinDuLieuHoSoTram()
        {
            Data.Entity.ThongTinDuLieuHoSoTram s = new Data.Entity.ThongTinDuLieuHoSoTram()
            {
                Id = this.Id,
                KyHieuCongTrinh = this.KyHieuCongTrinh,
                LoaiHoSoTram = this.LoaiHoSoTram,
                TenTaiLieuCongTrinhQuanTrac = this.TenTaiLieuCongTrinhQuanTrac,
                TenToChucThucHienQuanTrac = this.TenToChucThucHienQuanTrac,
                NguoiThanhLapHoSo = this.NguoiThanhLapHoSo,
                NguoiKiemTraHoSo = this.NguoiKiemTraHoSo,
                FilePDF = this.FilePDF,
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
