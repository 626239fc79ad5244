/*
 * Converts SurveyfiguresSurfacewater entities to a derived DTO and back. Both the constructor and
 * ToSurveyfiguresSurfacewater copy the same eighteen properties: location, river name, X and Y,
 * the river measurements, feature, constructions, description, and audit and status fields.
 * Because the two lists must match, adding a column means editing both places, or the value is
 * lost on the return trip.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class SurveyfiguresSurfacewaterDto : SurveyfiguresSurfacewater
    {
        /// <summary>
        /// The field initializer gives every instance its own Entities object, even when the
        /// parameterless constructor is used.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public SurveyfiguresSurfacewaterDto()
        {
        }
        /// <summary>
        /// A null item leaves all eighteen properties at their defaults rather than throwing.
        /// </summary>
        public SurveyfiguresSurfacewaterDto(SurveyfiguresSurfacewater item)
        {
            if (item != null)
            {
                Id = item.Id;
                Location = item.Location;
                RiverName = item.RiverName;
                // X and Y are copied as given, with no conversion or validation of the
                // coordinates.
                X = item.X;
                Y = item.Y;
                // RiverLong, RiverWidth, RiverDeep and RiverFlowSpeed are copied independently,
                // and none is computed from the others.
                RiverLong = item.RiverLong;
                RiverWidth = item.RiverWidth;
                RiverDeep = item.RiverDeep;
                RiverFlowSpeed = item.RiverFlowSpeed;
                RiverFeature = item.RiverFeature;
                Constructions = item.Constructions;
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
        /// Returns a separate entity, listing the audit fields in a different order than the
        /// constructor, which has no effect on the result.
        /// </summary>
        public SurveyfiguresSurfacewater ToSurveyfiguresSurfacewater()
        {
            Data.Entity.SurveyfiguresSurfacewater s = new Data.Entity.SurveyfiguresSurfacewater()
            {
                Id = this.Id,
                Location = this.Location,
                RiverName = this.RiverName,
                X = this.X,
                Y = this.Y,
                RiverLong = this.RiverLong,
                RiverWidth = this.RiverWidth,
                RiverDeep = this.RiverDeep,
                RiverFlowSpeed = this.RiverFlowSpeed,
                RiverFeature = this.RiverFeature,
                Constructions = this.Constructions,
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
