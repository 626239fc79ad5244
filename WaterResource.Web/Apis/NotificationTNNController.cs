/*
 * Publishes a read-only, anonymous paged list from NotificationTNNService, filtered by an error
 * flag, plus a constant test endpoint.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class NotificationTNNController : ApiController
    {
        /// <summary>
        /// Created per controller instance, so per request by default.
        /// </summary>
        private NotificationTNNService _service = new NotificationTNNService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public NotificationTNNController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/NotificationTNN/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// isError is bound from the query string with the paging values and passed to the service,
        /// which chooses which notifications it selects.
        /// </summary>
        [Route("api/NotificationTNN/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<NotificationTNNDto> GetAll(bool isError, int PageIndex, int PageSize)
        {
            return _service.GetAll(isError, PageIndex, PageSize);
        }
    }
}
