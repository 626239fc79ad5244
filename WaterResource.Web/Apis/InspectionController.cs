/*
 * Exposes InspectionService over HTTP: anonymous reads plus role-protected save, delete, upload
 * and delete-file routes. Listing is scoped by a ConstructionId on top of status, keyword and
 * paging. The two file routes take only an id or file name and a folder name as query-string
 * values and return the service's bool. Every action is a single forwarding call with no checks of
 * its own.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class InspectionController : ApiController
    {
        private InspectionService _service = new InspectionService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public InspectionController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/Inspection/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// ConstructionId comes first and narrows the list, and the rest mirrors the other list
        /// routes. How a zero ConstructionId is treated is left to the service.
        /// </summary>
        [HttpGet, Route("api/Inspection/list"), AllowAnonymous]
        public PageResponseDto<InspectionDto> GetAll(int ConstructionId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(ConstructionId, Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/Inspection/getbyid"), AllowAnonymous]
        public InspectionDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [HttpPost, Route("api/Inspection/save"), Authorize(Roles = "Administrators, Super Users")]
        public InspectionDto Save(InspectionDto dto)
        {
            return _service.Save(dto);
        }

        [HttpPost, Route("api/Inspection/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(InspectionDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// Only Id and FolderName are bound from the query string. The action reads no file content
        /// from the request itself, and the bool result comes from the service.
        /// </summary>
        [HttpPost, Route("api/Inspection/upload"), Authorize(Roles = "Administrators, Super Users")]
        public bool Upload(int Id, string FolderName)
        {
            return _service.Upload(Id, FolderName);
        }

        /// <summary>
        /// Passes the file name and folder name through unchanged. Both are client-supplied strings
        /// that reach the service as sent.
        /// </summary>
        [HttpPost, Route("api/Inspection/deletefile"), Authorize(Roles = "Administrators, Super Users")]
        public bool DeleteFile(string FileName, string FolderName)
        {
            return _service.DeleteFile(FileName, FolderName);
        }
    }
}
