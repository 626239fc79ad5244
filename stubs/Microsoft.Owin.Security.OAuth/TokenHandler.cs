// Stand-in for the bearer-token sign-in (OWIN OAuth over ASP.NET Identity), not served here:
// POST /token with grant_type=password, username and password answers an AppTokenDto.
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace Microsoft.Owin.Security.OAuth
{
    public class TokenHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            var form = context.Request.Form;
            object answer;
            if (form["grant_type"] != "password")
            {
                context.Response.StatusCode = 400;
                answer = new { error = "unsupported_grant_type" };
            }
            else if (!IsValidUser(form["username"], form["password"]))
            {
                context.Response.StatusCode = 400;
                answer = new { error = "invalid_grant", error_description = "The user name or password is incorrect." };
            }
            else
            {
                // The access token here is this handler's own HMAC-signed user name and expiry,
                // not the data-protected authentication ticket that the OWIN OAuth server issues.
                answer = new AppTokenDto
                {
                    access_token = BearerToken.Issue(form["username"]),
                    token_type = "bearer",
                    expires_in = (long)BearerToken.Lifetime.TotalSeconds
                };
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(new JavaScriptSerializer().Serialize(answer));
        }

        public static bool IsValidUser(string userName, string password)
        {
            using (var db = new Entities())
            {
                var user = db.AspNetUsers.FirstOrDefault(x => x.UserName == userName);
                return user != null && PasswordHasher.VerifyHashedPassword(user.PasswordHash, password);
            }
        }
    }
}
