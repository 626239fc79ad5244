/*
 * Handles ThongTinChatLuongNuocMat records under api/ThongTinChatLuongNuocMat through a service of
 * the same name. The list filters by basin code, river code, station id and status and takes no
 * paging values, so any page size comes from the service. Lookup, save and delete follow the usual
 * id and DTO pattern, and the write routes are limited to two roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ThongTinChatLuongNuocMatController : ApiController
    {
        private ThongTinChatLuongNuocMatService _service = new ThongTinChatLuongNuocMatService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ThongTinChatLuongNuocMatController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ThongTinChatLuongNuocMat/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// All four filters come from the query string as integers or a bool, e.g.
        /// ?BasinCode=2&amp;RiverCode=5&amp;StationId=10&amp;Status=true.
        /// </summary>
        [Route("api/ThongTinChatLuongNuocMat/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ThongTinChatLuongNuocMatDto> GetAll(int BasinCode, int RiverCode, int StationId, bool Status)
        {
            return _service.GetAll(BasinCode, RiverCode, StationId, Status);
        }

        [Route("api/ThongTinChatLuongNuocMat/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ThongTinChatLuongNuocMatDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/ThongTinChatLuongNuocMat/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ThongTinChatLuongNuocMatDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/ThongTinChatLuongNuocMat/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ThongTinChatLuongNuocMatDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
