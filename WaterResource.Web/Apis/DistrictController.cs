/*
 * Provides read access and edits for districts by passing each call to a DistrictService. Read
 * routes allow anonymous access. Save and delete carry Authorize without roles, so any
 * authenticated user may use them.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class DistrictController : ApiController
    {
        private DistrictService _service = new DistrictService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        [Route("api/District/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/District/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<DistrictDto> GetAll(int CityId, string CityCode, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(CityId, CityCode, Keyword, PageIndex, PageSize);
        }

        [Route("api/District/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public DistrictDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/District/save")]
        [Authorize]
        [HttpPost]
        public string Save(DistrictDto dto)
        {
            // The DTO comes from the request body, and the returned string is the service's own
            // message.
            return _service.Save(dto);
        }

        [Route("api/District/delete")]
        [Authorize]
        [HttpPost]
        public string Delete(DistrictDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
