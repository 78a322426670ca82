/*
 * Message helpers shared by the sheet dialogs.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.CellDialogs.ZhanYB
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public class Public
    {
        /// <summary>
        /// 警告提示
        /// </summary>
        public static void WarningMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
