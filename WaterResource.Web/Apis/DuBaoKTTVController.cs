/*
 * Publishes DuBaoKTTVService over HTTP: filtered listing, lookup, save, delete, and file upload or
 * removal under a folder name. Every action forwards to the service and returns its value
 * unchanged. Reads are anonymous. Writes and file actions require the Administrators or Super
 * Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class DuBaoKTTVController : ApiController
    {
        /// <summary>
        /// One service per controller, and by default one controller per request.
        /// </summary>
        private DuBaoKTTVService _service = new DuBaoKTTVService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DuBaoKTTVController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/DuBaoKTTV/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// LoaiDuBao, Status, Keyword and CoQuanBanHanh filter the list. TuNgay and DenNgay are a
        /// range sent as double values, passed unconverted to the service, which alone decides how
        /// they are read.
        /// </summary>
        [Route("api/DuBaoKTTV/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<DuBaoKTTVDto> GetAll(int LoaiDuBao, bool Status, string Keyword, string CoQuanBanHanh, double TuNgay, double DenNgay, int PageIndex, int PageSize)
        {
            return _service.GetAll(LoaiDuBao, Status, Keyword, CoQuanBanHanh, TuNgay, DenNgay, PageIndex, PageSize);
        }

        [Route("api/DuBaoKTTV/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public DuBaoKTTVDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Responds with the DTO the service returns after saving.
        /// </summary>
        [Route("api/DuBaoKTTV/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public DuBaoKTTVDto Save(DuBaoKTTVDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/DuBaoKTTV/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(DuBaoKTTVDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/DuBaoKTTV/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            // Id and FolderName are taken from the query string; no file payload is a parameter of
            // this action.
            return _service.Upload(Id, FolderName);
        }

        /// <summary>
        /// Both file and folder names come from the query string, and the bool from the service is
        /// returned.
        /// </summary>
        [Route("api/DuBaoKTTV/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName, string FolderName)
        {
            return _service.DeleteFile(fileName, FolderName);
        }
    }
}
