/*
 * Maps each BaoCaoBieuMauSoBa route one to one onto BaoCaoBieuMauSoBaService. Reads are anonymous,
 * and writes need the Administrators or Super Users role. Nothing is validated or converted in
 * between, so paging, keyword handling and the strings returned by save and delete all come from
 * the service.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoBaController : ApiController
    {
        private BaoCaoBieuMauSoBaService _service = new BaoCaoBieuMauSoBaService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoBaController()
        {
            Authorize.Roles = "Admin";
        }

        /// <summary>
        /// Returns a constant without calling the service, so a reply only shows that the route
        /// reaches this controller.
        /// </summary>
        [HttpGet, Route("api/BaoCaoBieuMauSoBa/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoBa/list"), AllowAnonymous]
        public PageResponseDto<BaoCaoBieuMauSoBaDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoBa/getbyid"), AllowAnonymous]
        public BaoCaoBieuMauSoBaDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [HttpPost, Route("api/BaoCaoBieuMauSoBa/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(BaoCaoBieuMauSoBaDto dto)
        {           
            return _service.Save(dto);
        }

        /// <summary>
        /// Takes a whole dto from the body rather than an id, and leaves it to the service to pick
        /// the record from it.
        /// </summary>
        [HttpPost, Route("api/BaoCaoBieuMauSoBa/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(BaoCaoBieuMauSoBaDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
