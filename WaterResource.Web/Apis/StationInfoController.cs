/*
 * Exposes station info records under api/StationInfo, with each action forwarding to a
 * StationInfoService. The list narrows results by portal id, station id, status and keyword, and
 * pages with PageIndex and PageSize. Lookup is by integer id, and save and delete take a
 * StationInfoDto from the request body.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class StationInfoController : ApiController
    {
        private StationInfoService _service = new StationInfoService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public StationInfoController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/StationInfo/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/StationInfo/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationInfoDto> GetAll(int PortalId, int StationId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(PortalId, StationId, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/StationInfo/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public StationInfoDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/StationInfo/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(StationInfoDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// The whole DTO is posted for a delete; the service decides which of its fields identify
        /// the record.
        /// </summary>
        [Route("api/StationInfo/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(StationInfoDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
