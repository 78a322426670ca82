/*
 * Spreadsheet formula function that shows its single argument, converted to text, in a modal
 * information message box with an OK button.
 */
using System;
using FarPoint.CalcEngine;
using System.Windows.Forms;
namespace Cyroto.Formulars
{
    public class ShowMessage : Cyroto.Client.DnsFormular
    {
        public ShowMessage()
        {

        }
        public override string Name
        {
            get { return "ShowMessage"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        public override object Evaluate(object[] args)
        {
            string v = CalcConvert.ToString(args[0]);
            MessageBox.Show(v, "消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The message box is modal, so evaluation pauses until the user closes it, and then
            // DBNull is returned.
            return DBNull.Value;
        }
    }
}
