/*
 * Holds one summary per WaterLayerCode and BasinCode, pairing each KyTruoc value with its KyBaoCao
 * value for the Max, TB and Min water levels.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ThongTinSoLuongNuocDuoiDat
{
    public int Id { get; set; }
    public Nullable<int> WaterLayerCode { get; set; }
    public Nullable<int> BasinCode { get; set; }
    /// <summary>
    /// This is text, not a number, so counts cannot be summed or compared without parsing.
    /// </summary>
    public string SoLuongGiengQuanTrac { get; set; }
    public Nullable<double> MucNuocMaxKyTruoc { get; set; }
    public Nullable<double> MucNuocMaxKyBaoCao { get; set; }
    public Nullable<double> MucNuocTBKyTruoc { get; set; }
    public Nullable<double> MucNuocTBKyBaoCao { get; set; }
    public Nullable<double> MucNuocMinKyTruoc { get; set; }
    public Nullable<double> MucNuocMinKyBaoCao { get; set; }
    public string Description { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }

    }
}
