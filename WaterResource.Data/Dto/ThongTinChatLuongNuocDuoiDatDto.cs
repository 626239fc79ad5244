/*
 * Two record DTOs copy their entity's measurement and audit properties in and out, and can also
 * resolve a basin name. When the constructor's IsDetail flag is true, it queries the Basins set of
 * the instance's own Entities context for the row whose Id equals BasinCode. It stores that row's
 * Name in BasinName and then disposes the context. ToThongTinChatLuongNuocDuoiDat and
 * ToThongTinChatLuongNuocMat copy back every property read in except BasinName, which exists only
 * on the DTOs.
 */
using System.Linq;
using WaterResource.Data.Entity;
namespace WaterResource.Data.Dto
{
    public class ThongTinChatLuongNuocDuoiDatDto : ThongTinChatLuongNuocDuoiDat
    {
        /// <summary>
        /// Filled only by the IsDetail lookup. It stays null when IsDetail is false, when the item
        /// is null, or when no basin matches.
        /// </summary>
        public string BasinName { get; set; }
        public ThongTinChatLuongNuocDuoiDatDto() { }

        public ThongTinChatLuongNuocDuoiDatDto(ThongTinChatLuongNuocDuoiDat item, bool IsDetail)
        {
            // Returning here on null also skips the basin lookup, so no query is made.
            if (item == null) return;
            Id = item.Id;
            BasinCode = item.BasinCode;
            RiverCode = item.RiverCode;
            ViTriQuanTrac = item.ViTriQuanTrac;
            pHMax = item.pHMax;
            pHMin = item.pHMin;
            pHAvg = item.pHAvg;
            DoCungMax = item.DoCungMax;
            DoCungMin = item.DoCungMin;
            DoCungAvg = item.DoCungAvg;
            AmoniMax = item.AmoniMax;
            AmoniMin = item.AmoniMin;
            AmoniAvg = item.AmoniAvg;
            NitratMax = item.NitratMax;
            NitratMin = item.NitratMin;
            NitratAvg = item.NitratAvg;
            SulfatMax = item.SulfatMax;
            SulfatMin = item.SulfatMin;
            SulfatAvg = item.SulfatAvg;
            AsenMax = item.AsenMax;
            AsenMin = item.AsenMin;
            AsenAvg = item.AsenAvg;
            Description = item.Description;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
            CreatedTime = item.CreatedTime;
            ModifiedTime = item.ModifiedTime;
            CreatedUser = item.CreatedUser;
            ModifiedUser = item.ModifiedUser;
            // The query uses db even though the field is declared further down. Field initializers
            // execute before the constructor body, so the context already exists here.
            if (IsDetail)
            {
                // FirstOrDefault returns null when no Basin has this Id. A BasinCode with no
                // matching row leaves BasinName null, while a match copies that basin's Name.
                Basin basin = db.Basins.Where(x => x.Id == item.BasinCode).FirstOrDefault();
                if (basin != null)
                {
                    BasinName = basin.Name;
                }
                // After this call the context stays disposed for the rest of the object's life, so
                // no later member can query through db. With IsDetail false, both the query and
                // this call are skipped.
                db.Dispose();
            }
        }

        private Entities db = new Entities();


        /// <summary>
        /// BasinName is not written to the entity; only the properties copied in the constructor
        /// are.
        /// </summary>
        public ThongTinChatLuongNuocDuoiDat ToThongTinChatLuongNuocDuoiDat()
        {
            ThongTinChatLuongNuocDuoiDat item = new ThongTinChatLuongNuocDuoiDat
            {
                Id = this.Id,
                BasinCode = this.BasinCode,
                RiverCode = this.RiverCode,
                ViTriQuanTrac = this.ViTriQuanTrac,
                pHMax = this.pHMax,
                pHMin = this.pHMin,
                pHAvg = this.pHAvg,
                DoCungMax = this.DoCungMax,
                DoCungMin = this.DoCungMin,
                DoCungAvg = this.DoCungAvg,
                AmoniMax = this.AmoniMax,
                AmoniMin = this.AmoniMin,
                AmoniAvg = this.AmoniAvg,
                NitratMax = this.NitratMax,
                NitratMin = this.NitratMin,
                NitratAvg = this.NitratAvg,
                SulfatMax = this.SulfatMax,
                SulfatMin = this.SulfatMin,
                SulfatAvg = this.SulfatAvg,
                AsenMax = this.AsenMax,
                AsenMin = this.AsenMin,
                AsenAvg = this.AsenAvg,
                Description = this.Description,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser
            };
            return item;
        }
    }


    public class ThongTinChatLuongNuocMatDto : ThongTinChatLuongNuocMat
    {
        /// <summary>
        /// Set the same way as BasinName on ThongTinChatLuongNuocDuoiDatDto.
        /// </summary>
        public string BasinName { get; set; }
        public ThongTinChatLuongNuocMatDto() { }

        public ThongTinChatLuongNuocMatDto(ThongTinChatLuongNuocMat item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            BasinCode = item.BasinCode;
            RiverCode = item.RiverCode;
            // StationId and ConstructionId are copied in both directions here;
            // ThongTinChatLuongNuocDuoiDatDto has neither in its lists.
            StationId = item.StationId;
            ConstructionId = item.ConstructionId;
            ViTriQuanTrac = item.ViTriQuanTrac;
            BOD5Max = item.BOD5Max;
            BOD5Min = item.BOD5Min;
            BOD5Avg = item.BOD5Avg;
            CODMax = item.CODMax;
            CODMin = item.CODMin;
            CODAvg = item.CODAvg;
            DOMax = item.DOMax;
            DOMin = item.DOMin;
            DOAvg = item.DOAvg;
            Description = item.Description;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
            CreatedTime = item.CreatedTime;
            ModifiedTime = item.ModifiedTime;
            CreatedUser = item.CreatedUser;
            ModifiedUser = item.ModifiedUser;
            // Same lookup as in ThongTinChatLuongNuocDuoiDatDto: one query by BasinCode, BasinName
            // set only on a match, then the context is disposed.
            if (IsDetail)
            {
                Basin basin = db.Basins.Where(x => x.Id == item.BasinCode).FirstOrDefault();
                if (basin != null)
                {
                    BasinName = basin.Name;
                }
                db.Dispose();
            }
        }

        private Entities db = new Entities();


        /// <summary>
        /// Writes twenty-two properties into a new entity; BasinName is left behind.
        /// </summary>
        public ThongTinChatLuongNuocMat ToThongTinChatLuongNuocMat()
        {
            ThongTinChatLuongNuocMat item = new ThongTinChatLuongNuocMat
            {
                Id = this.Id,
                BasinCode = this.BasinCode,
                RiverCode = this.RiverCode,
                StationId = this.StationId,
                ConstructionId = this.ConstructionId,
                ViTriQuanTrac = this.ViTriQuanTrac,
                BOD5Max = this.BOD5Max,
                BOD5Min = this.BOD5Min,
                BOD5Avg = this.BOD5Avg,
                CODMax = this.CODMax,
                CODMin = this.CODMin,
                CODAvg = this.CODAvg,
                DOMax = this.DOMax,
                DOMin = this.DOMin,
                DOAvg = this.DOAvg,
                Description = this.Description,
                Status = this.Status,
                IsDeleted = this.IsDeleted,
                CreatedTime = this.CreatedTime,
                ModifiedTime = this.ModifiedTime,
                CreatedUser = this.CreatedUser,
                ModifiedUser = this.ModifiedUser
            };
            return item;
        }
    }
}
