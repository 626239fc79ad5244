// Stand-in for Spire.Doc's Document and FileFormat (the package is not served here):
// only what the services call. Converting to PDF hands on to LibreOffice (soffice --headless --convert-to pdf).
using System;
using System.Diagnostics;
using System.IO;

namespace Spire.Doc
{
    /// <summary>
    /// Imitates Spire.Doc: LoadFromFile only records the path of an existing file, without parsing
    /// it as the real library does, and SaveToFile ignores the format and has LibreOffice convert
    /// that file to PDF.
    /// </summary>
    public enum FileFormat
    {
        PDF
    }

    public class Document
    {
        private string sourcePath;

        public void LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Không tìm thấy tệp", fileName);
            }
            sourcePath = Path.GetFullPath(fileName);
        }

        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            string target = Path.GetFullPath(fileName);
            string outDir = Path.Combine(Path.GetTempPath(), "spire-doc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outDir);
            try
            {
                var info = new ProcessStartInfo("soffice", "-env:UserInstallation=file://" + outDir + "/profile --headless --convert-to pdf --outdir \"" + outDir + "\" \"" + sourcePath + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (var process = Process.Start(info))
                {
                    process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    string converted = Path.Combine(outDir, Path.GetFileNameWithoutExtension(sourcePath) + ".pdf");
                    if (process.ExitCode != 0 || !File.Exists(converted))
                    {
                        throw new InvalidOperationException("soffice could not convert " + sourcePath + ": " + error);
                    }
                    File.Copy(converted, target, true);
                }
            }
            finally
            {
                Directory.Delete(outDir, true);
            }
        }
    }
}
