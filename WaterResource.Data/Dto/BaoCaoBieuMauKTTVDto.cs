/*
 * Copies a BaoCaoBieuMauKTTV record into its DTO subtype and back. The same nine properties move
 * each way, from Id through FilePDF to Status and IsDeleted, so a new column has to be added in
 * both places.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class BaoCaoBieuMauKTTVDto : BaoCaoBieuMauKTTV
    {
        Entities db = new Entities();

        public BaoCaoBieuMauKTTVDto()
        { }

        public BaoCaoBieuMauKTTVDto(BaoCaoBieuMauKTTV item, bool IsDetail)
        {
            // A null source leaves the DTO at its defaults instead of throwing.
            if (item == null)
                return;
            this.Id = item.Id;
            this.LoaiDuLieu = item.LoaiDuLieu;
            this.TenLoaiDuLieu = item.TenLoaiDuLieu;
            this.TenDuLieu = item.TenDuLieu;
            this.NgayBanHanh = item.NgayBanHanh;
            this.MoTa = item.MoTa;
            this.FilePDF = item.FilePDF;
            this.Status = item.Status;
            this.IsDeleted = item.IsDeleted;
        }

        public BaoCaoBieuMauKTTV ToBaoCaoBieuMauKTTV()
        {
            // Builds a new base entity, so the result is a separate object and not this DTO
            // instance.
            var item = new BaoCaoBieuMauKTTV()
            {
                Id = this.Id,
                LoaiDuLieu = this.LoaiDuLieu,
                TenDuLieu = this.TenDuLieu,
                TenLoaiDuLieu = this.TenLoaiDuLieu,
                NgayBanHanh = this.NgayBanHanh,
                MoTa = this.MoTa,
                FilePDF = this.FilePDF,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
