/*
 * Serves water resources data records under api/WaterResourcesData. Every action except the test
 * route passes its arguments to a per-request WaterResourcesDataService and returns its answer
 * unchanged. Listing and lookup admit anonymous callers, and save and delete need a user in the
 * Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class WaterResourcesDataController : ApiController
    {
        private WaterResourcesDataService _service = new WaterResourcesDataService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public WaterResourcesDataController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/WaterResourcesData/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// isDetail is passed through untouched along with the status, keyword and paging values,
        /// all bound from the query string.
        /// </summary>
        [Route("api/WaterResourcesData/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<WaterResourcesDataDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, isDetail, PageIndex, PageSize);
        }

        [Route("api/WaterResourcesData/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public WaterResourcesDataDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Both writes take the DTO from the request body and return the service's message string.
        /// </summary>
        [Route("api/WaterResourcesData/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(WaterResourcesDataDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/WaterResourcesData/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(WaterResourcesDataDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
