/*
 * Asks how far a form deletion goes: checkBox_DelTable also drops the backing table,
 * checkBox_AllSameTblInput also the other forms on the same table. The caller reads both after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 删除表单选项
    /// </summary>
    public class DeleteInput : Cyroto.Bases.CyrotoForm
    {
        public CheckBox checkBox_DelTable;
        public CheckBox checkBox_AllSameTblInput;
        private Button button_OK;
        private Button button_Cancel;

        public DeleteInput()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            checkBox_DelTable = new CheckBox();
            checkBox_DelTable.Text = "同时删除后台表";
            checkBox_DelTable.Location = new Point(12, 12);
            checkBox_DelTable.Width = 280;
            checkBox_AllSameTblInput = new CheckBox();
            checkBox_AllSameTblInput.Text = "删除同一后台表的所有表单";
            checkBox_AllSameTblInput.Location = new Point(12, 40);
            checkBox_AllSameTblInput.Width = 280;
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(136, 76);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(217, 76);
            this.Controls.Add(checkBox_DelTable);
            this.Controls.Add(checkBox_AllSameTblInput);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(304, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "删除表单";
            this.ResumeLayout(false);
        }
    }
}
