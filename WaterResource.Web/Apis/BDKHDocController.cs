/*
 * Routes document requests to a BDKHDocService: a list filtered by type, keyword and status with
 * paging, lookup by integer id, save, delete, and two file actions. Reads are anonymous, while
 * save, delete, upload and file deletion require the Administrators or Super Users role. Save
 * returns the dto the service gives back rather than a message string, unlike the role and user
 * controllers. Each method returns the service result without change.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class BDKHDocController : ApiController
    {
        private BDKHDocService _service = new BDKHDocService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public BDKHDocController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/BDKHDoc/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/BDKHDoc/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<BDKHDocDto> GetAll(int TypeId, string Keyword, bool Status, int PageIndex, int PageSize)
        {
            // TypeId, Status and the paging values are non-nullable, so the service always gets
            // concrete values and never null.
            return _service.GetAll(TypeId, Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/BDKHDoc/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public BDKHDocDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/BDKHDoc/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public BDKHDocDto Save(BDKHDocDto dto)
        {
            // The reply is the dto the service returns, so a client can read back what the service
            // produced.
            return _service.Save(dto);
        }

        [Route("api/BDKHDoc/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(BDKHDocDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/BDKHDoc/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            // Id and FolderName are simple types, so they bind from the query string even on this
            // POST; the method passes only these two values and returns the service's bool.
            return _service.Upload(Id, FolderName);
        }

        [Route("api/BDKHDoc/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName, string FolderName)
        {
            // Both names come from the query string, and the result is the service's bool, with no
            // error mapping here.
            return _service.DeleteFile(fileName, FolderName);
        }
    }
}
