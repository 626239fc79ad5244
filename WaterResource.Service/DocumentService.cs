/*
 * Manages document records and the PDF files attached to them, using one Entity Framework context
 * per instance and the user name captured from the current request. Listing, fetching, saving and
 * soft-deleting follow the same guest check and existence test by Id as the other services. Upload
 * takes the first file posted in the current request and stores it under a fixed base folder plus
 * a caller-chosen subfolder. It then writes the stored file name into the record's FilePDF column.
 * DeleteFile removes a file from the same folder tree, and IsUnderFolder keeps both operations
 * inside that tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;

namespace WaterResource.Service
{
    public class DocumentService
    {
        private Entities db = new Entities();
        private UserRightService userRightService = new UserRightService();
        private readonly string user = HttpContext.Current.User.Identity.Name;
        /// <summary>
        /// Status is a boolean here and rows are ordered by ascending Id. A TypeId of 0 or less
        /// skips the type filter. The keyword matches either the document name or its code,
        /// ignoring case. The total is counted before paging, which works as in the other services.
        /// </summary>
        public PageResponseDto<DocumentDto> GetAll(int TypeId, bool Status, string Keyword, int PageIndex, int PageSize)
        {
            int total = 0;
            var query = db.Documents
               .OrderBy(t => t.Id)
               .Where(x => x.Status == Status && x.IsDeleted == false);
            if (TypeId > 0)
            {
                query = query.Where(x => x.TypeId == TypeId);
            }
            if (!String.IsNullOrEmpty(Keyword))
            {
                string mykeyword = Keyword.ToLower();
                query = query.Where(x => x.DocName.ToLower().Contains(mykeyword) || x.DocCode.ToLower().Contains(mykeyword));
            }
            total = query.Count();
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;
                query = query.Skip((PageIndex - 1) * PageSize).Take(PageSize);
            }
            List<DocumentDto> dtos = query.ToList().Select(s => new DocumentDto(s, true)).ToList();
            return new PageResponseDto<DocumentDto>(dtos, total);
        }
        public DocumentDto GetById(int Id)
        {

            var result = db.Documents.Where(x => x.Id == Id).FirstOrDefault();
            return new DocumentDto(result, true);
        }
        /// <summary>
        /// A new record starts active and not deleted, with created and modified stamps set to the
        /// current time and user. An update refreshes only the modified stamps. Because the whole
        /// entity is attached as Modified, the created fields take whatever values the DTO carries.
        /// The result is built from the saved entity, and guests get null.
        /// </summary>
        public DocumentDto Save(DocumentDto dto)
        {
            if (userRightService.IsGuestUser(user) == false)
            {
                bool exist = false;
                if (ExistItem(dto))
                {
                    exist = true;
                }
                Document item = new Document();
                item = dto.ToDocument();
                if (!exist)
                {
                    item.Status = true;
                    item.IsDeleted = false;
                    item.CreatedTime = DateTime.Now;
                    item.CreatedUser = HttpContext.Current.User.Identity.Name;
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Documents.Add(item);
                    db.SaveChanges();

                }
                else
                {
                    item.ModifiedTime = DateTime.Now;
                    item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                }
                return new DocumentDto(item, true);
            }
            return null;
        }
        public string Delete(DocumentDto dto)
        {
            if (userRightService.IsGuestUser(user) == false)
            {
                if (ExistItem(dto))
                {
                    int Id = Convert.ToInt32(dto.Id);
                    Document item = db.Documents.Where(x => x.Id == Id).FirstOrDefault();
                    // This soft delete sets Status to false and IsDeleted to true, which removes
                    // the record from GetAll's results while keeping its row.
                    item.Status = false;
                    item.IsDeleted = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    db.SaveChanges();
                    return "Deleted from db";
                }
                return "Invalid item";
            }
            return "Guest user";
        }
        //check exist in db or not
        public bool ExistItem(DocumentDto dto)
        {
            return db.Documents.Any(x => x.Id == dto.Id);
        }
        /// <summary>
        /// Returns false in four cases: no file was posted, the file is empty, the target path
        /// falls outside the base folder, or no document has this Id. Returns true only after the
        /// file is written and the record is updated.
        /// </summary>
        public bool Upload(int Id, string FolderName)
        {
            var request = HttpContext.Current;
            if (request.Request.Files.Count > 0)
            {

                var file = HttpContext.Current.Request.Files[0];
                if (file.ContentLength == 0 || file == null)
                {
                    return false;
                }
                var baseFolder = "/LocalFiles/pdf/VanBanQuyPhamPhapLuat/";
                var folder = baseFolder + FolderName;

                // Path.GetFileName drops any directory part of the client-supplied name, and the
                // record Id is prefixed to it. For example, Id 42 and a file named "a.pdf" give
                // "42_a.pdf".
                string FileFullName = Id + "_" + Path.GetFileName(file.FileName);
                string path = Path.Combine(HostingEnvironment.MapPath(folder), FileFullName);
                // FolderName is joined as plain text, so it could move the path elsewhere. The
                // combined path is therefore resolved and must stay inside the base folder: a
                // FolderName of "../x" resolves outside the base folder and is rejected.
                if (!IsUnderFolder(path, HostingEnvironment.MapPath(baseFolder)))
                {
                    return false;
                }

                // The subfolder is created before the record check below, so a missing record can
                // still leave an empty folder behind.
                if (!Directory.Exists(HostingEnvironment.MapPath(folder)))
                {
                    Directory.CreateDirectory(HostingEnvironment.MapPath(folder));
                }
                if (!db.Documents.Any(x => x.Id == Id))
                {
                    return false;
                }
                // The file is written to disk before the record is loaded and updated. The record
                // therefore points to the file only once both steps succeed.
                file.SaveAs(path);

                Document item = db.Documents.Where(x => x.Id == Id).FirstOrDefault();
                item.FilePDF = FileFullName;
                item.ModifiedTime = DateTime.Now;
                item.ModifiedUser = HttpContext.Current.User.Identity.Name;
                db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return true;
            }
            return false;

        }

        /// <summary>
        /// Returns false for an empty file name, for a path that escapes either the subfolder or
        /// the base folder, or when no file exists at that path. The fileName is checked against
        /// both roots because it could also contain directory parts.
        /// </summary>
        public bool DeleteFile(string fileName, string FolderName)
        {
            var baseFolder = "/LocalFiles/pdf/VanBanQuyPhamPhapLuat/";
            var folder = baseFolder + FolderName;
            var fileDir = HostingEnvironment.MapPath(folder);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            string filePath = Path.Combine(fileDir, fileName);
            if (!IsUnderFolder(filePath, fileDir) || !IsUnderFolder(filePath, HostingEnvironment.MapPath(baseFolder)))
            {
                return false;
            }
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                return true;
            }
            return false;
        }

        private static bool IsUnderFolder(string path, string folderPath)
        {
            // The root is given exactly one trailing separator. Without it, a sibling folder that
            // shares the prefix would pass: with root "C:\a\b\", the path "C:\a\bc\f" fails while
            // "C:\a\b\f" passes. The comparison ignores case.
            string root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
