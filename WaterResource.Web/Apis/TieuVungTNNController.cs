/*
 * Manages TieuVungTNN records under api/TieuVungTNN through a TieuVungTNNService. The list takes a
 * status flag, a keyword and an isDetail switch along with paging values, all forwarded in that
 * order. Lookup is by integer id, and save and delete post a TieuVungTNNDto and need one of two
 * roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class TieuVungTNNController : ApiController
    {
        private TieuVungTNNService _service = new TieuVungTNNService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public TieuVungTNNController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/TieuVungTNN/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// isDetail is passed to the service unchanged, and the service decides how it alters the
        /// returned records, as with the same flag in RainDataController.
        /// </summary>
        [Route("api/TieuVungTNN/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<TieuVungTNNDto> GetAll(bool Status, string Keyword, bool isDetail, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, isDetail, PageIndex, PageSize);
        }

        [Route("api/TieuVungTNN/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public TieuVungTNNDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/TieuVungTNN/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(TieuVungTNNDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/TieuVungTNN/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(TieuVungTNNDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
