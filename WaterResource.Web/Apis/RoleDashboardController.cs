/*
 * Maps roles to dashboards under api/RoleDashboard, forwarding each call to a
 * RoleDashboardService. A record is addressed by a string role id paired with an integer dashboard
 * id rather than by a single key. The list and lookup are open to anyone, while save and delete
 * need one of two roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class RoleDashboardController : ApiController
    {
        private RoleDashboardService _service = new RoleDashboardService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public RoleDashboardController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/RoleDashboard/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/RoleDashboard/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<RoleDashboardDto> GetAll()
        {
            return _service.GetAll();
        }

        /// <summary>
        /// Both keys come from the query string, e.g. ?RoleId=abc&amp;DashboardId=3, and are passed
        /// to the service in that order.
        /// </summary>
        [Route("api/RoleDashboard/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public RoleDashboardDto GetById(string RoleId, int DashboardId)
        {
            return _service.GetById(RoleId, DashboardId);
        }

        /// <summary>
        /// The posted RoleDashboardDto is read from the body, and the service's string becomes the
        /// response.
        /// </summary>
        [Route("api/RoleDashboard/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(RoleDashboardDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/RoleDashboard/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(RoleDashboardDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
