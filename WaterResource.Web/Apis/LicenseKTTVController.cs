/*
 * Publishes LicenseKTTVService over HTTP with listing, lookup, save, delete, upload by record Id,
 * and deletion of up to three named files in one call. Each action forwards to the service and
 * returns its result unchanged. Reads allow anonymous callers, and the rest require the
 * Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class LicenseKTTVController : ApiController
    {
        /// <summary>
        /// Created per controller instance, so by default each request uses a new service.
        /// </summary>
        private LicenseKTTVService _service = new LicenseKTTVService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicenseKTTVController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/LicenseKTTV/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Keyword and Status filter the list, and PageIndex/PageSize page it, all bound by name
        /// from the query string.
        /// </summary>
        [Route("api/LicenseKTTV/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<LicenseKTTVDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/LicenseKTTV/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public LicenseKTTVDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Save returns the service's string, not a DTO.
        /// </summary>
        [Route("api/LicenseKTTV/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(LicenseKTTVDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/LicenseKTTV/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(LicenseKTTVDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// Only the record Id is bound, from the query string; no file content is a parameter here.
        /// </summary>
        [Route("api/LicenseKTTV/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id)
        {
            return _service.Upload(Id);
        }

        /// <summary>
        /// Three file names arrive in one request, all from the query string, and the single bool
        /// from the service covers the whole call.
        /// </summary>
        [Route("api/LicenseKTTV/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string FileName1, string FileName2, string FileName3)
        {
            return _service.DeleteFile(FileName1, FileName2, FileName3);
        }
    }
}
