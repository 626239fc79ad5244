/*
 * Copies a LicensingTypeSetting's seven values, including its stored TypeOfConstructionName and
 * LicensingTypeName, into a DTO and back into a new entity through ToLicensingTypeSetting, with no
 * database access either way.
 */
using System.Data.Entity;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicensingTypeSettingDto : LicensingTypeSetting
    {
        public LicensingTypeSettingDto()
        {

        }

        /// <summary>
        /// A null item returns at once and leaves every property at its default. The two names are
        /// copied as stored rather than looked up, so they reflect whatever the row holds.
        /// </summary>
        public LicensingTypeSettingDto (LicensingTypeSetting item, bool IsDetail)
        {
            if (item == null)
                return;
      
            this.Id = item.Id;
            this.PortalId = item.PortalId;
            this.TypeOfConstructionId = item.TypeOfConstructionId;
            this.TypeOfConstructionName = item.TypeOfConstructionName;
            this.LicensingTypeId = item.LicensingTypeId;
            this.IssueState = item.IssueState;
            this.LicensingTypeName = item.LicensingTypeName;
        }

        public LicensingTypeSetting ToLicensingTypeSetting()
        {
            var _data = new LicensingTypeSetting
            {
            Id = this.Id,
            PortalId = this.PortalId,
            TypeOfConstructionId = this.TypeOfConstructionId,
            TypeOfConstructionName = this.TypeOfConstructionName,
            LicensingTypeId = this.LicensingTypeId,
            IssueState = this.IssueState,
            LicensingTypeName = this.LicensingTypeName,
            };
            return _data;
        }
    }  
}
