/*
 * Publishes BusinessService over HTTP. Each action forwards its arguments to the service and
 * returns the result unchanged. Reads, including lookup by user name, are open to anonymous
 * callers. Save and delete require the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BusinessController : ApiController
    {
        /// <summary>
        /// Built once per controller instance, so each request gets its own service by default.
        /// </summary>
        private BusinessService _service = new BusinessService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BusinessController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Business/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Status and Keyword filter the list, and PageIndex/PageSize page it, all read from the
        /// query string and interpreted by the service.
        /// </summary>
        [Route("api/Business/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BusinessDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/Business/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BusinessDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// UserName comes from the query string, and the service decides the result when no
        /// business matches.
        /// </summary>
        [Route("api/Business/getbyusername")]
        [AllowAnonymous]
        [HttpGet]
        public BusinessDto GetByUserName(string UserName)
        {
            return _service.GetByUserName(UserName);
        }

        /// <summary>
        /// Responds with the BusinessDto that the service returns, not the posted dto as such.
        /// </summary>
        [Route("api/Business/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public BusinessDto Save(BusinessDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// The whole DTO is read from the request body, and the service's string result becomes the
        /// response.
        /// </summary>
        [Route("api/Business/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BusinessDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
