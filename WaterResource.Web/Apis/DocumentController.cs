/*
 * Exposes document records and their files through a DocumentService created with the controller.
 * Listing and lookup are anonymous. Saving, deleting, uploading and removing files all need the
 * Administrators or Super Users role. Upload and DeleteFile work on files in a named folder and
 * report success as a bool from the service, while Save returns the stored DTO.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class DocumentController : ApiController
    {
        private DocumentService _service = new DocumentService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DocumentController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Document/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Document/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<DocumentDto> GetAll(int TypeId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(TypeId, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/Document/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public DocumentDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/Document/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public DocumentDto Save(DocumentDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Document/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(DocumentDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/Document/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            return _service.Upload(Id, FolderName);
        }

        [Route("api/Document/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string FileName, string FolderName)
        {
            return _service.DeleteFile(FileName, FolderName);
        }
    }
}
