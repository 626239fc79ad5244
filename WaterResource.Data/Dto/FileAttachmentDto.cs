/*
 * Represents a file attached to a document in one of two forms. The first is a stored
 * FileAttachment, copied column by column, with its setting's Notation looked up. The second is an
 * empty slot built from a LicenseFileSetting template before any file exists. ToFileAttachment
 * copies the stored columns into a new entity; Base64Content and Notation exist only on the DTO
 * and are not written back.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Web;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class FileAttachmentDto : FileAttachment
    {
        Entities db = new Entities();
        public FileAttachmentDto()
        {
        
        }
        public string Base64Content { get; set; }
        public string Notation { get; set; }
        public FileAttachmentDto(FileAttachment item, bool IsDetail)
        {
            if (item == null)
                return;
            this.Id = item.Id;
            this.DocumentId = item.DocumentId;
            this.AttachmentType = item.AttachmentType;
            this.ContentType = item.ContentType;
            this.FileDescription = item.FileDescription;
            this.FileName = item.FileName;
            this.FileSize = item.FileSize;
            this.FileUrl = item.FileUrl;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
            this.FileSettingId = item.FileSettingId;

            // Looks up the LicenseFileSetting whose Id matches the FileSettingId copied above;
            // when none matches, Notation stays null. This query runs for every attachment built
            // with this constructor, whatever IsDetail is.
            var FileSetting = db.LicenseFileSettings.Where(x => x.Id == FileSettingId).FirstOrDefault();
            if (FileSetting != null)
            {
                this.Notation = FileSetting.Notation;
            }

            db.Dispose();

        }

        /// <summary>
        /// Builds an unsaved slot from a setting. DocumentId is 0, the file name, content type and
        /// URL are empty, FileSize is the text "0", and Id and FileSettingId both take the
        /// setting's Id. It needs a current HTTP request, because CreatedUser is read from
        /// HttpContext.Current, which is null outside a request and would make this line throw.
        /// </summary>
        public FileAttachmentDto(LicenseFileSetting item, bool IsDetail)
        {
            if (item == null)
                return;
            this.Id = item.Id;
            this.DocumentId = 0;
            this.FileSettingId = item.Id;
            this.AttachmentType = 5;
            this.ContentType = "";
            this.FileDescription = item.TemplateName;
            this.FileName = "";
            this.FileSize = "0";
            this.FileUrl = "";
            this.CreatedUser = HttpContext.Current.User.Identity.Name;
            // CreatedTime takes the server's local clock through DateTime.Now, not UTC.
            this.CreatedTime = DateTime.Now;
            this.Status = true;
            this.IsDeleted = false;
            this.Notation = item.Notation;
        }

        public FileAttachment ToFileAttachment()
        {
            var result = new FileAttachment()
            {
            Id = this.Id,
            DocumentId = this.DocumentId,
            AttachmentType = this.AttachmentType,
            ContentType = this.ContentType,
            FileDescription = this.FileDescription,
            FileName = this.FileName,
            FileSize = this.FileSize,
            FileUrl = this.FileUrl,
            CreatedUser = this.CreatedUser,
            CreatedTime = this.CreatedTime,
            ModifiedUser = this.ModifiedUser,
            ModifiedTime = this.ModifiedTime,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            FileSettingId = this.FileSettingId
            };
            return result;
        }

    }
}
