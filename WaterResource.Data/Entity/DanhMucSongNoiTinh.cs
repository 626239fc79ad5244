/*
 * Catalogue row with a nullable CapSong, a MaSong code and six more code fields from MaSong0 to
 * MaSong5, TenSong, ChayRa, ChieuDai, two coordinate groups suffixed Dau and Cuoi, DienTich and
 * GhiChu, plus audit fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class DanhMucSongNoiTinh
{
    public int Id { get; set; }
    public Nullable<int> CapSong { get; set; }
    public string MaSong { get; set; }
    /// <summary>
    /// Six separate string fields, not a list; nothing here keeps them consistent with MaSong or
    /// CapSong.
    /// </summary>
    public string MaSong0 { get; set; }
    public string MaSong1 { get; set; }
    public string MaSong2 { get; set; }
    public string MaSong3 { get; set; }
    public string MaSong4 { get; set; }
    public string MaSong5 { get; set; }
    public string TenSong { get; set; }
    public string ChayRa { get; set; }
    public Nullable<double> ChieuDai { get; set; }
    /// <summary>
    /// Each coordinate is an independent nullable double, so one half of a pair can be set while
    /// the other is null.
    /// </summary>
    public Nullable<double> ToaDoXDau { get; set; }
    public Nullable<double> ToaDoYDau { get; set; }
    public string XaPhuongDau { get; set; }
    public string HuyenThanhPhoDau { get; set; }
    public Nullable<double> ToaDoXCuoi { get; set; }
    public Nullable<double> ToaDoYCuoi { get; set; }
    public string XaPhuongCuoi { get; set; }
    public string HuyenThanhPhoCuoi { get; set; }
    public Nullable<double> DienTich { get; set; }
    public string GhiChu { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
