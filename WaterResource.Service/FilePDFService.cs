/*
 * Manages PDF records in the FilePDFs table and the matching files kept under /LocalFiles/pdf/ in
 * the web application. Records are listed or fetched by Type and updated in place from a DTO, but
 * never inserted here. Upload writes the first posted file to disk and stores its name on the
 * record. Delete only blanks that name in the database, and DeleteFile removes the disk copy, so
 * removing a PDF fully takes both calls.
 */
using System;
using WaterResource.Service.Common;
using System.Collections.Generic;
using System.Linq;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.Web;
using System.IO;
using System.Web.Hosting;

namespace WaterResource.Service
{
    public class FilePDFService
    {
        /// <summary>
        /// One context per service instance, so entities loaded or attached by one call stay
        /// tracked for later calls on the same instance.
        /// </summary>
        Entities db = new Entities();
        public PageResponseDto<FilePDFDto> List(int Type)
        {
            int totalItems = 0;
            // The count is taken on the same filtered query and there is no paging, so totalItems
            // equals the length of the returned list.
            var query = db.FilePDFs.OrderBy(x => x.Id).Where(x => x.Type == Type);
            totalItems = query.Count();
            List<FilePDFDto> result = query.ToList().Select(s => {
                return new FilePDFDto(s);
            }).ToList();
            return new PageResponseDto<FilePDFDto>(result, totalItems);
        }
        public FilePDFDto GetById(string Id, int Type)
        {
            var item = db.FilePDFs.Where(x => x.Id == Id && x.Type == Type).FirstOrDefault();
            return new FilePDFDto(item);
        }

        public FilePDFDto Save(FilePDFDto dto)
        {
            if (ExistItem(dto))
            {
                // The DTO becomes a detached entity marked Modified, so every mapped column is
                // overwritten with the DTO's values, not just the changed ones. The two modified
                // fields are stamped from the server clock and the signed-in user.
                var item = new FilePDF();
                item = dto.ToFilePDF();
                item.ModifiedTime = DateTime.Now;
                item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();

                return new FilePDFDto(item);
            }
            else
            {
                // Unknown Ids are not inserted; the caller gets null instead.
                return null;
            }
        }
        public Boolean ExistItem(FilePDFDto dto)
        {
            return db.FilePDFs.Any(x => x.Id == dto.Id);
        }
        public bool Upload(string Id)
        {
            HttpContext httpcontext = HttpContext.Current;
            if (httpcontext.Request.Files.Count > 0)
            {
                var file = httpcontext.Request.Files[0];
                if (file.ContentLength == 0 || file == null)
                {
                    return false;
                }
                var relativePath = "/LocalFiles/pdf/";
                if (!Directory.Exists(HostingEnvironment.MapPath(relativePath)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(relativePath));
                }

                // Path.GetFileName keeps only the bare name from what the client sent, and that
                // same name is what gets stored on the record.
                var fileName = Path.GetFileName(file.FileName);
                var physicalPath = Path.Combine(HostingEnvironment.MapPath(relativePath), fileName);

                file.SaveAs(physicalPath);
                var ConfFile = db.FilePDFs.Where(x => x.Id == Id).FirstOrDefault();
                ConfFile.FileName = fileName;
                ConfFile.ModifiedTime = DateTime.Now;
                ConfFile.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(ConfFile).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }
        public string Delete(FilePDFDto dto)
        {

            if (ExistItem(dto))
            {
                var ConfFile = db.FilePDFs.Where(x => x.Id == dto.Id).FirstOrDefault();
                // Only the stored name is cleared; the PDF on disk stays until DeleteFile is
                // called with that name.
                ConfFile.FileName = "";
                db.Entry(ConfFile).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Deleted from db";
            }
            else
            {
                return "Invalid item";
            }
        }

        public bool DeleteFile(string fileName)
        {
            var path = HostingEnvironment.MapPath("/LocalFiles/pdf/");
            // The file is deleted only when a name is given, CommonClass.IsInFolder accepts the
            // combined path for the pdf folder, and the file exists; otherwise false is returned
            // and nothing changes.
            if (!String.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(path, Path.Combine(path, fileName)) && File.Exists(Path.Combine(path, fileName)))
            {
                File.Delete(Path.Combine(path, fileName));
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
