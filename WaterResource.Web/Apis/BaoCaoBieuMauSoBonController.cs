/*
 * Publishes BaoCaoBieuMauSoBonService over HTTP with the same shape as the other report
 * controllers. There are anonymous GET routes for a test string, a paged list and a single record.
 * Save and delete are POST routes limited to Administrators or Super Users. Every action is a
 * single forwarding call, so behaviour on bad input is whatever the service does.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class BaoCaoBieuMauSoBonController : ApiController
    {
        private BaoCaoBieuMauSoBonService _service = new BaoCaoBieuMauSoBonService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BaoCaoBieuMauSoBonController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoBon/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [HttpGet, Route("api/BaoCaoBieuMauSoBon/list"), AllowAnonymous]
        public PageResponseDto<BaoCaoBieuMauSoBonDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        /// <summary>
        /// Id comes from the query string, and whatever the service yields for an unknown id is
        /// passed back as is.
        /// </summary>
        [HttpGet, Route("api/BaoCaoBieuMauSoBon/getbyid"), AllowAnonymous]
        public BaoCaoBieuMauSoBonDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// A caller outside both roles is rejected by the attribute before this body runs, so the
        /// service never sees the dto.
        /// </summary>
        [HttpPost, Route("api/BaoCaoBieuMauSoBon/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(BaoCaoBieuMauSoBonDto dto)
        {           
            return _service.Save(dto);
        }

        [HttpPost, Route("api/BaoCaoBieuMauSoBon/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(BaoCaoBieuMauSoBonDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
