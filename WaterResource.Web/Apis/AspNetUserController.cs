/*
 * Exposes user operations over HTTP, passing each call to an AspNetUserService and returning its
 * result unchanged. The list route filters by approval flag and keyword and pages the result, and
 * users can be fetched by string id or by user name. Reads are open to anonymous callers; save and
 * delete require the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class AspNetUserController : ApiController
    {
        private AspNetUserService _service = new AspNetUserService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public AspNetUserController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/AspNetUser/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/AspNetUser/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<AspNetUserDto> GetAll(bool IsApproved, string Keyword, int PageIndex, int PageSize)
        {
            // IsApproved and the paging values go through as received; this method does not check
            // PageIndex or PageSize for zero or negative numbers.
            return _service.GetAll(IsApproved, Keyword, PageIndex, PageSize);
        }

        [Route("api/AspNetUser/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public AspNetUserDto GetById(string Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/AspNetUser/getbyusername")]
        [AllowAnonymous]
        [HttpGet]
        public AspNetUserDto GetByUserName(string userName)
        {
            // Looks a user up by name instead of by the string Id that GetById takes.
            return _service.GetByUserName(userName);
        }

        [Route("api/AspNetUser/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(AspNetUserDto dto)
        {
            // The dto comes from the request body; the reply is the service's string, not the
            // saved user.
            return _service.Save(dto);
        }

        [Route("api/AspNetUser/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(AspNetUserDto dto)
        {
            // The full dto is posted even for a delete, and only the service decides which of its
            // fields are used.
            return _service.Delete(dto);
        }
    }
}
