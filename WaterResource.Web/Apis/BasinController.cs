/*
 * Routes basin requests to a BasinService: a list filtered by status and keyword, with an isDetail
 * switch and paging, lookup by integer id, save and delete. The list and lookup routes are
 * anonymous; save and delete require the Administrators or Super Users role. Every method passes
 * its arguments through unchanged.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BasinController : ApiController
    {
        private BasinService _service = new BasinService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BasinController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Basin/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Basin/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BasinDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            // isDetail is forwarded as given; its effect on the returned BasinDto items is decided
            // by the service.
            return _service.GetAll(Status, Keyword, isDetail, PageIndex, PageSize);
        }

        [Route("api/Basin/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BasinDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/Basin/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(BasinDto dto)
        {
            // The dto binds from the request body, and the service's string reply is returned.
            return _service.Save(dto);
        }

        [Route("api/Basin/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BasinDto dto)
        {
            // Delete posts a full BasinDto, not a bare id.
            return _service.Delete(dto);
        }
    }
}
