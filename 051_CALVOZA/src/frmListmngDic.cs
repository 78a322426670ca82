/*
 * A list-dictionary screen on the shared tree-grid form. Its fixed view ID is the only argument
 * that Start hands to the base loader.
 */
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;

namespace CALVOZA
{
    /// <summary>
    /// 清单
    /// </summary>
    public class frmListmngDic : frmTreeGrid
    {
        public frmListmngDic() :  base()
        {
            GUID = "";//清空以后才可重新加载页面
        }



        #region IWinFormPlu接口成员

        public override string ViewID
        {
            get
            {
                return "18c16c60-9e03-4db5-8cd9-50fa4582556a";
            }
        }

        /// <summary>
        /// The caller's args are ignored, and the base always starts with this view's ID.
        /// </summary>
        public override void Start(object[] args)
        {
            base.Start(new object[] { ViewID });
        }

        #endregion
    }
}
