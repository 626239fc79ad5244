/*
 * Pairs a nullable user id with a role id; nothing here prevents duplicate pairs.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class UserRole
{
    public int Id { get; set; }
    public Nullable<int> UserId { get; set; }
    public Nullable<int> RoleId { get; set; }
    }
}
