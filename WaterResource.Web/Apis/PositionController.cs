/*
 * Read-only access to positions through a PositionService. It offers only test, list and lookup
 * routes, all open to anonymous callers.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class PositionController : ApiController
    {
        private PositionService _service = new PositionService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public PositionController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Position/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }
        [Route("api/Position/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<PositionDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, PageIndex, PageSize);
        }
        [Route("api/Position/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public PositionDto GetById(int Id)
        {
            return _service.GetById(Id);
        }
    }
}
