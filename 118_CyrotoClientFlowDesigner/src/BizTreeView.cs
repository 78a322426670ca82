/*
 * A tree view that adds itself to the container passed to its constructor, so that container holds
 * it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 业务树，由设计器的容器管理
    /// </summary>
    public class BizTreeView : TreeView
    {
        public BizTreeView(IContainer container)
        {
            container.Add(this);
        }
    }
}
