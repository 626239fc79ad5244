/*
 * Holds one water-quality summary for a monitoring location, tied to a basin and a river by
 * integer codes, with six measured parameters each stored as a Max, Min and Avg triple. Nothing in
 * the class keeps a triple ordered, so Min ≤ Avg ≤ Max holds only if whoever fills the row ensures
 * it.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ThongTinChatLuongNuocDuoiDat
{
    public int Id { get; set; }
    /// <summary>
    /// These are plain integer codes with no navigation property, so EF adds no foreign key and an
    /// unknown code is stored as given.
    /// </summary>
    public Nullable<int> BasinCode { get; set; }
    public Nullable<int> RiverCode { get; set; }
    public string ViTriQuanTrac { get; set; }
    public Nullable<double> pHMax { get; set; }
    public Nullable<double> pHMin { get; set; }
    public Nullable<double> pHAvg { get; set; }
    public Nullable<double> DoCungMax { get; set; }
    public Nullable<double> DoCungMin { get; set; }
    public Nullable<double> DoCungAvg { get; set; }
    public Nullable<double> AmoniMax { get; set; }
    public Nullable<double> AmoniMin { get; set; }
    public Nullable<double> AmoniAvg { get; set; }
    public Nullable<double> NitratMax { get; set; }
    public Nullable<double> NitratMin { get; set; }
    public Nullable<double> NitratAvg { get; set; }
    public Nullable<double> SulfatMax { get; set; }
    public Nullable<double> SulfatMin { get; set; }
    public Nullable<double> SulfatAvg { get; set; }
    public Nullable<double> AsenMax { get; set; }
    public Nullable<double> AsenMin { get; set; }
    public Nullable<double> AsenAvg { get; set; }
    public string Description { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }

    }
}
