/*
 * Serves water resource planning records under api/WaterResourcePlanning. Every action except the
 * test route passes its arguments to a per-request WaterResourcePlanningService and returns its
 * result as is. Listing and lookup admit anonymous callers, while save and delete need a user in
 * the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class WaterResourcePlanningController : ApiController
    {
        private WaterResourcePlanningService _service = new WaterResourcePlanningService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public WaterResourcePlanningController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/WaterResourcePlanning/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// TypeId, Keyword, Status and the paging values are bound from the query string.
        /// </summary>
        [Route("api/WaterResourcePlanning/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<WaterResourcePlanningDto> GetAll(int TypeId, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(TypeId, Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/WaterResourcePlanning/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public WaterResourcePlanningDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Unlike delete, save answers the DTO the service returns rather than a message string.
        /// </summary>
        [Route("api/WaterResourcePlanning/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public WaterResourcePlanningDto Save(WaterResourcePlanningDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/WaterResourcePlanning/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(WaterResourcePlanningDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
