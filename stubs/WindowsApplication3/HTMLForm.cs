// Stands in for the outside library WindowsApplication3: the HTML editor dialog. HTML is the text
// edited; OK keeps the edit, Cancel leaves HTML as it was.
using System.Drawing;
using System.Windows.Forms;

namespace WindowsApplication3
{
    public class HTMLForm : Form
    {
        private readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, AcceptsTab = true, Dock = DockStyle.Fill, WordWrap = false };
        private string html = "";

        public HTMLForm()
        {
            Text = "HTML";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            ok.Click += delegate { html = text.Text; };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(text);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The HTML text being edited.</summary>
        public string HTML
        {
            get { return html; }
            set { html = value ?? ""; text.Text = html; }
        }
    }
}
