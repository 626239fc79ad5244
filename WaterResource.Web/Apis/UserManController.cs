/*
 * Serves user management under api/UserMan. Every action except the test route passes its
 * arguments straight to a UserManService and returns that service's result unchanged. Reads and
 * the user-name check are marked AllowAnonymous, while save and delete need a signed-in user in a
 * named role. Web API builds a controller for each request, so each request also gets its own
 * service.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class UserManController : ApiController
    {
        private UserManService _service = new UserManService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public UserManController()
        {
            Authorize.Roles = "Admin";
        }

        /// <summary>
        /// Returns a fixed string without touching the service, so a GET here only shows that
        /// routing and hosting work.
        /// </summary>
        [Route("api/UserMan/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// The filters and paging values are simple types, so Web API binds them from the query
        /// string.
        /// </summary>
        [Route("api/UserMan/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<AspNetUserDto> GetAll(string RoleId, bool IsApproved, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(RoleId, IsApproved, Keyword, PageIndex, PageSize);
        }

        [Route("api/UserMan/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public AspNetUserDto GetById(string Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/UserMan/getuserinfobyid")]
        [AllowAnonymous]
        [HttpGet]
        public UserInfoDto GetUserInfoById(string Id)
        {
            return _service.GetUserInfoById(Id);
        }

        /// <summary>
        /// Web API splits Roles on commas and trims each name, so a member of either Administrators
        /// or Super Users passes. The DTO is bound from the request body.
        /// </summary>
        [Route("api/UserMan/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(AspNetUserDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/UserMan/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(AspNetUserDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// Answers whether the service finds a user with this user name.
        /// </summary>
        [Route("api/UserMan/existuserbycode")]
        [AllowAnonymous]
        [HttpGet]
        public bool ExistUserByCode(string Username)
        {
            return _service.ExistUserByCode(Username);
        }
    }
}
