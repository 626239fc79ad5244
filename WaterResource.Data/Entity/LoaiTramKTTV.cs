/*
 * Carries only a settable integer Id; no other members are defined.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class LoaiTramKTTV
{
    public int Id { get; set; }

    }
}
