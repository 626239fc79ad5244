/*
 * Manages attachment records for documents and the files behind them under the site's /LocalFiles
 * folder. Database work goes through the db context, and through fresh Entities instances in
 * PostDocumentFile and DocAttachmentExist, while disk paths come from HostingEnvironment.MapPath.
 * UploadFile, DeleteFolder, DeleteFile and CreateFolder check their target with
 * CommonClass.IsInFolder against the mapped /LocalFiles root before writing or deleting.
 * PostDocumentFile reads uploads from the current request, stores them under DocumentFiles with a
 * DocumentId_AttachmentType_ prefix and records a row per new name. ConvertWordToPdf copies a Word
 * template, renders the copy to PDF with Spire.Doc and then deletes the copy.
 */
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using WaterResource.Service.Common;
using FilePath = System.IO.Path;
using Spire.Doc;
using Path = System.IO.Path;
using Document = Spire.Doc.Document;

namespace WaterResource.Service
{
    public class FileAttachmentService
    {
        private Entities db = new Entities();
        private CommonClass cmm = new CommonClass();

        //--------------------------------------------------------------------
        public FileAttachmentService()
        {
        }
        //------------Document.FileAttachment-----------GetAll-----------
        public PageResponseDto<Data.Dto.FileAttachmentDto> GetAll(int DocumentId, int PageIndex, int PageSize)
        {

            var Total = 0;
            // Newest attachments come first; this ordering also gives Skip a defined order.
            var query = db.FileAttachments.OrderByDescending(o => o.Id).Where(t => t.DocumentId == DocumentId);

            Total = query.Count();

            // A PageSize of 0 or less returns all rows; PageIndex 2 with PageSize 5 skips 5 rows
            // and takes 5, and a PageIndex below 1 becomes 1.
            if (PageSize > 0)
            {
                if (PageIndex < 1) PageIndex = 1;

                query = query
                                    .Skip((PageIndex - 1) * PageSize)
                                    .Take(PageSize);
            }


            var Lst = query.ToList()
                .Select(s => new Data.Dto.FileAttachmentDto(s, false)).ToList();

            return new PageResponseDto<Data.Dto.FileAttachmentDto>(Lst, Total);
        }

        /// <summary>
        /// Returns every attachment of the document in a single list, newest first, without paging.
        /// </summary>
        public PageResponseDto<Data.Dto.FileAttachmentDto> GetAll(int DocumentId)
        {

            var Total = 0;
            var query = db.FileAttachments.OrderByDescending(o => o.Id).Where(t => t.DocumentId == DocumentId);

            var Lst = query.ToList()
                .Select(s => new Data.Dto.FileAttachmentDto(s, false)).ToList();

            return new PageResponseDto<Data.Dto.FileAttachmentDto>(Lst, Total);
        }

        //------------Document.FileAttachment-----------GetById-----------
        public Data.Dto.FileAttachmentDto GetById(int Id)
        {
            var obj = db.FileAttachments.Where(x => x.Id == Id).FirstOrDefault();
            return new Data.Dto.FileAttachmentDto(obj, true);
        }

