/*
 * Hosts a TableControl for a new indicator table. OK closes only when the control's Check passes;
 * otherwise its messages are shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 指标集定义
    /// </summary>
    public class TableDialog : Cyroto.Bases.CyrotoForm
    {
        public TableControl tableControl1;
        private Button button_OK;
        private Button button_Cancel;

        public TableDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Buttons follow tableControl1's size at construction: OK sits 162 and Cancel 81 pixels
        /// left of its right edge, 8 below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            tableControl1 = new TableControl();
            tableControl1.Location = new Point(0, 0);
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.Location = new Point(tableControl1.Width - 162, tableControl1.Bottom + 8);
            button_OK.Click += new EventHandler(button_OK_Click);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(tableControl1.Width - 81, tableControl1.Bottom + 8);
            this.Controls.Add(tableControl1);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(tableControl1.Width, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "指标集";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Setting no DialogResult on failure keeps the dialog open; Enter reaches here too, as OK
        /// is the AcceptButton.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string ErrMessage;
            if (!tableControl1.Check(out ErrMessage))
            {
                MessageBoxs.ShowWarningMessage(ErrMessage);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
