/*
 * Holds one water-quality summary for a monitoring location, with BOD5, COD and DO each kept as
 * Max, Min and Avg. It is linked to basin, river, construction and station only through nullable
 * integer ids.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ThongTinChatLuongNuocMat
{
    public int Id { get; set; }
    public Nullable<int> BasinCode { get; set; }
    public Nullable<int> RiverCode { get; set; }
    public Nullable<int> ConstructionId { get; set; }
    public Nullable<int> StationId { get; set; }
    public string ViTriQuanTrac { get; set; }
    /// <summary>
    /// Each value of a triple is set independently, so a triple may be partly null, for example
    /// BOD5Max 12.0 with BOD5Min and BOD5Avg left null.
    /// </summary>
    public Nullable<double> BOD5Max { get; set; }
    public Nullable<double> BOD5Min { get; set; }
    public Nullable<double> BOD5Avg { get; set; }
    public Nullable<double> CODMax { get; set; }
    public Nullable<double> CODMin { get; set; }
    public Nullable<double> CODAvg { get; set; }
    public Nullable<double> DOMax { get; set; }
    public Nullable<double> DOMin { get; set; }
    public Nullable<double> DOAvg { get; set; }
    public string Description { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public string CreatedUser { get; set; }
    public string ModifiedUser { get; set; }

    }
}
