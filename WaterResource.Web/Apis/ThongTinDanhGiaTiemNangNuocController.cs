/*
 * Routes requests for ThongTinDanhGiaTiemNangNuoc records under api/ThongTinDanhGiaTiemNangNuoc to
 * its service and returns what comes back. The read routes are open: a paged list filtered by
 * keyword and status, and a lookup by integer id. Save and delete take the full DTO from the POST
 * body, return the service's string, and are reachable only by users in Administrators or Super
 * Users.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ThongTinDanhGiaTiemNangNuocController : ApiController
    {
        private ThongTinDanhGiaTiemNangNuocService _service = new ThongTinDanhGiaTiemNangNuocService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ThongTinDanhGiaTiemNangNuocController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ThongTinDanhGiaTiemNangNuoc/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// PageIndex and PageSize pass through untouched, so the service decides whether the first
        /// page is 0 or 1.
        /// </summary>
        [Route("api/ThongTinDanhGiaTiemNangNuoc/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ThongTinDanhGiaTiemNangNuocDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/ThongTinDanhGiaTiemNangNuoc/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ThongTinDanhGiaTiemNangNuocDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/ThongTinDanhGiaTiemNangNuoc/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ThongTinDanhGiaTiemNangNuocDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/ThongTinDanhGiaTiemNangNuoc/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ThongTinDanhGiaTiemNangNuocDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
