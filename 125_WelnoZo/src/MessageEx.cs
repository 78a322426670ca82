/*
 * Static helpers that show a modal message box with a fixed caption; AskMsg offers OK and Cancel
 * and returns the user's choice, so callers test it for DialogResult.OK.
 */
using System.Windows.Forms;

namespace WelnoZo
{
    public class MessageEx
    {
        public static void WaringMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult AskMsg(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static void InfoMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
