/*
 * Table row holding twelve nullable monthly doubles, LuongMuaThangI to LuongMuaThangXII, plus
 * LuongMuaNam, for one LuuVucSong and ThoiKyQuanTrac, with audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoBa
{
    public int Id { get; set; }
    public string LuuVucSong { get; set; }
    public string ThoiKyQuanTrac { get; set; }
    /// <summary>
    /// Each monthly field is an independent nullable; a missing month is null, and nothing here
    /// keeps LuongMuaNam in step with the months.
    /// </summary>
    public Nullable<double> LuongMuaThangI { get; set; }
    public Nullable<double> LuongMuaThangII { get; set; }
    public Nullable<double> LuongMuaThangIII { get; set; }
    public Nullable<double> LuongMuaThangIV { get; set; }
    public Nullable<double> LuongMuaThangV { get; set; }
    public Nullable<double> LuongMuaThangVI { get; set; }
    public Nullable<double> LuongMuaThangVII { get; set; }
    public Nullable<double> LuongMuaThangVIII { get; set; }
    public Nullable<double> LuongMuaThangIX { get; set; }
    public Nullable<double> LuongMuaThangX { get; set; }
    public Nullable<double> LuongMuaThangXI { get; set; }
    public Nullable<double> LuongMuaThangXII { get; set; }
    /// <summary>
    /// Stored, not computed: in C# a sum that includes a null month gives null, for example 10 +
    /// null is null.
    /// </summary>
    public Nullable<double> LuongMuaNam { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
