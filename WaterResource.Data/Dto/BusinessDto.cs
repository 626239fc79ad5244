/*
 * Wraps a Business row so it can travel with an attached LicenseDto. The constructor copies the
 * listed columns from an entity onto the DTO, and ToBusiness copies the same seventeen columns
 * back into a new Business. License lives only on the DTO: neither direction of the copy touches
 * it, so callers set it themselves and it is dropped when converting back.
 */
using System.Data.Entity;
using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class BusinessDto : Business
    {
        Entities db = new Entities();
        public BusinessDto()
        {

        }
        public LicenseDto License
        {
            get;
            set;
        }
        /// <summary>
        /// A null item returns early and leaves a DTO holding default values, the same as the
        /// parameterless constructor. IsDetail defaults to false, so callers can pass just the
        /// entity.
        /// </summary>
        public BusinessDto (Business item, bool IsDetail = false)
        {
            if (item == null)
                return;
      
            this.Id = item.Id;
            this.Name = item.Name;
            this.Address = item.Address;
            this.IdentifierCode = item.IdentifierCode;
            this.Phone = item.Phone;
            this.Fax = item.Fax;
            this.Email = item.Email;
            this.Director = item.Director;
            this.AuthorityPerson = item.AuthorityPerson;
            this.LegalRepresentative = item.LegalRepresentative;
            this.UserName = item.UserName;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        public Business ToBusiness()
        {
            var _data = new Business
            {
            Id = this.Id,
            Name = this.Name,
            Address = this.Address,
            IdentifierCode = this.IdentifierCode,
            Phone = this.Phone,
            Fax = this.Fax,
            Email = this.Email,
            Director = this.Director,
            AuthorityPerson = this.AuthorityPerson,
            LegalRepresentative = this.LegalRepresentative,
            UserName = this.UserName,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            };
            return _data;
        }
    }  
}
