/*
 * Dialog in which the user types a reference (consult) expression, e.g. Customers.ID. After
 * ShowDialog, CODE holds the expression on OK and is empty on Cancel.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.Target
{
    /// <summary>
    /// 参照设计
    /// </summary>
    public class ConsultForm : Form
    {
        private TextBox txtCode;
        private Button btnOK;
        private Button btnCancel;
        private string _CODE = "";

        /// <summary>
        /// 参照表达式
        /// </summary>
        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public ConsultForm()
        {
            this.txtCode = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            // The text box spans x 12 to 372 and the Cancel button 297 to 372, so both end 12
            // pixels from the right edge of the 384-wide client area.
            this.txtCode.SetBounds(12, 12, 360, 21);
            this.btnOK.SetBounds(216, 44, 75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.SetBounds(297, 44, 75, 23);
            this.btnCancel.Text = "取消";
            // Cancel closes the dialog without touching _CODE, so CODE keeps whatever value it had
            // before ShowDialog.
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { this.txtCode, this.btnOK, this.btnCancel });
            // Enter clicks OK and Esc clicks Cancel.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 79);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "参照设计";
            this.Load += new EventHandler(ConsultForm_Load);
        }

        private void ConsultForm_Load(object sender, EventArgs e)
        {
            // Copying CODE into the box on Load lets a caller preset an expression before showing
            // the dialog.
            this.txtCode.Text = _CODE;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _CODE = this.txtCode.Text.Trim();
            // Setting DialogResult closes the modal dialog; the trimmed text is stored first, so
            // CODE is ready when ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
