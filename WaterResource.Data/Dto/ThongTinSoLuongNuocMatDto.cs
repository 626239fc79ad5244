/*
 * Copies a ThongTinSoLuongNuocMat row into a DTO and, on request, resolves its basin name. With
 * IsDetail true, the constructor finds the Basin whose Id equals BasinCode and stores its Name in
 * BasinName. ToThongTinSoLuongNuocMat copies the twenty-four entity values, covering the WNam, WLu
 * and WCan groups, back into a new entity and leaves BasinName out.
 */
using System.Linq;
using System.Data.Entity;

using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ThongTinSoLuongNuocMatDto : ThongTinSoLuongNuocMat
    {
        public string BasinName { get; set; }
        Entities db = new Entities();

        public ThongTinSoLuongNuocMatDto()
        {

        }

        /// <summary>
        /// A null item returns before any assignment, so no lookup runs and BasinName stays null.
        /// </summary>
        public ThongTinSoLuongNuocMatDto (ThongTinSoLuongNuocMat item, bool IsDetail)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.BasinCode = item.BasinCode;
        this.RiverCode = item.RiverCode;
        this.StationId = item.StationId;
        this.WNamTB = item.WNamTB;
        this.WNamKyTruoc = item.WNamKyTruoc;
        this.WNamBaoCao = item.WNamBaoCao;
        // WNamThayDoi, WLuThayDoi and WCanThayDoi are copied as stored, not recomputed from the
        // matching TB, KyTruoc or BaoCao values, so they change only when the row itself changes.
        this.WNamThayDoi = item.WNamThayDoi;
        this.WLuTB = item.WLuTB;
        this.WLuKyTruoc = item.WLuKyTruoc;
        this.WLuBaoCao = item.WLuBaoCao;
        this.WLuThayDoi = item.WLuThayDoi;
        this.WCanTB = item.WCanTB;
        this.WCanKyTruoc = item.WCanKyTruoc;
        this.WCanBaoCao = item.WCanBaoCao;
        this.WCanThayDoi = item.WCanThayDoi;
        this.DuLieuThuThap = item.DuLieuThuThap;
        this.Description = item.Description;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        // With detail off, no query runs, BasinName stays null and the context is not disposed
        // here. Example: BasinCode 4 with an existing Basin of Id 4 yields that basin's Name; with
        // no match, BasinName stays null.
        if (IsDetail)
        {
          var basin = db.Basins.Where(x => x.Id == item.BasinCode).FirstOrDefault();
          if (basin != null)
          {
              this.BasinName = basin.Name;
          }
          db.Dispose();
        }

        }

        /// <summary>
        /// Keep this initializer in step with the constructor's twenty-four assignments; a column
        /// missing here would come back at its default.
        /// </summary>
        public ThongTinSoLuongNuocMat ToThongTinSoLuongNuocMat()
        {
            var _data = new ThongTinSoLuongNuocMat
            {
            Id = this.Id,
            BasinCode = this.BasinCode,
            RiverCode = this.RiverCode,
            StationId = this.StationId,
            WNamTB = this.WNamTB,
            WNamKyTruoc = this.WNamKyTruoc,
            WNamBaoCao = this.WNamBaoCao,
            WNamThayDoi = this.WNamThayDoi,
            WLuTB = this.WLuTB,
            WLuKyTruoc = this.WLuKyTruoc,
            WLuBaoCao = this.WLuBaoCao,
            WLuThayDoi = this.WLuThayDoi,
            WCanTB = this.WCanTB,
            WCanKyTruoc = this.WCanKyTruoc,
            WCanBaoCao = this.WCanBaoCao,
            WCanThayDoi = this.WCanThayDoi,
            DuLieuThuThap = this.DuLieuThuThap,
            Description = this.Description,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            };
            return _data;
        }
    }
}
