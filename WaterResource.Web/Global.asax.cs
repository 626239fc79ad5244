/*
 * On application start, runs WebApiConfig.Register against the global Web API configuration, which
 * switches on attribute routes.
 */
using System.Web;
using System.Web.Http;

namespace WaterResource.Web
{
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
