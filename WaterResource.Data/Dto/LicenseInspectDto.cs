/*
 * Copies LicenseInspect records between the entity and its DTO subclass. The constructor and
 * ToLicenseInspect each move the same twelve properties. LicenseId travels as a plain key, so no
 * related license is loaded or attached in either direction.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicenseInspectDto : LicenseInspect
    {
        /// <summary>
        /// Every instance creates its own Entities object through this initializer.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public LicenseInspectDto()
        {
        }
        /// <summary>
        /// A null item leaves every property at its default rather than throwing.
        /// </summary>
        public LicenseInspectDto(LicenseInspect item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                LicenseId = item.LicenseId;
                DispatchNumber = item.DispatchNumber;
                InspectionDay = item.InspectionDay;
                InspectionFile = item.InspectionFile;
                Description = item.Description;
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
        /// Builds a new entity from the current DTO values, kept separate from this object.
        /// </summary>
        public LicenseInspect ToLicenseInspect()
        {
            Data.Entity.LicenseInspect s = new Data.Entity.LicenseInspect()
            {
                Id = this.Id,
                LicenseId = this.LicenseId,
                DispatchNumber = this.DispatchNumber,
                InspectionDay = this.InspectionDay,
                InspectionFile = this.InspectionFile,
                Description = this.Description,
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
