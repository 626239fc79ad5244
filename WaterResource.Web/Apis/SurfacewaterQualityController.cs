/*
 * Serves surface water quality records under api/SurfacewaterQuality, delegating to a
 * SurfacewaterQualityService. The list takes only a LimitType string and has no paging arguments,
 * so any page limits come from the service. Lookup is by id, and save and delete need one of two
 * roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class SurfacewaterQualityController : ApiController
    {
        private SurfacewaterQualityService _service = new SurfacewaterQualityService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public SurfacewaterQualityController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/SurfacewaterQuality/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// LimitType is read from the query string and passed through unchecked, so any filtering
        /// by it happens in the service.
        /// </summary>
        [Route("api/SurfacewaterQuality/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<SurfacewaterQualityDto> GetAll(string LimitType)
        {
            return _service.GetAll(LimitType);
        }

        [Route("api/SurfacewaterQuality/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public SurfacewaterQualityDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/SurfacewaterQuality/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(SurfacewaterQualityDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/SurfacewaterQuality/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(SurfacewaterQualityDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
