/*
 * Draws a sheet reference as a field map: the current form's table (to-table, left) and the
 * referenced form's table (from-table, right), one row per column, and links drawn from a
 * from-column to a to-column. CoreColName is the to-column the reference is set on. GetLinksMark
 * writes the map in the structure NormUtility.GetLinkMarkStruct gives (T1: FROMCOL, TOCOL,
 * ISCORECOL; T2: the two tables' names and descriptions), SetLinksByMark draws a saved one, and
 * Check asks for a link into the core column and at most one link into any to-column.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Lassalle.Flow;
using Cyroto.Client.TableRelation;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 表单引用关系
    /// </summary>
    public class RefrenceControl : UserControl
    {
        public TableFlow FlowControl;
        public Node ToAddedTable { get; set; }
        public Node FromAddedTable { get; set; }
        public string TOTABLENAME { get; set; }
        public string TOTABLEDESC { get; set; }
        public string FROMTABLENAME { get; set; }
        public string FROMTABLEDESC { get; set; }

        /// <summary>
        /// 引用所在的列（当前表）
        /// </summary>
        public string CoreColName { get; set; }

        private readonly Dictionary<string, Node> ToFields = new Dictionary<string, Node>();
        private readonly Dictionary<string, Node> FromFields = new Dictionary<string, Node>();

        public RefrenceControl()
        {
            FlowControl = new TableFlow();
            FlowControl.Dock = DockStyle.Fill;
            FlowControl.FieldHeight = 24;
            this.Controls.Add(FlowControl);
        }

        /// <summary>
        /// 清空图形
        /// </summary>
        public void ClearFlow()
        {
            FlowControl.Clear();
            ToFields.Clear();
            FromFields.Clear();
            ToAddedTable = FromAddedTable = null;
        }

        /// <summary>
        /// 画出当前表（被写入的表）
        /// </summary>
        public void InitToAddedTable(NormTableStruct Struct, string TableDesc, string TableName, string CoreCol)
        {
            TOTABLENAME = TableName;
            TOTABLEDESC = TableDesc;
            CoreColName = CoreCol;
            if (ToAddedTable != null) ToAddedTable.Remove();
            ToFields.Clear();
            ToAddedTable = AddTable(Struct, TableDesc, 20f, true, ToFields);
        }

        /// <summary>
        /// 画出引用的表
        /// </summary>
        public void InitFromAddedTable(NormTableStruct Struct, string TableDesc, string TableName)
        {
            FROMTABLENAME = TableName;
            FROMTABLEDESC = TableDesc;
            if (FromAddedTable != null) FromAddedTable.Remove();
            FromFields.Clear();
            FromAddedTable = AddTable(Struct, TableDesc, 300f, false, FromFields);
        }

        private Node AddTable(NormTableStruct Struct, string TableDesc, float Left, bool IsTo, Dictionary<string, Node> Fields)
        {
            Node table = FlowControl.AddTable(TableDesc, Left, 20f, 200f, (Struct.Fields.Count + 1) * (FlowControl.FieldHeight + 8));
            foreach (INormTager field in Struct.Fields.Values)
            {
                Color color = IsTo && field.COLNAME == CoreColName ? Color.Red : Color.Transparent;
                Node node = FlowControl.AddField(table, field.DESCRIPTION, IsTo, !IsTo, color);
                node.Tag = field.COLNAME;
                Fields[field.COLNAME] = node;
            }
            return table;
        }

        /// <summary>
        /// 当前的引用标记
        /// </summary>
        public string GetLinksMark()
        {
            DataSet mark = NormUtility.GetLinkMarkStruct();
            foreach (KeyValuePair<string, Node> to in ToFields)
            {
                foreach (Link link in to.Value.InLinks)
                {
                    mark.Tables[0].Rows.Add(link.Org.Tag.ToString(), to.Key, to.Key == CoreColName);
                }
            }
            mark.Tables[1].Rows.Add(FROMTABLENAME, TOTABLENAME, FROMTABLEDESC, TOTABLEDESC);
            mark.AcceptChanges();
            return NormUtility.Serialize(mark);
        }

        /// <summary>
        /// 按引用标记画出连线
        /// </summary>
        public void SetLinksByMark(string Mark)
        {
            DataSet mark = NormUtility.DeSerializeLinkMark(Mark);
            if (mark == null) return;
            foreach (DataRow row in mark.Tables[0].Rows)
            {
                Node from, to;
                if (FromFields.TryGetValue(row["FROMCOL"].ToString(), out from) && ToFields.TryGetValue(row["TOCOL"].ToString(), out to))
                {
                    FlowControl.AddLink(to, from, ArrowStyle.Angular, true);
                }
            }
        }

        /// <summary>
        /// 检查引用关系
        /// </summary>
        public bool Check(out string Message)
        {
            Message = "";
            Node core;
            if (string.IsNullOrEmpty(CoreColName) || !ToFields.TryGetValue(CoreColName, out core) || core.InLinks.Count == 0)
            {
                Message = "请为当前列设置引用的来源列。";
                return false;
            }
            foreach (Node to in ToFields.Values)
            {
                if (to.InLinks.Count > 1)
                {
                    Message = "列【" + to.Text + "】只能有一个来源。";
                    return false;
                }
            }
            return true;
        }
    }
}
