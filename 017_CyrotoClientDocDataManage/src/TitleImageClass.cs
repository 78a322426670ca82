/*
 * Sets a form's icon to the one that client configuration returns for the logged-in session's
 * AppKey.
 */
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using System.Drawing;
using Cyroto.Common.BizCommon;
using Cyroto.Services;

namespace Cyroto.Client.Doc.DataManage
{
    /// <summary>
    /// 系统图标管理器
    /// </summary>
    public class TitleImageClass
    {
        /// <summary>
        /// 装入系统图标
        /// </summary>
        /// <param name="f">要装入图标的窗体</param>
        public static void TitleImage(Form f)
        {
            System.Drawing.Icon myIcon = Cyroto.ClientConfig.GetAppIcon(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.AppKey);
            f.Icon = myIcon;
        }
    }
}
