/*
 * Holds a notification title, content, nullable time, nullable IsError flag and a Url string, with
 * no logic.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class NotificationTNN
{
    public int Id { get; set; }
    public string NotifyTitle { get; set; }
    public string NotifyContent { get; set; }
    public Nullable<System.DateTime> Time { get; set; }
    public Nullable<bool> IsError { get; set; }
    public string Url { get; set; }

    }
}
