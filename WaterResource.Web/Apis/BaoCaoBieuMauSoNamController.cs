/*
 * Routes HTTP calls for BaoCaoBieuMauSoNam records to BaoCaoBieuMauSoNamService, one call per
 * action. The test, list and getbyid GETs are marked AllowAnonymous. Save and delete are POSTs
 * restricted to Administrators or Super Users. Because each action only forwards its bound
 * arguments, changes to filtering, paging or persistence belong in the service, not here.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoNamController : ApiController
    {
        private BaoCaoBieuMauSoNamService _service = new BaoCaoBieuMauSoNamService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoNamController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoNam/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Filtering by Status and Keyword and slicing by PageIndex and PageSize all happen in the
        /// service. This action only binds those values from the query string.
        /// </summary>
        [HttpGet, Route("api/BaoCaoBieuMauSoNam/list"), AllowAnonymous]
        public PageResponseDto<BaoCaoBieuMauSoNamDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoNam/getbyid"), AllowAnonymous]
        public BaoCaoBieuMauSoNamDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The save result is a string here, unlike the catalogue controllers, whose Save returns
        /// the dto.
        /// </summary>
        [HttpPost, Route("api/BaoCaoBieuMauSoNam/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(BaoCaoBieuMauSoNamDto dto)
        {           
            return _service.Save(dto);
        }

        [HttpPost, Route("api/BaoCaoBieuMauSoNam/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(BaoCaoBieuMauSoNamDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
