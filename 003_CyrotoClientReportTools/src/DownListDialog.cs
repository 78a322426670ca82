/*
 * Edits the items of a drop-down cell, one item a line. Values gives or takes the items; Value is
 * the cell's current text, which is selected in the list when it is one of the items. The sheet
 * designers (LayoutBase, CellLoaderUtility) store the items as the cell's @SPECIALDOWNLISTCELL tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 下拉单元格选项
    /// </summary>
    public class DownListDialog : Form
    {
        private TextBox Txt_Items = new TextBox();

        public DownListDialog()
        {
            Button ok = new Button();
            Button cancel = new Button();
            Txt_Items.Multiline = true;
            Txt_Items.ScrollBars = ScrollBars.Vertical;
            Txt_Items.AcceptsReturn = true;
            Txt_Items.Bounds = new Rectangle(12, 12, 260, 200);
            ok.Text = "确定(&O)";
            ok.DialogResult = DialogResult.OK;
            ok.Bounds = new Rectangle(134, 220, 66, 23);
            cancel.Text = "取消(&C)";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Bounds = new Rectangle(206, 220, 66, 23);
            Controls.AddRange(new Control[] { Txt_Items, ok, cancel });
            CancelButton = cancel;
            ClientSize = new Size(284, 255);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "下拉选项（每行一项）";
        }

        /// <summary>
        /// 选项
        /// </summary>
        public string[] Values
        {
            get { return Txt_Items.Lines; }
            set { Txt_Items.Lines = value ?? new string[0]; }
        }

        /// <summary>
        /// 当前值：是某一选项时选中该行
        /// </summary>
        public string Value
        {
            get { return Txt_Items.SelectedText; }
            set
            {
                int index = Array.IndexOf(Txt_Items.Lines, value);
                if (index >= 0)
                    Txt_Items.Select(Txt_Items.GetFirstCharIndexFromLine(index), value.Length);
            }
        }
    }
}
