using System;
using System.Net;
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
                Assert.Equal(HttpStatusCode.BadRequest, LiveHost.PostToken(anonymous, "admin", "wrong").StatusCode);
                Assert.Equal(HttpStatusCode.BadRequest, LiveHost.PostToken(anonymous, "nobody-" + tag, "Admin@123").StatusCode);
                string river = "{\"Name\":\"Sông Cầu " + tag + "\",\"BasinId\":2}";
                Assert.Equal(HttpStatusCode.Unauthorized, anonymous.PostAsync("api/River/save", LiveHost.Json(river)).Result.StatusCode);
                Assert.Equal(HttpStatusCode.OK, signedIn.PostAsync("api/River/save", LiveHost.Json(river)).Result.StatusCode);
                string list = anonymous.GetStringAsync("api/River/list?BasinId=2&Status=true&Keyword=" + tag + "&PageIndex=1&PageSize=10").Result;
                Assert.Contains("\"TotalCount\":1", list);
                Assert.Contains("\"CreatedUser\":\"admin\"", list);
            }
        }
    }
}
