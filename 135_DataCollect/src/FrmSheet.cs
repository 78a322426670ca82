/*
 * Shows the source form of a summary statistic (the EXPRESSION of its BIZ_CDR_PRJSHEET row) so the
 * user can click the source cell and pick the operator. OK raises SelectCell with the operator and
 * the active cell of the form; Cancel closes without it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace DataCollect
{
    /// <summary>
    /// 选择统计源单元格
    /// </summary>
    public class FrmSheet : Form
    {
        public event SelectCellEventHandler SelectCell;

        private FpSpread fpSpread = new FpSpread();
        private ComboBox cmb_Op = new ComboBox();
        private Button btn_Ok = new Button();
        private Button btn_Cancle = new Button();

        public FrmSheet(byte[] Expression)
        {
            InitializeComponent();
            if (Expression != null)
            {
                fpSpread.Open(new MemoryStream(Expression));
            }
        }

        private void InitializeComponent()
        {
            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 36;
            Label label = new Label();
            label.Text = "统计方式";
            label.SetBounds(8, 10, 60, 20);
            cmb_Op.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_Op.Items.AddRange(new object[] { "SUM", "AVERAGE", "MAX", "MIN", "COUNT" });
            cmb_Op.SelectedIndex = 0;
            cmb_Op.SetBounds(70, 7, 120, 20);
            btn_Ok.Text = "确定(&O)";
            btn_Ok.SetBounds(210, 6, 75, 23);
            btn_Ok.Click += new EventHandler(btn_Ok_Click);
            btn_Cancle.Text = "取消(&C)";
            btn_Cancle.DialogResult = DialogResult.Cancel;
            btn_Cancle.SetBounds(295, 6, 75, 23);
            bottom.Controls.AddRange(new Control[] { label, cmb_Op, btn_Ok, btn_Cancle });
            fpSpread.Dock = DockStyle.Fill;
            this.Controls.Add(fpSpread);
            this.Controls.Add(bottom);
            this.CancelButton = btn_Cancle;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择统计单元格";
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            SheetView sheet = fpSpread.ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            if (SelectCell != null)
            {
                SelectCell(this, new SelectCellEventArgs(cmb_Op.Text, sheet.ActiveRowIndex, sheet.ActiveColumnIndex));
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
