/*
 * Maps a LoginProvider and ProviderKey pair to a UserId and declares no Id.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class AspNetUserLogin
{
    public string LoginProvider { get; set; }
    public string ProviderKey { get; set; }
    public string UserId { get; set; }
    }
}
