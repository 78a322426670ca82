/*
 * The frame the small designer dialogs share: their fields go in panel_Body, with OK and Cancel
 * under it. OK closes with DialogResult.OK only when CheckOK passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 确定/取消对话框
    /// </summary>
    public class NormDialog : Cyroto.Bases.CyrotoForm
    {
        protected Panel panel_Body;
        protected Button button_OK;
        protected Button button_Cancel;

        public NormDialog()
        {
            this.SuspendLayout();
            panel_Body = new Panel();
            panel_Body.Dock = DockStyle.Fill;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 36;
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_OK = new Button();
            button_OK.Text = "确定";
            // OK has no DialogResult of its own, so closing goes through button_OK_Click, where
            // CheckOK can keep the dialog open.
            button_OK.Click += new EventHandler(button_OK_Click);
            // With RightToLeft flow, Cancel is added first and sits at the far right, with OK to
            // its left.
            buttons.Controls.Add(button_Cancel);
            buttons.Controls.Add(button_OK);
            this.Controls.Add(panel_Body);
            this.Controls.Add(buttons);
            // Enter raises OK's Click, so it also passes through CheckOK, while Escape presses
            // Cancel.
            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(360, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 确定前的检查
        /// </summary>
        protected virtual bool CheckOK()
        {
            return true;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // When the check fails, DialogResult is not set here, so a modal dialog stays open and
            // the user can correct the input.
            if (!CheckOK()) return;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 在 panel_Body 中加一行：标题与控件
        /// </summary>
        protected T AddRow<T>(string Caption, T Ctl, int Height) where T : Control
        {
            // Each new row starts 6 pixels below the lowest control already in panel_Body, labels
            // included, or at 8 for the first row. A control ending at 30 puts the next row at 36.
            int top = 8;
            foreach (Control c in panel_Body.Controls) top = Math.Max(top, c.Bottom + 6);
            Label label = new Label();
            label.Text = Caption;
            label.AutoSize = true;
            label.Location = new Point(12, top + 3);
            Ctl.Location = new Point(100, top);
            Ctl.Size = new Size(240, Height);
            // Anchoring to the right lets the control widen with the dialog while its label keeps
            // its place.
            Ctl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel_Body.Controls.Add(label);
            panel_Body.Controls.Add(Ctl);
            return Ctl;
        }
    }
}
