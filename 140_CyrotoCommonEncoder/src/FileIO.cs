/*
 * Whole-file reads and writes for the platform's settings, logs and blobs. The callers build
 * Windows paths ("...\\cfg\\AppKey\\AppKey.cfg"); off Windows the backslashes are turned into the
 * local separator here, so the same calls work under Mono. Writes create the missing folders
 * (the cfg tree is laid out one folder per AppKey and is not created in advance) and replace the
 * whole file; AppendFile adds to the end. Text takes the name of its encoding ("utf-8", "gb2312").
 */
using System;
using System.IO;
using System.Text;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 文件读写
    /// </summary>
    public static class FileIO
    {
        /// <summary>
        /// The path as this system writes it: backslashes become '/' where that is the separator.
        /// </summary>
        public static string LocalPath(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (Path.DirectorySeparatorChar != '\\')
            {
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            }
            return path;
        }

        private static Encoding GetEncoding(string encoding)
        {
            return string.IsNullOrEmpty(encoding) ? Encoding.UTF8 : Encoding.GetEncoding(encoding);
        }

        private static string PrepareWrite(string fileName)
        {
            string path = LocalPath(fileName);
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return path;
        }

        /// <summary>
        /// 读取文本文件: the whole text, decoded with the named encoding (a byte order mark wins).
        /// </summary>
        public static string ReadFileToString(string fileName, string encoding)
        {
            return File.ReadAllText(LocalPath(fileName), GetEncoding(encoding));
        }

        /// <summary>
        /// 读取二进制文件
        /// </summary>
        public static byte[] ReadFileToBytes(string fileName)
        {
            return File.ReadAllBytes(LocalPath(fileName));
        }

        /// <summary>
        /// 写文本文件: replaces the file with content in the named encoding, without a byte order
        /// mark, so that ReadFileToString gives back exactly the same text.
        /// </summary>
        public static void WriteFile(string content, string encoding, string fileName)
        {
            byte[] data = GetEncoding(encoding).GetBytes(content ?? "");
            File.WriteAllBytes(PrepareWrite(fileName), data);
        }

        /// <summary>
        /// 写二进制文件: replaces the file with data.
        /// </summary>
        public static void WriteFile(byte[] data, string fileName)
        {
            File.WriteAllBytes(PrepareWrite(fileName), data ?? new byte[0]);
        }

        /// <summary>
        /// 追加文本: adds content at the end of the file, creating it (and its folder) if missing.
        /// </summary>
        public static void AppendFile(string content, string encoding, string fileName)
        {
            AppendFile(GetEncoding(encoding).GetBytes(content ?? ""), fileName);
        }

        /// <summary>
        /// 追加二进制数据
        /// </summary>
        public static void AppendFile(byte[] data, string fileName)
        {
            using (FileStream fs = new FileStream(PrepareWrite(fileName), FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                if (data != null) fs.Write(data, 0, data.Length);
            }
        }
    }
}
