/*
 * Passes HTTP requests straight to an AquiferService created with the controller and returns each
 * service result unchanged. The test, list and getbyid GET routes allow anonymous callers. The
 * save and delete POST routes need the Administrators or Super Users role.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class AquiferController : ApiController
    {
        private AquiferService _service = new AquiferService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public AquiferController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/Aquifer/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// The four simple-type arguments are bound from the query string and reach the service as
        /// given, with no range or null checks here.
        /// </summary>
        [HttpGet, Route("api/Aquifer/list"), AllowAnonymous]
        public PageResponseDto<AquiferDto> GetAll(bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/Aquifer/getbyid"), AllowAnonymous]
        public AquiferDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Web API splits Roles at commas and trims each name, so membership in either role is
        /// enough. The dto is read from the request body.
        /// </summary>
        [HttpPost, Route("api/Aquifer/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(AquiferDto dto)
        {           
            return _service.Save(dto);
        }

        [HttpPost, Route("api/Aquifer/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(AquiferDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
