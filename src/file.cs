/*
 * Static file helpers that make timestamped unique names and delete or measure files by path.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;

namespace PELDELIO.WEB.Library
{
    public class file
    {
        /// <summary>  
        /// 创建一个文件名
        /// </summary>  
        /// <returns></returns>  
        public static string createFileName(string Format = "yyyyMMddHHmmssfff-")
        {
            Guid guid = Guid.NewGuid();

            string prefix = DateTime.Now.ToString(Format);
            // With the default format the result is 17 timestamp digits, a dash, then the first 8
            // hex digits of a new GUID.
            string suffix = guid.ToString("D").Split('-')[0];

            return prefix + suffix;
        }

        /// <summary>
        /// 删除一个文件
        /// </summary>
        /// <param name="filePath">/(不)在根目录下</param>
        /// <returns>操作是否成功</returns>
        public static bool delete(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath)) return false;

            // A leading ~ maps to the application base directory: ~/Content/a.jpg becomes the base
            // folder, without its trailing backslash, plus \Content\a.jpg. Other paths are used as
            // given.
            if (filePath.First() == '~')
            {
                filePath = (AppDomain.CurrentDomain.BaseDirectory).TrimEnd('\\') + filePath.TrimStart('~').Replace('/', '\\');
            }

            try
            {
                FileInfo file = new FileInfo(filePath);
                // FileInfo.Delete does not throw for a missing file, so that case still returns
                // true.
                file.Delete();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取得一个文件大小
        /// </summary>
        /// <param name="filePath">/(不)在根目录下</param>
        /// <returns>文件大小</returns>
        public static long getFileSize(string filePath)
        {
            try
            {
                // Unlike delete, no ~ mapping is done here; the size is in bytes, and any failure
                // gives 0.
                FileInfo file = new FileInfo(filePath);
                return file.Length;
            }
            catch
            {
                return 0;
            }
        }
    }
}
