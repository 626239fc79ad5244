/*
 * Serves rain data under api/RainData by handing every action to a RainDataService held for the
 * life of the controller. The list route takes a station code, a data type, a detail flag and
 * paging values, and passes them on in that order. Lookup, save and delete pass a single id or a
 * RainDataDto, and only save and delete require a role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class RainDataController : ApiController
    {
        private RainDataService _service = new RainDataService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public RainDataController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/RainData/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// All five query-string values reach the service untouched, and the service decides what
        /// isDetail changes in the result.
        /// </summary>
        [Route("api/RainData/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<RainDataDto> GetAll(string StationCode, string DataType, bool isDetail, int PageIndex, int PageSize)
        {
            return _service.GetAll(StationCode, DataType, isDetail, PageIndex, PageSize);
        }

        [Route("api/RainData/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public RainDataDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/RainData/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(RainDataDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/RainData/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(RainDataDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
