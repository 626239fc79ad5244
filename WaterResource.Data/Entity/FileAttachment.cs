/*
 * Attachment metadata tied to a document by nullable DocumentId, with a nullable byte
 * AttachmentType, ContentType, description, FileName, FileUrl and FileSettingId, plus audit and
 * flag fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class FileAttachment
{
    public int Id { get; set; }
    public Nullable<int> DocumentId { get; set; }
    public Nullable<byte> AttachmentType { get; set; }
    public string ContentType { get; set; }
    public string FileDescription { get; set; }
    public string FileName { get; set; }
    /// <summary>
    /// FileSize is a string, so sorting or summing sizes needs parsing first.
    /// </summary>
    public string FileSize { get; set; }
    public string FileUrl { get; set; }
    public string CreatedUser { get; set; }
    public Nullable<System.DateTime> CreatedTime { get; set; }
    public string ModifiedUser { get; set; }
    public Nullable<System.DateTime> ModifiedTime { get; set; }
    public Nullable<bool> Status { get; set; }
    public Nullable<bool> IsDeleted { get; set; }
    public Nullable<int> FileSettingId { get; set; }

    }
}
