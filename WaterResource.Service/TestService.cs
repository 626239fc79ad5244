/*
 * Produces a PDF for a student code from a Word template. The template is copied into a dated
 * file, the copy is converted with Spire.Doc, and the PDF is opened with the system's default
 * handler. The copy is then deleted, and the PDF's site-relative path is returned.
 */
using System;
using System.Collections.Generic;
using System.Web;
using WaterResource.Data.Dto;
using WaterResource.Data.Entity;
using System.IO;
using System.Web.Hosting;
using System.Diagnostics;
using Spire.Doc;
using Document = Spire.Doc.Document;

namespace WaterResource.Service
{
    public class TestService
    {
        private Entities db = new Entities();

        public string ConvertWordToPdf(string StudentCode)
        {
            string templatePath = HostingEnvironment.MapPath("/template/LLSV2021.docx");
            // The copy is named code-day-month-year.docx, with day and month not zero-padded, so
            // repeated calls on the same day reuse the same name.
            string fileNameTemplate = StudentCode + "-" + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Year.ToString() + ".docx";
            string filePath = HostingEnvironment.MapPath("/LocalFiles/2021/" + fileNameTemplate);
            string baseDirectory = Path.GetFullPath(HostingEnvironment.MapPath("/LocalFiles/2021/"))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // A code whose combined path resolves outside the output folder, such as one
            // containing parent-directory segments, is rejected with an ArgumentException.
            if (!Path.GetFullPath(filePath).StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid student code.", nameof(StudentCode));
            }
            var sourceFileInfo = new FileInfo(templatePath);
            // If a copy with the same name already exists, it is left in place and converted as it
            // is.
            if (System.IO.File.Exists(filePath) == false)
            {
                sourceFileInfo.CopyTo(filePath);
            }

            string path = HostingEnvironment.MapPath("/LocalFiles/2021/");
            string filePath2 = path + fileNameTemplate;
            string fileExtension = System.IO.Path.GetExtension(fileNameTemplate);
            // The PDF uses the same name with .pdf as its extension.
            string fileNameOutput = fileNameTemplate.Replace(fileExtension, ".pdf");
            string OutPutFileName = path + "/" + fileNameOutput;

            Document Doc = new Document();
            Doc.LoadFromFile(filePath2);
            Doc.SaveToFile(OutPutFileName, FileFormat.PDF);
            Process.Start(OutPutFileName);
            // Only the .docx copy is deleted; the PDF stays in place for the returned path.
            System.IO.File.Delete(filePath);
            return @"/LocalFiles/2021/" + fileNameOutput;
        }
    }
}
