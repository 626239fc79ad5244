/*
 * Copies a NotificationTNN record, with its title, content, time, error flag and Url, between the
 * entity and its DTO subtype in both directions.
 */
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class NotificationTNNDto : NotificationTNN
    {
        Entities db = new Entities();
        public NotificationTNNDto()
        { }

        public NotificationTNNDto(NotificationTNN item)
        {
            // A null source gives a DTO with every property at its default.
            if (item == null)
                return;

            this.Id = item.Id;
            this.NotifyContent = item.NotifyContent;
            this.Time = item.Time;
            this.NotifyTitle = item.NotifyTitle;
            this.IsError = item.IsError;
            this.Url = item.Url;
        }

        public NotificationTNN ToNotificationTNN()
        {
            // Builds a new entity carrying the same six values the constructor copied in.
            var item = new NotificationTNN()
            {
                Id = this.Id,
                NotifyContent = this.NotifyContent,
                Time = this.Time,
                NotifyTitle = this.NotifyTitle,
                IsError = this.IsError,
                Url = this.Url
            };
            return item;
        }
    }
}
