/*
 * Stores one notification with a nullable TypeId, content text, a nullable time, and user and item
 * strings.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class NotificationKTTV
{
    public int Id { get; set; }
    public Nullable<int> TypeId { get; set; }
    public string NotifyContent { get; set; }
    public Nullable<System.DateTime> Time { get; set; }
    public string NotifyUser { get; set; }
    public string Item { get; set; }

    }
}
