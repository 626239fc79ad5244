/*
 * Converts OzonInformation entities to a DTO subclass and back, with each direction copying the
 * same fourteen properties. The class has only the one-argument constructor and no Entities field.
 * A DTO of this type is therefore always created by passing an entity or null, and no Entities
 * object is created in this class.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class OzonInformationDto : OzonInformation
    {
        #region Contructor
        /// <summary>
        /// A null item skips the copy, so the DTO holds default values for all fourteen properties.
        /// </summary>
        public OzonInformationDto(OzonInformation item)
        {
            if (item != null)
            {
                Id = item.Id;
                Agency = item.Agency;
                ApplicationForm = item.ApplicationForm;
                UsageReport = item.UsageReport;
                ProvisionQuota = item.ProvisionQuota;
                // ProvisionQuota and NoticeQuota are copied as separate values; neither is derived
                // from the other here.
                NoticeQuota = item.NoticeQuota;
                SubstanceInformation = item.SubstanceInformation;
                CustomInformation = item.CustomInformation;
                CreatedUser = item.CreatedUser;
                CreatedTime = item.CreatedTime;
                ModifiedUser = item.ModifiedUser;
                ModifiedTime = item.ModifiedTime;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        /// <summary>
        /// Returns a new entity built from the DTO's current values, separate from this object.
        /// </summary>
        public OzonInformation ToOzonInformation()
        {
            Data.Entity.OzonInformation s = new Data.Entity.OzonInformation()
            {
                Id = this.Id,
                Agency = this.Agency,
                ApplicationForm = this.ApplicationForm,
                UsageReport = this.UsageReport,
                ProvisionQuota = this.ProvisionQuota,
                NoticeQuota = this.NoticeQuota,
                SubstanceInformation = this.SubstanceInformation,
                CustomInformation = this.CustomInformation,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
            };
            return s;
        }
    }
}
