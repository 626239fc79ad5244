/*
 * Publishes only save and delete from LicenseLicenseFeeService, plus a constant test endpoint.
 * Both write actions forward unchanged to the service and require the Administrators or Super
 * Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class LicenseLicenseFeeController : ApiController
    {
        /// <summary>
        /// Built per controller instance, so by default each request gets its own service.
        /// </summary>
        private LicenseLicenseFeeService _service = new LicenseLicenseFeeService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicenseLicenseFeeController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/LicenseLicenseFee/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Returns the LicenseLicenseFeeDto handed back by the service.
        /// </summary>
        [Route("api/LicenseLicenseFee/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public LicenseLicenseFeeDto Save(LicenseLicenseFeeDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// Delete yields the service's bool, and the DTO is bound from the request body.
        /// </summary>
        [Route("api/LicenseLicenseFee/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Delete(LicenseLicenseFeeDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
