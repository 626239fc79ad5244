/*
 * Copies a ThongTinKhaoSatDiaChat row into a DTO and back into a new entity through
 * ToThongTinKhaoSatDiaChat. The same nineteen values appear in both lists, so a round trip keeps
 * each of them unchanged, and neither direction reads the database.
 */
using System.Data.Entity;

using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ThongTinKhaoSatDiaChatDto : ThongTinKhaoSatDiaChat
    {
        /// <summary>
        /// BasinName exists only on the DTO: the constructor does not set it, and the To method
        /// does not copy it back.
        /// </summary>
        public string BasinName { get; set; }
        Entities db = new Entities();

        public ThongTinKhaoSatDiaChatDto()
        {

        }

        /// <summary>
        /// A null item returns before any assignment and leaves the defaults. Keep this list and
        /// the initializer in ToThongTinKhaoSatDiaChat in step; a column added to only one of them
        /// is lost on a round trip.
        /// </summary>
        public ThongTinKhaoSatDiaChatDto (ThongTinKhaoSatDiaChat item, bool IsDetail)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.VungDieuTra = item.VungDieuTra;
        this.TieuVung = item.TieuVung;
        this.SoHieuLoKhoan = item.SoHieuLoKhoan;
        this.TangChuaNuoc = item.TangChuaNuoc;
        this.ChieuSau = item.ChieuSau;
        this.ChieuDayTangChuaNuoc = item.ChieuDayTangChuaNuoc;
        this.MucNuocTinh = item.MucNuocTinh;
        this.MucNuocHaThap = item.MucNuocHaThap;
        // LuuLuongThucHut_ls and LuuLuongThucHut_m3n are two separately stored values. Neither is
        // derived from the other here, so editing one leaves the other unchanged.
        this.LuuLuongThucHut_ls = item.LuuLuongThucHut_ls;
        this.LuuLuongThucHut_m3n = item.LuuLuongThucHut_m3n;
        this.QKhaiThac = item.QKhaiThac;
        this.Description = item.Description;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        }

        /// <summary>
        /// Builds a fresh entity, so the result is a plain ThongTinKhaoSatDiaChat rather than the
        /// DTO subtype.
        /// </summary>
        public ThongTinKhaoSatDiaChat ToThongTinKhaoSatDiaChat()
        {
            var _data = new ThongTinKhaoSatDiaChat
            {
            Id = this.Id,
            VungDieuTra = this.VungDieuTra,
            TieuVung = this.TieuVung,
            SoHieuLoKhoan = this.SoHieuLoKhoan,
            TangChuaNuoc = this.TangChuaNuoc,
            ChieuSau = this.ChieuSau,
            ChieuDayTangChuaNuoc = this.ChieuDayTangChuaNuoc,
            MucNuocTinh = this.MucNuocTinh,
            MucNuocHaThap = this.MucNuocHaThap,
            LuuLuongThucHut_ls = this.LuuLuongThucHut_ls,
            LuuLuongThucHut_m3n = this.LuuLuongThucHut_m3n,
            QKhaiThac = this.QKhaiThac,
            Description = this.Description,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            };
            return _data;
        }
    }
}
