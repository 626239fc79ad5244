/*
 * Manages Station rows and the document files stored for each station. The listing methods build
 * Entity Framework queries that take optional filters, count the filtered rows, then page them.
 * The type filter differs between the three listings. Save and Delete follow an order: reject
 * guests, check for an existing Id, then insert, update or soft-delete. Upload writes request
 * files under a per-station folder beneath a fixed base path and records the stored file names on
 * the station row. DeleteFile removes those files from disk and leaves the row unchanged.
 */
using System;
using WaterResource.Service.Common;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
namespace WaterResource.Service
{
    public class StationService
    {
        /// <summary>
        /// One context per instance, shared by all methods, so tracked entities persist between
        /// calls made on the same service object.
        /// </summary>
        Entities db = new Entities();
        private readonly UserRightService userRightService = new UserRightService();
        /// <summary>
        /// Captured when the service is constructed, which requires a current HTTP request; the
        /// guest checks rely on this value.
        /// </summary>
        private readonly string user = HttpContext.Current.User.Identity.Name;
        public PageResponseDto<StationDto> GetAll(int DistrictId, int CommuneId, int StationTypeId, bool Status, string Keyword, int StartDate, int EndDate, int PageIndex, int PageSize)
        {
            int totalRecords = 0;
            // Ordering by Id gives Skip a defined order, which Entity Framework requires for
            // paging; each filter below is added only when its argument is positive or non-empty.
            IQueryable<Station> objList = db.Stations.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            if (DistrictId > 0)
            {
                objList = objList.Where(x => x.DistrictId == DistrictId);
            }
            if (CommuneId > 0)
            {
                objList = objList.Where(x => x.CommuneId == CommuneId);
            }
            if (StationTypeId > 0)
            {
                objList = objList.Where(x => x.StationTypeId == StationTypeId);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // Both sides are lowercased so the match ignores case, and a hit on either the
                // name or the station code is enough.
                objList = objList.Where(x => x.Name.ToLower().Contains(mykeyword) || x.StationCode.ToLower().Contains(mykeyword));
            }
            if (StartDate > 0)
            {
                // StartDate and EndDate are integers compared directly against the stored columns,
                // and a value of 0 or less skips the filter.
                objList = objList.Where(x => x.StartDate >= StartDate);
            }
            if (EndDate > 0)
            {
                objList = objList.Where(x => x.EndDate <= EndDate);
            }
            // Counted before paging so callers get the full filtered total alongside one page.
            totalRecords = objList.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // Example: PageIndex 0 is raised to 1, so with PageSize 20 the first 20 rows are
                // returned; PageSize 0 returns all rows.
                objList = objList.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            // Materialized before mapping because DTO construction cannot run in SQL; list DTOs
            // pass false as the second argument, while single-item results pass true.
            var lst = objList.ToList().Select(s => new StationDto(s, false)).ToList();

            return new PageResponseDto<StationDto>(lst, totalRecords);
        }
        public PageResponseDto<StationDto> GetAllWithMultiType(int DistrictId, int CommuneId, int[] StationTypeIds, bool Status, string Keyword, int StartDate, int EndDate, int PageIndex, int PageSize)
        {
            int totalRecords = 0;
            IQueryable<Station> objList = db.Stations.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            if (StationTypeIds.Length > 0)
            {
                // The type filter applies only if at least one id is nonzero: [0] leaves every
                // type in, while [2, 0] keeps stations whose type is 2 or 0.
                if (StationTypeIds.Any(x => x != 0))
                {
                    objList = objList.Where(x => StationTypeIds.Any(y => y == x.StationTypeId));
                }
            }
            if (DistrictId > 0)
            {
                objList = objList.Where(x => x.DistrictId == DistrictId);
            }
            if (CommuneId > 0)
            {
                objList = objList.Where(x => x.CommuneId == CommuneId);
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                objList = objList.Where(x => x.Name.ToLower().Contains(mykeyword) || x.StationCode.ToLower().Contains(mykeyword));
            }
            if (StartDate > 0)
            {
                objList = objList.Where(x => x.StartDate >= StartDate);
            }
            if (EndDate > 0)
            {
                objList = objList.Where(x => x.EndDate <= EndDate);
            }
            totalRecords = objList.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                objList = objList.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var lst = objList.ToList().Select(s => new StationDto(s, false)).ToList();

            return new PageResponseDto<StationDto>(lst, totalRecords);
        }
        public StationDto GetById(int Id)
        {
            var model = db.Stations.Where(x => x.Id == Id).FirstOrDefault();
            return new StationDto(model, true);
        }

