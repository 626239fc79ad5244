/*
 * Turns a StationType entity into a DTO that holds its active child types, each built the same
 * way, so one call loads the whole subtree. The constructor copies the columns, queries types
 * whose ParentId equals this Id and whose Status is true, and wraps each in a new StationTypeDto,
 * which repeats the query for its own children. ToStationType copies the columns only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class StationTypeDto : Entity.StationType
    {
        public List<StationTypeDto> Childrent { get; set; }
        Entities db = new WaterResource.Data.Entity.Entities();
        public StationTypeDto()
        {
            db.Dispose();
        }
        public StationTypeDto(StationType item, Boolean IsDetail = false)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.ParentId = item.ParentId;
            this.Name = item.Name;
            this.TypeSlug = item.TypeSlug;
            this.Description = item.Description;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
            // This runs one query per node: a root with two active children, each with one active
            // child, runs five queries. Inactive types and everything below them are left out.
            this.Childrent = db.StationTypes.Where(x => x.ParentId == item.Id && x.Status == true).ToList().Select(s=> new StationTypeDto(s, false)).ToList();
            db.Dispose();
        }


        public StationType ToStationType()
        {
            StationType item = new StationType();
            item.Id = this.Id;
            item.ParentId = this.ParentId;
            item.Name = this.Name;
            item.TypeSlug = this.TypeSlug;
            item.Description = this.Description;
            item.CreatedTime = this.CreatedTime;
            item.ModifiedTime = this.ModifiedTime;
            item.CreatedUser = this.CreatedUser;
            item.ModifiedUser = this.ModifiedUser;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            return item;
        }
    }
}
