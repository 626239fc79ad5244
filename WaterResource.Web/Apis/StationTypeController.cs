/*
 * Maintains station type records under api/StationType through a StationTypeService, one instance
 * per controller. Listing filters by a status flag and a keyword, with paging, and lookup is by
 * id. Save and delete return the service's string result and require the Administrators or Super
 * Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class StationTypeController : ApiController
    {
        private StationTypeService _service = new StationTypeService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public StationTypeController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/StationType/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Status comes before Keyword here, unlike in some sibling controllers. Query keys bind to
        /// parameters by name, not position, so the order in the URL does not matter.
        /// </summary>
        [Route("api/StationType/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationTypeDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/StationType/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public StationTypeDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/StationType/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(StationTypeDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/StationType/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(StationTypeDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
