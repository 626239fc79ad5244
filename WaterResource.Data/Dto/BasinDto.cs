/*
 * Wraps a Basin entity as a transfer object that can also carry the basin's rivers and
 * constructions. The constructor copies every column from the entity. When detail is asked for, it
 * also queries the rivers and constructions whose BasinId matches and maps each one through its
 * own DTO without detail; otherwise both lists stay null. ToBasin copies the columns back into a
 * fresh entity and leaves both lists behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WaterResource.Data.Dto
{
    public class BasinDto : Entity.Basin
    {
        public List<RiverDto> River { get; set; }
        public List<ConstructionDto> Construction { get; set; }
        /// <summary>
        /// Context opened with each instance; the detail branch of the constructor queries through
        /// it and then disposes it.
        /// </summary>
        Entity.Entities db = new WaterResource.Data.Entity.Entities();

        public BasinDto()
        {

        }
        public BasinDto(Entity.Basin item, Boolean IsDetail)
        {
            if (item == null)
            {
                return;
            }
            this.Id = item.Id;
            this.ParentId = item.ParentId;
            this.BasinCode = item.BasinCode;
            this.Name = item.Name;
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
               
                // ToList runs the query first, so the RiverDto constructor runs in memory rather
                // than inside the store query. Passing false keeps each river from looking up its
                // commune.
                var riv = db.Rivers.Where(x=>x.BasinId==item.Id).ToList().Select(s=>new RiverDto(s,false)).ToList();
                if (riv != null)
                {
                    this.River = riv;
                }
                var cont = db.Constructions.Where(x => x.BasinId == item.Id).ToList().Select(s => new ConstructionDto(s, false)).ToList();
                if (cont != null)
                {
                    this.Construction = cont;
                }
                db.Dispose();
            }
        }


        public Entity.Basin ToBasin()
        {
            Entity.Basin item = new Entity.Basin();
            item.Id = this.Id;
            item.ParentId = this.ParentId;
            item.BasinCode = this.BasinCode;
            item.Name = this.Name;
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
