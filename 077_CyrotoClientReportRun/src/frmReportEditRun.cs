/*
 * Handles an "@OPEN" message by storing the report ID, building the editor and loading that
 * report's data, in that order; every message, handled or not, returns null.
 */
using Cyroto.Client.Report;
using System.IO;
using Cyroto.Interfaces;

namespace Cyroto.Client.ReportRun
{
    public class frmReportEditRun : frmReportEdit
    {
        /// <summary>
        /// 处理窗体组件消息
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // This cast runs before the flag check, so a non-string ID throws even for messages
            // that would be ignored.
            string strID = (string)Message.ID;
            if (Message.TypeFlag == "@OPEN")
            {
                OpenID = strID;
                OpenType = 1;
                base.Create();
                // 菜单打开时控件已载入（设计模式），按查看模式载入单位树
                LoadControl();
                LoadData(strID);
                return null;
            }

            return null;
        }
    }
}
