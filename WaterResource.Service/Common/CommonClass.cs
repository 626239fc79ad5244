/*
 * Helpers for the service layer: string slicing in the VB style, numeric and date checks, file
 * size and Base64 file conversion, random code generation, folder containment checks and directory
 * listing. The only state the members share is the random generator that GenerateOTP creates and
 * passes to NextSecureInt for each character it draws. GetFileSize resolves its argument through
 * the current HTTP request, so it needs a live web request; the other members work on plain paths
 * or strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace WaterResource.Service.Common
{
    public class CommonClass
    {
        public string GetFileSize(string filename)
        {
            try
            {
                string serverPath = HttpContext.Current.Server.MapPath(filename);
                FileInfo file = new FileInfo(serverPath);
                // Integer division drops the fraction before formatting, so 1536 bytes gives 1 and
                // the method returns "1.00"; any failure, including having no HTTP context,
                // returns "0".
                long fileSizeKB = file.Length / 1024;
                return fileSizeKB.ToString("0.00");
            }
            catch
            {
                return "0";
            }
        }
        public bool IsNumeric(string input)
        {
            double test;
            // TryParse uses the current culture and returns false for null instead of throwing.
            bool isNumeric = double.TryParse(input, out test);
            return isNumeric;
        }
        public bool IsDate(string input)
        {
            DateTime test;
            bool isdate = DateTime.TryParse(input, out test);
            return isdate;
        }
        public string Left(string param, int length)
        {
            string result = param;
            // A length of zero or less, or one that reaches the whole string, returns the input
            // unchanged; a null param throws when its Length is read.
            if (length > 0 && param.Length > length)
            {
                result = param.Substring(0, length);
            }
            return result;
        }
        public string Right(string param, int length)
        {
            string result = param;
            if (length > 0 && param.Length > length)
            {
                result = param.Substring(param.Length - length, length);
            }
            return result;
        }
        public string Mid(string param, int startIndex, int length)
        {
            // Substring throws ArgumentOutOfRangeException when startIndex plus length runs past
            // the end of the string.
            string result = param.Substring(startIndex, length);
            return result;
        }
        public string Mid(string param, int startIndex)
        {
            string result = param.Substring(startIndex);
            return result;
        }
        public string DMYToMDY(string input)
        {
            // Swaps the first two slash-separated numeric groups of every match and keeps the last
            // group. The \b anchors stop it from matching groups that sit inside longer runs of
            // digits.
            return Regex.Replace(input, @"\b(?<day>\d{1,2})/(?<month>\d{1,2})/(?<year>\d{2,4})\b", "${month}/${day}/${year}");
        }
        // Convert a file to Base64 string and send it back
        public string FileToBase64(string filePath)
        {
            byte[] bytes = System.IO.File.ReadAllBytes(filePath);
            return Convert.ToBase64String(bytes);
        }

        // Convert a Base64 string to a file and store it on the server
        public void Base64ToFile(string b64Str, string path)
        {
            // Drops everything up to and including the first comma, such as a data-URI header;
            // with no comma IndexOf gives -1, so the whole string is decoded.
            b64Str = b64Str.Substring(b64Str.IndexOf(',') + 1);
            byte[] data = System.Convert.FromBase64String(b64Str);
            System.IO.File.WriteAllBytes(path, data);
        }
        public string GenerateOTP(int length)
        {
            string strOptions = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string strLCOptions = "abcdefghijklmnopqrstuvwxyz";
            string numbers = "1234567890";
            string strOptions1 = numbers;
            // The pool has 72 characters because the digits appear twice, so on each draw a given
            // digit is twice as likely as a given letter. Only 62 of the characters are distinct,
            // so length must stay at or below 62.
            strOptions1 = strOptions1 + strOptions + strLCOptions + numbers;
            string tmp = String.Empty;
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i++)
                {
                    string retStrChar = string.Empty;
                    do
                    {
                        Int32 num = NextSecureInt(rng, strOptions1.Length);
                        retStrChar = strOptions1.ToCharArray()[num].ToString();
                    }
                    while (tmp.IndexOf(retStrChar) != -1);
                    tmp += retStrChar;
                }
            }
            return tmp;

        }
        private static int NextSecureInt(RandomNumberGenerator rng, int max)
        {
            byte[] buffer = new byte[4];
            // Rejection sampling keeps value % max uniform. For max 72, uint.MaxValue % 72 is 39,
            // so limit is 4294967256, which is an exact multiple of 72, and higher values are
            // drawn again. max must be positive.
            uint limit = uint.MaxValue - uint.MaxValue % (uint)max;
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);
            return (int)(value % (uint)max);
        }
        // Whether a path stays inside a folder once "..", "." and rooted parts are resolved
        public static bool IsInFolder(string folderPath, string path)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string root = Path.GetFullPath(folderPath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            // A separator is added to both sides so that a folder "/srv/data" does not match
            // "/srv/data2/f". The folder itself counts as inside it, and the comparison ignores
            // case.
            return (Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        public List<string> ReturnFilesArray(string ModulePath)
        {
            try
            {
                // Lists only the top directory; any failure, such as a missing folder, returns
                // null instead of an empty list.
                return Directory.GetFiles(ModulePath, "*").ToList<string>();
            }
            catch
            {
                return null;
            }
        }
    }
}
