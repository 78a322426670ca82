/*
 * Edits the condition of a report cell: a SQL condition on the report's tables, kept with its
 * description in the structure NormUtility.GetRPTConditionStruct gives (tables CODE and
 * DESCRIPTION, one VALUE each). The fields of SpecialTables are listed; a double click puts one at
 * the caret as TABLE.COLUMN.
 */
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 单元格条件
    /// </summary>
    public class ConditionDialog : NormDialog
    {
        private ListBox listBox_Fields;
        private TextBox textBox_Code;
        private TextBox textBox_Description;

        /// <summary>
        /// 报表所用的表
        /// </summary>
        public string[] SpecialTables { get; set; }
        public int CellX { get; set; }
        public int CellY { get; set; }
        public SheetView ShowSheet { get; set; }
        public string NavTreeName { get; set; }

        public ConditionDialog()
        {
            this.Text = "单元格条件";
            this.ClientSize = new System.Drawing.Size(360, 330);
            listBox_Fields = AddRow("字段", new ListBox(), 150);
            textBox_Code = AddRow("条件", new TextBox(), 80);
            textBox_Code.Multiline = true;
            textBox_Description = AddRow("描述", new TextBox(), 21);
            listBox_Fields.DoubleClick += delegate
            {
                if (listBox_Fields.SelectedItem != null) textBox_Code.SelectedText = listBox_Fields.SelectedItem.ToString();
            };
            this.Load += delegate
            {
                if (SpecialTables == null) return;
                foreach (string table in SpecialTables)
                {
                    foreach (DataRow row in Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + table.Replace("'", "''") + "'"))
                    {
                        listBox_Fields.Items.Add(table + "." + row["COLNAME"]);
                    }
                }
            };
        }

        /// <summary>
        /// 条件（序列化的条件结构）
        /// </summary>
        public string Condition
        {
            get
            {
                DataSet ds = NormUtility.GetRPTConditionStruct();
                ds.Tables[0].Rows.Add(textBox_Code.Text);
                ds.Tables[1].Rows.Add(textBox_Description.Text);
                return NormUtility.Serialize(ds);
            }
            set
            {
                DataSet ds = NormUtility.DeSerialize(NormUtility.GetRPTConditionStruct(), value);
                if (ds == null || ds.Tables.Count < 2 || ds.Tables[0].Rows.Count == 0) return;
                textBox_Code.Text = ds.Tables[0].Rows[0][0].ToString();
                textBox_Description.Text = ds.Tables[1].Rows.Count > 0 ? ds.Tables[1].Rows[0][0].ToString() : "";
            }
        }
    }
}
