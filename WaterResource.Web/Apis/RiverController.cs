/*
 * Serves river records through a RiverService, with anonymous listing and lookup. Save and delete
 * need the Administrators or Super Users role, and each call is forwarded without changes or
 * checks.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class RiverController : ApiController
    {
        private RiverService _service = new RiverService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public RiverController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/River/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/River/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<RiverDto> GetAll(int BasinId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(BasinId, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/River/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public RiverDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/River/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(RiverDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/River/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(RiverDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
