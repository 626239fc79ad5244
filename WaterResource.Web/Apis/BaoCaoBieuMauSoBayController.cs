/*
 * Routes report requests to a BaoCaoBieuMauSoBayService: a list filtered by status and keyword
 * with paging, lookup by integer id, save and delete. Reads are anonymous; save and delete need
 * the Administrators or Super Users role. Unlike the KTTV report controller, it has no file
 * routes, and Save returns a string.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoBayController : ApiController
    {
        private BaoCaoBieuMauSoBayService _service = new BaoCaoBieuMauSoBayService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoBayController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/BaoCaoBieuMauSoBay/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/BaoCaoBieuMauSoBay/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BaoCaoBieuMauSoBayDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            // Status is a non-nullable bool, so every call filters on one value and cannot ask for
            // both states at once.
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/BaoCaoBieuMauSoBay/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BaoCaoBieuMauSoBayDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/BaoCaoBieuMauSoBay/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(BaoCaoBieuMauSoBayDto dto)
        {
            // The dto comes from the request body, and the service's string result is returned as
            // is.
            return _service.Save(dto);
        }

        [Route("api/BaoCaoBieuMauSoBay/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BaoCaoBieuMauSoBayDto dto)
        {
            // A delete posts the whole dto, not just an id.
            return _service.Delete(dto);
        }
    }
}
