using System.Linq;
using System.Collections.Generic;
using System.Data.Entity;

using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class DocumentDto : Document
    {
        /// <summary>
        /// Stays null unless the detail path in the constructor ran. An empty list means the
        /// document was loaded with detail but has no files.
        /// </summary>
        public List<FileAttachmentDto> docAttachments
        {
            get;
            set;
        }
        public int attachmentCount
        {
            get;
            set;
        }
        Entities db = new Entities();

        public DocumentDto()
        {

        }

        public DocumentDto (Document item, bool IsDetail)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.TypeId = item.TypeId;
        this.EffectDate = item.EffectDate;
        this.DocCode = item.DocCode;
        this.DocName = item.DocName;
        this.CoQuanBanHanh = item.CoQuanBanHanh;
        this.Content = item.Content;
        this.SignUser = item.SignUser;
        this.FilePDF = item.FilePDF;
        this.IssuedDate = item.IssuedDate;
        this.NamBanHanh = item.NamBanHanh;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        // With detail off, no query runs, docAttachments stays null and attachmentCount stays 0.
        // Each FileAttachmentDto built below opens its own context and looks up its file setting,
        // so a document with 5 files costs one query here plus 5 more.
        if (IsDetail)
        {
          var docFiles = db.FileAttachments.Where(x => x.DocumentId == item.Id).ToList();
          this.attachmentCount = 0;
          if (docFiles.Count > 0)
              this.attachmentCount = docFiles.Count;

          this.docAttachments = docFiles.Select(s => new FileAttachmentDto(s, false)).ToList();

          // The context is disposed only on this branch. By then ToList has already loaded the
          // rows, so the projection above runs in memory and no longer needs the context.
          db.Dispose();
        }

        }

        /// <summary>
        /// The copy includes neither docAttachments nor attachmentCount, so files are not saved
        /// through this method.
        /// </summary>
        public Document ToDocument()
        {
            var _data = new Document
            {
            Id = this.Id,
            TypeId = this.TypeId,
            DocCode = this.DocCode,
            DocName = this.DocName,
            CoQuanBanHanh = this.CoQuanBanHanh,
            Content = this.Content,
            SignUser = this.SignUser,
            FilePDF = this.FilePDF,
            IssuedDate = this.IssuedDate,
            EffectDate = this.EffectDate,
            NamBanHanh = this.NamBanHanh,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser
            };
            return _data;
        }
    }
}
