/*
 * Row with LuuVucSong, VungDieuTra and TangChuaNuoc as text, nullable DienTich and TyLeDieuTra
 * doubles, and the shared audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoBay
{
    public int Id { get; set; }
    public string LuuVucSong { get; set; }
    public string VungDieuTra { get; set; }
    public Nullable<double> DienTich { get; set; }
    public string TangChuaNuoc { get; set; }
    /// <summary>
    /// Stored as given; no range is enforced.
    /// </summary>
    public Nullable<double> TyLeDieuTra { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
