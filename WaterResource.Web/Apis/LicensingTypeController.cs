/*
 * Manages licensing types by passing each request straight to a LicensingTypeService. Reading is
 * open to anonymous callers. Saving and deleting need the Administrators or Super Users role, and
 * both return the string the service produces.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class LicensingTypeController : ApiController
    {
        private LicensingTypeService _service = new LicensingTypeService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicensingTypeController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/LicensingType/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/LicensingType/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<LicensingTypeDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, PageIndex, PageSize);
        }

        [Route("api/LicensingType/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public LicensingTypeDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/LicensingType/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(LicensingTypeDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/LicensingType/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(LicensingTypeDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
