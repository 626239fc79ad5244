/*
 * Record with a numeric LoaiDuBao and text TenLoaiDuBao, TenBanTinDuBao, a nullable NgayGuiBanTin,
 * CoQuanBanHanh and ChiTietBanTin, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class DuBaoKTTV
{
    public int Id { get; set; }
    public Nullable<int> LoaiDuBao { get; set; }
    /// <summary>
    /// Stored text, so it stays as written even if the numeric type is later relabelled.
    /// </summary>
    public string TenLoaiDuBao { get; set; }
    public string TenBanTinDuBao { get; set; }
    public Nullable<System.DateTime> NgayGuiBanTin { get; set; }
    public string CoQuanBanHanh { get; set; }
    public string ChiTietBanTin { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
