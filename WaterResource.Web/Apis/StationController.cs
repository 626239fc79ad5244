/*
 * Handles stations under api/Station, with each action handing its arguments to a StationService
 * and returning the result. Besides list, lookup, save and delete, it offers a list filtered by
 * several station types at once, a homepage list without district or commune filters, and two file
 * actions. Save returns the saved StationDto rather than a string. Every write action, including
 * the file actions, requires one of two roles.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class StationController : ApiController
    {
        private StationService _service = new StationService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public StationController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Station/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// All nine query values are passed in order. StartDate and EndDate are integers here, so
        /// the service decides how they map to dates.
        /// </summary>
        [Route("api/Station/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationDto> GetAll(int DistrictId, int CommuneId, int StationTypeId, bool Status, string Keyword, int StartDate, int EndDate, int PageIndex, int PageSize)
        {
            return _service.GetAll(DistrictId, CommuneId, StationTypeId, Status, Keyword, StartDate, EndDate, PageIndex, PageSize);
        }

        /// <summary>
        /// [FromUri] makes Web API read the array from the query string with one key per element,
        /// so StationTypeIds=1&amp;StationTypeIds=4 yields {1, 4}. Without it, an array parameter
        /// would be sought in the body.
        /// </summary>
        [Route("api/Station/listwithmultitype")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationDto> GetAllWithMultiType(int DistrictId, int CommuneId, [FromUri] int[] StationTypeIds, bool Status, string Keyword, int StartDate, int EndDate, int PageIndex, int PageSize)
        {
            return _service.GetAllWithMultiType(DistrictId, CommuneId, StationTypeIds, Status, Keyword, StartDate, EndDate, PageIndex, PageSize);
        }

        [Route("api/Station/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public StationDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// The response carries the StationDto object the service returns, not a status string.
        /// </summary>
        [Route("api/Station/save")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public StationDto Save(StationDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Station/delete")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string Delete(StationDto dto)
        {
            return _service.Delete(dto);
        }

        [Route("api/Station/getstationsforhomepage")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<StationDto> GetStationsForHomepage(int StationTypeId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetStationsForHomepage(StationTypeId, Status, Keyword, PageIndex, PageSize);
        }

        /// <summary>
        /// Id and FolderName are simple types, so on this POST they are read from the query string,
        /// not the body.
        /// </summary>
        [Route("api/Station/upload")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool Upload(int Id, string FolderName)
        {
            return _service.Upload(Id, FolderName);
        }

        [Route("api/Station/deletefile")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public bool DeleteFile(string FileName1, string FileName2, string FolderName)
        {
            return _service.DeleteFile(FileName1, FileName2, FolderName);
        }
    }
}
