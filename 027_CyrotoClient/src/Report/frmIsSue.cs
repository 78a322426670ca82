/*
 * Publishes a filled workbook as a document: the user picks a report category (SYS_RPTTYPE) and
 * gives a title, and the workbook bytes become a new SYS_DOC row of that category, which the
 * published-report browser lists.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Services;

namespace Cyroto.Client.Report
{
    /// <summary>
    /// 报表发布
    /// </summary>
    public class frmIsSue : Form
    {
        /// <summary>
        /// The workbook bytes given to the constructor; btnOK_Click stores this array in the new
        /// row's Expression column.
        /// </summary>
        private readonly byte[] CellData;
        private readonly TreeView tvType = new TreeView();
        private readonly TextBox txtTitle = new TextBox();

        public frmIsSue(byte[] CellData)
        {
            this.CellData = CellData;
            Label label1 = new Label();
            label1.AutoSize = true;
            label1.Location = new Point(12, 323);
            label1.Text = "标题";
            this.tvType.Bounds = new Rectangle(12, 12, 360, 300);
            this.txtTitle.Bounds = new Rectangle(52, 320, 320, 21);
            Button btnOK = new Button();
            Button btnCancel = new Button();
            btnOK.Text = "发布";
            btnOK.SetBounds(216, 350, 75, 23);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Text = "取消";
            // Cancel closes the dialog through its DialogResult alone. OK has no DialogResult, so
            // the dialog stays open until btnOK_Click passes its checks and sets DialogResult
            // itself.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(297, 350, 75, 23);
            this.Controls.AddRange(new Control[] { this.tvType, label1, this.txtTitle, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(384, 385);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "发布";
            // Fills the category tree; btnOK_Click accepts only nodes whose Tag is a Selection
            // with TypeFlag "@TYPENODE".
            new BizTrees().GetDocTree_2(this.tvType);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // These cases show the prompt and leave the dialog open: no selected node, a Tag
                // that is not a Selection, or any TypeFlag other than a category node.
                Selection sel = tvType.SelectedNode == null ? null : tvType.SelectedNode.Tag as Selection;
                if (sel == null || sel.TypeFlag != "@TYPENODE")
                {
                    MessageBox.Show("请选择报表类别", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A title of only spaces counts as empty, and the trimmed title is what gets
                // stored.
                if (txtTitle.Text.Trim() == "")
                {
                    MessageBox.Show("请输入标题", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    txtTitle.Focus();
                    return;
                }
                // Asks the server for an empty table with SYS_DOC's columns, so the new row has
                // exactly the table's fields. It is filled here and sent back through Update.
                DataTable table = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { "SYS_DOC" }) as DataTable;
                DataRow row = table.NewRow();
                // A fresh GUID string becomes the document ID, so publishing the same workbook
                // twice gives two separate rows.
                row["ID"] = Guid.NewGuid().ToString();
                row["DocType"] = sel.Code;
                row["Tille"] = txtTitle.Text.Trim();
                row["Expression"] = CellData;
                row["SCTS"] = DateTime.Now;
                table.Rows.Add(row);
                // Update must report exactly one row. Any other count shows the failure message
                // and keeps the dialog open for another try.
                if ((int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { table }) != 1)
                {
                    MessageBox.Show("发布失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Setting DialogResult on the modal form closes it and tells the caller the report
                // was published.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ee)
            {
                // Any exception from the checks, the casts or the service calls ends here;
                // DialogResult stays unset, so the dialog remains open.
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
