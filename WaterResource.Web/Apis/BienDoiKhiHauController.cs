/*
 * Publishes BienDoiKhiHauService over HTTP as a thin Web API layer. Each action passes its bound
 * arguments straight to the service method of the same purpose and returns that result unchanged,
 * so filtering, paging, persistence and file storage all happen in the service. Anonymous callers
 * can use the read actions. Save, delete and file actions need an authenticated user in the
 * Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BienDoiKhiHauController : ApiController
    {
        /// <summary>
        /// A new service is built with each controller, and by default Web API creates a new
        /// controller per request, so no service state carries from one request to the next.
        /// </summary>
        private BienDoiKhiHauService _service = new BienDoiKhiHauService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BienDoiKhiHauController()
        {
            Authorize.Roles = "Admin";
        }

        /// <summary>
        /// Returns a fixed string and never touches the service, so it still answers when the data
        /// layer fails.
        /// </summary>
        [Route("api/BienDoiKhiHau/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Web API binds these simple-type parameters from the query string. LoaiDuLieu, Status and
        /// Keyword act as filters and PageIndex/PageSize as paging, and the service decides their
        /// ranges and meaning.
        /// </summary>
        [Route("api/BienDoiKhiHau/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BienDoiKhiHauDto> GetAll(int LoaiDuLieu, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(LoaiDuLieu, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/BienDoiKhiHau/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BienDoiKhiHauDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Web API splits the Roles text on commas and trims each entry, so membership in either
        /// role is enough.
        /// </summary>
        [Route("api/BienDoiKhiHau/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public BienDoiKhiHauDto Save(BienDoiKhiHauDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/BienDoiKhiHau/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BienDoiKhiHauDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/BienDoiKhiHau/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            // Only Id and FolderName are bound, both from the query string even though this is a
            // POST; no file content is a parameter of this action, and the service's bool becomes
            // the response body.
            return _service.Upload(Id, FolderName);
        }

        /// <summary>
        /// Both names come from the query string, and the service's bool is returned as is.
        /// </summary>
        [Route("api/BienDoiKhiHau/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName, string FolderName)
        {
            return _service.DeleteFile(fileName, FolderName);
        }
    }
}
