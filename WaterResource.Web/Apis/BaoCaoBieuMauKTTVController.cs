/*
 * Routes report requests to a BaoCaoBieuMauKTTVService: a filtered, paged list, lookup by integer
 * id, save, delete, upload and file deletion. Reads carry AllowAnonymous; every change requires
 * the Administrators or Super Users role. Save returns the service's dto, while Delete returns its
 * string, and the file routes return its bool.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauKTTVController : ApiController
    {
        private BaoCaoBieuMauKTTVService _service = new BaoCaoBieuMauKTTVService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauKTTVController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/BaoCaoBieuMauKTTV/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            // Constant reply, useful only to show the route answers.
            return "Hello World!";
        }

        [Route("api/BaoCaoBieuMauKTTV/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BaoCaoBieuMauKTTVDto> GetAll(int LoaiDuLieu, bool Status, string Keyword, double TuNgay, double DenNgay, int PageIndex, int PageSize)
        {
            // TuNgay and DenNgay arrive as doubles, not dates, and go to the service unchanged
            // along with LoaiDuLieu, Status, Keyword and the paging values.
            return _service.GetAll(LoaiDuLieu, Status, Keyword, TuNgay, DenNgay, PageIndex, PageSize);
        }

        [Route("api/BaoCaoBieuMauKTTV/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BaoCaoBieuMauKTTVDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/BaoCaoBieuMauKTTV/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public BaoCaoBieuMauKTTVDto Save(BaoCaoBieuMauKTTVDto dto)
        {
            // The reply is the service's dto, not a status string.
            return _service.Save(dto);
        }

        [Route("api/BaoCaoBieuMauKTTV/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BaoCaoBieuMauKTTVDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/BaoCaoBieuMauKTTV/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            // Both arguments bind from the query string because they are simple types; the
            // upload's success is the service's bool.
            return _service.Upload(Id, FolderName);
        }

        [Route("api/BaoCaoBieuMauKTTV/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName, string FolderName)
        {
            // The file is identified only by fileName and FolderName, both taken from the query
            // string.
            return _service.DeleteFile(fileName, FolderName);
        }
    }
}
