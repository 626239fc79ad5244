/*
 * Handles document-type lookups and edits by forwarding each request to a DocTypeService.
 * Anonymous callers may read. Saving and deleting need the Administrators or Super Users role, and
 * the status string from the service is passed back as the response.
 */
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class DocTypeController : ApiController
    {
        private DocTypeService _service = new DocTypeService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DocTypeController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/DocType/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/DocType/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<DocTypeDto> GetAll(int Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/DocType/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public DocTypeDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Users in either listed role may save; anyone else is refused before the service runs.
        /// </summary>
        [Route("api/DocType/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(DocTypeDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/DocType/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(DocTypeDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
