/*
 * Links users to dashboards under api/UserDashboard, forwarding each action to a
 * UserDashboardService. A record is identified by a string user id plus an integer dashboard id,
 * and the list takes no filters or paging. The read routes are anonymous, while save and delete,
 * which post a UserDashboardDto, need Administrators or Super Users.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class UserDashboardController : ApiController
    {
        private UserDashboardService _service = new UserDashboardService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public UserDashboardController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/UserDashboard/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/UserDashboard/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<UserDashboardDto> GetAll()
        {
            return _service.GetAll();
        }

        /// <summary>
        /// Both parts of the key come from the query string, e.g. ?UserId=u1&amp;DashboardId=7, and
        /// the service performs the lookup.
        /// </summary>
        [Route("api/UserDashboard/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public UserDashboardDto GetById(string UserId, int DashboardId)
        {
            return _service.GetById(UserId, DashboardId);
        }

        [Route("api/UserDashboard/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(UserDashboardDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/UserDashboard/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(UserDashboardDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
