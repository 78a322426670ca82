/*
 * Starts an approval flow for a record in NormRuntimeBase: the flow's name (textBox1) and its
 * description (textBox2). After OK the caller takes both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 发起审批流程
    /// </summary>
    public class Workflow : Cyroto.Bases.CyrotoForm
    {
        public TextBox textBox1;
        public TextBox textBox2;
        private Label label1;
        private Label label2;
        private Button button_OK;
        private Button button_Cancel;

        public Workflow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK sets DialogResult without checking the boxes, so empty texts reach the caller. Enter
        /// in the multiline box presses OK, since AcceptsReturn is off.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            this.label1.Text = "流程名称";
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(70, 20);
            this.textBox1.Location = new Point(85, 12);
            this.textBox1.Width = 260;
            this.label2.Text = "流程说明";
            this.label2.Location = new Point(12, 45);
            this.label2.Size = new Size(70, 20);
            this.textBox2.Location = new Point(85, 42);
            this.textBox2.Size = new Size(260, 80);
            this.textBox2.Multiline = true;
            this.button_OK.Text = "确定";
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(189, 135);
            this.button_Cancel.Text = "取消";
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(270, 135);
            this.Controls.AddRange(new Control[] { label1, textBox1, label2, textBox2, button_OK, button_Cancel });
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(360, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "发起审批流程";
            this.ResumeLayout(false);
        }
    }
}
