/*
 * Attachment helpers of the screens that store a file in a blob column (RELATEFILE, ADDEDFILE, ...).
 * A stored attachment is the form a file field keeps a chosen file in (042's NormCardItem reads it,
 * the record dialogs' file editor writes it): a serialized Hashtable of FileName, Extension and
 * FileData. unWrapFileData gives the file and its extension, WriteFileToTem puts the bytes in a
 * temporary file, CanOpenInWord tells which extensions go to the Word viewer (WordBaseForm) and
 * which to the shell.
 */
using System;
using System.Collections;
using System.IO;
using Cyroto.Common.Encoder;

namespace WinWordBase
{
    /// <summary>
    /// 附件文件工具
    /// </summary>
    public class WordUtility
    {
        /// <summary>
        /// 拆开附件：取出文件内容和扩展名
        /// </summary>
        public static void unWrapFileData(byte[] wrapData, ref byte[] fileData, ref string extension)
        {
            Hashtable file = (Hashtable)Serialize.DeSerializeFromBytes(wrapData);
            fileData = file["FileData"] as byte[];
            extension = file["Extension"] as string;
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
