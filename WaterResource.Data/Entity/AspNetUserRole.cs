/*
 * Pairs one UserId with one RoleId, both strings, and holds nothing else.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class AspNetUserRole
{
    public string UserId { get; set; }
    public string RoleId { get; set; }
    }
}
