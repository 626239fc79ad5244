/*
 * Read-only lookup of ethnic groups, served under the api/Enthic route prefix and backed by an
 * EthnicService. It has no save or delete endpoints, and every route allows anonymous access.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class EthnicController : ApiController
    {
        private EthnicService _service = new EthnicService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public EthnicController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Enthic/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Enthic/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<EthnicDto> GetAll()
        {
            return _service.GetAll();
        }

        [Route("api/Enthic/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public EthnicDto GetById(int Id)
        {
            return _service.GetById(Id);
        }
    }
}
