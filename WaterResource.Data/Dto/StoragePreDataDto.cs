/*
 * Copies a StoragePreData reading between the entity and a DTO that also carries four extra double
 * values. Both directions handle the same ten entity properties.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class StoragePreDataDto : StoragePreData
    {
        /// <summary>
        /// UpstreamWL, MinimumFlow, MaximumFlow and MaximumDischargeFlow are set by neither
        /// constructor and not passed to ToStoragePreData. They stay 0 unless a caller assigns
        /// them, and they are lost on conversion.
        /// </summary>
        public double UpstreamWL { get; set; }//muc nuoc thuong luu
        public double MinimumFlow { get; set; }
        public double MaximumFlow { get; set; }//lu lon nhat

        public double MaximumDischargeFlow { get; set; }
        public StoragePreDataDto()
        {

        }
        /// <summary>
        /// Created by the field initializer for every instance, whichever constructor is used.
        /// </summary>
        private Entities db = new Entities();

        public StoragePreDataDto(StoragePreData item, bool IsDetail)
        {
            if (item == null) return;
            Id = item.Id;
            ConstructionCode = item.ConstructionCode;
            StationCode = item.StationCode;
            ParameterName = item.ParameterName;
            Value = item.Value;
            Unit = item.Unit;
            Time = item.Time;
            DeviceStatus = item.DeviceStatus;
            Status = item.Status;
            UserCreated = item.UserCreated;
        }

        
        public StoragePreData ToStoragePreData()
        {
            StoragePreData item = new StoragePreData
            {
                Id = this.Id,
                ConstructionCode = this.ConstructionCode,
                StationCode = this.StationCode,
                ParameterName = this.ParameterName,
                Value = this.Value,
                Unit = this.Unit,
                Time = this.Time,
                DeviceStatus = this.DeviceStatus,
                Status = this.Status,
                UserCreated = this.UserCreated
            };

            return item;
        }
    }

}
