/*
 * Records one borehole (SoHieuLoKhoan) in a survey area and TieuVung, with depth, level and flow
 * readings as nullable doubles, plus audit stamps and flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ThongTinKhaoSatDiaChat
{
    public int Id { get; set; }
    public string VungDieuTra { get; set; }
    public Nullable<int> TieuVung { get; set; }
    public string SoHieuLoKhoan { get; set; }
    public string TangChuaNuoc { get; set; }
    public Nullable<double> ChieuSau { get; set; }
    public Nullable<double> ChieuDayTangChuaNuoc { get; set; }
    public Nullable<double> MucNuocTinh { get; set; }
    public Nullable<double> MucNuocHaThap { get; set; }
    /// <summary>
    /// The _ls and _m3n fields are stored separately and nothing here converts one into the other,
    /// so each must be set wherever it is read.
    /// </summary>
    public Nullable<double> LuuLuongThucHut_ls { get; set; }
    public Nullable<double> LuuLuongThucHut_m3n { get; set; }
    public Nullable<double> QKhaiThac { get; set; }
    public string Description { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
