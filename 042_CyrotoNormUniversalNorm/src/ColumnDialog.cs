/*
 * Shows a modal dialog for editing one indicator column through an embedded ColumnControl, with OK
 * and Cancel buttons. OK first runs the control's Check and shows its message if the check fails.
 * Otherwise it raises OKing, whose handlers can set Handled to keep the dialog open. Then it sets
 * the result, closes the dialog and raises OKed. Cancel follows the same pattern with Canceling
 * and Canceled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Interfaces;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.Encoder;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Summary description for ColumnDialog.
    /// </summary>
    public class ColumnDialog : CyrotoForm
    {
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        /// <summary>
        /// This is public so callers can set up the column before showing the dialog and read it
        /// back after OK.
        /// </summary>
        public ColumnControl columnControl1;

        public ColumnDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The click handlers are wired after InitializeComponent, because the buttons exist
            // only once it has run.
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            this.button_Cancel.DialogResult = DialogResult.None;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Each event gets fresh args, so a Handled flag set by a Canceling handler does not
            // carry over to Canceled.
            OkCancalArgs args = new OkCancalArgs();
            args.sender = this;
            this.OnCanceling(args);

            if (args.Handled == true) return;

            this.DialogResult = DialogResult.Cancel;
            this.Close();

            args = new OkCancalArgs();
            args.sender = this;
            this.OnCanceled(args);

            if (args.Handled == true) return;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            string errorMsg;
            // A failed Check shows its message and returns before any event is raised, so the
            // dialog stays open with no result set.
            bool success = this.columnControl1.Check(out errorMsg);

            if (!success)
            {
                MessageBoxs.ShowWarningMessage(errorMsg);
                return;
            }

            OkCancalArgs args = new OkCancalArgs();
            args.sender = this;
            this.OnOKing(args);

            // When an OKing handler sets Handled, DialogResult is never set and the dialog stays
            // open.
            if (args.Handled == true) return;

            this.DialogResult = DialogResult.OK;
            this.Close();

            args = new OkCancalArgs();
            args.sender = this;
            this.OnOKed(args);

            if (args.Handled == true) return;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.columnControl1 = new Cyroto.Norm.UniversalNorm.ColumnControl();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // columnControl1
            // 
            this.columnControl1.Location = new System.Drawing.Point(4, 0);
            this.columnControl1.Name = "columnControl1";
            this.columnControl1.Size = new System.Drawing.Size(562, 252);
            this.columnControl1.TabIndex = 0;
            this.columnControl1.TableName = "";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(474, 248);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 1;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(393, 248);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // ColumnDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(572, 280);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.columnControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnDialog";
            this.ShowInTaskbar = false;
            this.Text = "指标项对话框";
            this.ResumeLayout(false);

        }
        #endregion

    }


}
