/*
 * Publishes OzonInformationService over HTTP: listing, lookup, save, delete, upload by record Id
 * and file deletion. Each action forwards to the service and returns its value unchanged. Reads
 * are anonymous, and the rest need the Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class OzonInformationController : ApiController
    {
        /// <summary>
        /// Built per controller instance, so each request uses its own service by default.
        /// </summary>
        private OzonInformationService _service = new OzonInformationService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public OzonInformationController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/OzonInformation/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Keyword and Status filter, and PageIndex/PageSize page, all bound by name from the query
        /// string.
        /// </summary>
        [Route("api/OzonInformation/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<OzonInformationDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/OzonInformation/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public OzonInformationDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Returns the DTO the service hands back after saving.
        /// </summary>
        [Route("api/OzonInformation/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public OzonInformationDto Save(OzonInformationDto dto)
        {
            return _service.Save(dto);
        }

        /// <summary>
        /// Unlike most delete actions, this one returns a DTO from the service rather than a string
        /// or bool.
        /// </summary>
        [Route("api/OzonInformation/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public OzonInformationDto Delete(OzonInformationDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/OzonInformation/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id)
        {
            // Only the Id is bound, from the query string; the action takes no file content or
            // folder name.
            return _service.Upload(Id);
        }

        /// <summary>
        /// FolderName is an int here and is bound from the query string, so a non-numeric value
        /// cannot bind to it. The service's bool is returned.
        /// </summary>
        [Route("api/OzonInformation/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(int FolderName)
        {
            return _service.DeleteFile(FolderName);
        }
    }
}
