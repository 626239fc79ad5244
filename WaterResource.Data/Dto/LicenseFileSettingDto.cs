/*
 * Mirrors a LicenseFileSetting and fills in a missing Notation from the linked LicenseFile. The
 * entity constructor and ToLicenseFileSetting both apply the same fallback: when Notation is null
 * or empty, they use the FileTemp of the LicenseFile whose Id equals LicenseFileId, so the
 * returned entity carries that value.
 */
using System.Linq;
using System.Data.Entity;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicenseFileSettingDto : LicenseFileSetting
    {
        Entities db = new Entities();
        public LicenseFileSettingDto()
        {

        }

        public LicenseFileSettingDto (LicenseFileSetting item, bool IsDetail)
        {
            if (item == null)
                return;
      
            this.Id = item.Id;
            this.PortalId = item.PortalId;
            this.TypeOfConstructionId = item.TypeOfConstructionId;
            this.LicensingTypeId = item.LicensingTypeId;
            this.LicenseFileId = item.LicenseFileId;
            this.Notation = item.Notation;
            this.FileTemplate = item.FileTemplate;
            this.TemplateName = item.TemplateName;

            // Example: a setting with Notation "" and LicenseFileId 7 takes the FileTemp of
            // LicenseFile 7. A setting with its own non-empty Notation keeps it, and the query is
            // skipped.
            if (string.IsNullOrEmpty(this.Notation))
            {
                this.Notation = db.LicenseFiles.Where(x => x.Id == item.LicenseFileId).FirstOrDefault().FileTemp;
            }

            db.Dispose();
        }

        public LicenseFileSetting ToLicenseFileSetting()
        {
            // Writes the fallback into this DTO's own Notation before copying, so calling this
            // method also changes the DTO itself.
            if (string.IsNullOrEmpty(this.Notation))
            {
                this.Notation = db.LicenseFiles.Where(x => x.Id == this.LicenseFileId).FirstOrDefault().FileTemp;
            }
            var _data = new LicenseFileSetting
            {
            Id = this.Id,
            PortalId = this.PortalId,
            TypeOfConstructionId = this.TypeOfConstructionId,
            LicensingTypeId = this.LicensingTypeId,
            LicenseFileId = this.LicenseFileId,
            Notation = this.Notation,
            FileTemplate = this.FileTemplate,
            TemplateName = this.TemplateName,
            };
            return _data;
        }
    }  
}
