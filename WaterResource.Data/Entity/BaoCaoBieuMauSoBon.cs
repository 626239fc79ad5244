/*
 * Row per LuuVucSong with three groups, WNam, WLu and WCan, each holding TB, KyTruoc, BaoCao and
 * ThayDoi nullable doubles, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoBon
{
    public int Id { get; set; }
    public string LuuVucSong { get; set; }
    public Nullable<double> WNamTB { get; set; }
    public Nullable<double> WNamKyTruoc { get; set; }
    public Nullable<double> WNamBaoCao { get; set; }
    /// <summary>
    /// ThayDoi is stored, not derived from KyTruoc and BaoCao, so a caller that changes either side
    /// must also set it or it goes stale.
    /// </summary>
    public Nullable<double> WNamThayDoi { get; set; }
    public Nullable<double> WLuTB { get; set; }
    public Nullable<double> WLuKyTruoc { get; set; }
    public Nullable<double> WLuBaoCao { get; set; }
    public Nullable<double> WLuThayDoi { get; set; }
    public Nullable<double> WCanTB { get; set; }
    public Nullable<double> WCanKyTruoc { get; set; }
    public Nullable<double> WCanBaoCao { get; set; }
    public Nullable<double> WCanThayDoi { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