        public StationDto Save(StationDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                bool isItemExist = false;
                if (ExistItem(dto))
                {
                    isItemExist = true;
                }
                Station m = new Station();
                // The entity comes entirely from the DTO; on update, setting the state to Modified
                // writes all of its mapped columns back.
                m = dto.ToStation();
                if (!isItemExist)
                {
                    m.Status = true;
                    m.IsDeleted = false;
                    m.CreatedTime = System.DateTime.Now;
                    m.ModifiedTime = System.DateTime.Now;
                    m.CreatedUser = HttpContext.Current.User.Identity.Name;
                    m.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Stations.Add(m);
                    db.SaveChanges();

                }
                else
                {
                    m.ModifiedTime = System.DateTime.Now;
                    m.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(m).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                // Unlike the river service, this returns the saved entity as a DTO instead of a
                // message, and null for guests.
                return new StationDto(m, true);
            }
            else
            {
                return null;
            }
        }
        public string Delete(StationDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);
                    var item = db.Stations.Where(x => x.Id == Id).FirstOrDefault();
                    item.Status = false;
                    item.IsDeleted = true;
                    db.SaveChanges();
                    return "Xoá thành công!";
                }
                else
                {
                    return "Invalid item";
                }
            }
            else
            {
                return "Guest user";
            }
        }
        public bool ExistItem(StationDto dto)
        {
            // An Id match includes soft-deleted stations, so saving with such an Id updates that
            // row.
            var exist = db.Stations.Any(x => x.Id == dto.Id);
            return exist;
        }
        //For Homepage
        public PageResponseDto<StationDto> GetStationsForHomepage(int StationTypeId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int totalRecords = 0;
            IQueryable<Station> objList = db.Stations.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            // Only a StationTypeId of 0 narrows the result, to the fixed list of type ids below;
            // any other value adds no type filter, and Keyword here matches the name only.
            if (StationTypeId == 0)
            {
                var stationTypeIds = new List<int> { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 20 };
                objList = objList.Where(x => stationTypeIds.Contains((int)x.StationTypeId));
            }
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                objList = objList.Where(x => x.Name.ToLower().Contains(mykeyword));
            }
            totalRecords = objList.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                objList = objList.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var lst = objList.ToList().Select(s => new StationDto(s, false) ).ToList();

            return new PageResponseDto<StationDto>(lst, totalRecords);
        }
        public bool Upload(int Id, string FolderName)
        {
            HttpContext context = HttpContext.Current;
            // Returns true whenever the request has at least one file, even if every file is
            // empty; with no files it returns false.
            if (context.Request.Files.Count > 0)
            {
                for (int i = 0; i < context.Request.Files.Count; i++)
                {
                    var myFile = HttpContext.Current.Request.Files[i];
                    var myFileKey = HttpContext.Current.Request.Files.GetKey(i);

                    if (myFile.ContentLength != 0 && myFile != null)
                    {
                        // Each station's files go in a folder named by FolderName under the fixed
                        // base path.
                        string directoryUrl = "/LocalFiles/pdf/HoSoCacTram/" + FolderName;
                        // Returns false at once if CommonClass.IsInFolder rejects the mapped
                        // directory against the base; files saved in earlier iterations stay on
                        // disk and in the database.
                        if (!CommonClass.IsInFolder(System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/HoSoCacTram/"), System.Web.Hosting.HostingEnvironment.MapPath(directoryUrl))) return false;
                        if (!System.IO.Directory.Exists(System.Web.Hosting.HostingEnvironment.MapPath(directoryUrl)))
                        {
                            System.IO.Directory.CreateDirectory(System.Web.Hosting.HostingEnvironment.MapPath(directoryUrl));
                        }
                        // Path.GetFileName keeps only the name part of the client path, and the
                        // station Id is added in front, e.g. Id 12 and report.pdf give
                        // 12_report.pdf.
                        string _FileName = Id.ToString() + "_" + System.IO.Path.GetFileName(myFile.FileName);
                        var _path = System.IO.Path.Combine(System.Web.Hosting.HostingEnvironment.MapPath(directoryUrl), _FileName);
                        myFile.SaveAs(_path);

                        var item = db.Stations.Where(x => x.Id == Id).FirstOrDefault();
                        // The form key decides which column receives the name; a file under any
                        // other key is still written to disk, but only the modification fields
                        // change.
                        if (myFileKey.Equals("HoSoHD"))
                        {
                            item.HoSoHoatDong = _FileName;
                        }
                        if (myFileKey.Equals("HoSoTL"))
                        {
                            item.HoSoThanhLap = _FileName;
                        }
                        item.ModifiedTime = System.DateTime.Now;
                        item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                        db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                        // Each file is committed on its own, so one file's failure leaves earlier
                        // files recorded.
                        db.SaveChanges();
                    }
                }
                return true;
            }
            return false;
        }
        public bool DeleteFile(string FileName1, string FileName2, string FolderName)
        {
            string basepath = System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/HoSoCacTram/" + FolderName);

            // At least one name is required; otherwise nothing is attempted.
            if (string.IsNullOrEmpty(FileName1) && string.IsNullOrEmpty(FileName2))
            {
                return false;
            }

            // A file is removed only if IsInFolder accepts its combined path against the base
            // folder and the file exists; a name that fails either check is skipped silently.
            if (!string.IsNullOrEmpty(FileName1) && CommonClass.IsInFolder(System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/HoSoCacTram/"), System.IO.Path.Combine(basepath, FileName1)) && System.IO.File.Exists(System.IO.Path.Combine(basepath, FileName1)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(basepath, FileName1));
            }

            if (!string.IsNullOrEmpty(FileName2) && CommonClass.IsInFolder(System.Web.Hosting.HostingEnvironment.MapPath("/LocalFiles/pdf/HoSoCacTram/"), System.IO.Path.Combine(basepath, FileName2)) && System.IO.File.Exists(System.IO.Path.Combine(basepath, FileName2)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(basepath, FileName2));
            }
            // Returns true once at least one name was given, whether or not any file was actually
            // deleted.
            return true;

        }
    }
}
