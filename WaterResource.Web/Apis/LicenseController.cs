/*
 * Serves licence records, counts and chart statistics, plus licence file handling, by forwarding
 * each call to a LicenseService created with the controller. Reads, counts and chart data are open
 * to anonymous callers. Save, delete, upload and file removal need the Administrators or Super
 * Users role. The chart route returns a Task, so Web API waits for the service's asynchronous
 * result before writing the response. Every other action runs synchronously.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Threading.Tasks;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class LicenseController : ApiController
    {
        private LicenseService _service = new LicenseService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public LicenseController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/License/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/License/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<LicenseDto> GetAll(int ParentId, int ConstructionId, int BusinessId, int LicensingTypeId, int TypeOfConstructionId,
            int StartYear, int EndYear,
            int DistrictId, int BasinId, int AquiferId,
            int Effect, int LicensingAuthorities,
            bool isDetail, bool Status,
            string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(ParentId, ConstructionId, BusinessId, LicensingTypeId, TypeOfConstructionId, StartYear, EndYear, DistrictId, BasinId, AquiferId, Effect, LicensingAuthorities, isDetail, Status, Keyword, PageIndex, PageSize);
        }

        [Route("api/License/count")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<LicenseDto> CountLicense()
        {
            return _service.CountLicense();
        }

        [Route("api/License/count-for-chart")]
        [AllowAnonymous]
        [HttpGet]
        public Task<LicenseStatisticsDto> CountLicenseForChart(
            int ConstructionId, int BusinessId, int LicensingTypeId, int TypeOfConstructionId,
            int StartYear, int EndYear,
            int DistrictId, int BasinId, int AquiferId,
            int Effect, int LicensingAuthorities)
        {
            return _service.CountLicenseForChart(ConstructionId, BusinessId, LicensingTypeId, TypeOfConstructionId, StartYear, EndYear, DistrictId, BasinId, AquiferId, Effect, LicensingAuthorities);
        }

        [Route("api/License/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public LicenseDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        [Route("api/License/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public LicenseDto Save(LicenseDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/License/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(LicenseDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// upload file
        /// </summary>
        [Route("api/License/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName, string Name)
        {
            return _service.Upload(Id, FolderName, Name);
        }

        [Route("api/License/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string FileName1 = "", string FileName2 = "", string FolderName = "")
        {
            return _service.DeleteFile(FileName1, FileName2, FolderName);
        }
    }
}
