/*
 * Forwards license-fee requests to LicenseFeeService, with anonymous GETs and POSTs limited to
 * Administrators or Super Users. The list takes the most filters of these controllers:
 * LicensingAuthorities, a StartYear to EndYear range, status, keyword and paging. Save ties the
 * body dto to a LicenseId given in the query string. Delete, upload and delete-file all return
 * bools from the service.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class LicenseFeeController : ApiController
    {
        private LicenseFeeService _service = new LicenseFeeService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicenseFeeController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/LicenseFee/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// All seven arguments are simple types bound from the query string. Whether StartYear may
        /// exceed EndYear is not checked here.
        /// </summary>
        [HttpGet, Route("api/LicenseFee/list"), AllowAnonymous]
        public PageResponseDto<LicenseFeeDto> GetAll(int LicensingAuthorities, int StartYear, int EndYear, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(LicensingAuthorities, StartYear, EndYear, Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/LicenseFee/getbyid"), AllowAnonymous]
        public LicenseFeeDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Web API reads the complex dto from the body and the simple LicenseId from the query
        /// string, and both go to the service together.
        /// </summary>
        [HttpPost, Route("api/LicenseFee/save"), Authorize(Roles = "Administrators, Super Users")]
        public LicenseFeeDto Save(LicenseFeeDto dto, int LicenseId)
        {
            return _service.Save(dto, LicenseId);
        }

        /// <summary>
        /// Returns a bool, unlike the string returned by delete routes elsewhere.
        /// </summary>
        [HttpPost, Route("api/LicenseFee/delete"), Authorize(Roles = "Administrators, Super Users")]
        public bool Delete(LicenseFeeDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// Id and Name are query-string values handed to the service. No file data is bound by this
        /// action.
        /// </summary>
        [HttpPost, Route("api/LicenseFee/upload"), Authorize(Roles = "Administrators, Super Users")]
        public bool Upload(int Id, string Name)
        {
            return _service.Upload(Id, Name);
        }

        /// <summary>
        /// Takes only a file name, with no folder argument, unlike the inspection controller's
        /// delete-file route.
        /// </summary>
        [HttpPost, Route("api/LicenseFee/deletefile"), Authorize(Roles = "Administrators, Super Users")]
        public bool DeleteFile(string FileName)
        {
            return _service.DeleteFile(FileName);
        }
    }
}