        public string Save(Data.Dto.FileAttachmentDto dto)
        {
            var isUpdate = false;
            // Here an Id above 0 alone means update; the table is not checked for an existing row.
            if (dto.Id > 0) isUpdate = true;

            var Item = new Data.Entity.FileAttachment();
            Item = dto.ToFileAttachment();

            if (!isUpdate)
            {
                db.FileAttachments.Add(Item);
                db.SaveChanges();
                return "Đã thêm mới";
            }
            else
            {
                // The detached entity is attached as Modified, so all of its columns overwrite the
                // stored row.
                db.Entry(Item).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return "Thông tin đã được cập nhật";
            }
        }
        //------------Document.FileAttachment-----------DeleteById-----------
        public string Delete(Data.Dto.FileAttachmentDto dto)
        {
            // An Id of 0 or less is rejected before any database access.
            if (dto.Id > 0)
            {
                var ID = Convert.ToInt32(dto.Id);
                var ItemVal = db.FileAttachments.Where(x => x.Id == ID).FirstOrDefault();
                // The row is removed and saved before the file is touched, so a failing
                // SaveChanges leaves the file on disk; DeleteFile resolves FileName relative to
                // /LocalFiles.
                db.FileAttachments.Remove(ItemVal);
                db.SaveChanges();
                DeleteFile(dto.FileName);
                return "Deleted from db";
            }
            else return "Invalid item";
        }
        public string UploadFile(Data.Dto.FileAttachmentDto dto)
        {
            // The default target is a folder named after the current year under /LocalFiles, and
            // it is created even when the DTO supplies its own folder.
            var SaveToPath = HostingEnvironment.MapPath("/LocalFiles/" + DateTime.Now.Year.ToString() + "/");
            System.IO.Directory.CreateDirectory(SaveToPath);
            if (!string.IsNullOrEmpty(dto.FileUrl))
            {
                // A non-empty FileUrl replaces the default folder; the combined path is then
                // checked, and a path outside the /LocalFiles root returns the string "False"
                // without writing anything.
                if (dto.FileUrl != SaveToPath)
                    SaveToPath = dto.FileUrl;
            }
            SaveToPath = FilePath.Combine(SaveToPath, dto.FileName);
            if (!CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/"), SaveToPath)) return "False";
            // The Base64 content is written to the path, and the full physical path, not a virtual
            // URL, is returned.
            cmm.Base64ToFile(dto.Base64Content, SaveToPath);
            return SaveToPath;
        }
        //Upload document for Document ID
        public List<FileAttachmentDto> PostDocumentFile(int DocumentId, int PortalId, byte AttachmentType)
        {
            // Files come from the current HTTP request, not from parameters, so this works only
            // inside a request that carries uploads.
            HttpContext context = HttpContext.Current;

            var Lstfile = new List<FileAttachmentDto>();
            if (context.Request.Files.Count > 0)
            {
                for (int index = 0; index < context.Request.Files.Count; index++)
                {
                    FileAttachmentDto dtl = new FileAttachmentDto();
                    var file = context.Request.Files[index];

                    if (file != null)
                    {
                        // The physical folder is mapped from this virtual path and created before
                        // the first save if it does not exist.
                        string SubPath = "/LocalFiles//DocumentFiles";

                        bool exists = System.IO.Directory.Exists(HostingEnvironment.MapPath(SubPath));

                        if (!exists)
                            System.IO.Directory.CreateDirectory(HostingEnvironment.MapPath(SubPath));

                        string tenfile = "";
                        // The prefix ties the stored name to the document and type: DocumentId 12,
                        // AttachmentType 3 and an upload named report.pdf give 12_3_report.pdf;
                        // Path.GetFileName drops any directory part sent by the client.
                        tenfile = DocumentId.ToString() + "_" + AttachmentType.ToString() + "_";
                        var fileSavePath = Path.Combine(HostingEnvironment.MapPath(SubPath), tenfile + Path.GetFileName(file.FileName));

                        dtl.DocumentId = DocumentId;
                        dtl.AttachmentType = AttachmentType;
                        dtl.ContentType = file.ContentType;
                        dtl.FileName = tenfile + Path.GetFileName(file.FileName);

                        // FileUrl keeps the virtual path, so it can be mapped to disk again later
                        // or used as a link.
                        dtl.FileUrl = SubPath + "/" + tenfile + Path.GetFileName(file.FileName);
                        dtl.CreatedUser = System.Web.HttpContext.Current.User.Identity.Name;

                        dtl.FileSize = file.ContentLength.ToString();
                        dtl.CreatedTime = DateTime.Now;
                        dtl.IsDeleted = false;
                        dtl.Status = true;

                        // The file is written only when FileExists does not report the URL as
                        // already present.
                        if (!FileExists(dtl.FileUrl))
                        {
                            file.SaveAs(fileSavePath);
                        }

                        FileAttachment itm = dtl.ToFileAttachment();
                        Entities obj = new Entities();
                        // A row is added only when this document has no attachment with the same
                        // prefixed name, so a repeated upload adds no second row, and only newly
                        // recorded files go into the returned list.
                        if (!DocAttachmentExist(DocumentId, dtl.FileName))
                        {
                            obj.FileAttachments.Add(itm);
                            obj.SaveChanges();
                            Lstfile.Add(new FileAttachmentDto(itm, false));
                        }

                    }

                }
                return Lstfile;
            }
            // Returns null, not an empty list, when the request carries no files.
            return null;
        }

        public string DeleteFolder(String folderName)
        {
            var rsl = "False";
            string ext = Path.GetExtension(folderName);
            string DirName = Path.GetDirectoryName(folderName);
            // A path outside /LocalFiles returns "False" and nothing is deleted.
            if (!CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/"), folderName)) return rsl;
            try
            {
                // Without the recursive flag Directory.Delete fails on a folder that has contents;
                // any exception here is reported as "NOTEMPTY", while success returns the parent
                // directory.
                System.IO.Directory.Delete(folderName);
                rsl = DirName;
            }
            catch
            {
                rsl = "NOTEMPTY";
            }

            return rsl;
        }

        public string DeleteFile(String fileName)
        {
            var filePath = HostingEnvironment.MapPath("/LocalFiles/");

            string ext = Path.GetExtension(fileName);
            var rsl = "False";
            // fileName is taken as relative to /LocalFiles; empty names and names that resolve
            // outside that root are ignored.
            if (!string.IsNullOrEmpty(fileName) && CommonClass.IsInFolder(filePath, FilePath.Combine(filePath, fileName)))
            {
                System.IO.File.Delete(FilePath.Combine(filePath, fileName));
            }
            return rsl;
        }

        /// <summary>
        /// Returns a one-item list holding either a message or, on success, the folder in which the
        /// new one was created.
        /// </summary>
        public List<string> CreateFolder(string currentFolder, string newFolderName)
        {

            var BasePath = HostingEnvironment.MapPath("/LocalFiles/");
            var Msg = "";
            var Folder = new List<string>();
            if (string.IsNullOrEmpty(newFolderName))
            {
                Msg = "Chưa nhập tên Folder mới !"; Folder.Add(Msg);
                return Folder;
            }

            // An empty current folder means the /LocalFiles root.
            if (string.IsNullOrEmpty(currentFolder)) currentFolder = BasePath;

            // When currentFolder names a file, the new folder goes beside it: .../a/x.pdf with
            // name b gives .../a/b; IsFile reads attributes, so currentFolder must already exist.
            if (!IsFile(currentFolder)) BasePath = FilePath.Combine(currentFolder, newFolderName);
            else
            {
                currentFolder = Path.GetDirectoryName(currentFolder);
                BasePath = FilePath.Combine(currentFolder, newFolderName);
            }
            if (!CommonClass.IsInFolder(HostingEnvironment.MapPath("/LocalFiles/"), BasePath))
            {
                Msg = "Thư mục không hợp lệ !"; Folder.Add(Msg);
                return Folder;
            }

            // CreateDirectory does nothing when the folder already exists, so repeating the call
            // still succeeds.
            System.IO.Directory.CreateDirectory(BasePath);
            //-----------------
            Msg = currentFolder;
            Folder.Add(Msg);
            //-------------
            return Folder;
        }

        public bool IsFile(string filePath)
        {
            var Isfile = false;
            // File.GetAttributes throws when the path does not exist, so callers must pass an
            // existing path.
            FileAttributes attr = System.IO.File.GetAttributes(filePath);

            //detect whether its a directory or file
            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
            {
                Isfile = false;
            }
            else
            {
                Isfile = true;
            }
            return Isfile;
        }
        public bool FileExists(string fileName)
        {
            // fileName is a virtual path mapped to disk, and any exception while listing it counts
            // as not existing.
            var filePath = HostingEnvironment.MapPath(fileName);
            bool isFile = false;
            try
            {
                isFile = System.IO.Directory.GetFiles(filePath).Any();
            }
            catch
            {
                isFile = false;
            }
            return isFile;
        }

        public bool DocAttachmentExist(int DocumentId, string fileName)
        {
            // Uses its own context, so it sees only rows already saved to the database, not
            // changes pending in the db field.
            var db = new Entities();
            return db.FileAttachments.Any(x => x.DocumentId == DocumentId && x.FileName == fileName);
        }


        public String ConvertWordToPdf(string StudentCode)
        {
            // The fixed template is copied to a name of the form StudentCode-day-month-year.docx,
            // with no zero padding in the date parts.
            var wrdFilePath = HostingEnvironment.MapPath("/LocalFiles/template/LLSV2021.docx");

            var tfileName = StudentCode + "-" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + ".docx";
            var wordfilePath = HostingEnvironment.MapPath("/LocalFiles/2021/" + tfileName);



            System.IO.Directory.CreateDirectory(HostingEnvironment.MapPath("/LocalFiles/2021/"));
            FileInfo _file1 = new FileInfo(wrdFilePath);
            // An existing copy with the same name is reused rather than replaced.
            if (!System.IO.File.Exists(wordfilePath))
            {
                _file1.CopyTo(wordfilePath);
            }

            //---------------------
            var FolderPath = HostingEnvironment.MapPath("/LocalFiles/2021/");
            var saveFileName = FolderPath + tfileName;

            string fileExtension = Path.GetExtension(tfileName);
            var pdfname = tfileName.Replace(fileExtension, ".pdf");

            // The name built above ends in .docx, so the conversion runs, and the PDF is written
            // beside the copy with the same base name.
            if (fileExtension == ".doc" || fileExtension == ".docx")
            {
                string pdfFilePath = FolderPath + "/" + pdfname;
                Document document = new Document();
                document.LoadFromFile(saveFileName);
                document.SaveToFile(pdfFilePath, FileFormat.PDF);
            }

            // The Word copy is deleted once converted, and the PDF's virtual path is returned.
            File.Delete(wordfilePath);
            return "/LocalFiles/2021/" + pdfname;
        }
    }
}
