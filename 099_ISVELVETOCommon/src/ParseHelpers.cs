/*
 * Stores text markers as rows of a one-table DataSet and converts between those rows and
 * ParseHelper objects. The constructor builds the table from SerializeStruct. Add copies every
 * ParseHelper field into a new row, and the indexer builds a new ParseHelper from a row each time,
 * so setting properties on a returned object does not alter the stored row. Every change ends with
 * AcceptChanges, which keeps row indexes equal to list positions. SerializeText writes the rows as
 * XML with angle brackets escaped; its setter reverses that, reads the XML into a new table and
 * swaps it in.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;

//命名空间
namespace IS.VELVETO.Common
{
    /// <summary>
    /// 解析获取的markers位置
    /// </summary>
    [Serializable]
    public class ParseHelpers
    {
        #region 变量声明
        /// <summary>
        /// Every member works on Tables[0] of this set. The SerializeByDataSet setter can replace
        /// it wholesale.
        /// </summary>
        private DataSet HelperSet;
        #endregion
        #region 构造
        public ParseHelpers()
        {
            // SerializeStruct builds a new DataSet on every call, so each instance starts with its
            // own empty table.
            HelperSet = SerializeStruct;
        }
        #endregion
        #region 私有方法
        #endregion
        #region 事件
        #endregion
        #region 属性
        #endregion
        #region 方法
        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            HelperSet.Tables[0].Clear();
            HelperSet.AcceptChanges();
        }
        /// <summary>
        /// 添加位置参数
        /// </summary>
        public void Add(ParseHelper value)
        {
            ParseHelper TM = value;
            // Rows are filled by column name. A DataSet assigned through SerializeByDataSet must
            // therefore have these columns in its first table, or the assignments below throw.
            DataTable DT = HelperSet.Tables[0];//获取位置参数结果
            DataRow DR = DT.NewRow();
            DR["OffSet"] = TM.OffSet;
            DR["Length"] = TM.Length;
            DR["OriginalValue"] = TM.OriginalValue;
            DR["CurrentValue"] = TM.CurrentValue;
            DR["KeyWord"] = TM.KeyWord;
            DR["EndSymbol"] = TM.EndSymbol;
            DR["Flag"] = TM.Flag;
            DR["TypeFlag"] = TM.TypeFlag;
            DR["ID"] = TM.ID;
            DT.Rows.Add(DR);//新增行数据
            // Accepting the new row marks it Unchanged, so a later Delete removes it outright.
            HelperSet.AcceptChanges();//重置DATABASE
        }
        /// <summary>
        /// 移除位置
        /// </summary>
        public void RemoveAt(int Index)
        {
            //Mark位置参数
            if (Index >= HelperSet.Tables[0].Rows.Count)
                return;
            // An Index at or above Count returns without change. Delete on an accepted row only
            // marks it Deleted; AcceptChanges then removes it, and later rows shift down. For
            // example, removing index 1 from three markers leaves Count at 2, with the former
            // index 2 now at index 1.
            HelperSet.Tables[0].Rows[Index].Delete();//删除指定行
            HelperSet.AcceptChanges();//重置DATABASE
        }
        /// <summary>
        /// 获取位置参数
        /// </summary>
        public ParseHelper this[int Index]
        {
            get
            {
                //超出范围
                if (Index >= HelperSet.Tables[0].Rows.Count)
                    return null;
                else
                {
                    DataRow DR = HelperSet.Tables[0].Rows[Index];
                    ParseHelper TM = new ParseHelper();
                    // Numbers are read back through text. A stored 12 becomes "12", then 12 again.
                    int OffSet = int.Parse(DR["OffSet"].ToString());
                    int Length = int.Parse(DR["Length"].ToString());
                    TM.OffSet = OffSet;
                    TM.Length = Length;
                    TM.OriginalValue = DR["OriginalValue"].ToString();
                    TM.CurrentValue = DR["CurrentValue"].ToString();
                    TM.KeyWord = DR["KeyWord"].ToString();
                    // The cast needs the cell to hold a string array, as Add stores it.
                    TM.EndSymbol = (string[])DR["EndSymbol"];
                    TM.Flag = DR["Flag"].ToString();
                    TM.TypeFlag = DR["TypeFlag"].ToString();
                    TM.ID = DR["ID"].ToString();
                    return TM;//返回标记位置
                }
            }
        }
        /// <summary>
        /// 位置
        /// </summary>
        public int Count
        {
            get
            {
                return HelperSet.Tables[0].Rows.Count;
            }
        }
        /// <summary>
        /// 序列化文本
        /// </summary>
        public string SerializeText
        {
            //序列化
            get
            {
                string ReText = "";
                DataSet PSet = SerializeByDataSet;//数据集
                //转换成二进制流
                MemoryStream SerializeStream = new MemoryStream();
                // IgnoreSchema writes only the rows. The column structure must come from
                // SerializeStruct when the text is read back.
                PSet.WriteXml(SerializeStream, XmlWriteMode.IgnoreSchema);
                byte[] PreBytes = SerializeStream.ToArray();
                ReText = System.Text.UTF8Encoding.UTF8.GetString(PreBytes);
                //去除关键字
                ReText = ReText.Replace("&lt;", "&#60;");
                ReText = ReText.Replace("&gt;", "&#62;");
                ReText = ReText.Replace("<", "&lt;");
                // Every < and > becomes &lt; or &gt;, so the returned string has no angle
                // brackets. The setter reverses exactly these two replacements.
                ReText = ReText.Replace(">", "&gt;");
                return ReText;
            }
            //反序列化
            set
            {
                try
                {
                    // Reading into a new set keeps the loaded rows from merging with the current
                    // list.
                    DataSet PSet = SerializeStruct;
                    string Text = value;
                    Text = Text.Replace("&lt;", "<");
                    Text = Text.Replace("&gt;", ">");
                    byte[] SetBytes = System.Text.UTF8Encoding.UTF8.GetBytes(Text);
                    //二进制流输入
                    MemoryStream DeserializeStream = new MemoryStream(SetBytes);
                    XmlReaderSettings ReaderSettings = new XmlReaderSettings();
                    // With DTDs prohibited and no resolver, the reader fetches no external
                    // resources. Text containing a DTD raises an XmlException, which the catch
                    // below handles.
                    ReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
                    ReaderSettings.XmlResolver = null;
                    XmlReader DeserializeReader = XmlReader.Create(DeserializeStream, ReaderSettings);
                    // Rows are read into the existing TextMarkers table by matching element names.
                    PSet.ReadXml(DeserializeReader, System.Data.XmlReadMode.IgnoreSchema);
                    // The current set is replaced only after the whole read succeeds.
                    SerializeByDataSet = PSet;
                }
                catch
                {
                    // On any failure HelperSet still holds the old rows. This call empties it, so
                    // bad text leaves an empty list instead of old or partly loaded markers.
                    this.Clear();
                }
            }

        }
        /// <summary>
        /// 序列化结构
        /// </summary>
        public DataSet SerializeStruct
        {
            get
            {
                // WriteXml uses the table name for each row element, and ReadXml matches rows by
                // it.
                DataTable PTable = new DataTable("TextMarkers");
                //定义列
                PTable.Columns.Add(new DataColumn("OffSet", typeof(Int32)));
                PTable.Columns.Add(new DataColumn("Length", typeof(Int32)));
                PTable.Columns.Add(new DataColumn("OriginalValue", typeof(String)));
                PTable.Columns.Add(new DataColumn("CurrentValue", typeof(String)));
                PTable.Columns.Add(new DataColumn("KeyWord", typeof(String)));
                PTable.Columns.Add(new DataColumn("EndSymbol", typeof(String[])));
                PTable.Columns.Add(new DataColumn("Flag", typeof(String)));
                PTable.Columns.Add(new DataColumn("TypeFlag", typeof(String)));
                PTable.Columns.Add(new DataColumn("ID", typeof(String)));
                DataSet PSet = new DataSet();//数据集
                PSet.Tables.Add(PTable);
                PSet.AcceptChanges();
                return PSet;
            }
        }
        /// <summary>
        /// 序列化字节
        /// </summary>
        public DataSet SerializeByDataSet
        {
            get
            {
                // The getter returns the live set, not a copy, so edits made through it change
                // this list.
                return HelperSet;
            }
            set
            {
                HelperSet = value;
            }
        }
        #endregion
    }
}
