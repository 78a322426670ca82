/*
 * Asks for the two periods of a two-week comparison: the first period (N11 to N12) and the second
 * (N21 to N22). The caller presets the four pickers and reads them back after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay.Dialog
{
    /// <summary>
    /// 两个时间段选择
    /// </summary>
    public class TwoTimeDialog : Form
    {
        /// <summary>
        /// N11 and N12 bound the first period and N21 and N22 the second. AddRow lays out each pair
        /// as one row, with the start picker on the left.
        /// </summary>
        public DateTimePicker dateTimePicker_N11 = new DateTimePicker();
        public DateTimePicker dateTimePicker_N12 = new DateTimePicker();
        public DateTimePicker dateTimePicker_N21 = new DateTimePicker();
        public DateTimePicker dateTimePicker_N22 = new DateTimePicker();

        /// <summary>
        /// Builds a fixed 330-by-130 dialog. The picker rows sit at tops 15 and 50, and the buttons
        /// at 90 sit below the second row, whose pickers end at 71.
        /// </summary>
        public TwoTimeDialog()
        {
            this.Text = "时间段对比";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(330, 130);
            AddRow("第一时间段", dateTimePicker_N11, dateTimePicker_N12, 15);
            AddRow("第二时间段", dateTimePicker_N21, dateTimePicker_N22, 50);
            Button btnOK = new Button();
            btnOK.Text = "确定";
            // Setting DialogResult on each button lets it close the modal dialog without a click
            // handler. AcceptButton and CancelButton below map Enter and Esc to them.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(160, 90, 75, 25);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(245, 90, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// Places the label at x 10, From from 90 to 200 and To from 210 to 320, which leaves a
        /// 10-pixel margin in the 330-wide client area.
        /// </summary>
        private void AddRow(string Caption, DateTimePicker From, DateTimePicker To, int Top)
        {
            Label label = new Label();
            label.Text = Caption;
            // The 3-pixel drop lines the label text up with the 21-high pickers.
            label.SetBounds(10, Top + 3, 80, 20);
            // Short format shows only the date, but Value still carries a time of day.
            From.Format = DateTimePickerFormat.Short;
            From.SetBounds(90, Top, 110, 21);
            To.Format = DateTimePickerFormat.Short;
            To.SetBounds(210, Top, 110, 21);
            this.Controls.Add(label);
            this.Controls.Add(From);
            this.Controls.Add(To);
        }
    }
}
