/*
 * Carries a License row together with display and related data for screens and charts. The
 * constructor copies the license's own twenty-nine columns and derives LicensingAuthoritiesName
 * from the LicensingAuthorities code. The related objects (Construction, Business, OldLicense,
 * fees, location, purposes) and the other display strings are left unset here for callers to fill.
 * ToLicense copies only the entity columns back into a new License, so everything added on the DTO
 * is dropped. LicenseStatisticsDto and ApexChartSeriesDto are plain holders for chart data with no
 * logic of their own.
 */
using System.Collections.Generic;
using System.Data.Entity;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class LicenseDto : License
    {
        /// <summary>
        /// Neither constructor fills the related and display members from here down, and ToLicense
        /// does not read them. Whoever builds the DTO populates them; otherwise they stay null, or
        /// 0 for the int members.
        /// </summary>
        public ConstructionDto Construction
        {
            get;
            set;
        }
        public BusinessDto Business
        {
            get;
            set;
        }
        public string TypeSlug
        {
            get;
            set;
        }
        public string ConstructionType
        {
            get;
            set;
        }
        public int ParentConstructionId
        {
            get;
            set;
        }
        public string ParentConstructionType
        {
            get;
            set;
        }
        public int TypeOfConstructionId
        {
            get;
            set;
        }
        public string LicensingAuthoritiesName
        {
            get;
            set;
        }
        public string LicenseTypeName
        {
            get;
            set;
        }
        /// <summary>
        /// Nests another LicenseDto, so a chain can be built one level per instance; nothing in
        /// this type fills it.
        /// </summary>
        public LicenseDto OldLicense
        {
            get;
            set;
        }
        public List<LicenseFeeDto> LicenseFees
        {
            get;
            set;
        }
        public CommuneDto Location
        {
            get;
            set;
        }
        public List<MiningPurposeDto> MiningPurposes
        {
            get;
            set;
        }

        Entities db = new Entities();
        public LicenseDto()
        {

        }

        /// <summary>
        /// IsDetail defaults to false. A null item returns before any assignment, which also leaves
        /// LicensingAuthoritiesName null.
        /// </summary>
        public LicenseDto (License item, bool IsDetail = false)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.BusinessId = item.BusinessId;
        this.ParentId = item.ParentId;
        this.LicensingTypeId = item.LicensingTypeId;
        this.ConstructionId = item.ConstructionId;
        this.LicenseName = item.LicenseName;
        this.LicenseNumber = item.LicenseNumber;
        this.SignDate = item.SignDate;
        this.IssueDate = item.IssueDate;
        // ExpireDate and Duration are copied as stored; neither is computed from the other here.
        this.ExpireDate = item.ExpireDate;
        this.Duration = item.Duration;
        this.LicensingAuthorities = item.LicensingAuthorities;
        this.LicenseFile = item.LicenseFile;
        this.LicenseRequestFile = item.LicenseRequestFile;
        this.RelatedDocumentFile = item.RelatedDocumentFile;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        this.IsRevoked = item.IsRevoked;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        this.ThietBiQuanTracMucNuoc = item.ThietBiQuanTracMucNuoc;
        this.ThietBiQuanTracMua = item.ThietBiQuanTracMua;
        this.ThietBiQuanTracLuuLuong = item.ThietBiQuanTracLuuLuong;
        this.ThietBiQuanTracDongChayToiThieu = item.ThietBiQuanTracDongChayToiThieu;
        this.ThietBiQuanTracDinhKy = item.ThietBiQuanTracDinhKy;
        this.QuanTracMuaMua = item.QuanTracMuaMua;
        this.QuanTracMuaKho = item.QuanTracMuaKho;

            // Only code 0 maps to the first label; every other value, such as 1 or 2, maps to the
            // second. A new authority code therefore shows the second label unless this test
            // changes.
            this.LicensingAuthoritiesName = item.LicensingAuthorities == 0 ? "Bộ tài nguyên và môi trường" : "Ủy ban nhân dân Tỉnh";
          db.Dispose();
        }

        /// <summary>
        /// Keep this initializer in step with the constructor's copy list. Both cover the same
        /// twenty-nine columns, and a column missing here would come back at its default.
        /// </summary>
        public License ToLicense()
        {
            var _data = new License
            {
            Id = this.Id,
            BusinessId = this.BusinessId,
            ParentId = this.ParentId,
            ConstructionId = this.ConstructionId,
            LicensingTypeId = this.LicensingTypeId,
            LicenseName = this.LicenseName,
            LicenseNumber = this.LicenseNumber,
            SignDate = this.SignDate,
            IssueDate = this.IssueDate,
            ExpireDate = this.ExpireDate,
            Duration = this.Duration,
            LicensingAuthorities = this.LicensingAuthorities,
            LicenseFile = this.LicenseFile,
            LicenseRequestFile = this.LicenseRequestFile,
            RelatedDocumentFile = this.RelatedDocumentFile,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            IsRevoked = this.IsRevoked,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            ThietBiQuanTracMucNuoc = this.ThietBiQuanTracMucNuoc,
            ThietBiQuanTracMua = this.ThietBiQuanTracMua,
            ThietBiQuanTracLuuLuong = this.ThietBiQuanTracLuuLuong,
            ThietBiQuanTracDongChayToiThieu = this.ThietBiQuanTracDongChayToiThieu,
            ThietBiQuanTracDinhKy = this.ThietBiQuanTracDinhKy,
            QuanTracMuaMua = this.QuanTracMuaMua,
            QuanTracMuaKho = this.QuanTracMuaKho,
            };
            return _data;
        }
    }

    /// <summary>
    /// Chart payload made of colour strings, year values and a list of named series. This type does
    /// not tie the lengths of color, year and each series' data together, so callers must keep them
    /// consistent wherever a chart pairs them.
    /// </summary>
    public class LicenseStatisticsDto
    {
        public string[] color
        {
            get;
            set;
        }
        public int[] year
        {
            get;
            set;
        }
        public List<ApexChartSeriesDto> series
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One named series of integer values.
    /// </summary>
    public class ApexChartSeriesDto
    {
        public string name
        {
            get;
            set;
        }
        public List<int> data
        {
            get;
            set;
        }
    }
 }
