/*
 * Asks for a new report: its type (list, one-off sheet or statistics), name, note and the tables it
 * reads, picked from the table dictionary. In DialogMode it edits an existing report, whose type
 * the caller fixes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 报表向导
    /// </summary>
    public class RPTWizard : NormDialog
    {
        public ComboBox comboBox_RPTType;
        public TextBox textBox_TextBox;
        public TextBox textBox_Demo;
        protected CheckedListBox checkedListBox_Tables;

        /// <summary>
        /// 修改已有报表
        /// </summary>
        public bool DialogMode { get; set; }

        public RPTWizard()
        {
            this.Text = "报表向导";
            this.ClientSize = new System.Drawing.Size(360, 360);
            // The type list stores each RPTTYPE member's name as VALUE and a display label as
            // TEXT, so SelectedReportType can parse the name back; picking "统计表" yields "STATICS"
            // and then RPTTYPE.STATICS.
            comboBox_RPTType = AddRow("报表类型", new ComboBox(), 21);
            comboBox_RPTType.DropDownStyle = ComboBoxStyle.DropDownList;
            DataTable types = new DataTable();
            types.Columns.Add("VALUE");
            types.Columns.Add("TEXT");
            types.Rows.Add(RPTTYPE.LIST.ToString(), "列表");
            types.Rows.Add(RPTTYPE.CELL.ToString(), "一览");
            types.Rows.Add(RPTTYPE.STATICS.ToString(), "统计表");
            comboBox_RPTType.DisplayMember = "TEXT";
            comboBox_RPTType.ValueMember = "VALUE";
            // DataSource is set after DisplayMember and ValueMember, and binding the three-row
            // table selects its first row, so a fresh wizard starts on LIST.
            comboBox_RPTType.DataSource = types;
            textBox_TextBox = AddRow("名称", new TextBox(), 21);
            textBox_Demo = AddRow("说明", new TextBox(), 21);
            checkedListBox_Tables = AddRow("数据表", new CheckedListBox(), 180);
            checkedListBox_Tables.CheckOnClick = true;
            // Each item is a Selection: its Text (the table's DESCRIPTION) is what the list shows,
            // and its ID (the TABLENAME) is what SelectedTables returns.
            checkedListBox_Tables.DisplayMember = "Text";
            // Items follow the row order of the first table of the cached table dictionary, one
            // per row.
            foreach (DataRow row in Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Rows)
            {
                Cyroto.Client.Selection sel = new Cyroto.Client.Selection();
                sel.ID = row["TABLENAME"].ToString();
                sel.Text = row["DESCRIPTION"].ToString();
                checkedListBox_Tables.Items.Add(sel);
            }
        }

        /// <summary>
        /// 报表类型
        /// </summary>
        public RPTTYPE SelectedReportType
        {
            get { return (RPTTYPE)Enum.Parse(typeof(RPTTYPE), comboBox_RPTType.SelectedValue.ToString()); }
        }

        /// <summary>
        /// 报表名称
        /// </summary>
        public string RPTName
        {
            // The name is trimmed, so a name of only spaces counts as empty in CheckOK; DEMO is
            // returned untrimmed.
            get { return textBox_TextBox.Text.Trim(); }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string DEMO
        {
            get { return textBox_Demo.Text; }
        }

        /// <summary>
        /// 选中的表名
        /// </summary>
        public List<string> SelectedTables
        {
            get
            {
                List<string> tables = new List<string>();
                // A new list is built on each read, holding table names in list order, not
                // descriptions.
                foreach (Cyroto.Client.Selection sel in checkedListBox_Tables.CheckedItems) tables.Add(sel.ID);
                return tables;
            }
            set
            {
                // Every item is visited: those whose ID is in value become checked, all others
                // unchecked, so a null or empty list clears every box and names absent from the
                // dictionary are ignored.
                for (int i = 0; i < checkedListBox_Tables.Items.Count; i++)
                {
                    Cyroto.Client.Selection sel = (Cyroto.Client.Selection)checkedListBox_Tables.Items[i];
                    checkedListBox_Tables.SetItemChecked(i, value != null && value.Contains(sel.ID));
                }
            }
        }

        /// <summary>
        /// Validation runs the name check before the table check; the first failure shows one
        /// warning and returns false.
        /// </summary>
        protected override bool CheckOK()
        {
            if (string.IsNullOrEmpty(RPTName))
            {
                MessageBoxs.ShowWarningMessage("请输入名称！");
                return false;
            }
            if (SelectedTables.Count == 0)
            {
                MessageBoxs.ShowWarningMessage("请选择数据表！");
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 主子表录入向导
    /// </summary>
    public class MainSubWizard : RPTWizard
    {
        /// <summary>
        /// Only the title differs; the fields, table list and checks are those of RPTWizard.
        /// </summary>
        public MainSubWizard()
        {
            this.Text = "主子表录入向导";
        }
    }
}
