/*
 * Handles licence file entries through a LicenseFileService, with anonymous listing and lookup.
 * Save and delete need the Administrators or Super Users role, and both return the service's
 * status string.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class LicenseFileController : ApiController
    {
        private LicenseFileService _service = new LicenseFileService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicenseFileController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/LicenseFile/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/LicenseFile/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<LicenseFileDto> GetAll(int PortalId, int LicensingTypeId, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll( PortalId,  LicensingTypeId, Keyword, PageIndex, PageSize);
        }

        [Route("api/LicenseFile/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public LicenseFileDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/LicenseFile/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(LicenseFileDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/LicenseFile/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(LicenseFileDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
