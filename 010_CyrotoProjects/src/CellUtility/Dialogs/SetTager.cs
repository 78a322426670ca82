/*
 * Dialog that asks for a tag and where it goes: the active cell, row, column, sheet or the whole
 * spread control. The caller reads comboBox_TagerType and textBox_Tager after an OK result.
 */
using System.Windows.Forms;

namespace Cyroto.Projects.CellUtility.Dialogs
{
    /// <summary>
    /// 设置标签
    /// </summary>
    public class SetTager : Form
    {
        /// <summary>
        /// 标签类型
        /// </summary>
        public ComboBox comboBox_TagerType;
        /// <summary>
        /// 标签
        /// </summary>
        public TextBox textBox_Tager;

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public SetTager()
        {
            this.comboBox_TagerType = new ComboBox();
            this.textBox_Tager = new TextBox();
            Button btnOK = new Button();
            Button btnCancel = new Button();
            this.comboBox_TagerType.SetBounds(12, 12, 260, 21);
            this.comboBox_TagerType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_TagerType.Items.AddRange(new object[] { "CELL", "ROW", "COLUMN", "SHEET", "CONTROL" });
            this.comboBox_TagerType.SelectedIndex = 0;
            this.textBox_Tager.SetBounds(12, 40, 260, 21);
            btnOK.SetBounds(116, 72, 75, 23);
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(197, 72, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { this.comboBox_TagerType, this.textBox_Tager, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 107);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "设置标签";
        }
    }
}
