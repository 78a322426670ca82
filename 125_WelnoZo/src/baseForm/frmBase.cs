/*
 * Base window of the part's dialogs: a body panel (panel1) filling the window over a 38-pixel
 * button strip (panel2) docked at the bottom. Derived forms put their controls into the two panels.
 */
using System.Windows.Forms;

namespace WelnoZo.baseForm
{
    public class frmBase : Form
    {
        protected Panel panel1;
        protected Panel panel2;

        public frmBase()
        {
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.SuspendLayout();
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 0;
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Height = 38;
            this.panel2.Name = "panel2";
            this.panel2.TabIndex = 1;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.ResumeLayout(false);
        }
    }
}
