/*
 * Publishes the list of functions from a FunctionService through one anonymous, parameterless list
 * route and a test route.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class FunctionController : ApiController
    {
        private FunctionService _service = new FunctionService();

        [Route("api/Function/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Function/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<FunctionDto> GetAll()
        {
            return _service.GetAll();
        }
    }
}
