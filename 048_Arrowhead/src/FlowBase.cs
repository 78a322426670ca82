/*
 * The base of the flow-chart shapes (arrows and nodes): a control that writes itself to and reads
 * itself from an XML text, so a flow can be stored row by row and drawn again.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 流程图元素的基类
    /// </summary>
    public class FlowBase : UserControl
    {
        private string _XmlDoc = "";

        /// <summary>
        /// 元素的XML描述
        /// </summary>
        public virtual string XmlDoc
        {
            get { return _XmlDoc; }
            set { _XmlDoc = value; }
        }
    }
}
