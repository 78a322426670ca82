/*
 * Defines an overridable hook for removing a tree node; its base body ignores the node, so any
 * node, even null, changes nothing.
 */
using DataManager;
using System.Windows.Forms;

namespace Cyroto.Client.Doc.DataManage
{
    public class Delete
    {
        public Delete()
        {
        }

        public virtual void DeleteNode(TreeNode SelectedNode)
        {

        }
    }
}
