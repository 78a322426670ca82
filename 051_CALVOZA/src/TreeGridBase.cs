/*
 * Base for the tree-and-grid screens built on frmTreeGrid. It starts the form with the subclass's
 * view ID and provides the same tree helpers as ManyGridSBase. Its CheckTreeNodeSelected also
 * warns when the node's flag is not among those accepted. Subclasses override ViewID and hook the
 * double-click and New handlers.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace CALVOZA
{
    public class TreeGridBase : Cyroto.Client.BizUIS.Forms.frmTreeGrid
    {
        public TreeGridBase()
        {
            base.GUID = "";
        }
        public override void Start(object[] args)
        {
            // The args are ignored and the virtual ViewID is passed, so a subclass such as JD
            // starts with its own ID.
            base.Start(new object[] { ViewID });
        }

        //业务ID
        public override string ViewID
        {
            get
            {
                // The getter never reads the value the setter forwards to the base. Subclasses
                // override it with their own ID.
                return "";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            base.treeView1_NodeMouseDoubleClick(sender, e);
        }
        public override System.Data.DataRow New()
        {
            return base.New();
        }

        /// <summary>
        /// 查询所选树节点是否符合条件
        /// </summary>
        /// <param name="TypeFlags"></param>
        /// <param name="Tiptext"></param>
        /// <returns></returns>
        public virtual bool CheckTreeNodeSelected(string[] TypeFlags, string Tiptext)
        {
            if (this.treeView1.SelectedNode == null)
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (this.treeView1.SelectedNode.Tag == null)
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (this.treeView1.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection))
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Cyroto.Client.Selection Item = (Cyroto.Client.Selection)this.treeView1.SelectedNode.Tag;
            bool check = false;
            // Stops at the first matching flag. An empty TypeFlags array always fails.
            for (int i = 0; i < TypeFlags.Length; i++)
            {
                if (Item.TypeFlag == TypeFlags[i])
                {
                    check = true;
                    break;
                }
            }
            if (!check)
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return check;
        }

        /// <summary>
        /// 获取父节点的值
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="ParentTypeFlag"></param>
        /// <param name="Value"></param>
        public virtual void GetParentValue(TreeNode Node, string ParentTypeFlag, ref string Value)
        {
            TreeNode PNode = Node.Parent;
            if (PNode != null)
            {
                if (PNode.Tag != null)
                {
                    if (PNode.Tag.GetType() == typeof(Cyroto.Client.Selection))
                    {
                        Cyroto.Client.Selection SelectItem = (Cyroto.Client.Selection)PNode.Tag;
                        if (SelectItem.TypeFlag == ParentTypeFlag)
                        {
                            Value = SelectItem.Value;
                            return;
                        }
                    }
                }
                //继续循环查找父节点
                this.GetParentValue(PNode, ParentTypeFlag, ref Value);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        protected static string EscapeSql(string text)
        {
            // Doubling single quotes keeps a value such as A'B inside the quoted SQL literal as
            // A''B.
            return text == null ? text : text.Replace("'", "''");
        }
    }
}
