/*
 * Attachment helpers of the screens that store a file in a blob column (ADDEDFILE, ADDDOC, ...).
 * A stored attachment holds its original file name and the file's bytes: a 4-byte length (little
 * endian), that many bytes of the name in UTF-8, then the file itself. unWrapFileData splits them,
 * WriteFileToTem puts the bytes in a temporary file, CanOpenInWord tells which names go to the
 * Word viewer (WordBaseForm) and which to the shell.
 */
using System;
using System.IO;
using System.Text;

namespace WinWordBase
{
    /// <summary>
    /// 附件文件工具
    /// </summary>
    public class WordUtility
    {
        /// <summary>
        /// 拆开附件：取出文件内容和原文件名
        /// </summary>
        public static void unWrapFileData(byte[] wrapData, ref byte[] fileData, ref string fileName)
        {
            int nameLength = BitConverter.ToInt32(wrapData, 0);
            fileName = Encoding.UTF8.GetString(wrapData, 4, nameLength);
            fileData = new byte[wrapData.Length - 4 - nameLength];
            Array.Copy(wrapData, 4 + nameLength, fileData, 0, fileData.Length);
        }

        /// <summary>
        /// 把文件内容写入临时目录，返回文件路径
        /// </summary>
        public static string WriteFileToTem(byte[] fileData, string fileName)
        {
            string path = Path.Combine(Path.GetTempPath(), fileName);
            File.WriteAllBytes(path, fileData);
            return path;
        }

        /// <summary>
        /// 文件能否用Word打开（按扩展名）
        /// </summary>
        public static bool CanOpenInWord(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLower();
            return ext == ".doc" || ext == ".docx" || ext == ".rtf";
        }
    }
}
