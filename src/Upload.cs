/*
 * Saves an uploaded HTTP file under rootDirectory in the application folder after checking that it
 * is non-empty, within fileMaxSize and not of a refused extension. It returns the path relative to
 * the application root. del and getFileSize take such relative paths and prefix the application
 * base directory.
 */
using System;
using System.Linq;
using System.Web;
using System.IO;

namespace PELDELIO.WEB.Library
{
    public class Upload
    {
        public string rootDirectory = "Content/uploads/product/";

        /// <summary>
        /// Extensions that save refuses, compared lowercased with the leading dot; an empty string
        /// turns the check off.
        /// </summary>
        public string fileExts = ".asp|.aspx|.asa|.asax|.ascx|.ashx|.asmx|.axd|.cer|.cshtml|.vbhtml|.config|.svc|.rem|.soap|.shtml|.php|.jsp|.cgi|.pl|.exe|.dll|.bat|.cmd|.sh";

        public bool isRename = true;

        /// <summary>
        /// Limit in bytes; 0 means no limit.
        /// </summary>
        public int fileMaxSize = 0;

        
        public string save(HttpPostedFileBase file)
        {
            if (!HasFile(file)) throw new Exception("文件大小错误！");
            if (fileMaxSize != 0 && file.ContentLength > fileMaxSize) throw new Exception("文件过大！");

            if (!string.IsNullOrEmpty(fileExts))
            {
                var ext = Path.GetExtension(file.FileName).ToLower();
                // A name without an extension gives an empty ext, which is not in the list and
                // passes.
                if (fileExts.ToLower().Split('|').Contains(ext))
                    throw new Exception("该类型文件禁止上传！");
            }

            var path = createPath(rootDirectory);
            var filename = createFilename(file);
            try
            {
                file.SaveAs(Path.Combine(path, filename));
            }
            catch
            {
                throw new Exception("文件上传失败！");
            }

            return rootDirectory + filename;
        }

        public static bool HasFile(HttpPostedFileBase file)
        {
            if (file == null) return false;
            if (file.ContentLength == 0) return false;
            return true;
        }

        private string createPath(string path)
        {
            path = AppDomain.CurrentDomain.BaseDirectory + path;
            if (Directory.Exists(path)) return path;

            try
            {
                Directory.CreateDirectory(path);
            }
            catch
            {
                throw new Exception("不能创建目录!");
            }

            return path;
        }

        private string createFilename(HttpPostedFileBase file)
        {
            if (!isRename)
                return Path.GetFileName(file.FileName).ToLower();


            string prefix = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Takes the second 4-hex-digit group of the GUID, so names are 14 timestamp digits, an
            // underscore, 4 hex digits and the lowercased extension.
            string suffix = Guid.NewGuid().ToString().Split('-')[1];

            return prefix + "_" + suffix + Path.GetExtension(file.FileName).ToLower();
        }

        public static bool del(string filePath)
        {
            try
            {
                FileInfo file = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + filePath);
                file.Delete();
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static long getFileSize(string filePath)
        {
            try
            {
                FileInfo file = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + filePath);
                // Size in whole units of 1000 bytes, truncated: 2500 bytes gives 2. Any failure,
                // such as a missing file, gives 0.
                return file.Length / 1000;
            }
            catch
            {
                return 0;
            } 
        }
    }
}
