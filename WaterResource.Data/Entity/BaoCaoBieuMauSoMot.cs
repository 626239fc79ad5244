/*
 * Row per LuuVucSong with five groups, TongTram, TramKT, TramTV, TramTNN and TramNDD, each holding
 * KyTruoc, BaoCao and ThayDoi nullable integers, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoMot
{
    public int Id { get; set; }
    public string LuuVucSong { get; set; }
    /// <summary>
    /// Counts are int?, so an unreported figure is null rather than zero.
    /// </summary>
    public Nullable<int> TongTramKyTruoc { get; set; }
    public Nullable<int> TongTramBaoCao { get; set; }
    /// <summary>
    /// Stored, not derived; with nullable arithmetic 5 - null gives null, so a caller computing it
    /// from a missing side gets null.
    /// </summary>
    public Nullable<int> TongTramThayDoi { get; set; }
    public Nullable<int> TramKTKyTruoc { get; set; }
    public Nullable<int> TramKTBaoCao { get; set; }
    public Nullable<int> TramKTThayDoi { get; set; }
    public Nullable<int> TramTVKyTruoc { get; set; }
    public Nullable<int> TramTVBaoCao { get; set; }
    public Nullable<int> TramTVThayDoi { get; set; }
    public Nullable<int> TramTNNKyTruoc { get; set; }
    public Nullable<int> TramTNNBaoCao { get; set; }
    public Nullable<int> TramTNNThayDoi { get; set; }
    public Nullable<int> TramNDDKyTruoc { get; set; }
    public Nullable<int> TramNDDBaoCao { get; set; }
    public Nullable<int> TramNDDThayDoi { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
