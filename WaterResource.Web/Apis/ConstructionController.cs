/*
 * Serves construction records over HTTP by handing each request, unchanged, to a
 * ConstructionService that the controller creates. Web API builds a new controller for each
 * request, so each call also gets a fresh service. Anonymous callers can use the read routes:
 * test, list, count and getbyid. Save and delete need a signed-in user in the Administrators or
 * Super Users role. The controller adds no validation, paging or error handling, so results and
 * exceptions come straight from the service.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class ConstructionController : ApiController
    {
        private ConstructionService _service = new ConstructionService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ConstructionController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Construction/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Construction/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ConstructionDto> GetAll(int TypeOfConstructionId, int LicenseId, int ProvinceId, int DistrictId, int CommuneId, int BasinId, int StartDate, bool Status, int LicensingAuthorities, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(TypeOfConstructionId, LicenseId, ProvinceId, DistrictId, CommuneId, BasinId, StartDate, Status, LicensingAuthorities, Keyword, PageIndex, PageSize);
        }

        [Route("api/Construction/count")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<ConstructionDto> CountConstruction()
        {
            return _service.CountConstruction();
        }

        [Route("api/Construction/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public ConstructionDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// AuthorizeAttribute splits the role list on commas and trims each name, so a user in
        /// either role passes. An anonymous caller, or a user in neither role, gets 401
        /// Unauthorized.
        /// </summary>
        [Route("api/Construction/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public ConstructionDto Save(ConstructionDto dto)
        {
            // The DTO is a complex type, so it is read from the request body. This action returns
            // the saved DTO from the service rather than a status string.
            return _service.Save(dto);
        }

        [Route("api/Construction/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(ConstructionDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
