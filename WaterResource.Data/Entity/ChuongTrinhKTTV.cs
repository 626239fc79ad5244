/*
 * Data item with a numeric LoaiDuLieu and text TenLoaiDuLieu, TenDuLieu, MoTa and FilePDF, plus
 * audit and flag fields; its properties match BienDoiKhiHau one for one.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ChuongTrinhKTTV
{
    public int Id { get; set; }
    /// <summary>
    /// A numeric code kept apart from its text name.
    /// </summary>
    public Nullable<int> LoaiDuLieu { get; set; }
    public string TenLoaiDuLieu { get; set; }
    public string TenDuLieu { get; set; }
    public string MoTa { get; set; }
    public string FilePDF { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
