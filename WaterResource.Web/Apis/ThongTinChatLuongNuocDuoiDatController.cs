/*
 * Forwards ThongTinChatLuongNuocDuoiDat requests to its service: anonymous test, list and getbyid
 * GETs, plus save and delete POSTs for Administrators or Super Users. Its list is filtered by
 * basin, river and station codes and a status flag. It takes no keyword or paging arguments, even
 * though the result type is a PageResponseDto. Save and delete return the service's strings.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class ThongTinChatLuongNuocDuoiDatController : ApiController
    {
        private ThongTinChatLuongNuocDuoiDatService _service = new ThongTinChatLuongNuocDuoiDatService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ThongTinChatLuongNuocDuoiDatController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/ThongTinChatLuongNuocDuoiDat/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// BasinCode, RiverCode, StationId and Status are all bound from the query string. With no
        /// PageIndex or PageSize here, how much the page holds is fixed inside the service.
        /// </summary>
        [HttpGet, Route("api/ThongTinChatLuongNuocDuoiDat/list"), AllowAnonymous]
        public PageResponseDto<ThongTinChatLuongNuocDuoiDatDto> GetAll(int BasinCode, int RiverCode, int StationId, bool Status)
        {
            return _service.GetAll(BasinCode, RiverCode, StationId, Status);
        }

        [HttpGet, Route("api/ThongTinChatLuongNuocDuoiDat/getbyid"), AllowAnonymous]
        public ThongTinChatLuongNuocDuoiDatDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The dto is read from the body, and the service's string result is returned without
        /// inspection.
        /// </summary>
        [HttpPost, Route("api/ThongTinChatLuongNuocDuoiDat/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(ThongTinChatLuongNuocDuoiDatDto dto)
        {           
            return _service.Save(dto);
        }

        [HttpPost, Route("api/ThongTinChatLuongNuocDuoiDat/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(ThongTinChatLuongNuocDuoiDatDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
