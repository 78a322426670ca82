/*
 * The table dialog: a table's name, description and type. The data-dictionary editor (039) shows
 * a table's properties in it, read-only.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DalriLor
{
    /// <summary>
    /// 表（指标集）属性
    /// </summary>
    public class TargetForm : Form
    {
        /// <summary>
        /// Public so the caller can fill and read the boxes directly; the dialog itself never loads
        /// or saves anything.
        /// </summary>
        public TextBox txt_Name = new TextBox();
        public TextBox txt_Desc = new TextBox();
        public ComboBox cmb_Type = new ComboBox();

        public TargetForm()
        {
            this.Text = "指标集";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 135);
            string[] captions = { "名称：", "描述：", "类型：" };
            Control[] inputs = { txt_Name, txt_Desc, cmb_Type };
            // Rows step 30 pixels: at i = 2 the label sits at y 71 and the input at y 68, the
            // label 3 pixels lower to line up with the text.
            for (int i = 0; i < inputs.Length; i++)
            {
                Label label = new Label();
                // captions must have at least as many entries as inputs, since both are read with
                // the same index.
                label.Text = captions[i];
                label.SetBounds(8, 11 + i * 30, 70, 20);
                inputs[i].SetBounds(80, 8 + i * 30, 205, 22);
                this.Controls.Add(label);
                this.Controls.Add(inputs[i]);
            }
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(130, 100, 75, 25);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(212, 100, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            // Enter and Esc map to the two buttons, whose DialogResult closes the dialog with no
            // handler.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
