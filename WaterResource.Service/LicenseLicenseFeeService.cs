/*
 * Keeps one join row per (LicenseId, LicenseFeeId) pair, so this class links a fee to a license at
 * most once. Both methods query by the pair in the instance's own Entities context before acting,
 * and Delete reports false when the pair was never linked.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using WaterResource.Service.Common;

namespace WaterResource.Service
{
    public class LicenseLicenseFeeService
    {
        Entities db = new Entities();

        public LicenseLicenseFeeDto Save(LicenseLicenseFeeDto dto)
        {
            var existing = db.LicenseLicenseFees.FirstOrDefault(llf => llf.LicenseId == dto.LicenseId && llf.LicenseFeeId == dto.LicenseFeeId);
            LicenseLicenseFee data = existing;
            if (existing == null)
            {
                data = dto.ToLicenseLicenseFee();
                db.LicenseLicenseFees.Add(data);
                db.SaveChanges();
            }
            return new LicenseLicenseFeeDto(data);
        }
        public bool Delete(LicenseLicenseFeeDto dto)
        {
            // The lookup uses the same pair as Save, so Delete removes exactly the row Save would
            // have created.
            var exist = db.LicenseLicenseFees.FirstOrDefault(llf => llf.LicenseId == dto.LicenseId && llf.LicenseFeeId == dto.LicenseFeeId);
            if (exist != null)
            {
                db.LicenseLicenseFees.Remove(exist);
                db.SaveChanges();
                return true;
            }
            return false;
        }
    }
}
