/*
 * Long data of a row (text or binary too large for a column) lives in files under the data root:
 * longdata\TABLE_COLUMN_ID.txt for text (UTF-8) and longdata\TABLE_COLUMN_ID.dat for binary
 * data, read and written BlockSize bytes at a time; a row with no such file has its binary data read
 * from the column itself, where the record dialogs and BOBase.SaveDataToBlobColumn write it. The
 * Remote variants keep the data in the column itself on the remote server, written through
 * BOBase.SaveDataToBlobColumn in blocks.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Cyroto.Common.ContextCache;
using Cyroto.Services;

namespace Cyroto.Client.BizUIS.Classes
{
    /// <summary>
    /// 大字段数据
    /// </summary>
    public static partial class DataUtility
    {
        /// <summary>
        /// 数据根目录下的路径
        /// </summary>
        private static string DataPath(string RelativePath)
        {
            // The data root is the login info's DataAppRoot, with LocalStartPath used instead when
            // DataAppRoot is null or empty.
            string root = ClientLoginInfos.ClientLoginInfo.DataAppRoot;
            if (string.IsNullOrEmpty(root))
                root = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
            // Backslashes in the relative path become the platform separator and a leading
            // separator is trimmed, because Path.Combine returns a rooted second argument as it is
            // and drops the root. For example, "\longdata\DOC_BODY_42.txt" lands under the data
            // root, not at the top of the drive.
            return Path.Combine(root, RelativePath.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
        }
        private static string LongDataPath(string TableName, string ColumnName, object ID, string Extension)
        {
            // The file name is TABLE_COLUMN_ID plus the extension, inside "longdata". For example,
            // table DOC, column BODY, ID 42 and ".txt" give longdata\DOC_BODY_42.txt. ID is joined
            // as text, so a null ID gives DOC_BODY_.txt.
            return DataPath(Path.Combine("longdata", TableName + "_" + ColumnName + "_" + ID + Extension));
        }
        private static byte[] ReadFile(string FileName, int BlockSize)
        {
            // A missing file gives null. GetBinaryData then falls back to the column, and
            // GetTxtDatas returns "".
            if (!File.Exists(FileName))
                return null;
            using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            using (MemoryStream ms = new MemoryStream())
            {
                // BlockSize only sets the read buffer: 10240 bytes when it is zero or negative.
                // The bytes returned are the same for any block size.
                byte[] buffer = new byte[BlockSize > 0 ? BlockSize : 10240];
                int n;
                // Reading goes on until Read returns 0, and only the n bytes actually read are
                // copied, so a short last block is not padded.
                while ((n = fs.Read(buffer, 0, buffer.Length)) > 0)
                    ms.Write(buffer, 0, n);
                return ms.ToArray();
            }
        }
        /// <summary>
        /// 写文件，成功返回 1，失败返回 -1
        /// </summary>
        private static int WriteFile(string FileName, byte[] Data, int BlockSize)
        {
            try
            {
                // The folder chain is created first, so the first save into a new longdata folder
                // does not fail.
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                // FileMode.Create truncates an existing file, so the saved data fully replaces the
                // old content.
                using (FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                {
                    int block = BlockSize > 0 ? BlockSize : 10240;
                    // Data is written in blocks, the last one shorter. For example, 25000 bytes
                    // with block 10240 are written as 10240, 10240 and 4520. Null Data leaves an
                    // empty file.
                    for (int i = 0; Data != null && i < Data.Length; i += block)
                        fs.Write(Data, i, Math.Min(block, Data.Length - i));
                }
                return 1;
            }
            catch
            {
                // Any exception while creating the folder or writing becomes -1, and its detail is
                // lost.
                return -1;
            }
        }

        /// <summary>
        /// Checks the same .dat path that SaveBinaryData writes and GetBinaryData reads first.
        /// </summary>
        public static bool HaveBinaryFile(string TableName, string ColumnName, object ID)
        {
            return File.Exists(LongDataPath(TableName, ColumnName, ID, ".dat"));
        }
        /// <summary>
        /// Checks the same .txt path that SaveTextData writes and GetTxtDatas reads.
        /// </summary>
        public static bool HaveTxtFile(string TableName, string ColumnName, object ID)
        {
            return File.Exists(LongDataPath(TableName, ColumnName, ID, ".txt"));
        }
        /// <summary>
        /// 读二进制大字段（没有长数据文件时读该列本身，记录对话框把文件存在列中），没有时为 null
        /// </summary>
        public static byte[] GetBinaryData(string TableName, string IDColumnName, object ID, string ColumnName, int BlockSize)
        {
            // A long-data file, when present, takes precedence over the column value.
            byte[] data = ReadFile(LongDataPath(TableName, ColumnName, ID, ".dat"), BlockSize);
            if (data != null)
                return data;
            // The fallback reads the column itself through the GetDataSet service, passing ID as
            // parameter @p0.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select " + ColumnName + " from " + TableName + " where " + IDColumnName + " = @p0", new object[] { ID } }) as DataSet;
            // The result is null when no DataSet comes back, when no row matches, or when the
            // value is not a byte array (for example DBNull).
            return ds == null || ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0][0] as byte[];
        }
        /// <summary>
        /// 读 Where 条件选中的第一行的二进制大字段，没有该行时为空数组
        /// </summary>
        public static byte[] GetBinaryData(string TableName, string ColumnName, string Where, int BlockSize)
        {
            // Where is appended verbatim after the table name, so it carries its own WHERE
            // keyword. The key column is taken to be ID.
            DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select ID from " + TableName + " " + Where);
            // Only the first matching row is read. No row gives an empty array, whereas the other
            // overload gives null in that case.
            return dt.Rows.Count == 0 ? new byte[0] : GetBinaryData(TableName, "ID", dt.Rows[0][0], ColumnName, BlockSize);
        }
        /// <summary>
        /// 读文本大字段，没有时为空
        /// </summary>
        public static string GetTxtDatas(string TableName, string IDColumnName, object ID, string ColumnName, int BlockSize)
        {
            // Only the file is read; there is no column fallback for text.
            byte[] data = ReadFile(LongDataPath(TableName, ColumnName, ID, ".txt"), BlockSize);
            // A missing file gives "" rather than null.
            return data == null ? "" : Encoding.UTF8.GetString(data);
        }
        /// <summary>
        /// 写二进制大字段，成功返回 1，失败返回 -1
        /// </summary>
        public static int SaveBinaryData(string TableName, string IDColumnName, object ID, string ColumnName, byte[] Data, int BlockSize)
        {
            // Only the local file is written; the column is left unchanged.
            return WriteFile(LongDataPath(TableName, ColumnName, ID, ".dat"), Data, BlockSize);
        }
        /// <summary>
        /// 写文本大字段，成功返回 1，失败返回 -1
        /// </summary>
        public static int SaveTextData(string TableName, string IDColumnName, object ID, string ColumnName, string Text, int BlockSize)
        {
            // Null Text is saved as an empty file.
            return WriteFile(LongDataPath(TableName, ColumnName, ID, ".txt"), Encoding.UTF8.GetBytes(Text ?? ""), BlockSize);
        }
        /// <summary>
        /// 把文本存为数据根目录下 Folder 中的文件，成功返回 1，失败返回 -1
        /// </summary>
        public static int SaveStringData(string Folder, string FileName, string Text, int BlockSize, string EncodingName)
        {
            // The encoding is looked up by name before WriteFile runs, so an unknown name throws
            // here instead of returning -1.
            return WriteFile(DataPath(Path.Combine(Folder, FileName.Replace('\\', Path.DirectorySeparatorChar))), Encoding.GetEncoding(EncodingName).GetBytes(Text ?? ""), BlockSize);
        }
        /// <summary>
        /// 复制数据根目录下的文件（源文件不存在时不复制）
        /// </summary>
        public static void CopyFile(string SourceFile, string DestFile)
        {
            // Both paths are resolved under the data root.
            string source = DataPath(SourceFile), dest = DataPath(DestFile);
            if (!File.Exists(source))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            // Overwrite is on, so an existing destination file is replaced.
            File.Copy(source, dest, true);
        }

        #region 远程
        private static object RemoteColumn(string TableName, string IDColumnName, object ID, string ColumnName)
        {
            // The ID is put in as a quoted literal with single quotes doubled, so O'Neil becomes
            // 'O''Neil'. The scalar comes back as the remote service gives it.
            return Agent.CallRemoteService("Cyroto.BO.BOBase.dll", "ExcuteScalar", new object[] { "select " + ColumnName + " from " + TableName + " where " + IDColumnName + " = '" + Convert.ToString(ID).Replace("'", "''") + "'" });
        }
        private static int RemoteSave(string TableName, string IDColumnName, object ID, string ColumnName, byte[] Data, int BlockSize)
        {
            // Parts are 10240 bytes when BlockSize is zero or negative.
            int block = BlockSize > 0 ? BlockSize : 10240;
            int start = 0;
            // Because this is a do-while, at least one call is always made. Empty data sends one
            // zero-length part at offset 0.
            do
            {
                byte[] part = new byte[Math.Min(block, Data.Length - start)];
                Array.Copy(Data, start, part, 0, part.Length);
                // Each call passes its offset with its part. For example, 25000 bytes with block
                // 10240 give calls at offsets 0, 10240 and 20480, with parts of 10240, 10240 and
                // 4520 bytes.
                object o = Agent.CallRemoteService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn", new object[] { TableName, IDColumnName, ID, ColumnName, start, part });
                // A null or negative reply stops at once with -1. Parts already sent stay sent.
                if (o == null || Convert.ToInt32(o) < 0)
                    return -1;
                start += part.Length;
            } while (start < Data.Length);
            return 1;
        }
        public static byte[] RemoteGetBinaryData(string TableName, string IDColumnName, object ID, string ColumnName, int BlockSize)
        {
            // Any result that is not a byte array, such as DBNull or text, gives null.
            return RemoteColumn(TableName, IDColumnName, ID, ColumnName) as byte[];
        }
        public static string RemoteGetTxtDatas(string TableName, string IDColumnName, object ID, string ColumnName, int BlockSize)
        {
            object o = RemoteColumn(TableName, IDColumnName, ID, ColumnName);
            byte[] data = o as byte[];
            // A byte array is decoded as UTF-8, null or DBNull gives "", and any other value is
            // turned into text with ToString.
            return data != null ? Encoding.UTF8.GetString(data) : (o == null || o == DBNull.Value ? "" : o.ToString());
        }
        public static int RemoteSaveBinaryData(string TableName, string IDColumnName, object ID, string ColumnName, byte[] Data, int BlockSize)
        {
            // Null Data becomes an empty array, so RemoteSave can read its Length.
            return RemoteSave(TableName, IDColumnName, ID, ColumnName, Data ?? new byte[0], BlockSize);
        }
        public static int RemoteSaveTextData(string TableName, string IDColumnName, object ID, string ColumnName, string Text, int BlockSize)
        {
            return RemoteSave(TableName, IDColumnName, ID, ColumnName, Encoding.UTF8.GetBytes(Text ?? ""), BlockSize);
        }
        #endregion
    }
}
