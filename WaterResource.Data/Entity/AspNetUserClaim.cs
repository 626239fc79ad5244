/*
 * One ClaimType and ClaimValue pair, tied to a user only by the string UserId.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class AspNetUserClaim
{
    public int Id { get; set; }
    public string UserId { get; set; }
    public string ClaimType { get; set; }
    public string ClaimValue { get; set; }
    }
}
