/*
 * Maps a DataTransmissionAccount entity to a DTO subclass and back. The constructor and
 * ToDataTransmissionAccount both copy the same fourteen properties: Id, UserName, FTPAddress,
 * Password, Protocol, DataType, Port, WorkingDirectory, CameraLink, the four audit fields and
 * Status.
 */
namespace WaterResource.Data.Dto
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    using WaterResource.Data.Entity;

    public class DataTransmissionAccountDto : DataTransmissionAccount
    {
        /// <summary>
        /// Used when a caller fills the DTO property by property before converting it.
        /// </summary>
        public DataTransmissionAccountDto()
        {

        }

        public DataTransmissionAccountDto(DataTransmissionAccount item, bool IsDetail)
        {
            // A null item leaves every property at its default instead of throwing.
            if (item == null) return;
            Id = item.Id;
            UserName = item.UserName;
            FTPAddress = item.FTPAddress;
            Password = item.Password;
            Protocol = item.Protocol;
            DataType = item.DataType;
            Port = item.Port;
            WorkingDirectory = item.WorkingDirectory;
            CameraLink = item.CameraLink;
            CreatedUser = item.CreatedUser;
            CreatedTime = item.CreatedTime;
            ModifiedUser = item.ModifiedUser;
            ModifiedTime = item.ModifiedTime;
            Status = item.Status;
        }

        /// <summary>
        /// Only the fourteen properties copied in the constructor are written, so any other
        /// property of the entity stays at its default in the result.
        /// </summary>
        public DataTransmissionAccount ToDataTransmissionAccount()
        {
            DataTransmissionAccount item = new DataTransmissionAccount
            {
                Id = this.Id,
                UserName = this.UserName,
                FTPAddress = this.FTPAddress,
                Password = this.Password,
                Protocol = this.Protocol,
                DataType = this.DataType,
                Port = this.Port,
                WorkingDirectory = this.WorkingDirectory,
                CameraLink = this.CameraLink,
                CreatedUser = this.CreatedUser,
                CreatedTime = this.CreatedTime,
                ModifiedUser = this.ModifiedUser,
                ModifiedTime = this.ModifiedTime,
                Status = this.Status
            };
            return item;
        }
    }
}
