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
        protected override void OnLoad(EventArgs e)
        {
            SelectDialog dialog = new SelectDialog();
            dialog.ShowDialog();
            base.OnLoad(e);
        }
    }
}
