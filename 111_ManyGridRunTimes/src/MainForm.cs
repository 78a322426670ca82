/*
 * Makes the startup form show a modal selection dialog, blocking until it closes, before its base
 * load handling runs.
 */
using System;
using System.Windows.Forms;
using ManyGridRunTime;
namespace ManyGridRunTimes
{
    public class MainForm : FormManyGridRunTime
    {
        public MainForm()
        {
            this.GUID = "D5233C98-2864-496E-BF4C-F307B8BA34FD";//每个页面的唯一编号
        }

        protected override void OnLoad(EventArgs e)
        {
            using (SelectDialog dialog = new SelectDialog())
            {
                dialog.ShowDialog();
            }
            base.OnLoad(e);
        }
    }
}
