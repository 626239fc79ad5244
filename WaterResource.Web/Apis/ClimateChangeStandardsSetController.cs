/*
 * Publishes ClimateChangeStandardsSetService over HTTP with list, get, save and delete actions,
 * each forwarding to the service and returning its result unchanged. Reads allow anonymous
 * callers. Save and delete need the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ClimateChangeStandardsSetController : ApiController
    {
        /// <summary>
        /// One service per controller instance, so one per request by default.
        /// </summary>
        private ClimateChangeStandardsSetService _service = new ClimateChangeStandardsSetService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ClimateChangeStandardsSetController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ClimateChangeStandardsSet/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// TypeOfStandardsSet narrows the list together with Status and Keyword. PageIndex/PageSize
        /// page the result, and the service interprets all of them.
        /// </summary>
        [Route("api/ClimateChangeStandardsSet/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ClimateChangeStandardsSetDto> GetAll(int TypeOfStandardsSet, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(TypeOfStandardsSet, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/ClimateChangeStandardsSet/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ClimateChangeStandardsSetDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Unlike the DTO-returning saves elsewhere, the response here is the service's string
        /// result.
        /// </summary>
        [Route("api/ClimateChangeStandardsSet/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ClimateChangeStandardsSetDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// The DTO comes from the request body and the service's string is returned unchanged.
        /// </summary>
        [Route("api/ClimateChangeStandardsSet/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ClimateChangeStandardsSetDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
