/*
 * A small dialog for picking a date (dateEdit1), shown at the point given (the mouse or the
 * editor's place); its value starts at today.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 日期选择对话框
    /// </summary>
    public partial class FrmDateEdit : Form
    {
        /// <summary>
        /// 日期编辑框
        /// </summary>
        public DateEdit dateEdit1 = new DateEdit();

        public FrmDateEdit(Point Location)
        {
            Button ok = new Button();
            Button cancel = new Button();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            ok.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            dateEdit1.Bounds = new Rectangle(8, 8, 184, 21);
            dateEdit1.SetValue(DateTime.Today.ToShortDateString(), DateTime.Today.ToShortDateString());
            ok.Location = new Point(8, 38);
            cancel.Location = new Point(104, 38);
            ok.Width = cancel.Width = 88;
            Controls.AddRange(new Control[] { dateEdit1, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(200, 70);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Text = "日期";
            BizCommon.SetWinFormPosition(this, Location, false);
        }
    }
}
