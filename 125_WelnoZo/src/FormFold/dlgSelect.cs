/*
 * Query dialog of the project data list. It is opened for a project tree node, or for one of the
 * node's report templates (a BIZ_RWY_PROJECT_USEDREPORT row); the filter it returns in ReturnValue
 * keeps the data (BIZ_CDR_PRJDATA rows, tied to a template by SCPT) of that template or of all
 * the node's templates, narrowed by the data name typed and the date range ticked.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 资料查询
    /// </summary>
    public class dlgSelect : WelnoZo.baseForm.frmBase
    {
        private readonly TreeNode Node;
        /// <summary>
        /// This is null when the dialog was opened with only a node; then the filter spans all of
        /// that node's templates.
        /// </summary>
        private readonly DataRow ReportRow;
        private TextBox txtName = new TextBox();
        private DateTimePicker dtpBegin = new DateTimePicker();
        private DateTimePicker dtpEnd = new DateTimePicker();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        /// <summary>
        /// This stays empty until OK is pressed, so a cancelled dialog returns "".
        /// </summary>
        private string _ReturnValue = "";
        /// <summary>
        /// 查询条件
        /// </summary>
        public string ReturnValue
        {
            get { return _ReturnValue; }
        }

        public dlgSelect(TreeNode nd)
        {
            Node = nd;
            InitializeComponent();
        }

        public dlgSelect(TreeNode nd, DataRow dr)
            : this(nd)
        {
            ReportRow = dr;
            this.Text = "资料查询-" + Convert.ToString(dr["Mode"]);
        }

        private void InitializeComponent()
        {
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            label1.Text = "资料名称";
            label1.SetBounds(16, 19, 60, 12);
            this.txtName.SetBounds(90, 15, 260, 21);
            label2.Text = "日期从";
            label2.SetBounds(16, 52, 60, 12);
            this.dtpBegin.SetBounds(90, 48, 260, 21);
            this.dtpBegin.ShowCheckBox = true;
            this.dtpBegin.Checked = false;
            label3.Text = "到";
            label3.SetBounds(16, 85, 60, 12);
            this.dtpEnd.SetBounds(90, 81, 260, 21);
            this.dtpEnd.ShowCheckBox = true;
            this.dtpEnd.Checked = false;
            this.panel1.Controls.AddRange(new Control[] { label1, this.txtName, label2, this.dtpBegin, label3, this.dtpEnd });
            this.btnOK.Text = "确定(&O)";
            this.btnOK.SetBounds(194, 8, 75, 23);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Text = "退出(&X)";
            this.btnCancel.SetBounds(275, 8, 75, 23);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.panel2.Controls.AddRange(new Control[] { this.btnOK, this.btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 158);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "资料查询";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _ReturnValue = GetFilter();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 由模板范围、资料名称和日期范围组成查询条件
        /// </summary>
        private string GetFilter()
        {
            string filter = "";
            Selection sel = Node == null ? null : Node.Tag as Selection;
            // A template row takes priority over the node. With neither (a null node, or a Tag
            // that is not a Selection), no scope condition is added and the filter may end up
            // empty.
            if (ReportRow != null)
                filter = "SCPT='" + SQL.Quote(Convert.ToString(ReportRow["ID"])) + "'";
            else if (sel != null)
                filter = "SCPT in (Select ID from BIZ_RWY_PROJECT_USEDREPORT where PRJSORT='" + SQL.Quote(sel.ID) + "')";

            // The like '%…%' pattern matches the typed name anywhere inside DATANAME.
            if (!string.IsNullOrEmpty(txtName.Text.Trim()))
                filter = And(filter, "DATANAME like '%" + SQL.Quote(txtName.Text.Trim()) + "%'");
            // An unticked picker adds no bound. Dates are compared as yyyy-MM-dd text.
            if (dtpBegin.Checked)
                filter = And(filter, "NEWDATE>='" + dtpBegin.Value.ToString("yyyy-MM-dd") + "'");
            // Adding one day and using < makes the end date inclusive, including rows with a time
            // later that same day.
            if (dtpEnd.Checked)
                filter = And(filter, "NEWDATE<'" + dtpEnd.Value.AddDays(1).ToString("yyyy-MM-dd") + "'");
            return filter;
        }

        private static string And(string filter, string condition)
        {
            // The first condition stands alone so the filter never starts with "and".
            return string.IsNullOrEmpty(filter) ? condition : filter + " and " + condition;
        }
    }
}
