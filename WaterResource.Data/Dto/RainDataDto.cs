/*
 * Copies one rain record, made up of a StationCode, its Date, Month and Year values and a Value,
 * between the RainData entity and its DTO subtype in both directions.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class RainDataDto : RainData
    {
        Entities db = new Entities();
        public RainDataDto()
        { }

        public RainDataDto(RainData item, bool IsDetail)
        {
            // A null source leaves the DTO at its defaults.
            if (item == null)
                return;
            this.Id = item.Id;
            this.StationCode = item.StationCode;
            this.Date = item.Date;
            this.Month = item.Month;
            this.Year = item.Year;
            this.Value = item.Value;
        }

        public RainData ToRainData()
        {
            // Date, Month and Year are copied as separate stored values; nothing here derives one
            // from another.
            var item = new RainData()
            {
                Id = this.Id,
                StationCode = this.StationCode,
                Date = this.Date,
                Month = this.Month,
                Year = this.Year,
                Value = this.Value,
            };
            return item;
        }
    }
}
