/*
 * Serves ThongTinSoLuongNuocDuoiDat records under api/ThongTinSoLuongNuocDuoiDat by delegating to
 * its service. Its list takes the same basin code, river code, station id and status filters as
 * the ThongTinSoLuongNuocMat and ThongTinChatLuongNuocMat controllers, with no paging values, and
 * returns the service's paged wrapper. Lookup is by id, and the two write routes need one of two
 * roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ThongTinSoLuongNuocDuoiDatController : ApiController
    {
        private ThongTinSoLuongNuocDuoiDatService _service = new ThongTinSoLuongNuocDuoiDatService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ThongTinSoLuongNuocDuoiDatController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ThongTinSoLuongNuocDuoiDat/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/ThongTinSoLuongNuocDuoiDat/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ThongTinSoLuongNuocDuoiDatDto> GetAll(int BasinCode, int RiverCode, int StationId, bool Status)
        {
            return _service.GetAll(BasinCode, RiverCode, StationId, Status);
        }

        /// <summary>
        /// Id is an int from the query string, e.g. ?Id=12; the service decides what is returned
        /// when no record matches.
        /// </summary>
        [Route("api/ThongTinSoLuongNuocDuoiDat/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ThongTinSoLuongNuocDuoiDatDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/ThongTinSoLuongNuocDuoiDat/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ThongTinSoLuongNuocDuoiDatDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/ThongTinSoLuongNuocDuoiDat/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ThongTinSoLuongNuocDuoiDatDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
