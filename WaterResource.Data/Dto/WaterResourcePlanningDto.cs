using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class WaterResourcePlanningDto : WaterResourcePlanning
    {
        /// <summary>
        /// The field initializer gives every instance its own Entities object.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public WaterResourcePlanningDto()
        {
        }
        /// <summary>
        /// A null item skips the copy and leaves all properties at their defaults rather than
        /// throwing.
        /// </summary>
        public WaterResourcePlanningDto(WaterResourcePlanning item)
        {
            if (item != null)
            {
                Id = item.Id;              
                TypeId = item.TypeId;
                Basin = item.Basin;
                I = item.I;
                II = item.II;
                III = item.III;
                IV = item.IV;
                V = item.V;
                VI = item.VI;
                VII = item.VII;
                VIII = item.VIII;
                IX = item.IX;
                X = item.X;
                XI = item.XI;
                XII = item.XII;
                AverageYear = item.AverageYear;
                // Equilibrium and BoreholeNumber are copied unchanged, with no validation or
                // derivation in this class.
                Equilibrium = item.Equilibrium;
                BoreholeNumber = item.BoreholeNumber;
                Commune = item.Commune;
                District = item.District;
                Description = item.Description;
                CreatedTime = item.CreatedTime;
                CreatedUser = item.CreatedUser;
                ModifiedTime = item.ModifiedTime;
                ModifiedUser = item.ModifiedUser;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        /// <summary>
        /// Builds a separate entity with the same twenty-seven properties. When a column is added,
        /// update this list and the constructor together.
        /// </summary>
        public WaterResourcePlanning ToWaterResourcePlanning()
        {
            Data.Entity.WaterResourcePlanning s = new Data.Entity.WaterResourcePlanning()
            {
                Id = this.Id,            
                TypeId = this.TypeId,
                Basin = this.Basin,
                I = this.I,
                II = this.II,
                III = this.III,
                IV = this.IV,
                V = this.V,
                VI = this.VI,
                VII = this.VII,
                VIII = this.VIII,
                IX = this.IX,
                X = this.X,
                XI = this.XI,
                XII = this.XII,
                AverageYear = this.AverageYear,
                Equilibrium = this.Equilibrium,
                BoreholeNumber = this.BoreholeNumber,
                Commune = this.Commune,
                District = this.District,
                Description = this.Description,
                CreatedTime = this.CreatedTime,
                CreatedUser = this.CreatedUser,
                ModifiedTime = this.ModifiedTime,
                ModifiedUser = this.ModifiedUser,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return s;
        }
    }
}
