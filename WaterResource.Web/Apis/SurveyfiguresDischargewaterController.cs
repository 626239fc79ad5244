/*
 * Handles discharge water survey figures under api/SurveyfiguresDischargewater by passing each
 * call to a SurveyfiguresDischargewaterService. The list is filtered by keyword and status, with
 * paging. Save returns the DTO the service produces instead of a string, while delete still
 * returns a string. Both writes require the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class SurveyfiguresDischargewaterController : ApiController
    {
        private SurveyfiguresDischargewaterService _service = new SurveyfiguresDischargewaterService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public SurveyfiguresDischargewaterController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/SurveyfiguresDischargewater/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Keyword comes before Status here; query keys bind by name, so their order in the URL
        /// does not matter.
        /// </summary>
        [Route("api/SurveyfiguresDischargewater/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<SurveyfiguresDischargewaterDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/SurveyfiguresDischargewater/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public SurveyfiguresDischargewaterDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The response body is the SurveyfiguresDischargewaterDto returned by the service,
        /// serialized by Web API's formatter, not a status message.
        /// </summary>
        [Route("api/SurveyfiguresDischargewater/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public SurveyfiguresDischargewaterDto Save(SurveyfiguresDischargewaterDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/SurveyfiguresDischargewater/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(SurveyfiguresDischargewaterDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
