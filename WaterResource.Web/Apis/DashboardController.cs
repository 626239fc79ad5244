/*
 * Exposes dashboard definitions, plus dashboard lists for a given user or role, by forwarding each
 * call to a DashboardService held by the controller. Every read route accepts anonymous callers.
 * Save and delete use Authorize without roles, so any authenticated user may change a dashboard.
 * Nothing is filtered or checked here; the service decides what each call returns.
 */
using System.Collections.Generic;
using System.Web.Http;
using WaterResource.Data.Dto;
using WaterResource.Service;

namespace WaterResource.Web.Apis
{
    public class DashboardController : ApiController
    {

        private DashboardService _service = new DashboardService();

        [Route("api/Dashboard/test")]
        [AllowAnonymous]
        [HttpGet]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        [Route("api/Dashboard/list")]
        [AllowAnonymous]
        [HttpGet]
        public PageResponseDto<DashboardDto> GetAll(string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(Keyword, PageIndex, PageSize);
        }

        [Route("api/Dashboard/listforuser")]
        [AllowAnonymous]
        [HttpGet]
        public List<UserDashboardDto> GetAllForUser(int PortalId, string UserName)
        {
            return _service.GetAllForUser(PortalId, UserName);
        }

        [Route("api/Dashboard/listforrole")]
        [AllowAnonymous]
        [HttpGet]
        public List<RoleDashboardDto> GetAllForRole(int PortalId, string RoleName)
        {
            return _service.GetAllForRole(PortalId, RoleName);
        }

        [Route("api/Dashboard/getbyid")]
        [AllowAnonymous]
        [HttpGet]
        public DashboardDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Without a Roles value, Authorize rejects only anonymous requests and admits every
        /// signed-in user.
        /// </summary>
        [Route("api/Dashboard/save")]
        [Authorize]
        [HttpPost]
        public string Save(DashboardDto dto)
        {
            return _service.Save(dto);
        }

        [Route("api/Dashboard/delete")]
        [Authorize]
        [HttpPost]
        public string Delete(DashboardDto dto)
        {
            return _service.Delete(dto);
        }
    }
}
