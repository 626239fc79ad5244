/*
 * Forwards requests for DanhMucSongNoiTinh records to DanhMucSongNoiTinhService. Test, list and
 * getbyid are GETs open to anonymous callers. Save and delete are POSTs for Administrators or
 * Super Users only. Save returns the service's DanhMucSongNoiTinhDto and delete a string. Neither
 * result is inspected here, and the controller keeps no state of its own beyond the service
 * instance.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class DanhMucSongNoiTinhController : ApiController
    {
        private DanhMucSongNoiTinhService _service = new DanhMucSongNoiTinhService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DanhMucSongNoiTinhController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/DanhMucSongNoiTinh/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Query-string values go to the service unchanged. A missing Keyword binds as null, and
        /// how null is treated is up to the service.
        /// </summary>
        [HttpGet, Route("api/DanhMucSongNoiTinh/list"), AllowAnonymous]
        public PageResponseDto<DanhMucSongNoiTinhDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/DanhMucSongNoiTinh/getbyid"), AllowAnonymous]
        public DanhMucSongNoiTinhDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The dto comes from the request body, and the dto the service returns is sent back as the
        /// response.
        /// </summary>
        [HttpPost, Route("api/DanhMucSongNoiTinh/save"), Authorize(Roles = "Administrators, Super Users")]
        public DanhMucSongNoiTinhDto Save(DanhMucSongNoiTinhDto dto)
        {
            return _service.Save(dto);
        }

        [HttpPost, Route("api/DanhMucSongNoiTinh/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(DanhMucSongNoiTinhDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
