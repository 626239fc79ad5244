/*
 * Converts between a BienDoiKhiHau entity and this DTO subclass. The constructor copies the
 * entity's eight listed properties, and ToBienDoiKhiHau copies the same eight into a new entity.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class BienDoiKhiHauDto : BienDoiKhiHau
    {
        public BienDoiKhiHauDto() { }

        public BienDoiKhiHauDto(BienDoiKhiHau item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            LoaiDuLieu = item.LoaiDuLieu;
            TenLoaiDuLieu = item.TenLoaiDuLieu;
            TenDuLieu = item.TenDuLieu;
            MoTa = item.MoTa;
            FilePDF = item.FilePDF;
            Status = item.Status;
            IsDeleted = item.IsDeleted;
        }

        /// <summary>
        /// As a field initializer this runs for both constructors, so every DTO creates its own
        /// Entities instance when it is built.
        /// </summary>
        private Entities db = new Entities();


        public BienDoiKhiHau ToBienDoiKhiHau()
        {
            BienDoiKhiHau item = new BienDoiKhiHau
            {
                Id = this.Id,
                LoaiDuLieu  = this.LoaiDuLieu,
                TenDuLieu = this.TenDuLieu,
                TenLoaiDuLieu = this.TenLoaiDuLieu,
                MoTa = this.MoTa,
                FilePDF = this.FilePDF,
                Status = this.Status,
                IsDeleted = this.IsDeleted
            };
            return item;
        }
    }
}
