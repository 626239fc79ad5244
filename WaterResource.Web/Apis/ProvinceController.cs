/*
 * Exposes province records over HTTP under api/Province, passing each request to a ProvinceService
 * created with the controller and returning its result unchanged. The test, paged list and
 * single-record routes are GET actions open to anonymous callers. Save and delete are POST actions
 * restricted by role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ProvinceController : ApiController
    {
        /// <summary>
        /// Web API builds a new controller for each request by default, so each request also gets
        /// its own service instance.
        /// </summary>
        private ProvinceService _service = new ProvinceService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ProvinceController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Province/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Province/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ProvinceDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, PageIndex, PageSize);
        }

        [Route("api/Province/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ProvinceDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Web API's AuthorizeAttribute splits this list on commas and trims each name, so a caller
        /// in either Administrators or Super Users passes. The ProvinceDto is bound from the
        /// request body because it is a complex type.
        /// </summary>
        [Route("api/Province/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ProvinceDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Province/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ProvinceDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
