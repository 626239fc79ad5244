/*
 * Stores how one module lists news or gallery items: counts, text lengths, which parts to show,
 * and how to order and group them. Every setting is nullable, so each reader must pick its own
 * value when a column is empty.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class ViewSetting
{
    public int Id { get; set; }
    public Nullable<int> ModuleId { get; set; }
    public Nullable<int> ConfigModule { get; set; }
    public Nullable<int> NewsCatId { get; set; }
    public Nullable<int> HotCategory { get; set; }
    public Nullable<int> NewsType { get; set; }
    public Nullable<int> NumOfNews { get; set; }
    public Nullable<int> NumMoreNews { get; set; }
    public Nullable<int> SumLength { get; set; }
    public Nullable<int> TitleLength { get; set; }
    public Nullable<int> TitleMoreNewsLength { get; set; }
    public string ControlView { get; set; }
    public Nullable<bool> OrderByDate { get; set; }
    public Nullable<bool> ViewAvata { get; set; }
    public Nullable<bool> ViewAvataDesc { get; set; }
    public Nullable<bool> ViewSumary { get; set; }
    public Nullable<bool> ViewDetail { get; set; }
    public Nullable<bool> ViewDate { get; set; }
    public Nullable<bool> ViewHit { get; set; }
    /// <summary>
    /// ViewInTab and ViewTagInTab are ints, unlike the bool View flags, so they can hold more than
    /// two states.
    /// </summary>
    public Nullable<int> ViewInTab { get; set; }
    public Nullable<int> ViewTagInTab { get; set; }
    public Nullable<bool> ViewByCat { get; set; }
    public Nullable<int> GalleryCategoryId { get; set; }
    public Nullable<bool> ViewByOrder { get; set; }
    public Nullable<bool> ViewExInPopup { get; set; }
    public Nullable<bool> ViewSubItem { get; set; }
    /// <summary>
    /// IdToView is text, although the other ids here are ints, and no format for it is enforced.
    /// </summary>
    public string IdToView { get; set; }
    public Nullable<int> ViewLevel { get; set; }
    }
}
