/*
 * The card: one editor per column of a card view (SYS_CARDINPUT.EXPRESSION, one ITEM_ACTION per
 * editor: TAG "TABLE.COLUMN" and its bounds X, Y, W, H), showing one row of the table. LoadView
 * reads the view and its settings; BindData shows a row; New clears the editors for a new row
 * (a new ID), SaveNew inserts it and SaveUpdate writes the editors back to the row with that ID.
 * GridSerialize gives the card's columns as a list layout for a grid beside the card.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace Cyroto.Client.BizUIS.Controls
{
    /// <summary>
    /// 卡片控件
    /// </summary>
    public partial class CardControl : UserControl
    {
        /// <summary>
        /// 卡片视图ID（SYS_CARDINPUT.ID）
        /// </summary>
        public string ViewID { get; set; } = "";
        /// <summary>
        /// 卡片名称
        /// </summary>
        public string CardName { get; set; } = "";
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; } = "";
        /// <summary>
        /// 填报树名称
        /// </summary>
        public string TreeName { get; set; } = "";
        /// <summary>
        /// 填报对象（树节点类型）
        /// </summary>
        public string InputTager { get; set; } = "";
        /// <summary>
        /// 与树节点关联的列
        /// </summary>
        public string RelationCol { get; set; } = "";
        /// <summary>
        /// 排序列及排序方式
        /// </summary>
        public string SelectOrder { get; set; } = "";
        /// <summary>
        /// 单元格卡片视图ID
        /// </summary>
        public string CellCardID { get; set; } = "";
        /// <summary>
        /// 编辑状态
        /// </summary>
        public EditState NowEditState { get; set; } = EditState.Browse;
        /// <summary>
        /// 卡片数据
        /// </summary>
        public DataSet CardData { get; set; }
        /// <summary>
        /// 当前行的ID
        /// </summary>
        public string ID = "";
        /// <summary>
        /// 卡片的列（表.列）
        /// </summary>
        public ArrayList al = new ArrayList();

        public CardControl()
        {
            AutoScroll = true;
        }

        /// <summary>
        /// 载入卡片视图及其设置
        /// </summary>
        public void LoadView(string ViewID)
        {
            this.ViewID = ViewID;
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT DESCRIPTION, EXPRESSION, TREENAME, INPUTTAGER, RELATIONCOL, SORDER, CELLCARDVIEW FROM SYS_CARDINPUT WHERE ID = @p0",
                new object[] { ViewID } }) as DataSet;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return;
            DataRow row = ds.Tables[0].Rows[0];
            CardName = row["DESCRIPTION"].ToString();
            TreeName = row["TREENAME"].ToString();
            InputTager = row["INPUTTAGER"].ToString();
            RelationCol = row["RELATIONCOL"].ToString();
            SelectOrder = row["SORDER"].ToString();
            CellCardID = row["CELLCARDVIEW"].ToString();
            DeSerialize(row["EXPRESSION"].ToString());
        }

        /// <summary>
        /// 按卡片表达式放置编辑框
        /// </summary>
        public void DeSerialize(string XmlExpression)
        {
            XmlNodeList nodes = XmlCoder.GetNodeList(XmlExpression, "ITEM_ACTION");
            if (nodes == null || nodes.Count == 0) return;
            Controls.Clear();
            al.Clear();
            foreach (XmlNode node in nodes)
            {
                string xml = node.OuterXml;
                ButtonEdit editor = new ButtonEdit();
                editor.Name = XmlCoder.GetFistNodeInnerText(xml, "TAG").Trim();
                editor.SetBounds(Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "X")), Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "Y")),
                    Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "W")), Convert.ToInt32(XmlCoder.GetFistNodeInnerText(xml, "H")));
                Controls.Add(editor);
                al.Add(editor.Name);
            }
            TableName = al[0].ToString().Split('.')[0];
        }

        /// <summary>
        /// 卡片的列作为列表布局（供表格显示）
        /// </summary>
        public string GridSerialize()
        {
            string xml = "<MARKER_INPUT>";
            for (int i = 0; i < al.Count; i++)
                xml += "<ITEM_ACTION><TAG>" + al[i] + "</TAG><X>0</X><Y>" + i + "</Y><W>100</W><H>0</H></ITEM_ACTION>";
            return xml + "</MARKER_INPUT>";
        }

        /// <summary>
        /// 查询列表（"TABLE.COLUMN,..."），无视图时为 *
        /// </summary>
        public string GetColSelectItems()
        {
            return al.Count == 0 ? "*" : string.Join(",", (string[])al.ToArray(typeof(string)));
        }

        /// <summary>
        /// 显示数据集的第一行
        /// </summary>
        public void BindData(DataSet ds)
        {
            BindData(ds, 0);
        }

        /// <summary>
        /// 显示数据集的某一行
        /// </summary>
        public void BindData(DataSet ds, int RowIndex)
        {
            CardData = ds;
            if (ds != null && ds.Tables.Count > 0 && RowIndex >= 0 && RowIndex < ds.Tables[0].Rows.Count)
                BindData(ds.Tables[0].Rows[RowIndex]);
        }

        /// <summary>
        /// 显示一行
        /// </summary>
        public void BindData(DataRow row)
        {
            foreach (ButtonEdit editor in Editors())
            {
                string col = Column(editor.Name);
                object value = row.Table.Columns.Contains(col) ? row[col] : null;
                editor.SetValue(value == null ? "" : value.ToString(), value);
            }
            ID = row.Table.Columns.Contains("ID") ? row["ID"].ToString() : "";
            NowEditState = EditState.Update;
        }

        /// <summary>
        /// 清空编辑框
        /// </summary>
        public void InitData()
        {
            foreach (ButtonEdit editor in Editors())
                editor.SetValue("", null);
        }

        /// <summary>
        /// 新增：清空编辑框，生成新ID
        /// </summary>
        public void New()
        {
            InitData();
            ID = Guid.NewGuid().ToString();
            NowEditState = EditState.Insert;
        }

        /// <summary>
        /// 设置一项的值及显示文本
        /// </summary>
        public void SetItemValue(string ColExpression, object Value, string DispText)
        {
            foreach (ButtonEdit editor in Editors())
                if (Column(editor.Name).ToUpper() == Column(ColExpression.Trim()).ToUpper())
                    editor.SetValue(DispText, Value);
        }

        /// <summary>
        /// 编辑框的值（一个表，一行）
        /// </summary>
        public DataSet GetInputValues()
        {
            DataTable table = new DataTable(TableName);
            DataRow row = table.NewRow();
            table.Rows.Add(row);
            foreach (ButtonEdit editor in Editors())
            {
                string col = Column(editor.Name);
                if (!table.Columns.Contains(col)) table.Columns.Add(col, typeof(object));
                row[col] = editor.Value ?? DBNull.Value;
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>
        /// 保存新增的行
        /// </summary>
        public void SaveNew()
        {
            Save(Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT * FROM " + TableName + " WHERE 1<>1", new object[0] }) as DataSet, true);
        }

        /// <summary>
        /// 保存对当前行的修改
        /// </summary>
        public void SaveUpdate()
        {
            Save(Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT * FROM " + TableName + " WHERE ID = @p0", new object[] { ID } }) as DataSet, false);
        }

        // writes the editors into the new or the found row and sends it to the server
        private void Save(DataSet ds, bool IsNew)
        {
            if (ds == null || ds.Tables.Count == 0) return;
            DataTable table = ds.Tables[0];
            DataRow row;
            if (IsNew)
            {
                row = table.NewRow();
                if (table.Columns.Contains("ID")) row["ID"] = ID;
                table.Rows.Add(row);
            }
            else if (table.Rows.Count > 0)
                row = table.Rows[0];
            else
                return;
            foreach (ButtonEdit editor in Editors())
            {
                string col = Column(editor.Name);
                if (table.Columns.Contains(col) && col.ToUpper() != "ID")
                    row[col] = editor.Value == null || editor.Value.ToString() == "" ? DBNull.Value : editor.Value;
            }
            DACClient.Update(ds);
            NowEditState = EditState.Update;
        }

        private ArrayList Editors()
        {
            ArrayList list = new ArrayList();
            foreach (Control c in Controls)
                if (c is ButtonEdit) list.Add(c);
            return list;
        }

        // "TABLE.COLUMN" -> "COLUMN"
        private static string Column(string Tag)
        {
            return Tag.Substring(Tag.IndexOf('.') + 1);
        }
    }
}
