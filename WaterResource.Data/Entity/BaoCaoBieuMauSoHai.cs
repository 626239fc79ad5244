/*
 * Row per TenTram and ThoiKyQuanTrac with three groups, MuaNam, MuaMua and MuaKho, each holding
 * KyTruoc, BaoCao and ThayDoi nullable doubles, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoHai
{
    public int Id { get; set; }
    public string TenTram { get; set; }
    public string ThoiKyQuanTrac { get; set; }
    public Nullable<double> MuaNamKyTruoc { get; set; }
    public Nullable<double> MuaNamBaoCao { get; set; }
    /// <summary>
    /// Each ThayDoi field is a separately stored value; nothing here recomputes it when KyTruoc or
    /// BaoCao changes.
    /// </summary>
    public Nullable<double> MuaNamThayDoi { get; set; }
    public Nullable<double> MuaMuaKyTruoc { get; set; }
    public Nullable<double> MuaMuaBaoCao { get; set; }
    public Nullable<double> MuaMuaThayDoi { get; set; }
    public Nullable<double> MuaKhoKyTruoc { get; set; }
    public Nullable<double> MuaKhoBaoCao { get; set; }
    public Nullable<double> MuaKhoThayDoi { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
