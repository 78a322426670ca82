/*
 * Print settings of a sheet: the dialog edits a copy of the PrintInfo given in PrintSet, so the
 * caller takes PrintSet back only when the dialog closes with OK. ToolNoWheelComboBox is a tool
 * strip combo box that the mouse wheel does not change.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 打印设置对话框
    /// </summary>
    public partial class PrintInfoDialog : Form
    {
        /// <summary>
        /// 要打印的表单
        /// </summary>
        public SheetView sheet;

        private PrintInfo _PrintSet = new PrintInfo();
        private readonly PropertyGrid _Grid = new PropertyGrid();

        public PrintInfoDialog()
        {
            Button ok = new Button();
            Button cancel = new Button();
            Panel buttons = new Panel();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            ok.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            ok.Anchor = cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            ok.Location = new Point(buttons.Width - 170, 6);
            cancel.Location = new Point(buttons.Width - 85, 6);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            _Grid.Dock = DockStyle.Fill;
            _Grid.ToolbarVisible = false;
            _Grid.SelectedObject = _PrintSet;
            Controls.Add(_Grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(320, 360);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Text = "打印设置";
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        public PrintInfo PrintSet
        {
            get { return _PrintSet; }
            set
            {
                _PrintSet = new PrintInfo();
                if (value != null)
                    foreach (PropertyInfo p in typeof(PrintInfo).GetProperties())
                        if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                            p.SetValue(_PrintSet, p.GetValue(value, null), null);
                _Grid.SelectedObject = _PrintSet;
            }
        }
    }

    /// <summary>
    /// 不响应鼠标滚轮的工具条下拉框
    /// </summary>
    public partial class ToolNoWheelComboBox : ToolStripComboBox
    {
        public ToolNoWheelComboBox()
        {
            ComboBox.MouseWheel += delegate(object sender, MouseEventArgs e)
            {
                HandledMouseEventArgs h = e as HandledMouseEventArgs;
                if (h != null)
                    h.Handled = true;
            };
        }
    }
}
