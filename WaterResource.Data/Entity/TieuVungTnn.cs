/*
 * Defines one named TieuVung placed by MaTinh, MaHuyen and MaXa codes, with an area, a LoaiTNN
 * text value, audit stamps and flags.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class TieuVungTnn
{
    public int Id { get; set; }
    /// <summary>
    /// These are plain nullable ints, so EF enforces no link to any other table.
    /// </summary>
    public Nullable<int> MaTinh { get; set; }
    public Nullable<int> MaHuyen { get; set; }
    public Nullable<int> MaXa { get; set; }
    public string TenTieuVung { get; set; }
    public Nullable<double> DienTich { get; set; }
    public string LoaiTNN { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
