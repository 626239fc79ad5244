/*
 * Publishes a read-only, anonymous paged list from NotificationKTTVService, plus a constant test
 * endpoint; there are no write actions.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class NotificationKTTVController : ApiController
    {
        /// <summary>
        /// One service per controller, and by default per request.
        /// </summary>
        private NotificationKTTVService _service = new NotificationKTTVService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public NotificationKTTVController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/NotificationKTTV/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Takes only paging values from the query string and passes no filter to the service.
        /// </summary>
        [Route("api/NotificationKTTV/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<NotificationKTTVDto> GetAll(int PageIndex, int PageSize)
        {
            return _service.GetAll(PageIndex, PageSize);
        }
    }
}
