/*
 * Turns on attribute routing, so the controllers' Route attributes define the API paths.
 */
using System.Web.Http;

namespace WaterResource.Web
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
        }
    }
}
