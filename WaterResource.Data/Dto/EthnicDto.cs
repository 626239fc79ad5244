/*
 * Maps an Ethnic entity to a DTO subclass and back, copying twelve columns field by field,
 * including KEY, TEN and the IsWebPublic flag. No queries are made.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class EthnicDto : Ethnic
    {
        public EthnicDto()
        { }

        /// <summary>
        /// A null item returns before any copy and leaves the DTO at its defaults. Otherwise the
        /// values are copied unchanged.
        /// </summary>
        public EthnicDto(Ethnic item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                KEY = item.KEY;
                TEN = item.TEN;
                Description = item.Description;
                DisplayOrder = item.DisplayOrder;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedUser = item.CreatedUser;
                ModifiedUser = item.ModifiedUser;
                IsWebPublic = item.IsWebPublic;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
            }
        }

        /// <summary>
        /// Returns a new Ethnic holding the same twelve columns, built from the DTO's current
        /// values rather than from the item it was made from.
        /// </summary>
        public Ethnic ToEthnic()
        {
            var item = new Ethnic()
            {
                Id = this.Id,
                KEY = this.KEY,
                TEN = this.TEN,
                Description = this.Description,
                DisplayOrder = this.DisplayOrder,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser,
                IsWebPublic = this.IsWebPublic,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
