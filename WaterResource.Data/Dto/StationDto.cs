/*
 * Maps a Station entity to a DTO enriched by lookups: its station type's name and slug, the slug
 * of that type's parent, and the commune and district names from its commune row. The constructor
 * copies the station's columns, then runs these lookups through a context it owns and disposes at
 * the end. ToStation copies only the entity columns back. Measured-value properties such as
 * Luongmua, Mucnuoc and Luuluong are not filled by either constructor.
 */
using System;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class StationDto : Entity.Station
    {
        public string DistrictName { get; set; }
        public string CommuneName { get; set; }
        public double Luongmua { get; set; }
        public double Nhietdo { get; set; }
        public double Doam { get; set; }
        public string Huonggio { get; set; }
        public double Tocdogio { get; set; }
        public double Tocdogiotainoicaonhat { get; set; }
        public double Tocdogiotainoithapnhat { get; set; }
        public double Apsuat { get; set; }
        public double Mucnuoc { get; set; }
        public double Luuluong { get; set; }
        public Int32 Trangthaiquantracmua { get; set; }
        public DateTime Thoigiantruyendulieu { get; set; }
        public Boolean Active { get; set; }

        public String StationTypeSlug { get; set; }
        public String StationTypeName { get; set; }
        public String ParentStationTypeSlug { get; set; }
        public Commune Location { get; set; }

        /// <summary>
        /// Context created with each instance; every constructor path disposes it before returning.
        /// </summary>
        Entities db = new WaterResource.Data.Entity.Entities();
        /// <summary>
        /// Disposes the context at once, since an empty DTO runs no lookups.
        /// </summary>
        public StationDto()
        {
            db.Dispose();
        }
        public StationDto(Entity.Station item, Boolean IsDetail)
        {
            if (item == null)
            {
                db.Dispose();
                return;
            }
            this.Id = item.Id;
            this.DistrictId = item.DistrictId;
            this.CommuneId = item.CommuneId;
            this.StationTypeId = item.StationTypeId;
            this.StationCode = item.StationCode;
            this.Name = item.Name;
            this.LocationName = item.LocationName;
            this.Lat = item.Lat;
            this.Lng = item.Lng;
            this.StartDate = item.StartDate;
            this.EndDate = item.EndDate;
            this.CameraLine = item.CameraLine;
            this.OnlineStatus = item.OnlineStatus;
            this.Description = item.Description;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedTime = item.ModifiedTime;
            this.CreatedUser = item.CreatedUser;
            this.ModifiedUser = item.ModifiedUser;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
            this.HoSoThanhLap = item.HoSoThanhLap;
            this.HoSoHoatDong = item.HoSoHoatDong;

            // Looks up the station's type by StationTypeId; when no type matches, the type name
            // and both slugs stay null.
            var StationTypeInfo = db.StationTypes.Where(x => x.Id == item.StationTypeId).FirstOrDefault();
            
            if (StationTypeInfo != null)
            {
                this.StationTypeSlug = StationTypeInfo.TypeSlug;
                this.StationTypeName = StationTypeInfo.Name;
                if (StationTypeInfo != null)
                {
                    // Second lookup on the same table, by the type's ParentId. For example, a type
                    // with ParentId 3 takes the TypeSlug of type 3; a type with no matching parent
                    // leaves ParentStationTypeSlug null.
                    var StationTypeParentInfo = db.StationTypes.Where(x => x.Id == StationTypeInfo.ParentId).FirstOrDefault();
                    if (StationTypeParentInfo != null)
                    {
                        this.ParentStationTypeSlug = StationTypeParentInfo.TypeSlug;
                    }
                }
            }
            // Active is set only for a station with no EndDate; with any EndDate, past or future,
            // it stays false.
            if (EndDate == null)
            {
                this.Active = true;
            }

            // Matches on the CommuneId just copied from the item. Both names come from the single
            // commune row, which stores the district name beside the commune name.
            var Comu = db.Communes.Where(x => x.Id == this.CommuneId).FirstOrDefault();
            if (Comu != null)
            {
                CommuneName = Comu.CommuneName;
                DistrictName = Comu.DistrictName;

            }
            db.Dispose();
        }


        /// <summary>
        /// Leaves out all lookup and reading properties, so only the stored columns of a station
        /// reach the new entity.
        /// </summary>
        public Entity.Station ToStation()
        {
            Entity.Station item = new Entity.Station();
            item.Id = this.Id;
            item.DistrictId = this.DistrictId;
            item.CommuneId = this.CommuneId;
            item.StationTypeId = this.StationTypeId;
            item.StationCode = this.StationCode;
            item.Name = this.Name;
            item.LocationName = this.LocationName;
            item.Lat = this.Lat;
            item.Lng = this.Lng;
            item.StartDate = this.StartDate;
            item.EndDate = this.EndDate;
            item.CameraLine = this.CameraLine;
            item.OnlineStatus = this.OnlineStatus;
            item.Description = this.Description;
            item.CreatedTime = this.CreatedTime;
            item.ModifiedTime = this.ModifiedTime;
            item.CreatedUser = this.CreatedUser;
            item.ModifiedUser = this.ModifiedUser;
            item.Status = this.Status;
            item.IsDeleted = this.IsDeleted;
            item.HoSoHoatDong = this.HoSoHoatDong;
            item.HoSoThanhLap = this.HoSoThanhLap;
            return item;
        }
    }
}
