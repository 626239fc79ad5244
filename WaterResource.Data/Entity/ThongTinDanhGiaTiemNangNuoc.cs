/*
 * Records one assessment row for an aquifer named in text (TangChuaNuoc): Min, Max and Avg of
 * ModulDongNgam, DienTich and TruLuongDong, plus audit fields and flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ThongTinDanhGiaTiemNangNuoc
{
    public int Id { get; set; }
    public string TangChuaNuoc { get; set; }
    public Nullable<double> ModulDongNgamMin { get; set; }
    public Nullable<double> ModulDongNgamMax { get; set; }
    public Nullable<double> ModulDongNgamAvg { get; set; }
    public Nullable<double> DienTich { get; set; }
    /// <summary>
    /// This value is stored, not derived from the other fields here, so it does not change when
    /// DienTich is edited.
    /// </summary>
    public Nullable<double> TruLuongDong { get; set; }
    public string Description { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
