/*
 * Lets the user tick the payroll report columns to show: the caller fills listView1 with the
 * column captions and, after OK, shows the columns whose items are checked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ERPBOMS
{
    /// <summary>
    /// 报表列设置
    /// </summary>
    public class FrmColSet : Form
    {
        public ListView listView1;

        public FrmColSet()
        {
            this.Text = "列设置";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(260, 400);
            listView1 = new ListView { CheckBoxes = true, View = View.List, Dock = DockStyle.Fill };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.Controls.Add(listView1);
            this.Controls.Add(buttons);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }
    }
}
