/*
 * Row per Huyen with a nullable integer SoCT and five nullable doubles, QTuoiNM, QTuoiNDD,
 * ThuyDienMW, QMDKNM and QMDKNDD, plus audit and flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoMuoiHai
{
    public int Id { get; set; }
    public string Huyen { get; set; }
    /// <summary>
    /// An integer, unlike the double measures beside it.
    /// </summary>
    public Nullable<int> SoCT { get; set; }
    public Nullable<double> QTuoiNM { get; set; }
    public Nullable<double> QTuoiNDD { get; set; }
    public Nullable<double> ThuyDienMW { get; set; }
    public Nullable<double> QMDKNM { get; set; }
    public Nullable<double> QMDKNDD { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
