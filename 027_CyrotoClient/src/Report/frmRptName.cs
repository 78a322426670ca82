/*
 * The naming dialog of the report library: the name of a new or renamed folder or report
 * (Result) and its code (Code). frmRptNameNew adds the report's tree settings below the two boxes
 * and moves the inherited controls to make room.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.Report
{
    /// <summary>
    /// 报表名称对话框
    /// </summary>
    public class frmRptName : Form
    {
        /// <summary>
        /// The controls are protected so subclasses such as frmSaveAs can add rows under the name
        /// box and move the strip and buttons down.
        /// </summary>
        protected Button btnOK;
        protected Button btnCancel;
        /// <summary>
        /// pnPath is an empty strip 4 pixels high between the boxes and the buttons; subclasses
        /// shift it when they add rows.
        /// </summary>
        protected Panel pnPath;
        /// <summary>
        /// pnCode holds the code label and box, so the whole code row can be moved or hidden as one
        /// control.
        /// </summary>
        protected Panel pnCode;
        protected Label label1;
        protected Label label2;
        protected TextBox txtName;
        protected TextBox txtCode;

        public frmRptName()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnPath = new Panel();
            this.pnCode = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtName = new TextBox();
            this.txtCode = new TextBox();
            // Layout is held off while the controls are placed. The ResumeLayout and PerformLayout
            // calls at the end of the constructor pair with these.
            this.pnCode.SuspendLayout();
            this.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.Location = new Point(51, 7);
            this.label2.Text = "编码";
            this.txtCode.Location = new Point(89, 3);
            this.txtCode.Size = new Size(274, 21);
            this.pnCode.Controls.Add(this.label2);
            this.pnCode.Controls.Add(this.txtCode);
            // Children use positions relative to the panel, so the code box at panel point (89,3)
            // lands at form point (91,5), next to the name box at x 92.
            this.pnCode.Location = new Point(2, 2);
            this.pnCode.Size = new Size(370, 27);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(53, 35);
            this.label1.Text = "名称";
            this.txtName.Location = new Point(92, 32);
            this.txtName.Size = new Size(274, 21);
            this.pnPath.Location = new Point(2, 60);
            this.pnPath.Size = new Size(370, 4);
            this.btnOK.Location = new Point(208, 70);
            this.btnOK.Text = "确定";
            // Neither button checks the texts, so an empty name or code is returned as it was
            // typed.
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Location = new Point(290, 70);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            // Enter presses OK and Esc presses Cancel.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            // A client height of 100 fits the buttons at y 70; subclasses that add rows raise it,
            // as frmSaveAs does to 133.
            this.ClientSize = new Size(377, 100);
            this.Controls.AddRange(new Control[] { this.pnCode, this.label1, this.txtName, this.pnPath, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // Keeps this modal dialog from getting its own taskbar entry.
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "名称";
            this.pnCode.ResumeLayout(false);
            this.pnCode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Result
        {
            // Reads the box directly, so the caller gets the text untrimmed; setting Result before
            // ShowDialog fills in the name.
            get { return this.txtName.Text; }
            set { this.txtName.Text = value; }
        }

        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            // Same as Result, for the code box.
            get { return this.txtCode.Text; }
            set { this.txtCode.Text = value; }
        }
    }
}
