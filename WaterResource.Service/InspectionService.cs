/*
 * Manages Inspection rows with the same list, lookup, save and soft-delete flow as the other
 * services, adds a construction filter to the list, and stores PDFs for inspections on disk.
 * Upload writes the request's first posted file into a subfolder of /LocalFiles/pdf/ThanhTra/,
 * names it after the inspection Id, and records that name in FilePDF. DeleteFile removes a named
 * file from such a subfolder. Both pass their paths through IsInsideBaseFolder before touching the
 * disk, so a FolderName or file name that resolves outside the base folder is refused with false.
 */
using System;
using System.Linq;
using WaterResource.Data.Entity;
using WaterResource.Data.Dto;
using System.Web;
using System.IO;
using System.Web.Hosting;
namespace WaterResource.Service
{
    public class InspectionService
    {
        Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<InspectionDto> GetAll(int ConstructionId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            var TotalCount = 0;
            var items = db.Inspections.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);
            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                items = items.Where(x => x.DecisionNumber.ToLower().Contains(mykeyword));
            }
            // A negative ConstructionId such as -1 lists inspections of every construction, while
            // 0 or any higher value keeps only that construction's rows.
            if(ConstructionId > -1)
            {
                items = items.Where(x => x.ConstructionId == ConstructionId);
            }
            // Counted before paging, so with PageIndex 2 and PageSize 5 the total still covers all
            // matches while only rows 6 to 10 are returned.
            TotalCount = items.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1)
                    PageIndex = 1;
                items = items.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            var lstDto = items.ToList().Select(s => { return new InspectionDto(s, true); }).ToList();
            var result = new PageResponseDto<InspectionDto>(lstDto, TotalCount);
            return result;
        }

        public InspectionDto GetById(int Id)
        {
            var data = db.Inspections.Where(x => x.Id == Id).FirstOrDefault();

            return new InspectionDto(data, true); ;
        }

        public InspectionDto Save(InspectionDto dto)
        {
            // Guests get null; otherwise an Id already present, deleted or not, updates that row,
            // and any other Id inserts a new one.
            if (!userRightService.IsGuestUser(user))
            {
                var exist = false;
                if (ExistItem(dto))
                    exist = true;
                Inspection entity = new Inspection();
                entity = dto.ToInspection();
                if (!exist)
                {
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Inspections.Add(entity);
                    db.SaveChanges();
                }
                else
                {
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new InspectionDto(entity, true);
            }

            return null;
        }

        public string Delete(InspectionDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    var data = db.Inspections.Where(x => x.Id == Id).FirstOrDefault();
                    // Only the row's flags change; any PDF uploaded for this inspection stays on
                    // disk.
                    data.Status = false;
                    data.IsDeleted = true;

                    db.Entry(data).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            else
            {
                return "Guest user";
            }
        }
        public bool ExistItem(InspectionDto dto)
        {
            return db.Inspections.Any(x => x.Id == dto.Id);
        }

        public bool Upload(int Id, string FolderName)
        {
            HttpContext context = HttpContext.Current;
            // Only the first posted file is used; with no file the method returns false.
            if (context.Request.Files.Count > 0)
            {
                HttpPostedFile file = System.Web.HttpContext.Current.Request.Files[0];
                if (file.ContentLength == 0 || file == null)
                {
                    return false;
                }
                var dir = @"/LocalFiles/pdf/ThanhTra/" + FolderName + "/";
                // The Id prefix keeps files of different inspections apart: Id 7 with a posted
                // name report.pdf gives 7_report.pdf, and Path.GetFileName drops any directory
                // part the client sent.
                var output = Id.ToString() + "_" + Path.GetFileName(file.FileName);
                var path = Path.Combine(HostingEnvironment.MapPath(dir), output);
                // Checked before the directory is created, so a FolderName that resolves outside
                // the base folder neither creates a directory nor writes a file.
                if (!IsInsideBaseFolder(HostingEnvironment.MapPath(dir)) || !IsInsideBaseFolder(path))
                {
                    return false;
                }
                if (!Directory.Exists(HostingEnvironment.MapPath(dir)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(dir));
                }
                // The file is saved before the database row is updated, and FilePDF stores only
                // the generated file name, not the folder or full path.
                file.SaveAs(path);
                var item = db.Inspections.Where(x => x.Id == Id).FirstOrDefault();

                item.FilePDF = output;
                item.ModifiedTime = DateTime.Now;
                item.ModifiedUser = HttpContext.Current.User.Identity.Name;

                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();


                return true;
            }
            return false;
        }
        public bool DeleteFile(string fileName, string FolderName)
        {
            var dir = HostingEnvironment.MapPath(@"/LocalFiles/pdf/ThanhTra/" + FolderName + "/");

            // An empty or null fileName returns false without touching the disk, as do paths
            // outside the base folder and files that don't exist.
            if (!string.IsNullOrEmpty(fileName))
            {
                var path = Path.Combine(dir, fileName);
                if (!IsInsideBaseFolder(path))
                {
                    return false;
                }
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                    return true;
                }
            }
            return false;
        }

        private static bool IsInsideBaseFolder(string path)
        {
            // The root gets a trailing separator so that a sibling folder whose name merely begins
            // the same way, such as ThanhTra2, fails the prefix test.
            var root = Path.GetFullPath(HostingEnvironment.MapPath(@"/LocalFiles/pdf/ThanhTra/"));
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            // GetFullPath resolves segments such as .. before the comparison. An existing
            // directory also gets a trailing separator so the root folder itself passes, and the
            // comparison ignores case.
            var full = Path.GetFullPath(path);
            if (!full.EndsWith(Path.DirectorySeparatorChar.ToString()) && Directory.Exists(full))
                full += Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }

   
}
