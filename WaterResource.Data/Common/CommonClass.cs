/*
 * Holds a fixed list of station code strings, in the order written, and returns that same list
 * instance to callers.
 */
using System.Collections.Generic;

namespace WaterResource.Data.Common
{
    public class CommonClass
    {
        public List<string> StationCodes = new List<string>() { "MUATHUONGLUU", "THUONGLUU", "HALUU", "DCTT", "NHAMAY", "MUATHUONGLUU", "QDEN", "QUATRAN", "LUULUONGHADU", "DUKIENLUULUONGHADU", "MUCNUOCHODUKIEN12GIO" };
        public List<string> GetStationCode()
        {
            return StationCodes;
        }
    }
}
