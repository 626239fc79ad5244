/*
 * Catalogue entry with a MaHo code, a TenHoChua name, ThonXaPhuong, Huyen, NguonNuoc and
 * ThuocHeThongSong as free text, and a GhiChu, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class DanhMucAoHo
{
    public int Id { get; set; }
    public string MaHo { get; set; }
    public string TenHoChua { get; set; }
    public string ThonXaPhuong { get; set; }
    public string Huyen { get; set; }
    public string NguonNuoc { get; set; }
    /// <summary>
    /// Text, not an Id; nothing here ties it to another record.
    /// </summary>
    public string ThuocHeThongSong { get; set; }
    public string GhiChu { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
