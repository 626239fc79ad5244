/*
 * Exposes links between users and roles over HTTP, passing each call to an AspNetUserRoleService.
 * The list route filters by user and role id, and save and delete take a link dto from the request
 * body. Listing is anonymous; changes need the Administrators or Super Users role.
 */
using System.Collections.Generic;
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class AspNetUserRoleController : ApiController
    {
        private AspNetUserRoleService _service = new AspNetUserRoleService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public AspNetUserRoleController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/AspNetUserRole/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/AspNetUserRole/list")]
        [AllowAnonymous]
        [HttpGet]
        public List<AspNetUserRoleDto> GetAll(string UserId, string RoleId)
        {
            // Both filters pass through unchanged, and the result is a plain list with no paging,
            // unlike the paged user and role lists.
            return _service.GetAll(UserId, RoleId);
        }

        [Route("api/AspNetUserRole/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(AspNetUserRoleDto dto)
        {
            // The posted dto binds from the body; the reply is the service's string result.
            return _service.Save(dto);
        }

        [Route("api/AspNetUserRole/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(AspNetUserRoleDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
