/*
 * Publishes KTTVDocService over HTTP: filtered and paged listing, lookup, save, delete, and
 * folder-scoped file upload and removal. Every action hands its arguments to the service and
 * returns the result unchanged. Reads are anonymous, and writes and file actions need the
 * Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class KTTVDocController : ApiController
    {
        /// <summary>
        /// One service per controller instance, and so per request by default.
        /// </summary>
        private KTTVDocService _service = new KTTVDocService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public KTTVDocController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/KTTVDoc/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// TypeId, AgencyIssued, Keyword and Status filter the list. TuNgay and DenNgay form a
        /// range sent as doubles and passed unconverted, and PageIndex/PageSize select the page.
        /// </summary>
        [Route("api/KTTVDoc/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<KTTVDocDto> GetAll(int TypeId, string AgencyIssued, double TuNgay, double DenNgay, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(TypeId, AgencyIssued, TuNgay, DenNgay, Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/KTTVDoc/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public KTTVDocDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Responds with the KTTVDocDto the service returns.
        /// </summary>
        [Route("api/KTTVDoc/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public KTTVDocDto Save(KTTVDocDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/KTTVDoc/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(KTTVDocDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/KTTVDoc/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            // Id and FolderName are read from the query string; the action itself binds no file
            // data.
            return _service.Upload(Id, FolderName);
        }

        /// <summary>
        /// Both names are query-string values, and the service's bool is returned directly.
        /// </summary>
        [Route("api/KTTVDoc/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName, string FolderName)
        {
            return _service.DeleteFile(fileName, FolderName);
        }
    }
}
