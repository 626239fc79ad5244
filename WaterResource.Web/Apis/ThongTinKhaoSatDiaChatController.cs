/*
 * Forwards requests under api/ThongTinKhaoSatDiaChat to a service of the same name, one per
 * controller instance. The list narrows results by an integer TieuVung, a keyword and a status,
 * then pages them. Lookup is by id, and save and delete post the DTO, return a string and are
 * guarded by role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ThongTinKhaoSatDiaChatController : ApiController
    {
        private ThongTinKhaoSatDiaChatService _service = new ThongTinKhaoSatDiaChatService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ThongTinKhaoSatDiaChatController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ThongTinKhaoSatDiaChat/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// TieuVung comes first, as an int, ahead of the text and paging values, e.g.
        /// ?TieuVung=3&amp;Keyword=a&amp;Status=true&amp;PageIndex=1&amp;PageSize=20.
        /// </summary>
        [Route("api/ThongTinKhaoSatDiaChat/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ThongTinKhaoSatDiaChatDto> GetAll(int TieuVung, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(TieuVung, Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/ThongTinKhaoSatDiaChat/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ThongTinKhaoSatDiaChatDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/ThongTinKhaoSatDiaChat/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ThongTinKhaoSatDiaChatDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/ThongTinKhaoSatDiaChat/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ThongTinKhaoSatDiaChatDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
