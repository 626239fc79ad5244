/*
 * Document record with a nullable TypeId, DocCode, DocName, CoQuanBanHanh, Content, SignUser, a
 * FilePDF reference, issue and effect dates and a separate NamBanHanh integer, plus audit and flag
 * fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class Document
{
    public int Id { get; set; }
    public Nullable<int> TypeId { get; set; }
    public string DocCode { get; set; }
    public string DocName { get; set; }
    public string CoQuanBanHanh { get; set; }
    public string Content { get; set; }
    public string SignUser { get; set; }
    public string FilePDF { get; set; }
    public Nullable<System.DateTime> IssuedDate { get; set; }
    public Nullable<System.DateTime> EffectDate { get; set; }
    /// <summary>
    /// An integer kept apart from IssuedDate; nothing here keeps the two in agreement.
    /// </summary>
    public Nullable<int> NamBanHanh { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }

    }
}
