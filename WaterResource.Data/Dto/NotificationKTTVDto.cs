/*
 * Wraps a NotificationKTTV for display by copying its fields and adding TypeName. TypeName is
 * looked up from the KTTVDocTypes row whose Id equals the notification's TypeId.
 * ToNotificationKTTV copies the stored fields back into a new entity and leaves TypeName out.
 */
using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Data.Dto
{
    public class NotificationKTTVDto : NotificationKTTV
    {
        Entities db = new Entities();
        public NotificationKTTVDto()
        { }

        /// <summary>
        /// Stays null when no doc type matches TypeId.
        /// </summary>
        public string TypeName { get; set; }

        public NotificationKTTVDto(NotificationKTTV item)
        {
            if (item == null)
                return;
            this.Id = item.Id;
            this.TypeId = item.TypeId;
            var kttvDocType = db.KTTVDocTypes.Where(x => x.Id == item.TypeId).FirstOrDefault();
            if(kttvDocType != null)
            {
                // Joins Category and the type's name with one space. For example, Category "A" and
                // TypeName "B" give "A B". String concatenation treats a null part as empty.
                this.TypeName = kttvDocType.Category + " " + kttvDocType.TypeName;
            }
            this.NotifyContent = item.NotifyContent;
            this.Time = item.Time;
            this.NotifyUser = item.NotifyUser;
            this.Item = item.Item;
            // The context opened by the field initializer is closed once the lookup is done.
            db.Dispose();
        }
        public NotificationKTTV ToNotificationKTTV()
        {
            var item = new NotificationKTTV()
            {
                Id = this.Id,
                TypeId = this.TypeId,
                NotifyContent = this.NotifyContent,
                Time = this.Time,
                NotifyUser = this.NotifyUser,
                Item = this.Item
            };
            return item;
        }
    }
}
