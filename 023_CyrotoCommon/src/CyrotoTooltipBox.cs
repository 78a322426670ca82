/*
 * Shows a tray balloon through a NotifyIcon that other code must first store in Cache.CustomCache
 * under a fixed key; this class never creates or registers the icon itself.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Common
{
    /// <summary>
    /// 程序自定义气泡控件
    /// </summary>
    public class CyrotoTooltipBox
    {
        /// <summary>
        /// 显示气泡窗口。
        /// </summary>
        /// <param name="timeout">显示时间</param>
        /// <param name="tipTitle">提示标题</param>
        /// <param name="tipText">提示文本</param>
        /// <param name="tipIcon">提示图标</param>
        public static void ShowTooltip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon)
        {
            NotifyIcon newPhoneTip = null;
            // A missing key and a stored value that is not a NotifyIcon both leave newPhoneTip
            // null, because the as-cast yields null, and both end in the exception below.
            if(Cache.CustomCache.ContainsKey("062DF4D9-2159-4ed7-9326-EAFEFDD17F9D"))
                newPhoneTip = Cache.CustomCache["062DF4D9-2159-4ed7-9326-EAFEFDD17F9D"] as NotifyIcon;
            if (newPhoneTip != null)
            {
                // timeout is passed unchanged to NotifyIcon.ShowBalloonTip, which takes
                // milliseconds.
                newPhoneTip.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
            }
            else
                throw new Exception("全局缓存里没有NotifyIcon控件！");
        }
    }
}
