/*
 * Manages role records of type AspNetRoleDto under api/RoleMan by forwarding each request to a
 * RoleManService. Unlike most routes in this API, the id is a string. The list passes Keyword,
 * PageIndex and PageSize straight through. Changing roles requires the Administrators or Super
 * Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class RoleManController : ApiController
    {
        private RoleManService _service = new RoleManService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public RoleManController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/RoleMan/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/RoleMan/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<AspNetRoleDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, PageIndex, PageSize);
        }

        /// <summary>
        /// Id is bound from the query string as text, so no numeric parsing happens before the
        /// service receives it.
        /// </summary>
        [Route("api/RoleMan/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public AspNetRoleDto GetById(string Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/RoleMan/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(AspNetRoleDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/RoleMan/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(AspNetRoleDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
