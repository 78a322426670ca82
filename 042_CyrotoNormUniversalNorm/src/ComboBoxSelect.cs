/*
 * Picks one item from a list: the caller fills comboBox_Items and reads its SelectedItem after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 下拉选择
    /// </summary>
    public class ComboBoxSelect : Cyroto.Bases.CyrotoForm
    {
        public ComboBox comboBox_Items;
        private Button button_OK;
        private Button button_Cancel;

        public ComboBoxSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            comboBox_Items = new ComboBox();
            comboBox_Items.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_Items.Location = new Point(12, 15);
            comboBox_Items.Width = 280;
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(136, 52);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(217, 52);
            this.Controls.Add(comboBox_Items);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(304, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "请选择";
            this.ResumeLayout(false);
        }
    }
}
