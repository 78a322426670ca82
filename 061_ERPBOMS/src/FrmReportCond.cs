/*
 * Asks for the year and month of the payroll report: the year in dud_Year, the month in cmb_Month,
 * both read as text by the caller after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ERPBOMS
{
    /// <summary>
    /// 工资报表年月条件
    /// </summary>
    public class FrmReportCond : Form
    {
        public NumericUpDown dud_Year;
        public ComboBox cmb_Month;

        public FrmReportCond()
        {
            this.Text = "选择年月";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(250, 110);
            dud_Year = new NumericUpDown { Minimum = 1900, Maximum = 9999, Value = DateTime.Now.Year, Location = new Point(50, 15), Width = 70 };
            cmb_Month = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(170, 15), Width = 50 };
            for (int i = 1; i <= 12; i++) cmb_Month.Items.Add(i.ToString());
            cmb_Month.SelectedIndex = DateTime.Now.Month - 1;
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(50, 65) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(140, 65) };
            this.Controls.AddRange(new Control[] {
                new Label { Text = "年", Location = new Point(15, 18), AutoSize = true }, dud_Year,
                new Label { Text = "月", Location = new Point(135, 18), AutoSize = true }, cmb_Month, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }
    }
}
