/*
 * Reads ethnic group records, with no paging, filtering or write operations. GetAll loads every
 * row with no condition, so its total equals the list length. GetById and ExistEthnic look a row
 * up by Id.
 */
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class EthnicService
    {
        private Entities db = new Entities();

        public PageResponseDto<EthnicDto> GetAll()
        {
            int totalRecords = 0;
            var query = db.Ethnics.Where(x =>
              true);
            totalRecords = query.Count();

            var response = query.ToList().Select(s => new EthnicDto(s, false)).ToList();
            return new PageResponseDto<EthnicDto>(response, totalRecords);
        }

        public EthnicDto GetById(int Id)
        {
            var item = db.Ethnics.Where(x => x.Id == Id).FirstOrDefault();
            var dto = new EthnicDto(item, true);
            return dto;
        }

        public bool ExistEthnic(EthnicDto dto)
        {
            return db.Ethnics.Any(x => x.Id == dto.Id);
        }


    }
}
