/*
 * Forwards list, lookup, save and delete requests to BaoCaoBieuMauSoHaiService without adding
 * logic of its own. The GET routes skip authorization through AllowAnonymous. The POST routes
 * admit only users in the Administrators or Super Users role. Results, including the string
 * messages from save and delete, are serialized exactly as the service returns them.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoHaiController : ApiController
    {
        private BaoCaoBieuMauSoHaiService _service = new BaoCaoBieuMauSoHaiService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoHaiController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoHai/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Status, Keyword, PageIndex and PageSize are bound from the query string. Limits on page
        /// size or a zero-based index, if any, are set by the service.
        /// </summary>
        [HttpGet, Route("api/BaoCaoBieuMauSoHai/list"), AllowAnonymous]
        public PageResponseDto<BaoCaoBieuMauSoHaiDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoHai/getbyid"), AllowAnonymous]
        public BaoCaoBieuMauSoHaiDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The dto is bound from the request body, and the string result is returned unchanged.
        /// </summary>
        [HttpPost, Route("api/BaoCaoBieuMauSoHai/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(BaoCaoBieuMauSoHaiDto dto)
        {           
            return _service.Save(dto);
        }

        [HttpPost, Route("api/BaoCaoBieuMauSoHai/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(BaoCaoBieuMauSoHaiDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
