/*
 * Exposes ThongTinDuLieuHoSoTramService over HTTP. Anonymous GETs list records by LoaiHoSoTram,
 * status, keyword and paging, or fetch one by id. Administrators or Super Users may save, delete,
 * upload for a record id, or delete a file by name. Save returns the service's dto, delete a
 * string, and the two file routes a bool. No folder name is taken, unlike the inspection routes.
 */
using System.Web;
using System.Web.Http;
using WaterResource.Service;
using WaterResource.Data.Dto;
using RestSharp;

namespace WaterResource.Web.Apis
{
    public class ThongTinDuLieuHoSoTramController : ApiController
    {
        private ThongTinDuLieuHoSoTramService _service = new ThongTinDuLieuHoSoTramService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public ThongTinDuLieuHoSoTramController()
        {
            Authorize.Roles = "Admin";
        }

        [HttpGet, Route("api/ThongTinDuLieuHoSoTram/test"), AllowAnonymous]
        public string HelloWorld()
        {
            return "Hello World!";
        }

        /// <summary>
        /// LoaiHoSoTram is the extra leading filter, and the remaining arguments match the other
        /// list routes. Everything comes from the query string.
        /// </summary>
        [HttpGet, Route("api/ThongTinDuLieuHoSoTram/list"), AllowAnonymous]
        public PageResponseDto<ThongTinDuLieuHoSoTramDto> GetAll(int LoaiHoSoTram, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            return _service.GetAll(LoaiHoSoTram, Status, Keyword, PageIndex, PageSize);
        }

        [HttpGet, Route("api/ThongTinDuLieuHoSoTram/getbyid"), AllowAnonymous]
        public ThongTinDuLieuHoSoTramDto GetById(int Id)
        {
            return _service.GetById(Id);
        }

        /// <summary>
        /// Returns the dto the service produces, so the caller gets the saved record back rather
        /// than a message.
        /// </summary>
        [HttpPost, Route("api/ThongTinDuLieuHoSoTram/save"), Authorize(Roles = "Administrators, Super Users")]
        public ThongTinDuLieuHoSoTramDto Save(ThongTinDuLieuHoSoTramDto dto)
        {
            return _service.Save(dto);
        }

        [HttpPost, Route("api/ThongTinDuLieuHoSoTram/delete"), Authorize(Roles = "Administrators, Super Users")]
        public string Delete(ThongTinDuLieuHoSoTramDto dto)
        {
            return _service.Delete(dto);
        }

        /// <summary>
        /// Only the record id is bound. The action reads no file content itself, and the bool comes
        /// straight from the service.
        /// </summary>
        [HttpPost, Route("api/ThongTinDuLieuHoSoTram/upload"), Authorize(Roles = "Administrators, Super Users")]
        public bool Upload(int Id)
        {
            return _service.Upload(Id);
        }

        /// <summary>
        /// FileName is the only argument, and it reaches the service exactly as the client sent it.
        /// </summary>
        [HttpPost, Route("api/ThongTinDuLieuHoSoTram/deletefile"), Authorize(Roles = "Administrators, Super Users")]
        public bool DeleteFile(string FileName)
        {
            return _service.DeleteFile(FileName);
        }
    }
}
