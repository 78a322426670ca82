/*
 * Asks whether the card should compute the amount automatically. The answer goes into the
 * static FrmAssetEdit.IsComputation, which the card reads after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace ERPAssets
{
    /// <summary>
    /// 自动计算确认
    /// </summary>
    public class AutoComputation : Form
    {
        /// <summary>
        /// 默认构造方法
        /// </summary>
        public AutoComputation()
        {
            Label label = new Label();
            Button btnYes = new Button();
            Button btnNo = new Button();
            label.SetBounds(12, 12, 260, 20);
            label.Text = "是否自动计算？";
            btnYes.SetBounds(116, 44, 75, 23);
            btnYes.Text = "是";
            btnYes.Click += new EventHandler(btnYes_Click);
            btnNo.SetBounds(197, 44, 75, 23);
            btnNo.Text = "否";
            btnNo.Click += new EventHandler(btnNo_Click);
            this.Controls.AddRange(new Control[] { label, btnYes, btnNo });
            // Enter answers yes and Esc answers no, through the same click handlers as the
            // buttons.
            this.AcceptButton = btnYes;
            this.CancelButton = btnNo;
            this.ClientSize = new System.Drawing.Size(284, 79);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "提示";
            // The flag is reset when the dialog is built, so closing it from the title bar without
            // choosing leaves the answer as no.
            FrmAssetEdit.IsComputation = false;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Close ends the modal dialog with Cancel whichever button was pressed, so callers
            // must read the static flag, not the dialog result.
            FrmAssetEdit.IsComputation = true;
            this.Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            FrmAssetEdit.IsComputation = false;
            this.Close();
        }
    }
}
