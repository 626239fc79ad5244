/*
 * Converts KTTVDoc entities to a DTO subclass and back. Both directions move the same fifteen
 * properties, covering type, name, number, issue and effect dates, issuing agency, description,
 * file, and audit and status fields. A DTO built from an entity and turned back therefore yields a
 * new entity with equal values.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class KTTVDocDto : KTTVDoc
    {
        /// <summary>
        /// Created per instance by the field initializer, whichever constructor runs.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public KTTVDocDto()
        {
        }
        /// <summary>
        /// A null item skips every assignment, so the DTO keeps default values.
        /// </summary>
        public KTTVDocDto(KTTVDoc item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                TypeId = item.TypeId;
                Name = item.Name;
                DocNumber = item.DocNumber;
                // IssuedTime and EffectDate are copied independently, and no ordering between them
                // is checked.
                IssuedTime = item.IssuedTime;
                EffectDate = item.EffectDate;
                AgencyIssued = item.AgencyIssued;
                Description = item.Description;
                FilePDF = item.FilePDF;
                CreatedTime = item.CreatedTime;
                CreatedUser = item.CreatedUser;
                ModifiedTime = item.ModifiedTime;
                ModifiedUser = item.ModifiedUser;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        /// <summary>
        /// Returns a new entity object rather than this DTO, so it carries only entity properties.
        /// </summary>
        public KTTVDoc ToKTTVDoc()
        {
            Data.Entity.KTTVDoc s = new Data.Entity.KTTVDoc()
            {
                Id = this.Id,
                TypeId = this.TypeId,
                Name = this.Name,
                DocNumber = this.DocNumber,
                IssuedTime = this.IssuedTime,
                EffectDate = this.EffectDate,
                AgencyIssued = this.AgencyIssued,
                Description = this.Description,
                FilePDF = this.FilePDF,
                CreatedTime = this.CreatedTime,
                CreatedUser = this.CreatedUser,
                ModifiedTime = this.ModifiedTime,
                ModifiedUser = this.ModifiedUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
            };
            return s;
        }
    }
}
