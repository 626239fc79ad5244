// Stand-in for the bearer-token sign-in (OWIN OAuth over ASP.NET Identity), not served here:
// turns "Authorization: Bearer <access_token>" into HttpContext.User with the user's name and role names.
using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using WaterResource.Data.Entity;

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
            using (var db = new Entities())
            {
                var userIds = db.AspNetUsers.Where(x => x.UserName == userName).Select(x => x.Id).ToList();
                var roleIds = db.AspNetUserRoles.Where(x => userIds.Contains(x.UserId)).Select(x => x.RoleId).ToList();
                return db.AspNetRoles.Where(x => roleIds.Contains(x.Id)).Select(x => x.Name).ToArray();
            }
        }
    }
}
