/*
 * Copies a FilePDF record, with its Id, Page, FileName, Type and audit fields, between the entity
 * and its DTO subtype in both directions. The copying constructor takes only the source entity.
 */
using System;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class FilePDFDto : FilePDF
    {
        Entities db = new Entities();
        public FilePDFDto()
        { }

        public FilePDFDto(FilePDF item)
        {
            // A null source leaves the DTO with every property at its default.
            if (item == null)
                return;

            this.Id = item.Id;
            this.Page = item.Page;
            this.FileName = item.FileName;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Type = item.Type;
        }

        public FilePDF ToFilePDF()
        {
            // Builds a new FilePDF carrying the same eight values the constructor copied in.
            var item = new FilePDF()
            {
                Id = this.Id,
                Page = this.Page,
                FileName = this.FileName,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Type = this.Type
            };
            return item;
        }
    }
}
