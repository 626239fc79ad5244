/*
 * Maps a Function row to a DTO and back, copying six columns with no audit or deletion fields.
 * DashboardDto fills its function list with instances made this way.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class FunctionDto : Function
    {
        public FunctionDto()
        { }

        /// <summary>
        /// A null item leaves the DTO at its defaults. Otherwise the six columns are copied as is.
        /// </summary>
        public FunctionDto(Function item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;                
                PermitCode = item.PermitCode;
                PermitName = item.PermitName;
                Description = item.Description;
                DisplayOrder = item.DisplayOrder;
                Status = item.Status;
            }
        }

        /// <summary>
        /// Returns a new Function from the six copied columns.
        /// </summary>
        public Function ToFunction()
        {
            var item = new Function()
            {
                Id = this.Id,                
                PermitCode = this.PermitCode,
                PermitName = this.PermitName,
                Description = this.Description,
                DisplayOrder = this.DisplayOrder,
                Status = this.Status
            };
            return item;
        }
    }
}
