using Xunit;

namespace WaterResource.Tests
{
    public class StartTests
    {
        [Fact]
        public void AttributeRoutesReachTheControllers()
        {
            WebContext.SignIn("");
            using (var client = WebContext.Client())
            {
Assert.Equal("\"Hello World!\"", client.GetStringAsync("api/River/test").Result);
                Assert.Equal("\"Hello World!\"", client.GetStringAsync("api/LicenseFee/test").Result);
            }
        }
    }
}
