/*
 * Maps a StationInfo entity, tied to a station by StationId, to a DTO and back field for field,
 * including the created and modified IP columns and the IsWebPublic flag. The constructor copies
 * each column from the item, and ToStationInfo copies them into a new entity, so a round trip
 * keeps every mapped column.
 */
using System;

namespace WaterResource.Data.Dto
{
    public class StationInfoDto : Entity.StationInfo
    {
        public StationInfoDto()
        {

        }
        /// <summary>
        /// A null item returns early with all fields at their defaults instead of throwing, so
        /// callers may pass a lookup result that found nothing.
        /// </summary>
        public StationInfoDto(Entity.StationInfo item, Boolean IsDetail = false)
        {
            if (item == null)
            {
                return;
            }
            this.Id = item.Id;
            this.PortalId = item.PortalId;
            this.StationId = item.StationId;
            this.Name = item.Name;
            this.Notation = item.Notation;
            this.MesureUnit = item.MesureUnit;
            this.Frequency = item.Frequency;
            this.ConnectType = item.ConnectType;
            this.DisplayOrder = item.DisplayOrder;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedUser = item.ModifiedUser;
            this.CreatedIP = item.CreatedIP;
            this.ModifiedIP = item.ModifiedIP;
            this.IsWebPublic = item.IsWebPublic;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }


        /// <summary>
        /// Returns a new, detached entity on each call; Id is carried over so the result keeps the
        /// source row's key.
        /// </summary>
        public Entity.StationInfo ToStationInfo()
        {
            Entity.StationInfo item = new Entity.StationInfo();
            item.Id = this.Id;
            item.PortalId = this.PortalId;
            item.StationId = this.StationId;
            item.Name = this.Name;
            item.Notation = this.Notation;
            item.MesureUnit = this.MesureUnit;
            item.Frequency = this.Frequency;
            item.ConnectType = this.ConnectType;
            item.DisplayOrder = this.DisplayOrder;
            item.CreatedTime = this.CreatedTime;
            item.ModifiedTime = this.ModifiedTime;
            item.CreatedUser = this.CreatedUser;
            item.ModifiedUser = this.ModifiedUser;
            item.CreatedIP = this.CreatedIP;
            item.ModifiedIP = this.ModifiedIP;
            item.IsWebPublic = this.IsWebPublic;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            return item;
        }
    }
}
