/*
 * Manages DataTransmissionAccount records: filtered, paged listing, lookup by Id, insert-or-update
 * and deactivation. Save and Delete do nothing for users that UserRightService reports as guests,
 * checked against the name captured when the service is built. New accounts get fixed transfer
 * settings and start inactive, and Delete only sets Status false, so GetAll with Status false
 * still returns deactivated accounts.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace WaterResource.Service
{
    public class DataTransmissionAccountService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// DataType and UserName filters are case-insensitive substring matches and are skipped for
        /// empty strings; only Status is filtered, with no IsDeleted check. The total is counted
        /// before paging, and a PageSize of 0 or less returns every match.
        /// </summary>
        public PageResponseDto<DataTransmissionAccountDto> GetAll(string DataType, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int total = 0;
            var query = db.DataTransmissionAccounts
                .OrderBy(t => t.Id)
                .Where(x => x.Status == Status);
            if (!string.IsNullOrEmpty(DataType))
            {
                var type = DataType.ToLower();
                query = query.Where(x => x.DataType.ToLower().Contains(type));
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.UserName.ToLower().Contains(mykeyword));
            }

            total = query.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // Listing rows are built with the flag false, while GetById passes true.
            var data = query.ToList().Select(s => new DataTransmissionAccountDto(s, false)).ToList();

            return new PageResponseDto<DataTransmissionAccountDto>(data, total);
        }
        public DataTransmissionAccountDto GetById(int Id)
        {
            var item = db.DataTransmissionAccounts.Where(x => x.Id == Id).FirstOrDefault();
            return new DataTransmissionAccountDto(item, true);

        }
        /// <summary>
        /// Returns null for a guest, and also when a new account's UserName is already in use.
        /// </summary>
        public DataTransmissionAccountDto Save(DataTransmissionAccountDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool existItemFlag = false;
                if (ExistItem(dto))
                {
                    existItemFlag = true;
                }

                DataTransmissionAccount item = new DataTransmissionAccount();
                item = dto.ToDataTransmissionAccount();
                if (existItemFlag == false)
                {
                    // Kiểm tra xem username đã được sử dụng chưa
                    if (db.DataTransmissionAccounts.Any(x => x.UserName == dto.UserName)) return null;

                    // Stored lowercased, while the uniqueness check above compares dto.UserName
                    // exactly as given.
                    item.UserName = dto.UserName.ToLower();
                    // New accounts get fixed connection settings (protocol ftp, port 21) and
                    // Status false, whatever the dto held for these fields.
                    item.FTPAddress = "203.0.113.10";
                    item.Protocol = "ftp";
                    item.Port = 21;
                    item.Status = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.DataTransmissionAccounts.Add(item);
                    db.SaveChanges();
                    return new DataTransmissionAccountDto(item, false);
                }
                else
                {
                    // The update path saves the dto's values as given, with no audit-field changes
                    // and no username check.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return new DataTransmissionAccountDto(item, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Deactivates without removing the row: only Status is set to false.
        /// </summary>
        public string Delete(DataTransmissionAccountDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int id = Convert.ToInt32(dto.Id);
                    var item = db.DataTransmissionAccounts.Where(x => x.Id == id).FirstOrDefault();
                    item.Status = false;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Item Deleted";
                }
                else
                {
                    return "Invalid item";
                }
            }
            return "Guest user";
        }

        public bool ExistItem(DataTransmissionAccountDto dto)
        {
            return db.DataTransmissionAccounts.Any(x => x.Id == dto.Id);
        }
    }
}
