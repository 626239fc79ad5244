/*
 * Copies TypeOfConstruction rows into DTOs and loads each node's active children recursively, so a
 * single call can build a whole category tree. Both loading constructors copy the fourteen entity
 * columns, fill Childrent, and dispose their own Entities context before returning. Every nested
 * child runs the same constructor, so each node opens and closes its own context and issues its
 * own query. The remaining list and setting properties are not filled here. ToTypeOfConstruction
 * returns only the entity columns.
 */
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class TypeOfConstructionDto : TypeOfConstruction
    {
        /// <summary>
        /// Not filled by either constructor here. It stays null unless a caller assigns it.
        /// </summary>
        public List<ConstructionDto> constructions { get; set; }
        /// <summary>
        /// Holds the active child types (Status true), each a fully built DTO with its own
        /// Childrent list.
        /// </summary>
        public List<TypeOfConstructionDto> Childrent { get; set; }
        /// <summary>
        /// Not filled by this class. licensingTypeSetting below is likewise left for callers to
        /// set.
        /// </summary>
        public List<LicensingTypeSettingDto> licensingTypeSettings { get; set; }
        public LicensingTypeSettingDto licensingTypeSetting { get; set; }       
        /// <summary>
        /// Created with each instance, including every child node. The loading constructors dispose
        /// it at their end.
        /// </summary>
        private Entities db = new Entities();

        public TypeOfConstructionDto()
        { }

        /// <summary>
        /// A null item returns at once and leaves the DTO at its defaults. Otherwise the columns
        /// are copied and the child tree is loaded.
        /// </summary>
        public TypeOfConstructionDto(TypeOfConstruction item, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                PortalId = item.PortalId;
                ParentId = item.ParentId;
                TypeName = item.TypeName;
                TypeSlug = item.TypeSlug;
                Description = item.Description;
                DisplayOrder = item.DisplayOrder;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedUser = item.CreatedUser;
                ModifiedUser = item.ModifiedUser;
                IsWebPublic = item.IsWebPublic;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
                // The rows are materialised with ToList before the recursive projection, so each
                // child's query runs after this query has finished reading. For example, a root
                // with two active children, one of which has one active child, builds three nested
                // DTOs, each with its own query.
                Childrent = db.TypeOfConstructions.Where(x => x.ParentId == item.Id && x.Status == true).ToList().Select(s => new TypeOfConstructionDto(s, false)).ToList();
            }
            db.Dispose();
        }

        /// <summary>
        /// Copies the same columns and loads the same child tree as the two-argument constructor.
        /// Its children are built with that two-argument form.
        /// </summary>
        public TypeOfConstructionDto(TypeOfConstruction item, int IssueState, bool IsDetail)
        {
            if (item == null)
            {
                return;
            }
            else
            {
                Id = item.Id;
                PortalId = item.PortalId;
                ParentId = item.ParentId;
                TypeName = item.TypeName;
                TypeSlug = item.TypeSlug;
                Description = item.Description;
                DisplayOrder = item.DisplayOrder;
                CreatedTime = item.CreatedTime;
                ModifiedTime = item.ModifiedTime;
                CreatedUser = item.CreatedUser;
                ModifiedUser = item.ModifiedUser;
                IsWebPublic = item.IsWebPublic;
                Status = item.Status;
                IsDeleted = item.IsDeleted;
                Childrent = db.TypeOfConstructions.Where(x => x.ParentId == item.Id && x.Status == true).ToList().Select(s => new TypeOfConstructionDto(s, false)).ToList();
            }
            db.Dispose();
        }

        /// <summary>
        /// Returns a new TypeOfConstruction with the fourteen columns. Childrent and the other
        /// DTO-only properties are not carried into the entity.
        /// </summary>
        public TypeOfConstruction ToTypeOfConstruction()
        {
            var item = new TypeOfConstruction()
            {
                Id = this.Id,
                PortalId = this.PortalId,
                ParentId = this.ParentId,
                TypeName = this.TypeName,
                TypeSlug = this.TypeSlug,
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
