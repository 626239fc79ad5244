/*
 * Builds a display-ready view of a LicenseKTTV. The constructor copies the entity's twenty-six
 * properties, turns the authority and licensing-type codes into Vietnamese labels, and then
 * queries through its own Entities instance for the linked station, the parent license and the
 * business. It disposes that instance only after those lookups. ToLicenseKTTV goes the other way
 * but writes only the twenty-six entity properties, so the labels and the loaded Station,
 * OldLicense and Business objects are left out of the returned entity.
 */
using WaterResource.Data.Entity;
using System.Linq;
using System.Web;

namespace WaterResource.Data.Dto
{
    public class LicenseKTTVDto : LicenseKTTV
    {
        /// <summary>
        /// Derived from LicensingAuthorities at construction and not updated afterwards.
        /// </summary>
        public string LicensingAuthoritiesName { get; set; }
        /// <summary>
        /// Null when LicensingTypeId falls outside 1 to 5.
        /// </summary>
        public string LicenseTypeName { get; set; }
        /// <summary>
        /// Parent license. It is set only when a Licenses row with Id equal to ParentId exists, and
        /// is otherwise null.
        /// </summary>
        public LicenseDto OldLicense { get; set; }
        /// <summary>
        /// Holds only an active, non-deleted station linked to this license; otherwise it is null.
        /// </summary>
        public StationDto Station { get; set; }
        /// <summary>
        /// Declared as the entity type but assigned a BusinessDto in the constructor, which
        /// therefore has to derive from Business.
        /// </summary>
        public Business Business { get; set; }
        /// <summary>
        /// Opened per instance, used by the three lookups in the constructor, and disposed at the
        /// end of that constructor when item is non-null.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        /// <summary>
        /// This is the only constructor, so every DTO of this type starts from an entity or null.
        /// With null the body is skipped, every property keeps its default and db is not disposed.
        /// </summary>
        public LicenseKTTVDto(LicenseKTTV item)
        {
            if (item != null)
            {
                Id = item.Id;
                ParentId = item.ParentId;
                BusinessId = item.BusinessId;
                LicenseNumber = item.LicenseNumber;
                LicenseHolderName = item.LicenseHolderName;
                LicenseHolderAddress = item.LicenseHolderAddress;
                ActivityRange = item.ActivityRange;
                ActivityType = item.ActivityType;
                Target = item.Target;
                Duration = item.Duration;
                ExpireDate = item.ExpireDate;
                SignDate = item.SignDate;
                IssueDate = item.IssueDate;
                ActivityResult = item.ActivityResult;
                LicenseFile = item.LicenseFile;
                RelatedDocumentFile = item.RelatedDocumentFile;
                LicenseRequestFile = item.LicenseRequestFile;
                LicensingAuthorities = item.LicensingAuthorities;
                // The same two-way label rule applies: 0 gives the ministry label, and any other
                // value gives the provincial People's Committee label.
                LicensingAuthoritiesName = item.LicensingAuthorities == 0 ? "Bộ tài nguyên và môi trường" : "Ủy ban nhân dân Tỉnh";
                LicenseName = item.LicenseName;
                LicensingTypeId = item.LicensingTypeId;
                // Maps codes 1 to 5 to the new-issue, reissue, extension, adjustment and
                // revocation labels; for example, 3 gives "Gia hạn". Any other code matches no
                // case and leaves LicenseTypeName null.
                switch (item.LicensingTypeId)
                {
                    case 1: LicenseTypeName = "Cấp mới"; break;
                    case 2: LicenseTypeName = "Cấp lại"; break;
                    case 3: LicenseTypeName = "Gia hạn"; break;
                    case 4: LicenseTypeName = "Điều chỉnh"; break;
                    case 5: LicenseTypeName = "Thu hồi"; break;
                }
                CreatedUser = item.CreatedUser;
                CreatedTime = item.CreatedTime;
                ModifiedUser = item.ModifiedUser;
                ModifiedTime = item.ModifiedTime;
                Status = item.Status;
                IsDeleted = item.IsDeleted;

                //Lấy thông tin trạm
                LicenseKTTVStation _licenseStation = db.LicenseKTTVStations.Where(x => x.LicenseId == item.Id).FirstOrDefault();
                // The link row is the first one found for this license, with no deletion or status
                // filter. Because there is no ordering, which row comes first is not fixed when
                // several exist.
                if (_licenseStation != null)
                {
                    // The station itself must be non-deleted and active. A link to an inactive
                    // station leaves Station null, the same as having no link.
                    Station _s = db.Stations.Where(s => s.Id == _licenseStation.StationId && s.IsDeleted == false && s.Status == true).FirstOrDefault();
                    if (_s != null)
                    {
                        this.Station = new StationDto(_s, false);
                    }
                }
                // ToList runs the query first, so the LicenseDto constructor runs in memory on the
                // loaded rows rather than inside the query. FirstOrDefault then gives null when
                // ParentId matches no license.
                var _license = db.Licenses.Where(x => x.Id == item.ParentId).ToList().Select(s => new LicenseDto(s, false)).FirstOrDefault();
                if (_license != null)
                {
                    this.OldLicense = _license;
                }
                // Uses the same active, non-deleted filter as the station lookup. A missing or
                // inactive business leaves Business null.
                Business _business = db.Businesses.Where(x => x.Id == item.BusinessId && x.IsDeleted == false && x.Status == true).FirstOrDefault();
                if (_business != null)
                {
                    this.Business = new BusinessDto(_business, false);
                }

                // Runs after all three lookups, so their results are already loaded. From here on,
                // the db field refers to a disposed object.
                db.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Station, OldLicense, Business and both label strings are not part of the returned
        /// entity; only BusinessId and ParentId carry those links.
        /// </summary>
        public LicenseKTTV ToLicenseKTTV()
        {
            Data.Entity.LicenseKTTV s = new Data.Entity.LicenseKTTV()
            {
                Id = this.Id,
                ParentId = this.ParentId,
                BusinessId = this.BusinessId,
                LicenseNumber = this.LicenseNumber,
                LicenseHolderName = this.LicenseHolderName,
                LicenseHolderAddress = this.LicenseHolderAddress,
                ActivityRange = this.ActivityRange,
                ActivityType = this.ActivityType,
                Target = this.Target,
                Duration = this.Duration,
                ExpireDate = this.ExpireDate,
                SignDate = this.SignDate,
                IssueDate = this.IssueDate,
                ActivityResult = this.ActivityResult,
                LicenseFile = this.LicenseFile,
                RelatedDocumentFile = this.RelatedDocumentFile,
                LicenseRequestFile = this.LicenseRequestFile,
                LicensingAuthorities = this.LicensingAuthorities,
                LicensingTypeId = this.LicensingTypeId,
                LicenseName = this.LicenseName,                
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
