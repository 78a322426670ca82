/*
 * Bundles a list code, an owning project and three untyped string values into one value type that
 * the constructor fills in a single call.
 */
using Cyroto.Common.BizCommon;
using WinWordBase;
using System.Windows.Forms;
using FileManage;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Common.FileHelper;
using OfficeInterface;
using Cyroto.Common.ContextDocument;


namespace FileManage
{
    public struct TagWrapper
    {
        /// <summary>
        /// 清单编码
        /// </summary>
        public string WorkList;

        /// <summary>
        /// 所属项目
        /// </summary>
        public string OfProject;

        /// <summary>
        /// value1 to value3 have no fixed meaning here; the constructor sets them in argument
        /// order.
        /// </summary>
        public string value1;

        public string value2;

        public string value3;

        public TagWrapper(string worklist, string ofproject, string v1, string v2, string v3)
        {
            this.WorkList = worklist;
            this.OfProject = ofproject;
            this.value1 = v1;
            this.value2 = v2;
            this.value3 = v3;
        }


    }


}
