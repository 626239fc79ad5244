/*
 * Maps a Commune entity to a DTO and back; the entity stores city, district and commune names and
 * ids flat on one row. The constructor copies each column from the entity, and ToCommune copies
 * the same columns into a new entity, so the two match field for field.
 */
using System;

namespace WaterResource.Data.Dto
{
    public class CommuneDto : Entity.Commune
    {
        public CommuneDto()
        {

        }
        /// <summary>
        /// A null item yields a DTO with every field at its default instead of throwing.
        /// </summary>
        public CommuneDto(Entity.Commune item, Boolean IsDetail = false)
        {
            if (item == null)
            {
                return;
            }
            this.Id = item.Id;
            this.CityName = item.CityName;
            this.CityId = item.CityId;
            this.DistrictName = item.DistrictName;
            this.DistrictId = item.DistrictId;
            this.CommuneName = item.CommuneName;
            this.CommuneId = item.CommuneId;
            this.CommuneLevel = item.CommuneLevel;
            this.DisplayOrder = item.DisplayOrder;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedByUser = item.CreatedByUser;
            this.ModifiedByUser = item.ModifiedByUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Builds a new, separate entity on each call, so changes to the result do not touch this
        /// DTO.
        /// </summary>
        public Entity.Commune ToCommune()
        {
            Entity.Commune item = new Entity.Commune();
            item.Id = this.Id;
            item.CityName = this.CityName;
            item.CityId = this.CityId;
            item.DistrictName = this.DistrictName;
            item.DistrictId = this.DistrictId;
            item.CommuneName = this.CommuneName;
            item.CommuneId = this.CommuneId;
            item.CommuneLevel = this.CommuneLevel;
            item.DisplayOrder = this.DisplayOrder;
            item.CreatedTime = this.CreatedTime;
            item.ModifiedTime = this.ModifiedTime;
            item.CreatedByUser = this.CreatedByUser;
            item.ModifiedByUser = this.ModifiedByUser;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            return item;
        }
    }
}
