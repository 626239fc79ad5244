/*
 * Holds only an integer Id and no other data or audit fields.
 */
using System;

namespace WaterResource.Data.Entity
{
    public class BaoCaoBieuMauSoMuoiBa
{
    public int Id { get; set; }

    }
}
