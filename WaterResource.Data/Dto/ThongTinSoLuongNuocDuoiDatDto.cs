/*
 * Copies a ThongTinSoLuongNuocDuoiDat row into a DTO and, on request, resolves its basin name.
 * With IsDetail true, the constructor finds the Basin whose Id equals BasinCode and stores its
 * Name in BasinName. ToThongTinSoLuongNuocDuoiDat copies the seventeen entity values back into a
 * new entity and leaves BasinName out.
 */
using System.Linq;
using System.Data.Entity;

using WaterResource.Data;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class ThongTinSoLuongNuocDuoiDatDto : ThongTinSoLuongNuocDuoiDat
    {
        public string BasinName { get; set; }
        Entities db = new Entities();

        public ThongTinSoLuongNuocDuoiDatDto()
        {

        }

        /// <summary>
        /// A null item returns before any assignment, so no lookup runs and BasinName stays null.
        /// </summary>
        public ThongTinSoLuongNuocDuoiDatDto (ThongTinSoLuongNuocDuoiDat item, bool IsDetail)
        {
            if (item == null)
                return;
        
        this.Id = item.Id;
        this.WaterLayerCode = item.WaterLayerCode;
        this.BasinCode = item.BasinCode;
        this.SoLuongGiengQuanTrac = item.SoLuongGiengQuanTrac;
        // Each MucNuoc pair for KyTruoc and KyBaoCao is copied as stored; no difference between
        // the two is computed here.
        this.MucNuocMaxKyTruoc = item.MucNuocMaxKyTruoc;
        this.MucNuocMaxKyBaoCao = item.MucNuocMaxKyBaoCao;
        this.MucNuocTBKyTruoc = item.MucNuocTBKyTruoc;
        this.MucNuocTBKyBaoCao = item.MucNuocTBKyBaoCao;
        this.MucNuocMinKyTruoc = item.MucNuocMinKyTruoc;
        this.MucNuocMinKyBaoCao = item.MucNuocMinKyBaoCao;
        this.Description = item.Description;
        this.Status = item.Status;
        this.IsDeleted = item.IsDeleted;
        this.CreatedTime = item.CreatedTime;
        this.ModifiedTime = item.ModifiedTime;
        this.CreatedUser = item.CreatedUser;
        this.ModifiedUser = item.ModifiedUser;
        // With detail off, no query runs, BasinName stays null and the context is not disposed
        // here. Example: BasinCode 3 with an existing Basin of Id 3 yields that basin's Name; with
        // no such basin, BasinName stays null.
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
        /// BasinName is not part of the entity, so a resolved name is dropped on the way back.
        /// </summary>
        public ThongTinSoLuongNuocDuoiDat ToThongTinSoLuongNuocDuoiDat()
        {
            var _data = new ThongTinSoLuongNuocDuoiDat
            {
            Id = this.Id,
            WaterLayerCode = this.WaterLayerCode,
            BasinCode = this.BasinCode,
            SoLuongGiengQuanTrac = this.SoLuongGiengQuanTrac,
            MucNuocMaxKyTruoc = this.MucNuocMaxKyTruoc,
            MucNuocMaxKyBaoCao = this.MucNuocMaxKyBaoCao,
            MucNuocTBKyTruoc = this.MucNuocTBKyTruoc,
            MucNuocTBKyBaoCao = this.MucNuocTBKyBaoCao,
            MucNuocMinKyTruoc = this.MucNuocMinKyTruoc,
            MucNuocMinKyBaoCao = this.MucNuocMinKyBaoCao,
            Description = this.Description,
            Status = this.Status,
            IsDeleted = this.IsDeleted,
            CreatedTime = this.CreatedTime,
            ModifiedTime = this.ModifiedTime,
            CreatedUser = this.CreatedUser,
            ModifiedUser = this.ModifiedUser,
            };
            return _data;
        }
    }
}
