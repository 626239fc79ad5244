// Stand-in for the bearer-token sign-in (OWIN OAuth over ASP.NET Identity), not served here:
// turns "Authorization: Bearer <access_token>" into HttpContext.User with the user's name and role names.
using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using WaterResource.Data.Dto;

namespace Microsoft.Owin.Security.OAuth
{
    public class BearerTokenModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) => Authenticate(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }

        public static void Authenticate(HttpContext context)
        {
            string header = context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            string userName = BearerToken.UserName(header.Substring(7).Trim());
            if (userName != null)
            {
                context.User = new GenericPrincipal(new GenericIdentity(userName, "Bearer"), RoleNames(userName));
            }
        }

        public static string[] RoleNames(string userName)
        {
            // Roles are looked up again from the user name on every request, whereas OWIN's bearer
            // middleware takes role claims from inside the token.
            var roles = new UserInfoDto(userName, true).MyRoles;
            return roles == null ? new string[0] : roles.Select(x => x.Name).ToArray();
        }
    }
}
