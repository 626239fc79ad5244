/*
 * Maps a River entity to a DTO that can also carry the name of its commune. The constructor copies
 * every column. When detail is asked for, it reads the Commune row whose Id equals the river's
 * CommuneId and fills CommuneName from it. ToRiver copies the columns back into a fresh entity,
 * without the name.
 */
using System;
using System.Linq;

namespace WaterResource.Data.Dto
{
    public class RiverDto : Entity.River
    {
        public string CommuneName { get; set; }
        /// <summary>
        /// Context created with each instance and disposed by the detail branch after the commune
        /// lookup.
        /// </summary>
        Entity.Entities db = new WaterResource.Data.Entity.Entities();
        public RiverDto()
        {

        }
        /// <summary>
        /// BasinDto calls this with false for each river of a basin, so those rivers carry no
        /// CommuneName.
        /// </summary>
        public RiverDto(Entity.River item, Boolean IsDetail)
        {
            if (item == null)
            {
                return;
            }
            this.Id = item.Id;
            this.BasinId = item.BasinId;
            this.CommuneId = item.CommuneId;
            this.RiverCode = item.RiverCode;
            this.Name = item.Name;
            this.X = item.X;
            this.Y = item.Y;
            this.Long = item.Long;
            this.Lat = item.Lat;
            this.Qtt = item.Qtt;
            this.Description = item.Description;
            this.DisplayOrder = item.DisplayOrder;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
            if (IsDetail)
            {
                // FirstOrDefault gives null when no commune row has that Id, and CommuneName then
                // stays null.
                var com = db.Communes.Where(x => x.Id == item.CommuneId).FirstOrDefault();
                if(com != null)
                {
                    this.CommuneName = com.CommuneName;
                }
                db.Dispose();
            }
        }


        public Entity.River ToRiver()
        {
            Entity.River item = new Entity.River();
            item.Id = this.Id;
            item.BasinId = this.BasinId;
            item.CommuneId = this.CommuneId;
            item.RiverCode = this.RiverCode;
            item.Name = this.Name;
            item.X = this.X;
            item.Y = this.Y;
            item.Long = this.Long;
            item.Lat = this.Lat;
            item.Qtt = this.Qtt;
            item.Description = this.Description;
            item.DisplayOrder = this.DisplayOrder;
            item.CreatedUser = this.CreatedUser;
            item.CreatedTime = this.CreatedTime;
            item.ModifiedUser = this.ModifiedUser;
            item.ModifiedTime = this.ModifiedTime;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            return item;
        }
    }
}
