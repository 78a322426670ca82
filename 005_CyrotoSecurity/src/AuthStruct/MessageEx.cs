/*
 * The message boxes of the security designers, each with the caption "提示". AskMsg offers OK and
 * Cancel; callers go on only when it returns DialogResult.OK.
 */
using System.Windows.Forms;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public class MessageEx
    {
        /// <summary>
        /// 信息提示
        /// </summary>
        public static void InfoMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 警告提示
        /// </summary>
        public static void WaringMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// 确认提示
        /// </summary>
        public static DialogResult AskMsg(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
