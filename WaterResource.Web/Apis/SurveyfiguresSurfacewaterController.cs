/*
 * Exposes surface water survey figures under api/SurveyfiguresSurfacewater, forwarding requests to
 * a SurveyfiguresSurfacewaterService. Anonymous callers may list records with keyword, status and
 * paging, or fetch one by id. Save, which returns the DTO from the service, and delete, which
 * returns a string, are POST routes limited to two roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class SurveyfiguresSurfacewaterController : ApiController
    {
        private SurveyfiguresSurfacewaterService _service = new SurveyfiguresSurfacewaterService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public SurveyfiguresSurfacewaterController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/SurveyfiguresSurfacewater/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/SurveyfiguresSurfacewater/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<SurveyfiguresSurfacewaterDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/SurveyfiguresSurfacewater/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public SurveyfiguresSurfacewaterDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The posted DTO is read from the body, because Web API binds complex types there by
        /// default, and the object the service returns becomes the response.
        /// </summary>
        [Route("api/SurveyfiguresSurfacewater/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public SurveyfiguresSurfacewaterDto Save(SurveyfiguresSurfacewaterDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/SurveyfiguresSurfacewater/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(SurveyfiguresSurfacewaterDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
