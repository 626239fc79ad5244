/*
 * Reads and edits permission entries through a PermissionService. Lookup is anonymous. Saving and
 * deleting need the Administrators or Super Users role. Unlike most of these controllers, the list
 * route returns a plain list with no paging, filtered by portal, role, user, dashboard and permit
 * code.
 */
using System.Collections.Generic;
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class PermissionController : ApiController
    {
        private PermissionService _service = new PermissionService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public PermissionController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Permission/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Permission/list")]
        [AllowAnonymous]
        [HttpGet]
        public List<PermissionDto> GetPermissions(int PortalId, string RoleName, string UserName, int DashboardId, string PermitCode)
        {
            return _service.GetPermissions(PortalId, RoleName, UserName, DashboardId, PermitCode);
        }

        [Route("api/Permission/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public PermissionDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/Permission/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(PermissionDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Permission/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(PermissionDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
