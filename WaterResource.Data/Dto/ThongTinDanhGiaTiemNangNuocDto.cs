/*
 * Copies a ThongTinDanhGiaTiemNangNuoc row into a DTO and back into a new entity through
 * ToThongTinDanhGiaTiemNangNuoc. All fourteen copied values, including the ModulDongNgamMin,
 * ModulDongNgamMax and ModulDongNgamAvg triple, pass through unchanged in both directions.
 */
using System.Data.Entity;

using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ThongTinDanhGiaTiemNangNuocDto : ThongTinDanhGiaTiemNangNuoc
    {
        /// <summary>
        /// BasinName exists only on the DTO: the constructor does not set it, and the To method
        /// does not copy it back.
        /// </summary>
        public string BasinName { get; set; }
        Entities db = new Entities();

        public ThongTinDanhGiaTiemNangNuocDto()
        {

        }

        /// <summary>
        /// A null item returns before any assignment and leaves the defaults in place.
        /// </summary>
        public ThongTinDanhGiaTiemNangNuocDto (ThongTinDanhGiaTiemNangNuoc item, bool IsDetail)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.TangChuaNuoc = item.TangChuaNuoc;
        this.ModulDongNgamMin = item.ModulDongNgamMin;
        this.ModulDongNgamMax = item.ModulDongNgamMax;
        // ModulDongNgamAvg is copied as stored and is not recomputed from the min and max values
        // here.
        this.ModulDongNgamAvg = item.ModulDongNgamAvg;
        this.DienTich = item.DienTich;
        this.TruLuongDong = item.TruLuongDong;
        this.Description = item.Description;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        }

        public ThongTinDanhGiaTiemNangNuoc ToThongTinDanhGiaTiemNangNuoc()
        {
            var _data = new ThongTinDanhGiaTiemNangNuoc
            {
            Id = this.Id,
            TangChuaNuoc = this.TangChuaNuoc,
            ModulDongNgamMin = this.ModulDongNgamMin,
            ModulDongNgamMax = this.ModulDongNgamMax,
            ModulDongNgamAvg = this.ModulDongNgamAvg,
            DienTich = this.DienTich,
            TruLuongDong = this.TruLuongDong,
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
