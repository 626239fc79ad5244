/*
 * Gives HTTP access to DanhMucAoHoService with anonymous read routes and role-protected write
 * routes. Each action makes one service call with its bound arguments and returns the result
 * unchanged. Save hands back a DanhMucAoHoDto rather than a message. Delete returns a string.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class DanhMucAoHoController : ApiController
    {
        private DanhMucAoHoService _service = new DanhMucAoHoService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DanhMucAoHoController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/DanhMucAoHo/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [HttpGet, Route("api/DanhMucAoHo/list"), AllowAnonymous]
        public PageResponseDto<DanhMucAoHoDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/DanhMucAoHo/getbyid"), AllowAnonymous]
        public DanhMucAoHoDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Returns the dto produced by the service, so a client can read back whatever the service
        /// filled in during the save. Requires the Administrators or Super Users role.
        /// </summary>
        [HttpPost, Route("api/DanhMucAoHo/save"), Authorize(Roles = "Administrators, Super Users")]
        public DanhMucAoHoDto Save(DanhMucAoHoDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// Delete still returns a string, so the two write routes give different result types.
        /// </summary>
        [HttpPost, Route("api/DanhMucAoHo/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(DanhMucAoHoDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
