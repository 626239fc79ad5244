/*
 * Serves the same list, lookup, save, soft-delete and file attachment operations for DuBaoKTTV
 * records, with two text filters and a date range on NgayGuiBanTin in the list query. Each
 * instance keeps its own Entity Framework context and reads the current request's user name at
 * construction, so it must be created during an HTTP request. Save and Delete refuse guest users
 * and rely on ExistItem to tell an existing Id from a new one. Upload saves a posted file beneath
 * /LocalFiles/pdf/DuBaoKTTV/ plus FolderName and puts its bare name into ChiTietBanTin, and
 * DeleteFile needs that same FolderName to remove the file.
 */
using System;
using WaterResource.Service.Common;
using System.IO;
using System.Linq;
using System.Web;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web.Hosting;

namespace WaterResource.Service
{
    public class DuBaoKTTVService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured when the service is created, so the guest checks use the user of the request
        /// that created it.
        /// </summary>
        readonly string user = System.Web.HttpContext.Current.User.Identity.Name;

        public PageResponseDto<DuBaoKTTVDto> GetAll(int LoaiDuBao, bool Status, string Keyword, string CoQuanBanHanh, double TuNgay, double DenNgay, int PageIndex, int PageSize)
        {
            int total = 0;
            //Truy vấn danh sách
            var query = db.DuBaoKTTVs.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (LoaiDuBao > 0)
            {
                query = query.Where(x => x.LoaiDuBao == LoaiDuBao);
            }
            // Keyword and CoQuanBanHanh are each lowercased on both sides for case-insensitive
            // substring matches, and a null or empty value adds no filter.
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                query = query.Where(x => x.TenBanTinDuBao.ToLower().Contains(mykeyword));
            }
            if (!string.IsNullOrEmpty(CoQuanBanHanh))
            {
                var mykeyword = CoQuanBanHanh.ToLower();
                query = query.Where(x => x.CoQuanBanHanh.ToLower().Contains(mykeyword));
            }
            // TuNgay and DenNgay are milliseconds since 1 January 1970, read as local time rather
            // than UTC, and NaN disables that bound. For example, TuNgay 86400000 gives 2 January
            // 1970 00:00 local as the lower bound.
            if (!double.IsNaN(TuNgay))
            {
                var tungay = new DateTime(1970, 1, 1, 0, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(TuNgay);
                query = query.Where(x => x.NgayGuiBanTin >= tungay);
            }
            if (!double.IsNaN(DenNgay))
            {
                // The base here is 2 January, one day later, so the upper bound is the start of
                // the day after DenNgay. DenNgay 0 gives 1970-01-02 00:00, which admits every
                // message sent on 1 January plus any sent at that exact midnight.
                var denngay = new DateTime(1970, 1, 2, 0, 0, 0, 0, DateTimeKind.Local).AddMilliseconds(DenNgay);
                query = query.Where(x => x.NgayGuiBanTin <= denngay);
            }

            // Counted after all filters and before paging, so total is the full number of matches.
            total = query.Count();

            #region phan trang //neu PageSize =0 thi hien thi tat ca
            if (PageSize > 0)
            {
                // A PageIndex below 1 becomes 1, and a PageSize of 0 or less returns every match.
                // With PageIndex 2 and PageSize 25, the query skips 25 rows and takes the next 25.
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            #endregion


            // The query runs at ToList and the DTOs are built in memory, since their constructor
            // cannot become SQL.
            var result = query
               .ToList()
               .Select(s =>
               {
                   var item = new DuBaoKTTVDto(s, true);
                   return item;
               }).ToList();
            return new PageResponseDto<DuBaoKTTVDto>(result, total);
        }
        public DuBaoKTTVDto GetById(int Id)
        {
            var data = db.DuBaoKTTVs.Where(x => x.Id == Id).FirstOrDefault();
            return new DuBaoKTTVDto(data, true);
        }
        public DuBaoKTTVDto Save(DuBaoKTTVDto dto)
        {
            // Guests get null back and nothing is saved.
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                // An Id already in the table means update; otherwise the DTO is inserted as a new
                // row.
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }
                var item = new DuBaoKTTV();
                item = dto.ToDuBaoKTTV();
                // On insert, Save sets only Status true and IsDeleted false. It writes no time or
                // user stamps itself and leaves them as the DTO converter supplies them.
                if (!isUpdate)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    db.DuBaoKTTVs.Add(item);
                    db.SaveChanges();
                }
                else
                {
                    // Attaching as Modified writes every mapped property of the DTO-built entity,
                    // including Status and IsDeleted as the DTO carries them.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new DuBaoKTTVDto(item, true);
            }
            else return null;
        }
        public string Delete(DuBaoKTTVDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                // The check matches on Id only, so a soft-deleted row still counts as existing
                // here.
                if (ExistItem(dto))
                {
                    int id = Convert.ToInt32(dto.Id);
                    DuBaoKTTV item = db.DuBaoKTTVs.Where(x => x.Id == id).FirstOrDefault();
                    // Deletion is soft: the row is kept with Status false and IsDeleted true,
                    // which excludes it from GetAll for either Status value.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                else return "Invalid item";
            }
            else return "Guest user";
        }
        public bool ExistItem(DuBaoKTTVDto dto)
        {
            return db.DuBaoKTTVs.Any(x => x.Id == dto.Id);
        }
        /// <summary>
        /// This overload queries the BienDoiKhiHau table rather than DuBaoKTTVs, and the compiler
        /// picks it by the DTO type passed in.
        /// </summary>
        public bool ExistItem(BienDoiKhiHauDto dto)
        {
            return db.BienDoiKhiHaus.Any(x => x.Id == dto.Id);
        }

        public bool Upload(int Id, string FolderName)
        {
            HttpContext httpContext = HttpContext.Current;
            // Only the first posted file is handled. With no files the result is false and nothing
            // changes.
            if (httpContext.Request.Files.Count > 0)
            {
                HttpPostedFile file = HttpContext.Current.Request.Files[0];
                if (file.ContentLength == 0 || file == null)//Không cho upload files rỗng 
                {
                    return false;
                }
                string docfile = @"/LocalFiles/pdf/DuBaoKTTV/" + FolderName;
                // If the folder mapped from FolderName fails CommonClass.IsInFolder against the
                // base DuBaoKTTV folder, the upload returns false before anything is created or
                // written.
                if (!CommonClass.IsInFolder(HostingEnvironment.MapPath(@"/LocalFiles/pdf/DuBaoKTTV/"), HostingEnvironment.MapPath(docfile)))
                {
                    return false;
                }

                //kiểm tra xem đã tồn tại thư mục chứa file chưa, nếu chưa có thì tạo mới
                if (!Directory.Exists(HostingEnvironment.MapPath(docfile)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(docfile));
                }
                // GetFileName strips any client path, and the Id prefix links the file to its row:
                // Id 12 with bulletin.pdf becomes 12_bulletin.pdf.
                var fileName = Id.ToString() + '_' + Path.GetFileName(file.FileName);
                var path = Path.Combine(HostingEnvironment.MapPath(docfile), fileName);
                #region handle file
                // The file is on disk before the database row is changed.
                file.SaveAs(path);
                #endregion
                var DuBaoKTTV = db.DuBaoKTTVs.Where(x => x.Id == Id).FirstOrDefault();
                // ChiTietBanTin receives only the file name. The folder is not stored, so callers
                // must supply FolderName again to reach the file.
                DuBaoKTTV.ChiTietBanTin = fileName;
                DuBaoKTTV.ModifiedTime = DateTime.Now;
                DuBaoKTTV.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(DuBaoKTTV).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            return false;
        }

        public bool DeleteFile(string fileName, string FolderName)
        {
            string path = HostingEnvironment.MapPath(@"/LocalFiles/pdf/DuBaoKTTV/" + FolderName + "");
            // An empty fileName is refused, and the full path, file name included, must pass
            // IsInFolder against the base folder.
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(HostingEnvironment.MapPath(@"/LocalFiles/pdf/DuBaoKTTV/"), Path.Combine(path, fileName)))
            {
                // Returns true only when the file existed and was removed. The row's ChiTietBanTin
                // is left as it is.
                if (File.Exists(Path.Combine(path, fileName)))
                {
                    File.Delete(Path.Combine(path, fileName));
                    return true;
                }
            }
            return false;
        }
    }

}
