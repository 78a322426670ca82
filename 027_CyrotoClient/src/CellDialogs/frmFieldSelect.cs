/*
 * The field picker of the report designer: a table and column chosen in the data-dictionary tree,
 * and how the cell computes it (CalType: empty for the plain value, an SQL aggregate such as Sum or
 * Count, RowNo for the row number, @PKEY/@NOREF for the key or unreferred value, @TBLCOL, or
 * GetMaxByField). It stays open beside the sheet: the designer fills it from the active cell, and
 * OK raises AfterOK so the designer writes the choice into the selected cells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;

namespace Cyroto.Client.BizUI.CellDialogs.ElriRo
{
    /// <summary>
    /// 字段选择
    /// </summary>
    public class frmFieldSelect : Form
    {
        /// <summary>
        /// 计算方式及其说明
        /// </summary>
        private static readonly string[,] CalTypes = {
            { "", "" }, { "Sum", "合计" }, { "Count", "计数" }, { "Avg", "平均" }, { "Max", "最大值" },
            { "Min", "最小值" }, { "RowNo", "行号" }, { "@PKEY", "主键" }, { "@NOREF", "不参照" },
            { "@TBLCOL", "表列" }, { "GetMaxByField", "按字段取最新" } };

        private readonly TreeView tvFields = new TreeView();
        private readonly TextBox txtTable = new TextBox();
        private readonly TextBox txtColumn = new TextBox();
        private readonly ComboBox cboCalType = new ComboBox();
        private string _TblName = "";
        private string _ColName = "";

        public event AfterOKEventHandler AfterOK;

        public frmFieldSelect()
        {
            Label lblTable = new Label();
            Label lblColumn = new Label();
            Label lblCal = new Label();
            Button btnOK = new Button();
            Button btnClose = new Button();
            this.tvFields.Bounds = new Rectangle(8, 8, 260, 300);
            this.tvFields.NodeMouseDoubleClick += delegate { OnOK(); };
            this.tvFields.AfterSelect += new TreeViewEventHandler(tvFields_AfterSelect);
            lblTable.Text = "表";
            lblColumn.Text = "字段";
            lblCal.Text = "计算方式";
            lblTable.AutoSize = lblColumn.AutoSize = lblCal.AutoSize = true;
            lblTable.Location = new Point(8, 320);
            lblColumn.Location = new Point(8, 348);
            lblCal.Location = new Point(8, 376);
            this.txtTable.ReadOnly = this.txtColumn.ReadOnly = true;
            this.txtTable.Bounds = new Rectangle(68, 316, 200, 21);
            this.txtColumn.Bounds = new Rectangle(68, 344, 200, 21);
            this.cboCalType.Bounds = new Rectangle(68, 372, 200, 21);
            this.cboCalType.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < CalTypes.GetLength(0); i++)
                this.cboCalType.Items.Add(CalTypes[i, 1]);
            this.cboCalType.SelectedIndex = 0;
            btnOK.Text = "确定";
            btnOK.Location = new Point(112, 404);
            btnOK.Click += delegate { OnOK(); };
            btnClose.Text = "关闭";
            btnClose.Location = new Point(193, 404);
            btnClose.Click += delegate { this.Close(); };
            this.Controls.AddRange(new Control[] { this.tvFields, lblTable, this.txtTable, lblColumn, this.txtColumn, lblCal, this.cboCalType, btnOK, btnClose });
            this.ClientSize = new Size(276, 436);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "字段选择";
            new BizTrees().GetTableTypeTree(this.tvFields);
        }

        /// <summary>
        /// 表名
        /// </summary>
        public string TblName
        {
            get { return _TblName; }
            set { _TblName = value; }
        }

        /// <summary>
        /// 表描述
        /// </summary>
        public string TblDesc
        {
            get { return txtTable.Text; }
            set { txtTable.Text = value; }
        }

        /// <summary>
        /// 字段名（表名.列名）
        /// </summary>
        public string ColName
        {
            get { return _ColName; }
            set { _ColName = value; }
        }

        /// <summary>
        /// 字段描述
        /// </summary>
        public string ColDesc
        {
            get { return txtColumn.Text; }
            set { txtColumn.Text = value; }
        }

        /// <summary>
        /// 计算方式
        /// </summary>
        public string CalType
        {
            get { return CalTypes[Math.Max(cboCalType.SelectedIndex, 0), 0]; }
            set
            {
                int index = 0;
                for (int i = 0; i < CalTypes.GetLength(0); i++)
                    if (string.Equals(CalTypes[i, 0], value, StringComparison.OrdinalIgnoreCase))
                        index = i;
                cboCalType.SelectedIndex = index;
            }
        }

        /// <summary>
        /// 计算方式的说明，普通取值时为空
        /// </summary>
        public string CalTypeDesc
        {
            get { return CalTypes[Math.Max(cboCalType.SelectedIndex, 0), 1]; }
        }

        private void tvFields_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Selection sel = e.Node.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@COLUMN")
                return;
            TblName = sel.Value3;
            TblDesc = sel.Value4;
            ColName = sel.Value3 + "." + sel.Value;
            ColDesc = sel.Description;
        }

        private void OnOK()
        {
            if (AfterOK != null)
                AfterOK(this, new AfterOKEventArgs());
        }
    }
}
