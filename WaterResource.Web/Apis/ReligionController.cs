/*
 * Offers read-only access to religion records under api/Religion, forwarding each call to a
 * ReligionService. It has a test route, an unfiltered list and a lookup by id, all open to
 * anonymous callers. No save or delete route exists here.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ReligionController : ApiController
    {
        private ReligionService _service = new ReligionService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ReligionController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Religion/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Takes no paging or filter arguments; the response uses whatever page shape the service
        /// fills in.
        /// </summary>
        [Route("api/Religion/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ReligionDto> GetAll()
        {
            return _service.GetAll();
        }

        [Route("api/Religion/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ReligionDto GetById(int Id)
        {
            return _service.GetById(Id);
        }
    }
}
