/*
 * Copies a surface-water quality entry, with its Name, Unit, LimitType and its Min and Max bounds,
 * between the SurfacewaterQuality entity and its DTO subtype.
 */
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class SurfacewaterQualityDto : SurfacewaterQuality
    {
        public SurfacewaterQualityDto()
        { }

        public SurfacewaterQualityDto(SurfacewaterQuality item, bool IsDetail)
        {
            // A null source leaves the DTO at its defaults.
            if (item == null)
                return;
            this.Id = item.Id;
            this.Name = item.Name;
            this.Unit = item.Unit;
            this.LimitType = item.LimitType;
            this.Min = item.Min;
            this.Max = item.Max;
        }

        public SurfacewaterQuality ToSurfacewaterQuality()
        {
            // Returns a new entity with the same six values, so the caller gets a separate object
            // from this DTO.
            var item = new SurfacewaterQuality()
            {
                Id = this.Id,
                Name = this.Name,
                Unit = this.Unit,
                LimitType = this.LimitType,
                Min = this.Min,
                Max = this.Max
            };
            return item;
        }
    }
}
