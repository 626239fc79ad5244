/*
 * Moves an external-login record, made up of its provider name, provider key and user id, between
 * the AspNetUserLogin entity and its DTO subtype in both directions.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class AspNetUserLoginDto : AspNetUserLogin
    {
        public AspNetUserLoginDto()
        { }

        public AspNetUserLoginDto(AspNetUserLogin item, bool IsDetail)
        {
            // A null source gives a DTO with all three keys unset.
            if (item == null)
                return;
            this.LoginProvider = item.LoginProvider;
            this.ProviderKey = item.ProviderKey;
            this.UserId = item.UserId;
        }

        public AspNetUserLogin ToAspNetUserLogin()
        {
            var item = new AspNetUserLogin()
            {
                LoginProvider = this.LoginProvider,
                ProviderKey = this.ProviderKey,
                UserId = this.UserId,
            };
            return item;
        }
    }
}
