/*
 * Publishes ChuongTrinhKTTVService over HTTP: list, get, save, delete, and attach or remove files
 * in a named folder. Each action hands its bound arguments to the service and returns the result
 * unchanged. Anonymous callers may read. Writes and file actions need an authenticated
 * Administrators or Super Users member.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ChuongTrinhKTTVController : ApiController
    {
        /// <summary>
        /// A fresh service per controller instance, and so per request under Web API's default
        /// activation.
        /// </summary>
        private ChuongTrinhKTTVService _service = new ChuongTrinhKTTVService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ChuongTrinhKTTVController()
        {
            Authorize.Roles = "Admin";
        }

        /// <summary>
        /// Answers with a constant string without calling the service, which makes it usable as a
        /// reachability check independent of the data layer.
        /// </summary>
        [Route("api/ChuongTrinhKTTV/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// LoaiDuLieu, Status and Keyword are filters and PageIndex/PageSize select the page; all
        /// are simple types bound from the query string.
        /// </summary>
        [Route("api/ChuongTrinhKTTV/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ChuongTrinhKTTVDto> GetAll(int LoaiDuLieu, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(LoaiDuLieu, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/ChuongTrinhKTTV/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ChuongTrinhKTTVDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Returns the ChuongTrinhKTTVDto that the service gives back.
        /// </summary>
        [Route("api/ChuongTrinhKTTV/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public ChuongTrinhKTTVDto Save(ChuongTrinhKTTVDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/ChuongTrinhKTTV/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ChuongTrinhKTTVDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/ChuongTrinhKTTV/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            // Id and FolderName are read from the query string despite the POST verb; no file
            // payload is bound as a parameter here.
            return _service.Upload(Id, FolderName);
        }

        /// <summary>
        /// fileName and FolderName are read from the query string, and the service's bool is passed
        /// back directly.
        /// </summary>
        [Route("api/ChuongTrinhKTTV/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName, string FolderName)
        {
            return _service.DeleteFile(fileName, FolderName);
        }
    }
}
