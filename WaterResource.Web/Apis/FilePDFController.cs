/*
 * Publishes FilePDFService over HTTP. Records are addressed by a string Id together with a Type.
 * Besides listing, lookup, save and delete, it can upload a file or delete one by name. Every
 * action forwards to the service unchanged. Reads are anonymous, and the rest need the
 * Administrators or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class FilePDFController : ApiController
    {
        /// <summary>
        /// Built per controller instance, so per request by default.
        /// </summary>
        private FilePDFService _service = new FilePDFService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public FilePDFController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/FilePDF/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Lists by Type alone with no paging parameters, though the result is still wrapped in a
        /// PageResponseDto.
        /// </summary>
        [Route("api/FilePDF/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<FilePDFDto> List(int Type)
        {
            return _service.List(Type);
        }

        /// <summary>
        /// The Id here is a string, and it is paired with Type, so the same Id may be looked up
        /// under different Types.
        /// </summary>
        [Route("api/FilePDF/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public FilePDFDto GetById(string Id, int Type)
        {
            return _service.GetById(Id, Type);
        }

        [Route("api/FilePDF/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public FilePDFDto Save(FilePDFDto dto)
        {
            // Returns the FilePDFDto produced by the service.
            return _service.Save(dto);
        }

        [Route("api/FilePDF/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(FilePDFDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/FilePDF/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(string Id)
        {
            // Only the string Id is bound, from the query string; no file payload is an action
            // parameter.
            return _service.Upload(Id);
        }

        [Route("api/FilePDF/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName)
        {
            // fileName comes from the query string, and the service's bool is returned unchanged.
            return _service.DeleteFile(fileName);
        }
    }
}
