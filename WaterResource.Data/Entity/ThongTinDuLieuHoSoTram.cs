/*
 * Holds one station document record as text fields, a FilePDF string, notes, a nullable
 * LoaiHoSoTram number, audit stamps and flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ThongTinDuLieuHoSoTram
{
    public int Id { get; set; }
    public string KyHieuCongTrinh { get; set; }
    public string TenTaiLieuCongTrinhQuanTrac { get; set; }
    public string TenToChucThucHienQuanTrac { get; set; }
    public string NguoiThanhLapHoSo { get; set; }
    public string NguoiKiemTraHoSo { get; set; }
    /// <summary>
    /// This is a string, not the FilePDF entity that has its own set in the context, so EF forms no
    /// relationship through it.
    /// </summary>
    public string FilePDF { get; set; }
    public string GhiChu { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<int> LoaiHoSoTram { get; set; }

    }
}
