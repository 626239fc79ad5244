/*
 * Exposes BaoCaoBieuMauSoMotService as five routes under api/BaoCaoBieuMauSoMot. Anonymous GETs
 * return a test string, a page of records or one record by id. Role-protected POSTs save or delete
 * a record passed in the body. The controller holds no state beyond its service instance and adds
 * no checks, so every rule about the data lives in the service.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoMotController : ApiController
    {
        /// <summary>
        /// A new service is constructed along with each controller instance rather than injected.
        /// </summary>
        private BaoCaoBieuMauSoMotService _service = new BaoCaoBieuMauSoMotService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoMotController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoMot/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoMot/list"), AllowAnonymous]
        public PageResponseDto<BaoCaoBieuMauSoMotDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoMot/getbyid"), AllowAnonymous]
        public BaoCaoBieuMauSoMotDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [HttpPost, Route("api/BaoCaoBieuMauSoMot/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(BaoCaoBieuMauSoMotDto dto)
        {           
            return _service.Save(dto);
        }

        /// <summary>
        /// Only callers in Administrators or Super Users get through, and the returned string comes
        /// from the service unchanged.
        /// </summary>
        [HttpPost, Route("api/BaoCaoBieuMauSoMot/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(BaoCaoBieuMauSoMotDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
