/*
 * The click handler of the report folder tree: a clicked folder is remembered for the user, so the
 * next load of the tree selects it again. The report windows that keep their own click handling
 * detach it.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    public partial class BizTrees
    {
        /// <summary>
        /// 报表目录树的节点单击：记下当前浏览的目录
        /// </summary>
        public void TreeALLRptType_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            setNodeRpt(e.Node, _UserName);
        }
    }
}
