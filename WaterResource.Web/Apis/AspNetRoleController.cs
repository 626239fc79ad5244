/*
 * Exposes role operations over HTTP, passing each request to an AspNetRoleService and returning
 * its result unchanged. The test, list and lookup routes carry AllowAnonymous, while save and
 * delete require a caller in the Administrators or Super Users role. Web API builds a new
 * controller for each request, so the service field belongs to one request and is not shared
 * between calls.
 */
using System.Collections.Generic;
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class AspNetRoleController : ApiController
    {
        private AspNetRoleService _service = new AspNetRoleService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public AspNetRoleController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/AspNetRole/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            // Returns a constant, so a successful call shows only that the route is reachable.
            return "Hello World!";
        }

        [Route("api/AspNetRole/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<AspNetRoleDto> GetAll()
        {
            // Takes no filter or paging arguments, unlike the other list routes, yet still returns
            // the paged response type.
            return _service.GetAll();
        }

        [Route("api/AspNetRole/getrolesbyuser")]
        [AllowAnonymous]
        [HttpGet]
        public List<AspNetRoleDto> GetRolesByUser(string UserName)
        {
            // UserName binds from the query string, as simple parameters do by default in Web API.
            return _service.GetRolesByUser(UserName);
        }

        [Route("api/AspNetRole/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public AspNetRoleDto GetById(string Id)
        {
            // The role id is a string here, not an integer as in most other controllers.
            return _service.GetById(Id);
        }

        /// <summary>
        /// Roles names two roles separated by a comma; membership in either one passes the check.
        /// </summary>
        [Route("api/AspNetRole/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(AspNetRoleDto dto)
        {
            // The dto binds from the request body, as complex types do by default, and the
            // service's string result goes back as is.
            return _service.Save(dto);
        }

        [Route("api/AspNetRole/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(AspNetRoleDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
