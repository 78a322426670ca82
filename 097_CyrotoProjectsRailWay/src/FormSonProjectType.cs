/*
 * The edit dialog of one project type (工程类别) or project division row: its code, name and order
 * number. The caller fills the boxes, shows the dialog and reads them back. bln tells the caller's
 * add loop to stop: it is set when the dialog is closed without OK.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 工程类别编辑
    /// </summary>
    public class FormSonProjectType : Form
    {
        public TextBox txb_Code = new TextBox();
        public TextBox txb_Prjsort = new TextBox();
        public TextBox txb_Taxis = new TextBox();
        /// <summary>
        /// 未确定就关闭（不再继续添加）
        /// </summary>
        public bool bln;

        public FormSonProjectType()
        {
            this.Text = "工程类别";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(280, 140);
            AddRow("编码", txb_Code, 15);
            AddRow("名称", txb_Prjsort, 45);
            AddRow("顺序", txb_Taxis, 75);
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(110, 105, 75, 25);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(195, 105, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.FormClosed += delegate { bln = this.DialogResult != DialogResult.OK; };
        }

        private void AddRow(string Caption, TextBox Box, int Top)
        {
            Label label = new Label();
            label.Text = Caption;
            label.SetBounds(10, Top + 3, 50, 20);
            Box.SetBounds(60, Top, 210, 21);
            this.Controls.Add(label);
            this.Controls.Add(Box);
        }
    }
}
