/*
 * Wraps the Inspection entity in a DTO that adds a docAttachments list. The constructor copies
 * fifteen entity properties, and ToInspection copies those fifteen back into a new entity. Neither
 * method fills docAttachments, so it stays null until a caller assigns it and is dropped when the
 * DTO is converted back.
 */
using WaterResource.Data.Entity;
using System.Collections.Generic;

namespace WaterResource.Data.Dto
{
    public class InspectionDto : Inspection
    {
        /// <summary>
        /// The field initializer gives each instance its own Entities object.
        /// </summary>
        Entities db = new Entities();
        /// <summary>
        /// Data held only by the DTO; it is not part of the Inspection copy in either direction.
        /// </summary>
        public List<FileAttachmentDto> docAttachments { get; set; }
        #region Contructor
        public InspectionDto()
        {
        }
        /// <summary>
        /// IsDetail defaults to false, so callers may pass just the entity. A null item skips the
        /// copy and leaves all properties at their defaults.
        /// </summary>
        public InspectionDto(Inspection item, bool IsDetail = false)
        {
            if (item != null)
            {
                Id = item.Id;              
                ConstructionId = item.ConstructionId;
                DecisionNumber = item.DecisionNumber;
                InspectionName = item.InspectionName;
                InspectionUnit = item.InspectionUnit;
                InspectionDate = item.InspectionDate;
                Fines = item.Fines;
                FilePDF = item.FilePDF;
                Description = item.Description;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedUser = item.CreatedUser;
                ModifiedUser = item.ModifiedUser;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        /// <summary>
        /// ConstructionId goes back as a plain key. No linked construction object is set here, and
        /// docAttachments is not carried over.
        /// </summary>
        public Inspection ToInspection()
        {
            Data.Entity.Inspection s = new Data.Entity.Inspection()
            {
                Id = this.Id,
                ConstructionId = this.ConstructionId,
                DecisionNumber = this.DecisionNumber,
                InspectionName = this.InspectionName,
                InspectionUnit = this.InspectionUnit,
                InspectionDate = this.InspectionDate,
                Fines = this.Fines,
                FilePDF = this.FilePDF,
                Description = this.Description,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return s;
        }
    }
}
