/*
 * Maps GreenhouseGas entities to a derived DTO and back. The one-argument constructor and
 * ToGreenhouseGas each move the same eleven properties, covering organization, methodology, year,
 * file and audit and status data. A DTO built from an entity and converted back gives a new entity
 * with equal values.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class GreenhouseGasDto : GreenhouseGas
    {
        /// <summary>
        /// Each instance creates its own Entities object through this field initializer.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public GreenhouseGasDto()
        {
        }
        /// <summary>
        /// Takes no IsDetail flag. Passing null skips the copy and leaves every property at its
        /// default.
        /// </summary>
        public GreenhouseGasDto(GreenhouseGas item)
        {
            if (item != null)
            {
                Id = item.Id;
                Organization = item.Organization;
                InventoryMethodology = item.InventoryMethodology;
                Year = item.Year;
                FilePDF = item.FilePDF;              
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
        /// Builds a new entity, so the result and this DTO can be changed independently.
        /// </summary>
        public GreenhouseGas ToGreenhouseGas()
        {
            Data.Entity.GreenhouseGas s = new Data.Entity.GreenhouseGas()
            {
                Id = this.Id,
                Organization = this.Organization,
                InventoryMethodology = this.InventoryMethodology,
                Year = this.Year,
                FilePDF = this.FilePDF,             
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
            };
            return s;
        }
    }
}
