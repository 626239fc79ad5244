/*
 * Publishes MiningPurposeService over HTTP. Purposes can be listed under a license and a
 * construction, fetched, saved and deleted. Each action forwards to the service unchanged. Reads
 * are anonymous, and writes need the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class MiningPurposeController : ApiController
    {
        /// <summary>
        /// Created per controller instance, so service state is not shared across requests by
        /// default.
        /// </summary>
        private MiningPurposeService _service = new MiningPurposeService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public MiningPurposeController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/MiningPurpose/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// LicenseId and ConstructionId both scope the list, Status and Keyword filter it, and
        /// PageIndex/PageSize page it. All are bound from the query string.
        /// </summary>
        [Route("api/MiningPurpose/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<MiningPurposeDto> GetAll(int LicenseId, int ConstructionId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(LicenseId, ConstructionId, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/MiningPurpose/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public MiningPurposeDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Responds with the DTO from the service.
        /// </summary>
        [Route("api/MiningPurpose/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public MiningPurposeDto Save(MiningPurposeDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// The DTO is bound from the body, and the service's string is the response.
        /// </summary>
        [Route("api/MiningPurpose/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(MiningPurposeDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
