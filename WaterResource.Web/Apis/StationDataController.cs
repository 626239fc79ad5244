/*
 * Provides read-only access to station data under api/StationData through a StationDataService,
 * filtered either by a time range or by a year. Both routes are open to anonymous callers and
 * return the service's paged result directly.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class StationDataController : ApiController
    {
        private StationDataService _service = new StationDataService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public StationDataController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/StationData/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// StartTime and EndTime arrive as doubles; the service determines their unit and whether
        /// the range ends are inclusive.
        /// </summary>
        [Route("api/StationData/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationDataDto> GetAll(string StationCode, double StartTime, double EndTime)
        {
            return _service.GetAll(StationCode, StartTime, EndTime);
        }

        [Route("api/StationData/getbyyear")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationDataDto> GetByYear(string StationCode, int Year)
        {
            return _service.GetByYear(StationCode, Year);
        }
    }
}
