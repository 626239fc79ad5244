/*
 * Copies a user claim's id, user id, claim type and claim value between the AspNetUserClaim entity
 * and its DTO subtype, in both directions.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class AspNetUserClaimDto : AspNetUserClaim
    {
        public AspNetUserClaimDto()
        { }

        public AspNetUserClaimDto(AspNetUserClaim item, bool IsDetail)
        {
            // With a null source the DTO stays at its defaults.
            if (item == null)
                return;
            this.Id = item.Id;
            this.UserId = item.UserId;
            this.ClaimType = item.ClaimType;
            this.ClaimValue = item.ClaimValue;
        }

        public AspNetUserClaim ToAspNetUserClaim()
        {
            // Returns a new base entity that holds the same four values, not this DTO.
            var item = new AspNetUserClaim()
            {
                Id = this.Id,
                UserId = this.UserId,
                ClaimType = this.ClaimType,
                ClaimValue = this.ClaimValue,
            };
            return item;
        }
    }
}
