/*
 * Copies a climate standards record between the ClimateChangeStandardsSet entity and its DTO
 * subtype. A record holds a station, one value for each calendar month from Jan to Dec, a Year
 * value, a TypeOfStandardsSet value, audit fields, a status and a deletion flag. The constructor
 * and ToClimateChangeStandardsSet both move all twenty-two of these, so a new column must be added
 * in both places.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ClimateChangeStandardsSetDto : ClimateChangeStandardsSet
    {
        public ClimateChangeStandardsSetDto()
        { }

        public ClimateChangeStandardsSetDto(ClimateChangeStandardsSet item, bool IsDetail)
        {
            // A null source returns a DTO at its defaults rather than throwing.
            if (item == null)
                return;
            this.Id = item.Id;
            this.Station = item.Station;
            // The twelve monthly values are copied one by one in calendar order; the month
            // properties are named Jan to Dec, except June and July, which are spelled out.
            this.Jan = item.Jan;
            this.Feb = item.Feb;
            this.Mar = item.Mar;
            this.Apr = item.Apr;
            this.May = item.May;
            this.June = item.June;
            this.July = item.July;
            this.Aug = item.Aug;
            this.Sep = item.Sep;
            this.Oct = item.Oct;
            this.Nov = item.Nov;
            this.Dec = item.Dec;
            this.Year = item.Year;
            this.TypeOfStandardsSet = item.TypeOfStandardsSet;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        public ClimateChangeStandardsSet ToClimateChangeStandardsSet()
        {
            // Returns a fresh entity instance rather than this DTO.
            var item = new ClimateChangeStandardsSet()
            {
                Id = this.Id,
                Station = this.Station,
                Jan = this.Jan,
                Feb = this.Feb,
                Mar = this.Mar,
                Apr = this.Apr,
                May = this.May,
                June = this.June,
                July = this.July,
                Aug = this.Aug,
                Sep = this.Sep,
                Oct = this.Oct,
                Nov = this.Nov,
                Dec = this.Dec,
                Year = this.Year,
                TypeOfStandardsSet = this.TypeOfStandardsSet,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
