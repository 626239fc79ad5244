/*
 * Checks sign-in and write permissions against the running program through LiveHost clients, one
 * anonymous and one holding the seeded admin's token. The first test covers bad credentials, an
 * anonymous save and a signed-in save. The second builds a user without roles, collects the
 * protected POST routes by reflection and expects each to refuse that user, then removes it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Web.Http;
using System.Web.Script.Serialization;
using WaterResource.Data.Dto;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class SignInTests
    {
        [Fact]
        public void BearerTokenSignsTheUserInForSaves()
        {
            string tag = TestUsers.Tag();
            using (var anonymous = LiveHost.Client(false))
            using (var signedIn = LiveHost.Client(true))
            {
                // A wrong password and an unknown user name both answer 400 Bad Request rather
                // than 401.
                Assert.Equal(HttpStatusCode.BadRequest, LiveHost.PostToken(anonymous, "admin", "wrong").StatusCode);
                Assert.Equal(HttpStatusCode.BadRequest, LiveHost.PostToken(anonymous, "nobody-" + tag, "Admin@123").StatusCode);
                string river = "{\"Name\":\"Sông Cầu " + tag + "\",\"BasinId\":2}";
                Assert.Equal(HttpStatusCode.Unauthorized, anonymous.PostAsync("api/River/save", LiveHost.Json(river)).Result.StatusCode);
                Assert.Equal(HttpStatusCode.OK, signedIn.PostAsync("api/River/save", LiveHost.Json(river)).Result.StatusCode);
                // Listing works without a token, and CreatedUser reads admin, so the save took its
                // user from the bearer token.
                string list = anonymous.GetStringAsync("api/River/list?BasinId=2&Status=true&Keyword=" + tag + "&PageIndex=1&PageSize=10").Result;
                Assert.Contains("\"TotalCount\":1", list);
                Assert.Contains("\"CreatedUser\":\"admin\"", list);
            }
        }

        // A signed-in user outside Administrators and Super Users is refused every save, delete and file change
        // of the controllers that name the admin role; the seeded admin is not.
        [Fact]
        public void WritesAreRefusedToUsersWhoAreNotAdministrators()
        {
            var json = new JavaScriptSerializer();
            string userName = "staff-" + TestUsers.Tag();
            using (var admin = LiveHost.Client(true))
            using (var staff = LiveHost.Client(false))
            {
                var seeded = json.Deserialize<AspNetUserDto>(admin.GetStringAsync("api/UserMan/getbyid?Id=admin").Result);
                // Copying the seeded admin's PasswordHash gives the new user the admin's password,
                // which the token request below relies on; the user is sent without any role.
                var user = new { UserName = userName, FullName = userName, PasswordHash = seeded.PasswordHash, IsApproved = true, IsDeleted = false };
                Assert.Equal("\"Đã thêm người dùng mới\"", admin.PostAsync("api/UserMan/save", LiveHost.Json(json.Serialize(user))).Result.Content.ReadAsStringAsync().Result);
                var token = json.Deserialize<AppTokenDto>(LiveHost.PostToken(staff, userName, "Admin@123").Content.ReadAsStringAsync().Result);
                staff.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.access_token);

                // Takes each public instance POST action declared on an ApiController, leaving out
                // Dashboard, District and AllowAnonymous actions, and builds its route plus its
                // value-type or string parameters set to 0. An action taking only a DTO yields a
                // bare trailing "?", as api/Construction/delete shows. Every such action needs a
                // Route attribute, or reading Template throws.
                var routes = typeof(RiverController).Assembly.GetTypes()
                    .Where(t => typeof(ApiController).IsAssignableFrom(t) && t != typeof(DashboardController) && t != typeof(DistrictController))
                    .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    .Where(m => m.GetCustomAttribute<HttpPostAttribute>() != null && m.GetCustomAttribute<AllowAnonymousAttribute>() == null)
                    .Select(m => m.GetCustomAttribute<RouteAttribute>().Template + "?" + string.Join("&", m.GetParameters()
                        .Where(x => x.ParameterType.IsValueType || x.ParameterType == typeof(string)).Select(x => x.Name + "=0"))).ToList();
                Assert.Contains("api/Construction/delete?", routes);
                // Each route gets an empty JSON body, and any answer other than 401 lands in the
                // list, naming the route that let the user through.
                Assert.Empty(routes.Where(r => staff.PostAsync(r, LiveHost.Json("{}")).Result.StatusCode != HttpStatusCode.Unauthorized));

                // The admin is not refused: Id 0 reaches the controller, whose text answer comes
                // back as a JSON string, hence the quotes.
                Assert.Equal("\"Invalid item\"", admin.PostAsync("api/Department/delete", LiveHost.Json("{\"Id\":0}")).Result.Content.ReadAsStringAsync().Result);
                var saved = json.Deserialize<PageResponseDto<AspNetUserDto>>(admin.GetStringAsync("api/UserMan/list?RoleId=&IsApproved=true&Keyword=" + userName + "&PageIndex=1&PageSize=1").Result);
                admin.PostAsync("api/UserMan/delete", LiveHost.Json(json.Serialize(new { saved.ListData.Single().Id }))).Wait();
            }
        }
    }
}
