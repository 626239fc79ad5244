using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WaterResource.Tests
{
    // Gives the services the HttpContext they read the user from.
    public static class WebContext
    {
        static WebContext()
        {
            // Mono's HttpRuntime points ConfigurationManager at Web.config files when it first starts;
            // outside a web host the tests keep reading their App.config.
            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            var appConfig = field.GetValue(null);
            // Only the side effect of building this first request matters: it starts the runtime,
            // so configSystem must be saved before and put back after.
            new HttpRequest("", "http://127.0.0.1/", "");
            field.SetValue(null, appConfig);
        }

        public static void SignIn(string userName, params string[] roles)
        {
            // Each call replaces the one process-wide context, which is why test parallelization
            // is off.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()))
            {
                // GenericIdentity rejects a null name, so null signs in as an empty name, which
                // reads as unauthenticated.
                User = new GenericPrincipal(new GenericIdentity(userName ?? ""), roles)
            };
        }

    }
}
