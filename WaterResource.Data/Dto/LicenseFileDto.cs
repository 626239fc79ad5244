/*
 * Carries a LicenseFile entity as a DTO with two extra properties, IsAttach and FileTemplate, that
 * belong only to the DTO. The constructor copies each entity column into it, and ToLicenseFile
 * copies those columns into a new entity, so the two extra properties are lost on the way back.
 */
using System;

namespace WaterResource.Data.Dto
{
    public class LicenseFileDto : Entity.LicenseFile
    {
        /// <summary>
        /// Neither constructor sets these: IsAttach starts false and FileTemplate starts null until
        /// other code assigns them.
        /// </summary>
        public bool IsAttach { get; set; }
        public string FileTemplate { get; set; }

        public LicenseFileDto()
        {

        }
        /// <summary>
        /// A null item returns early, leaving every copied column at its default.
        /// </summary>
        public LicenseFileDto(Entity.LicenseFile item, Boolean IsDetail = false)
        {
            if (item == null)
            {
                return;
            }
            this.Id = item.Id;
            this.PortalId = item.PortalId;
            this.LicensingTypeId = item.LicensingTypeId;
            this.FileName = item.FileName;
            this.FileDescription = item.FileDescription;
            this.FileTemp = item.FileTemp;
            this.DisplayOrder = item.DisplayOrder;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Returns a fresh entity on each call; FileTemp is carried over, but FileTemplate is not.
        /// </summary>
        public Entity.LicenseFile ToLicenseFile()
        {
            Entity.LicenseFile item = new Entity.LicenseFile();
            item.Id = this.Id;
            item.PortalId = this.PortalId;
            item.LicensingTypeId = this.LicensingTypeId;
            item.FileName = this.FileName;
            item.FileDescription = this.FileDescription;
            item.FileTemp = this.FileTemp;
            item.DisplayOrder = this.DisplayOrder;
            item.CreatedUser = this.CreatedUser;
            item.CreatedTime = this.CreatedTime;
            item.ModifiedUser = this.ModifiedUser;
            item.ModifiedTime = this.ModifiedTime;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            return item;
        }
    }
}
