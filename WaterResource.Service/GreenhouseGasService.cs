/*
 * Manages greenhouse gas inventory records and an attached PDF through its own Entities context.
 * GetAll filters by keyword and status and pages the result, Save and Delete are refused for guest
 * users per UserRightService, and Delete only flags rows. Upload stores the first posted file in a
 * fixed folder under a name prefixed with the record Id and writes that name to FilePDF;
 * DeleteFile removes such a file by name. The user name is read from HttpContext.Current at
 * construction, so the service must be created inside a request.
 */
using System;
using WaterResource.Service.Common;
using System.Data.Entity;
using System.Linq;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class GreenhouseGasService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;

        public PageResponseDto<GreenhouseGasDto> GetAll(string Keyword, bool Status, int PageIndex, int PageSize)
        {
            int totalCount = 0;
            var query = db.GreenhouseGas.OrderBy(t => t.Id).Where(x => x.Status == Status && x.IsDeleted == false);

            if (!string.IsNullOrEmpty(Keyword))
            {
                var mykeyword = Keyword.ToLower();
                // The keyword matches, ignoring case, either Organization or InventoryMethodology,
                // so a row needs only one of them to contain it.
                query = query.Where(x => x.Organization.ToLower().Contains(mykeyword) || x.InventoryMethodology.ToLower().Contains(mykeyword));
            }

            totalCount = query.Count();

            if (PageSize > 0)
            {
                if (PageIndex < 1)
                {
                    PageIndex = 1;
                }
                // Example: PageIndex 2 with PageSize 25 skips 25 rows and takes the next 25;
                // PageSize 0 returns all matches counted above.
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }

            var posts = query.ToList().Select(s =>
            {
                var model = new GreenhouseGasDto(s);

                return model;
            }).ToList();

            return new PageResponseDto<GreenhouseGasDto>(posts, totalCount);
        }

        public GreenhouseGasDto GetById(int Id)
        {
            var item = db.GreenhouseGas.Where(x => x.Id == Id).FirstOrDefault();
            return new GreenhouseGasDto(item);
        }

        public GreenhouseGasDto Save(GreenhouseGasDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                var isUpdate = false;
                if (ExistItem(dto))
                {
                    isUpdate = true;
                }

                var entity = new GreenhouseGas();
                entity = dto.ToGreenhouseGas();

                if (!isUpdate)
                {
                    //Add record to databse
                    entity.Status = true;
                    entity.IsDeleted = false;
                    entity.CreatedTime = DateTime.Now;
                    entity.CreatedUser = HttpContext.Current.User.Identity.Name;
                    entity.ModifiedTime = DateTime.Now;
                    entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.GreenhouseGas.Add(entity);
                    db.SaveChanges();
                }
                else
                {
                    //Update record to database
                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();
                }
                // The returned DTO is built from the saved entity, so after an insert it carries
                // the Status, IsDeleted and audit values set above; a guest user gets null
                // instead.
                return new GreenhouseGasDto(entity);
            }
            return null;
        }

        public string Delete(GreenhouseGasDto dto)
        {
            if (!userRightService.IsGuestUser(user))
            {
                if (ExistItem(dto))
                {
                    var Id = Convert.ToInt32(dto.Id);

                    var entity = db.GreenhouseGas.Where(x => x.Id == Id).FirstOrDefault();
                    entity.Status = false;
                    entity.IsDeleted = true;

                    db.Entry(entity).State = EntityState.Modified;
                    db.SaveChanges();

                    return "Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }

        public bool ExistItem(GreenhouseGasDto dto)
        {
            return db.GreenhouseGas.Any(x => x.Id == dto.Id);
        }

        public bool Upload(int Id)
        {
            var httpRequest = HttpContext.Current;

            // Only the first posted file is used; with no files, or an empty one, the method
            // returns false and the database is not touched.
            if (httpRequest.Request.Files.Count > 0)
            {
                var file = System.Web.HttpContext.Current.Request.Files[0];
                if (file.ContentLength == 0 || file == null)
                {
                    return false;
                }

                var reportDir = "/LocalFiles/pdf/BienDoiKhiHau/GreenhouseGas";

                // The target folder is created on first use so SaveAs has a directory to write
                // into.
                if (!System.IO.Directory.Exists(System.Web.Hosting.HostingEnvironment.MapPath(reportDir)))
                {
                    System.IO.Directory.CreateDirectory(System.Web.Hosting.HostingEnvironment.MapPath(reportDir));
                }

                //Save file PDF
                var fileName = Id.ToString() + "_" + System.IO.Path.GetFileName(file.FileName);
                // The stored name is the record Id, an underscore and the client file name with
                // any directory part removed, e.g. Id 7 and "report.pdf" gives "7_report.pdf";
                // FilePDF keeps this name and DeleteFile expects it.
                var path = System.IO.Path.Combine(System.Web.Hosting.HostingEnvironment.MapPath(reportDir), fileName);
                file.SaveAs(path);

                //Update On Database
                var entity = db.GreenhouseGas.Where(x => x.Id == Id).FirstOrDefault();
                // The file is written to disk before the record is touched, so FilePDF changes
                // only after SaveAs returns.
                entity.FilePDF = fileName;
                entity.ModifiedTime = DateTime.Now;
                entity.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(entity).State = EntityState.Modified;
                db.SaveChanges();
                return true;
            }

            return false;
        }
        
        public bool DeleteFile(string fileName)
        {
            var reportDir = "/LocalFiles/pdf/BienDoiKhiHau/GreenhouseGas";

            var filePath = System.Web.Hosting.HostingEnvironment.MapPath(reportDir);

            // The file is deleted only when a name is given, CommonClass.IsInFolder accepts the
            // combined path for the folder and the file exists; otherwise false is returned and
            // nothing changes. The record's FilePDF value is not cleared here.
            if (!String.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(filePath, System.IO.Path.Combine(filePath, fileName)) && System.IO.File.Exists(System.IO.Path.Combine(filePath, fileName)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(filePath, fileName));
                return true;
            }

            return false;
        }
    }
}
