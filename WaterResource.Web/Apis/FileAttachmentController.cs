/*
 * Publishes FileAttachmentService over HTTP for attachments tied to a document. Callers can list
 * them paged or in full, fetch, save and delete records. Other actions upload files, store a
 * document's posted files, manage folders and convert Word to PDF. Each action only forwards its
 * arguments to the service and returns the result unchanged. Listing and lookup are anonymous, and
 * every mutating or file-system action needs the Administrators or Super Users role.
 */
using System.Collections.Generic;
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class FileAttachmentController : ApiController
    {
        /// <summary>
        /// Constructed per controller instance, so each request uses its own service by default.
        /// </summary>
        private FileAttachmentService _service = new FileAttachmentService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public FileAttachmentController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/FileAttachment/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Paged listing for one document. It shares the method name GetAll with the listall action
        /// below, which C# allows because the parameter lists differ, and attribute routing gives
        /// each overload its own URL.
        /// </summary>
        [Route("api/FileAttachment/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<FileAttachmentDto> GetAll(int DocumentId, int PageIndex, int PageSize)
        {
            return _service.GetAll(DocumentId, PageIndex, PageSize);
        }

        /// <summary>
        /// Reached through api/FileAttachment/listall. It takes only DocumentId and calls the
        /// service overload that has no paging arguments.
        /// </summary>
        [Route("api/FileAttachment/listall")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<FileAttachmentDto> GetAll(int DocumentId)
        {
            return _service.GetAll(DocumentId);
        }

        [Route("api/FileAttachment/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public FileAttachmentDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The attachment DTO comes from the request body, and the service's string is returned.
        /// </summary>
        [Route("api/FileAttachment/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Save(FileAttachmentDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/FileAttachment/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(FileAttachmentDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/FileAttachment/uploadfile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string UploadFile(FileAttachmentDto dto)
        {
            // Unlike the other upload actions, this one takes a DTO bound from the request body
            // and returns the service's string rather than a bool.
            return _service.UploadFile(dto);
        }

        /// <summary>
        /// DocumentId, PortalId and AttachmentType are bound from the query string. AttachmentType
        /// is a byte, so it accepts only values from 0 to 255. The list of DTOs from the service is
        /// returned as is.
        /// </summary>
        [Route("api/FileAttachment/postdocumentfile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public List<FileAttachmentDto> PostDocumentFile(int DocumentId, int PortalId, byte AttachmentType)
        {
            return _service.PostDocumentFile(DocumentId, PortalId, AttachmentType);
        }

        /// <summary>
        /// folderName is read from the query string and handed to the service, and its string reply
        /// becomes the response.
        /// </summary>
        [Route("api/FileAttachment/deletefolder")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string DeleteFolder(string folderName)
        {
            return _service.DeleteFolder(folderName);
        }

        [Route("api/FileAttachment/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string DeleteFile(string fileName)
        {
            return _service.DeleteFile(fileName);
        }

        /// <summary>
        /// Route spelling "creatfolder" is part of the URL clients must call. Both folder names
        /// come from the query string, and the service returns a list of strings.
        /// </summary>
        [Route("api/FileAttachment/creatfolder")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public List<string> CreateFolder(string curentFolder, string newFolderName)
        {
            return _service.CreateFolder(curentFolder, newFolderName);
        }

        [Route("api/FileAttachment/convertwordtopdf")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string ConvertWordToPdf(string StudentCode)
        {
            // StudentCode from the query string is the only input passed to the service's
            // conversion, and its string result is returned.
            return _service.ConvertWordToPdf(StudentCode);
        }
    }
}
