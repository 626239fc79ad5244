/*
 * Row per TenTram and ThoiKyQuanTrac with twelve nullable monthly doubles from LuuLuongThangI to
 * LuuLuongThangXII, plus LuuLuongBQnam and the shared audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoNam
{
    public int Id { get; set; }
    public string TenTram { get; set; }
    public string ThoiKyQuanTrac { get; set; }
    public Nullable<double> LuuLuongThangI { get; set; }
    /// <summary>
    /// The property name is LuuluongthangII in this exact casing; name-based binding or reflection
    /// must match it as written.
    /// </summary>
    public Nullable<double> LuuluongthangII { get; set; }
    public Nullable<double> LuuLuongThangIII { get; set; }
    public Nullable<double> LuuLuongThangIV { get; set; }
    public Nullable<double> LuuLuongThangV { get; set; }
    public Nullable<double> LuuLuongThangVI { get; set; }
    public Nullable<double> LuuLuongThangVII { get; set; }
    public Nullable<double> LuuLuongThangVIII { get; set; }
    public Nullable<double> LuuLuongThangIX { get; set; }
    public Nullable<double> LuuLuongThangX { get; set; }
    public Nullable<double> LuuLuongThangXI { get; set; }
    public Nullable<double> LuuLuongThangXII { get; set; }
    /// <summary>
    /// Stored independently of the monthly fields; nothing here averages them, and a null month
    /// would make a C# sum null.
    /// </summary>
    public Nullable<double> LuuLuongBQnam { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
