/*
 * Publishes GreenhouseGasService over HTTP: keyword/status listing, lookup, save, delete, and file
 * upload or deletion. The file actions take no folder name. Each action forwards to the service
 * and returns its result unchanged. Anonymous callers can read, and writes need the Administrators
 * or Super Users role.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class GreenhouseGasController : ApiController
    {
        /// <summary>
        /// Created per controller instance, so a new service serves each request by default.
        /// </summary>
        private GreenhouseGasService _service = new GreenhouseGasService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public GreenhouseGasController()
        {
            Authorize.Roles = "Admin";
        }

        /// <summary>
        /// Gives back a constant string without calling the service.
        /// </summary>
        [Route("api/GreenhouseGas/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// Keyword comes before Status in this signature, but both are bound by name from the query
        /// string, so their order in the URL does not matter.
        /// </summary>
        [Route("api/GreenhouseGas/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<GreenhouseGasDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, Status, PageIndex, PageSize);
        }

        [Route("api/GreenhouseGas/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public GreenhouseGasDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Responds with the DTO returned by the service.
        /// </summary>
        [Route("api/GreenhouseGas/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public GreenhouseGasDto Save(GreenhouseGasDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/GreenhouseGas/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(GreenhouseGasDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/GreenhouseGas/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id)
        {
            // Only the record Id is passed, from the query string; no folder name or file content
            // is an action parameter.
            return _service.Upload(Id);
        }

        [Route("api/GreenhouseGas/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string fileName)
        {
            // Deletes by file name alone, read from the query string, and returns the service's
            // bool.
            return _service.DeleteFile(fileName);
        }
    }
}
