/*
 * Publishes ConstructionDetailService over HTTP. Details can be listed under a construction,
 * fetched, saved and deleted. Each action only forwards to the service. Reads are anonymous, and
 * writes need the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ConstructionDetailController : ApiController
    {
        /// <summary>
        /// Created per controller instance, so no service state is shared between requests by
        /// default.
        /// </summary>
        private ConstructionDetailService _service = new ConstructionDetailService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ConstructionDetailController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ConstructionDetail/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// ConstructionId scopes the list to one construction, Status and Keyword filter it
        /// further, and PageIndex/PageSize page it.
        /// </summary>
        [Route("api/ConstructionDetail/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ConstructionDetailDto> GetAll(int ConstructionId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(ConstructionId, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/ConstructionDetail/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ConstructionDetailDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The string returned by the service is the whole response.
        /// </summary>
        [Route("api/ConstructionDetail/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ConstructionDetailDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// The DTO is bound from the body, and the service's string reply is returned.
        /// </summary>
        [Route("api/ConstructionDetail/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ConstructionDetailDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
