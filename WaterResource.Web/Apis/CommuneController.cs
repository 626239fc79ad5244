/*
 * Publishes CommuneService over HTTP. The list is filtered by district and by city and district
 * codes. Every action forwards to the service and returns its result unchanged. Reads are
 * anonymous, while save and delete require the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class CommuneController : ApiController
    {
        /// <summary>
        /// Instantiated per controller, therefore per request by default.
        /// </summary>
        private CommuneService _service = new CommuneService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public CommuneController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Commune/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// DistrictId, CityCode, DistrictCode and Keyword are all bound from the query string and
        /// passed as filters. There is no Status filter on this list.
        /// </summary>
        [Route("api/Commune/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<CommuneDto> GetAll(int DistrictId, string CityCode, string DistrictCode, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(DistrictId, CityCode, DistrictCode, Keyword, PageIndex, PageSize);
        }

        [Route("api/Commune/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public CommuneDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Save and delete both return the service's string result, and the DTO is bound from the
        /// request body.
        /// </summary>
        [Route("api/Commune/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(CommuneDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Commune/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(CommuneDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
