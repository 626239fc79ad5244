/*
 * Routes report requests to a BaoCaoBieuMauSoTamService: a paged list filtered by status and
 * keyword, lookup by integer id, save and delete. Reads are anonymous, and save and delete require
 * the Administrators or Super Users role. The controller adds no checks of its own and hands back
 * whatever the service returns.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoTamController : ApiController
    {
        private BaoCaoBieuMauSoTamService _service = new BaoCaoBieuMauSoTamService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoTamController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/BaoCaoBieuMauSoTam/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/BaoCaoBieuMauSoTam/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BaoCaoBieuMauSoTamDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            // The paging values pass straight through; nothing here guards against a zero or
            // negative PageSize.
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/BaoCaoBieuMauSoTam/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BaoCaoBieuMauSoTamDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/BaoCaoBieuMauSoTam/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(BaoCaoBieuMauSoTamDto dto)
        {
            // Body-bound dto in, service string out.
            return _service.Save(dto);
        }

        [Route("api/BaoCaoBieuMauSoTam/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BaoCaoBieuMauSoTamDto dto)
        {
            // Delete takes the whole dto from the request body.
            return _service.Delete(dto);
        }
    }
}
