/*
 * Edits one plug-in registration of RegDlls: order, description, DLL, class and method, the event
 * group, event and run time it hangs on (shown read-only, set by the caller from the tree leaf), the
 * plug-in type and its contents. OK and Cancel only set DialogResult; the caller reads the fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 插件注册信息
    /// </summary>
    public class DllInfoForm : Cyroto.Bases.CyrotoForm
    {
        public NumericUpDown numericUpDown_INDEX;
        public TextBox textBox_DESCRIPTION;
        public TextBox textBox_DLLNAME;
        public TextBox textBox_CLASSNAME;
        public TextBox textBox_METHODNAME;
        public TextBox textBox_EVENTTYPE;
        public TextBox textBox_EVENT;
        public TextBox textBox_INVOKETIME;
        public ComboBox comboBox_TYPEFLAG;
        public TextBox textBox_CONTENTS;
        private Button button_OK;
        private Button button_Cancel;

        public DllInfoForm()
        {
            InitializeComponent();
        }

        private int row;

        /// <summary>
        /// 加一行：标签和编辑框
        /// </summary>
        private T AddRow<T>(string label, T editor) where T : Control
        {
            Label l = new Label();
            l.Text = label;
            l.Location = new Point(12, 15 + row * 28);
            l.Size = new Size(80, 20);
            editor.Location = new Point(95, 12 + row * 28);
            editor.Width = 280;
            this.Controls.Add(l);
            this.Controls.Add(editor);
            row++;
            return editor;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            numericUpDown_INDEX = AddRow("序号", new NumericUpDown());
            numericUpDown_INDEX.Maximum = 100000;
            textBox_DESCRIPTION = AddRow("描述", new TextBox());
            textBox_DLLNAME = AddRow("DLL名称", new TextBox());
            textBox_CLASSNAME = AddRow("类名", new TextBox());
            textBox_METHODNAME = AddRow("方法名", new TextBox());
            textBox_EVENTTYPE = AddRow("事件组", new TextBox());
            textBox_EVENTTYPE.ReadOnly = true;
            textBox_EVENT = AddRow("事件", new TextBox());
            textBox_EVENT.ReadOnly = true;
            textBox_INVOKETIME = AddRow("执行时机", new TextBox());
            textBox_INVOKETIME.ReadOnly = true;
            comboBox_TYPEFLAG = AddRow("插件类型", new ComboBox());
            textBox_CONTENTS = AddRow("内容", new TextBox());
            textBox_CONTENTS.Multiline = true;
            textBox_CONTENTS.Height = 60;

            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(219, 15 + row * 28 + 40);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(300, 15 + row * 28 + 40);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(390, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "插件注册";
            this.ResumeLayout(false);
        }
    }
}
