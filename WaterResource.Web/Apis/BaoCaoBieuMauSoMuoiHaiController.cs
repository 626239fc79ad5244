/*
 * Routes report requests to a BaoCaoBieuMauSoMuoiHaiService with the same shape as the other
 * numbered report controllers: paged, filtered listing, lookup by integer id, save and delete. The
 * list and lookup routes allow anonymous callers; changes require the Administrators or Super
 * Users role. Each method returns the service result unchanged.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoMuoiHaiController : ApiController
    {
        private BaoCaoBieuMauSoMuoiHaiService _service = new BaoCaoBieuMauSoMuoiHaiService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoMuoiHaiController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/BaoCaoBieuMauSoMuoiHai/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/BaoCaoBieuMauSoMuoiHai/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BaoCaoBieuMauSoMuoiHaiDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            // Keyword is a string, so it may arrive null when left out, and it reaches the service
            // as null.
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/BaoCaoBieuMauSoMuoiHai/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BaoCaoBieuMauSoMuoiHaiDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/BaoCaoBieuMauSoMuoiHai/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(BaoCaoBieuMauSoMuoiHaiDto dto)
        {
            // Save answers with the service's string rather than the saved dto.
            return _service.Save(dto);
        }

        [Route("api/BaoCaoBieuMauSoMuoiHai/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BaoCaoBieuMauSoMuoiHaiDto dto)
        {
            // The posted dto binds from the body; which fields identify the record is left to the
            // service.
            return _service.Delete(dto);
        }
    }
}
