/*
 * The tree events of the designers (a tree about to load or just loaded; Handled stops the rest)
 * and the marker contracts of the designer and runtime controls: action-auth designer, inner tree
 * grid, evented control and card runtime.
 */
using System.Windows.Forms;

namespace Cyroto.Interfaces.Interfaces
{
    public class TreeArgs
    {
        public TreeView CurrentTree;
        public TreeNode SelectedNode;
        public bool Handled;
    }

    public delegate void TreeLoadedHanler(object sender, TreeArgs e);

    public delegate void TreeLoadingHanler(object sender, TreeArgs e);

    /// <summary>
    /// 动作权限设计器
    /// </summary>
    public interface IActionAuthDesigner
    {
    }

    /// <summary>
    /// 内嵌树表
    /// </summary>
    public interface IInnerTreeGrid
    {
    }

    /// <summary>
    /// 带事件的控件
    /// </summary>
    public interface IEvents
    {
    }

    /// <summary>
    /// 卡片运行时
    /// </summary>
    public interface ICard
    {
    }
}
