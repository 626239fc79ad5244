/*
 * Serves the api/DataTransmission routes by calling DataTransmissionAccountService, so the route
 * prefix and the service and dto names differ. Reads are anonymous and writes need the
 * Administrators or Super Users role. The list adds a DataType filter ahead of the usual status,
 * keyword and paging arguments. Save returns the stored DataTransmissionAccountDto and delete
 * returns a string.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class DataTransmissionController : ApiController
    {
        private DataTransmissionAccountService _service = new DataTransmissionAccountService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public DataTransmissionController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/DataTransmission/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// DataType is passed first, then Status, Keyword and the paging pair, matching the order
        /// the service's GetAll takes them. All of them are bound from the query string.
        /// </summary>
        [HttpGet, Route("api/DataTransmission/list"), AllowAnonymous]
        public PageResponseDto<DataTransmissionAccountDto> GetAll(string DataType, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(DataType, Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/DataTransmission/getbyid"), AllowAnonymous]
        public DataTransmissionAccountDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Returns the dto the service hands back after saving, not a status message.
        /// </summary>
        [HttpPost, Route("api/DataTransmission/save"), Authorize(Roles = "Administrators, Super Users")]
        public DataTransmissionAccountDto Save(DataTransmissionAccountDto dto)
        {
            return _service.Save(dto);
        }

        [HttpPost, Route("api/DataTransmission/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(DataTransmissionAccountDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
