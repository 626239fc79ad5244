/*
 * Exposes StoragePreDataService through two routes: an anonymous getall filtered by construction
 * code and a date range, and a role-protected save that takes a whole list of records. It has no
 * getbyid or delete routes. The list has no status or keyword filter. Results pass through
 * unchanged.
 */
using System;
using System.Web;
using System.Web.Http;
using System.Collections.Generic;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class StoragePreDataController : ApiController
    {
        private StoragePreDataService _service = new StoragePreDataService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public StoragePreDataController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/StoragePreData/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// StartDate and EndDate are DateTime values bound from the query string. Whether the range
        /// is inclusive is decided by the service.
        /// </summary>
        [HttpGet, Route("api/StoragePreData/getall"), AllowAnonymous]
        public PageResponseDto<StoragePreDataDto> GetAll(string ConstructionCode, DateTime StartDate, DateTime EndDate, int PageIndex, int PageSize)
        {
            return _service.GetAll(ConstructionCode, StartDate, EndDate, PageIndex, PageSize);
        }

        /// <summary>
        /// The entire List&lt;StoragePreDataDto&gt; is read from the request body in one call, and
        /// the service's string result is returned.
        /// </summary>
        [HttpPost, Route("api/StoragePreData/save"), Authorize(Roles = "Administrators, Super Users")]
        public string Save(List<StoragePreDataDto> dtos)
        {           
            return _service.Save(dtos);
        }
        
    }
}
