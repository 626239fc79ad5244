/*
 * Copies the six fields of a StationData reading (station code, parameter name, value, unit, time
 * and device status) into a DTO and back. A null item leaves all six at their defaults.
 */
namespace WaterResource.Data.Dto
{
    public class StationDataDto : Entity.StationData
    {
        public StationDataDto()
        {

        }
        public StationDataDto(Entity.StationData item)
        {
            if (item == null)
            {
                return;
            }
            this.StationCode = item.StationCode;
            this.ParameterName = item.ParameterName;
            this.Value = item.Value;
            this.Unit = item.Unit;
            this.Time = item.Time;
            this.DeviceStatus = item.DeviceStatus;
        }
        /// <summary>
        /// Returns a new entity on each call, detached from this DTO.
        /// </summary>
        public Entity.StationData ToStationData()
        {
            Entity.StationData item = new Entity.StationData();
            item.StationCode = this.StationCode;
            item.ParameterName = this.ParameterName;
            item.Value = this.Value;
            item.Unit = this.Unit;
            item.Time = this.Time;
            item.DeviceStatus = this.DeviceStatus;
            return item;
        }
    }
}
