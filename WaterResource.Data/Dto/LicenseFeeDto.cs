/*
 * Maps LicenseFee entities to a DTO that adds a Licenses list and a display name for the licensing
 * authority. The constructor copies fourteen entity properties and derives
 * LicensingAuthoritiesName from the authority code. ToLicenseFee writes only the fourteen entity
 * properties back, so the derived name and the Licenses list never reach the returned entity.
 */
using WaterResource.Data.Entity;
using System.Collections.Generic;

namespace WaterResource.Data.Dto
{
    public class LicenseFeeDto : LicenseFee
    {
        /// <summary>
        /// Not filled by the constructor, so it stays null unless a caller sets it.
        /// </summary>
        public List<LicenseDto> Licenses { get; set; }
        /// <summary>
        /// Computed once at construction; changing LicensingAuthorities afterwards does not update
        /// it.
        /// </summary>
        public string LicensingAuthoritiesName { get; set; }
        Entities db = new Entities();
        #region Contructor
        public LicenseFeeDto()
        {
        }
        /// <summary>
        /// IsDetail defaults to false. A null item leaves all properties, including the two added
        /// ones, at their defaults.
        /// </summary>
        public LicenseFeeDto(LicenseFee item, bool IsDetail = false)
        {
            if (item != null)
            {
                Id = item.Id;
                ChildrenId = item.ChildrenId;
                LicenseFeeNumber = item.LicenseFeeNumber;
                SignDate = item.SignDate;
                LicensingAuthorities = item.LicensingAuthorities;
                // A two-way choice on the code. A value of 0 gives the Ministry of Natural
                // Resources and Environment label, and any other value, such as 1 or 2, gives the
                // Provincial People's Committee label.
                LicensingAuthoritiesName = item.LicensingAuthorities == 0 ? "Bộ tài nguyên và môi trường" : "Ủy ban nhân dân Tỉnh";
                TotalMoney = item.TotalMoney;
                FilePDF = item.FilePDF;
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
        /// LicensingAuthorities goes back as the raw code. The label and the Licenses list are not
        /// carried over.
        /// </summary>
        public LicenseFee ToLicenseFee()
        {
            Data.Entity.LicenseFee s = new Data.Entity.LicenseFee()
            {
                Id = this.Id,
                ChildrenId = this.ChildrenId,
                LicenseFeeNumber = this.LicenseFeeNumber,
                SignDate = this.SignDate,
                LicensingAuthorities=this.LicensingAuthorities,
                TotalMoney = this.TotalMoney,
                FilePDF = this.FilePDF,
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
