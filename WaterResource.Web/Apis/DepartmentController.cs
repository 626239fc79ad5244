/*
 * Offers read and edit endpoints for departments, each a one-line pass-through to a
 * DepartmentService owned by the controller. Listing and single lookups are open to anonymous
 * callers. Save and delete need the Administrators or Super Users role, and both return the
 * service's string result.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class DepartmentController : ApiController
    {
        private DepartmentService _service = new DepartmentService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DepartmentController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Department/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Department/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<DepartmentDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, PageIndex, PageSize);
        }

        [Route("api/Department/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public DepartmentDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// A user in either listed role passes; everyone else is refused before Save runs.
        /// </summary>
        [Route("api/Department/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(DepartmentDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Department/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(DepartmentDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
