/*
 * Row per TangChuaNuoc with a nullable integer SoLuongGiengQT and three groups, Hmax, HTB and
 * Hmin, each holding KyTruoc, BaoCao and ThayDoi nullable doubles, plus audit fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoTam
{
    public int Id { get; set; }
    public string TangChuaNuoc { get; set; }
    public Nullable<int> SoLuongGiengQT { get; set; }
    public Nullable<double> HmaxKyTruoc { get; set; }
    public Nullable<double> HmaxBaoCao { get; set; }
    public Nullable<double> HmaxThayDoi { get; set; }
    public Nullable<double> HTBKyTruoc { get; set; }
    /// <summary>
    /// Named HTBbaocao in this casing, unlike HmaxBaoCao and HminBaoCao; name-based mapping must
    /// match it exactly.
    /// </summary>
    public Nullable<double> HTBbaocao { get; set; }
    public Nullable<double> HTBThayDoi { get; set; }
    public Nullable<double> HminKyTruoc { get; set; }
    public Nullable<double> HminBaoCao { get; set; }
    public Nullable<double> HminThayDoi { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
