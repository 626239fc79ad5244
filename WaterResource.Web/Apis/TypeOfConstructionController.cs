/*
 * Manages construction types by forwarding each request to a TypeOfConstructionService. Read
 * routes, including a separate getsingle lookup that takes an IssueState alongside the Id, allow
 * anonymous callers. Save and delete need the Administrators or Super Users role, and both return
 * the service's status string.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class TypeOfConstructionController : ApiController
    {
        private TypeOfConstructionService _service = new TypeOfConstructionService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public TypeOfConstructionController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/TypeOfConstruction/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/TypeOfConstruction/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<TypeOfConstructionDto> GetAll(int ParentId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(ParentId, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/TypeOfConstruction/getsingle")]
        [AllowAnonymous]
        [HttpGet]
        public TypeOfConstructionDto GetSingle(int Id, int IssueState)
        {
            return _service.GetSingle(Id, IssueState);
        }

        [Route("api/TypeOfConstruction/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public TypeOfConstructionDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/TypeOfConstruction/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(TypeOfConstructionDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/TypeOfConstruction/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(TypeOfConstructionDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
