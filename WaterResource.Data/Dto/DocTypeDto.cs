using System.Data.Entity;

using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    /// <summary>
    /// Derives from DocType, so the DTO carries every entity column and can stand in wherever a
    /// DocType is expected.
    /// </summary>
    public class DocTypeDto : DocType
    {
        public DocTypeDto()
        {

        }

        /// <summary>
        /// A null item returns early and leaves every field at its default.
        /// </summary>
        public DocTypeDto (DocType item, bool IsDetail)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.DocumentTypeId = item.DocumentTypeId;
        this.DocumentTypeName = item.DocumentTypeName;
        this.TypeDetail = item.TypeDetail;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        this.IsWebPublic = item.IsWebPublic;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        }

        /// <summary>
        /// Builds a separate DocType instance, so changes to the result do not alter this DTO.
        /// </summary>
        public DocType ToDocType()
        {
            var _data = new DocType
            {
            Id = this.Id,
            DocumentTypeId = this.DocumentTypeId,
            DocumentTypeName = this.DocumentTypeName,
            TypeDetail = this.TypeDetail,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            IsWebPublic = this.IsWebPublic,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            };
            return _data;
        }
    }
}
