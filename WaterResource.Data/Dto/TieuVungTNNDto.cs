/*
 * Builds a display DTO from a TieuVungTnn record. It copies the stored columns, then turns the
 * codes MaTinh, MaHuyen and MaXa into names by querying Provinces, Districts and Communes by Id.
 * ToTieuVungTNN copies only the stored columns into a new entity, so the looked-up names are not
 * part of the entity it returns.
 */
using System.Data.SqlClient;
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class TieuVungTNNDto : TieuVungTnn
    {
        /// <summary>
        /// These three names are filled only by the copying constructor, and each stays null when
        /// no matching row exists.
        /// </summary>
        public string ProvinceName { get; set; }
        public string DistrictName { get; set; }
        public string CommuneName { get; set; }

        /// <summary>
        /// Opened by the field initializer and disposed at the end of the copying constructor,
        /// after the three lookups.
        /// </summary>
        Entities db = new Entities();

        public TieuVungTNNDto()
        { }

        public TieuVungTNNDto(TieuVungTnn item, bool IsDetail)
        {
            if (item == null)
                return;
            this.Id = item.Id;
            this.MaTinh = item.MaTinh;
            this.MaHuyen = item.MaHuyen;
            this.MaXa = item.MaXa;
            this.TenTieuVung = item.TenTieuVung;
            this.DienTich = item.DienTich;
            this.LoaiTNN = item.LoaiTNN;
            this.CreatedUser = item.CreatedUser;
            this.CreatedTime = item.CreatedTime;
            this.ModifiedUser = item.ModifiedUser;
            this.ModifiedTime = item.ModifiedTime;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;

            // Each lookup is a separate query, so one DTO costs three database round trips. The
            // province name comes from the CityName column.
            var province = db.Provinces.Where(x => x.Id == item.MaTinh).FirstOrDefault();
            if (province != null)
            {
                this.ProvinceName = province.CityName;
            }

            // MaHuyen is matched against District Id; if no row matches, DistrictName stays null
            // and the remaining lookups still run.
            var district = db.Districts.Where(x => x.Id == item.MaHuyen).FirstOrDefault();
            if (district != null)
            {
                this.DistrictName = district.DistrictName;
            }

            // MaXa is matched against Commune Id in the same way.
            var commune = db.Communes.Where(x => x.Id == item.MaXa).FirstOrDefault();
            if (commune != null)
            {
                this.CommuneName = commune.CommuneName;
            }
            // Disposed only after all three lookups, because each of them uses this context.
            db.Dispose();
        }

        public TieuVungTnn ToTieuVungTNN()
        {
            var item = new TieuVungTnn()
            {
                Id = this.Id,
                MaTinh = this.MaTinh,
                MaHuyen = this.MaHuyen,
                MaXa = this.MaXa,
                TenTieuVung = this.TenTieuVung,
                DienTich = this.DienTich,
                LoaiTNN = this.LoaiTNN,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
