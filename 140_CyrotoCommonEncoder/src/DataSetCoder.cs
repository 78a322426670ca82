/*
 * DataSet helpers for the platform's settings stores. A settings table holds one row per entry
 * with a name column and a value column (MainConfig: name/value, SYSConfig: NAME/VALUE/TIP,
 * auth.cfg: NAME/VALUE): GetProperty reads an entry by its name, SetProperty writes one, adding
 * the row, and where needed the table and columns, when it is missing. Names compare as the
 * table's own Select would (case-insensitive unless DataTable.CaseSensitive is set).
 *
 * Text forms: Serialize and SerializeDataSetToXml both write the DataSet's XML with its inline
 * schema. DeSerializeDataSetFromXml builds a new DataSet from such text; DeSerialize loads the rows
 * into a DataSet the caller has already shaped (its tables and column types win, elements it has
 * no table for are dropped), or takes the text's schema when the DataSet has no table yet.
 *
 * Files: SaveEncryAndCompressDataSetToFile writes the XML as UTF-8, GZip-compressed, then
 * encrypted (Encrypt, with this class's own key); DecryAndDecompreeDataSetFromFile reverses it.
 * That is the format of cfg\MainConfig\<AppKey>\MainConfig.cfg.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 数据集编码
    /// </summary>
    public static class DataSetCoder
    {
        private const string FileKey = "Cyroto.Common.Encoder.DataSetCoder.File";

        private static DataRow FindRow(DataTable table, string keyColumn, string keyValue)
        {
            if (keyValue == null || !table.Columns.Contains(keyColumn)) return null;
            StringComparison cmp = table.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            DataColumn key = table.Columns[keyColumn];
            foreach (DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                object v = row[key];
                if (v != null && v != DBNull.Value && string.Equals(Convert.ToString(v), keyValue, cmp))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取属性: the valueColumn of the first row of table tableIndex whose keyColumn equals
        /// keyValue, or null when the table, the columns or such a row are missing.
        /// </summary>
        public static object GetProperty(DataSet ds, int tableIndex, string keyColumn, string keyValue, string valueColumn)
        {
            if (ds == null || tableIndex < 0 || tableIndex >= ds.Tables.Count) return null;
            DataTable table = ds.Tables[tableIndex];
            if (!table.Columns.Contains(valueColumn)) return null;
            DataRow row = FindRow(table, keyColumn, keyValue);
            return row == null ? null : row[valueColumn];
        }

        /// <summary>
        /// 设置属性: writes value into valueColumn of the row whose keyColumn equals keyValue,
        /// adding the row when there is none. A null ds becomes a new DataSet, and a missing table
        /// or column is added (as string columns), so a write always lands. Returns the value
        /// written ("" for null).
        /// </summary>
        public static object SetProperty(ref DataSet ds, int tableIndex, string keyColumn, string keyValue, string valueColumn, object value)
        {
            if (tableIndex < 0) throw new ArgumentOutOfRangeException("tableIndex");
            if (ds == null) ds = new DataSet();
            while (ds.Tables.Count <= tableIndex)
            {
                ds.Tables.Add(new DataTable());
            }
            DataTable table = ds.Tables[tableIndex];
            if (!table.Columns.Contains(keyColumn)) table.Columns.Add(keyColumn, typeof(string));
            if (!table.Columns.Contains(valueColumn)) table.Columns.Add(valueColumn, typeof(string));

            DataRow row = FindRow(table, keyColumn, keyValue);
            if (row == null)
            {
                row = table.NewRow();
                row[keyColumn] = keyValue;
                table.Rows.Add(row);
            }
            row[valueColumn] = value ?? DBNull.Value;
            return value ?? "";
        }

        private static string WriteXml(DataSet ds)
        {
            if (ds == null) throw new ArgumentNullException("ds");
            using (StringWriter sw = new StringWriter())
            {
                ds.WriteXml(sw, XmlWriteMode.WriteSchema);
                return sw.ToString();
            }
        }

        /// <summary>
        /// 序列化: the DataSet's XML with its inline schema.
        /// </summary>
        public static string Serialize(DataSet ds)
        {
            return WriteXml(ds);
        }

        /// <summary>
        /// 反序列化: loads the rows of xml into ds and returns ds. ds keeps its own schema when it
        /// has tables; a null or table-less ds takes the schema from the text. Empty text leaves
        /// ds as it is; text that is not XML throws.
        /// </summary>
        public static DataSet DeSerialize(DataSet ds, string xml)
        {
            if (ds == null) ds = new DataSet();
            if (string.IsNullOrEmpty(xml)) return ds;
            using (StringReader sr = new StringReader(xml))
            {
                ds.ReadXml(sr, ds.Tables.Count > 0 ? XmlReadMode.IgnoreSchema : XmlReadMode.Auto);
            }
            return ds;
        }

        /// <summary>
        /// 数据集转XML: the same text as Serialize.
        /// </summary>
        public static string SerializeDataSetToXml(DataSet ds)
        {
            return WriteXml(ds);
        }

        /// <summary>
        /// XML转数据集: a new DataSet read from xml, with the schema in the text (or inferred from
        /// the data when the text has none).
        /// </summary>
        public static DataSet DeSerializeDataSetFromXml(string xml)
        {
            if (xml == null) throw new ArgumentNullException("xml");
            DataSet ds = new DataSet();
            using (StringReader sr = new StringReader(xml))
            {
                ds.ReadXml(sr, XmlReadMode.Auto);
            }
            return ds;
        }

        /// <summary>
        /// 加密压缩保存: writes ds to fileName as encrypted, compressed XML, creating the folder.
        /// </summary>
        public static void SaveEncryAndCompressDataSetToFile(string fileName, DataSet ds)
        {
            byte[] data = Encoding.UTF8.GetBytes(SerializeDataSetToXml(ds));
            FileIO.WriteFile(Encrypt.EncryptBytes(Compression.CompressBytes(data), FileKey), fileName);
        }

        /// <summary>
        /// 解密解压读取: the DataSet that SaveEncryAndCompressDataSetToFile wrote to fileName.
        /// A missing file throws, as does one in any other format.
        /// </summary>
        public static DataSet DecryAndDecompreeDataSetFromFile(string fileName)
        {
            byte[] data = Compression.DeCompressBytes(Encrypt.DecryptBytes(FileIO.ReadFileToBytes(fileName), FileKey));
            return DeSerializeDataSetFromXml(Encoding.UTF8.GetString(data));
        }
    }
}
