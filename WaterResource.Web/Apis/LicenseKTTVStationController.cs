/*
 * Publishes only save and delete from LicenseKTTVStationService, plus a constant test endpoint.
 * Both write actions forward to the service and need the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class LicenseKTTVStationController : ApiController
    {
        /// <summary>
        /// Constructed per controller instance, so per request by default.
        /// </summary>
        private LicenseKTTVStationService _service = new LicenseKTTVStationService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicenseKTTVStationController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/LicenseKTTVStation/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Returns the DTO the service produces after saving.
        /// </summary>
        [Route("api/LicenseKTTVStation/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public LicenseKTTVStationDto Save(LicenseKTTVStationDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// Here delete reports a bool from the service instead of the string returned by most
        /// delete actions.
        /// </summary>
        [Route("api/LicenseKTTVStation/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Delete(LicenseKTTVStationDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
