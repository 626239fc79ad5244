/*
 * Converts between the BDKHDoc entity and a DTO that derives from it. The two-argument constructor
 * copies twelve properties from an entity onto the DTO, and ToBDKHDoc copies the same twelve into
 * a new entity. A round trip therefore yields a separate object with equal values, and later edits
 * to the DTO do not reach the entity it was built from.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class BDKHDocDto : BDKHDoc
    {
        /// <summary>
        /// A field initializer, so every instance creates its own Entities object, including one
        /// made with the parameterless constructor.
        /// </summary>
        Entities db = new Entities();
        #region Contructor
        public BDKHDocDto()
        {
        }
        /// <summary>
        /// A null item is tolerated: the body is skipped and every property keeps its default value
        /// instead of throwing.
        /// </summary>
        public BDKHDocDto(BDKHDoc item, bool IsDetail)
        {
            if (item != null)
            {
                Id = item.Id;
                TypeId = item.TypeId;
                ProjectName = item.ProjectName;
                Name = item.Name;
                Agency = item.Agency;
                Leader = item.Leader;
                Duration = item.Duration;
                Funding = item.Funding;
                Result = item.Result;
                FilePDF = item.FilePDF;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }
        #endregion
        public BDKHDoc ToBDKHDoc()
        {
            Data.Entity.BDKHDoc s = new Data.Entity.BDKHDoc()
            {
                Id = this.Id,
                TypeId = this.TypeId,
                ProjectName = this.ProjectName,
                Name = this.Name,
                Agency = this.Agency,
                Leader = this.Leader,
                Duration = this.Duration,
                Funding = this.Funding,
                Result = this.Result,
                FilePDF = this.FilePDF,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
            };
            return s;
        }
    }
}
