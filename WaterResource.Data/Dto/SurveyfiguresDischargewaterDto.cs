/*
 * Moves SurveyfiguresDischargewater data between the entity and a derived DTO. The constructor
 * copies fourteen properties, and ToSurveyfiguresDischargewater copies the same fourteen back. The
 * initializer lists the status and audit fields in a different order, which has no effect because
 * each assignment sets a separate property.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class SurveyfiguresDischargewaterDto : SurveyfiguresDischargewater
    {
        /// <summary>
        /// Each instance creates its own Entities object through this field initializer.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public SurveyfiguresDischargewaterDto()
        {
        }
        /// <summary>
        /// Passing null skips the copy and leaves every property at its default instead of
        /// throwing.
        /// </summary>
        public SurveyfiguresDischargewaterDto(SurveyfiguresDischargewater item)
        {
            if (item != null)
            {
                Id = item.Id;
                DischargeName = item.DischargeName;
                DischargeLocation = item.DischargeLocation;
                // DischargeCoordinates is copied as a single value; it is not split or parsed
                // here.
                DischargeCoordinates = item.DischargeCoordinates;
                WastewaterFlow = item.WastewaterFlow;
                WaterQuality = item.WaterQuality;
                CitizensOpinion = item.CitizensOpinion;
                Description = item.Description;
                CreatedUser = item.CreatedUser;
                CreatedTime = item.CreatedTime;
                ModifiedUser = item.ModifiedUser;
                ModifiedTime = item.ModifiedTime;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        /// <summary>
        /// Builds a new entity, so later edits to this DTO do not change the returned object. Keep
        /// its property list matched with the constructor.
        /// </summary>
        public SurveyfiguresDischargewater ToSurveyfiguresDischargewater()
        {
            Data.Entity.SurveyfiguresDischargewater s = new Data.Entity.SurveyfiguresDischargewater()
            {
                Id = this.Id,
                DischargeName = this.DischargeName,
                DischargeLocation = this.DischargeLocation,
                DischargeCoordinates = this.DischargeCoordinates,
                WastewaterFlow = this.WastewaterFlow,
                WaterQuality = this.WaterQuality,
                CitizensOpinion = this.CitizensOpinion,
                Description = this.Description,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser,
            };
            return s;
        }
    }
}
