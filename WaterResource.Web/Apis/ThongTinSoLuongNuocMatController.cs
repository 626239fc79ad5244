/*
 * Routes requests under api/ThongTinSoLuongNuocMat to a ThongTinSoLuongNuocMatService and returns
 * its results unchanged. Anonymous callers can list records by basin, river, station and status,
 * or fetch one by id. Posting a ThongTinSoLuongNuocMatDto to save or delete requires membership in
 * Administrators or Super Users.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ThongTinSoLuongNuocMatController : ApiController
    {
        private ThongTinSoLuongNuocMatService _service = new ThongTinSoLuongNuocMatService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        /// <summary>
        /// Runs for each new controller instance and only sets the role name on the Authorize
        /// field.
        /// </summary>
        public ThongTinSoLuongNuocMatController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/ThongTinSoLuongNuocMat/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/ThongTinSoLuongNuocMat/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ThongTinSoLuongNuocMatDto> GetAll(int BasinCode, int RiverCode, int StationId, bool Status)
        {
            return _service.GetAll(BasinCode, RiverCode, StationId, Status);
        }

        [Route("api/ThongTinSoLuongNuocMat/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ThongTinSoLuongNuocMatDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Both write routes return the service's string unchanged as the response body.
        /// </summary>
        [Route("api/ThongTinSoLuongNuocMat/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(ThongTinSoLuongNuocMatDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/ThongTinSoLuongNuocMat/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ThongTinSoLuongNuocMatDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
