/*
 * Base for the many-grid screens: passes grid and tree events through to FormManyGridRunTime and
 * adds shared tree-node helpers. Subclasses use CheckTreeNodeSelected to check the selected node's
 * type flag, and GetParentValue to fetch an ancestor's value. GetNextCode returns a generated
 * code, and EscapeSql doubles single quotes before values are put into a filter string.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace CALVOZA
{
    public class ManyGridSBase : ManyGridRunTime.FormManyGridRunTime
    {
        public ManyGridSBase()
        {
            base.GUID = "";
        }


        //业务ID
        public override string ViewID
        {
            get
            {
                // Unlike the subclasses, this property keeps the value stored in the base.
                return base.ViewID;
            }
            set
            {
                base.ViewID = value;
            }
        }

        public override void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            base.GridTree_NodeMouseDoubleClick(sender, e);
        }
        public override void gridControl_DataBeforeChange(object sender, DataArgs args)
        {
            base.gridControl_DataBeforeChange(sender, args);
        }
        public override void gridControl_DataAfterChanged(object sender, DataArgs args)
        {
            base.gridControl_DataAfterChanged(sender, args);
        }
        public override void gridControlSon_DataBeforeChange(object sender, DataArgs args)
        {
            base.gridControlSon_DataBeforeChange(sender, args);
        }
        public override void gridControlSon_DataAfterChanged(object sender, DataArgs args)
        {
            base.gridControlSon_DataAfterChanged(sender, args);
        }

        /// <summary>
        /// 查询所选树节点是否符合条件
        /// </summary>
        /// <param name="TypeFlags"></param>
        /// <param name="Tiptext"></param>
        /// <returns></returns>
        public virtual bool CheckTreeNodeSelected(string[] TypeFlags, string Tiptext)
        {
            if (this.GridTree.SelectedNode == null)
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (this.GridTree.SelectedNode.Tag == null)
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // GetType is compared exactly, so a subclass of Selection is rejected.
            if (this.GridTree.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection))
            {
                MessageBox.Show("请选中特定的" + Tiptext + "节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Cyroto.Client.Selection Item = (Cyroto.Client.Selection)this.GridTree.SelectedNode.Tag;
            bool check = false;
            // Returns true on the first flag that equals the node's TypeFlag. An empty array
            // always gives false.
            for (int i = 0; i < TypeFlags.Length; i++)
            {
                if (Item.TypeFlag == TypeFlags[i])
                {
                    check = true;
                    break;
                }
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
        /// Passes the arguments to BizCommon.GetCodeColNextCode and drops its isThisNew flag.
        /// </summary>
        public virtual string GetNextCode(string tableName, string CodeColumn, string lastCode)
        {
            bool isThisNew = false;
            return Cyroto.Client.BizCommon.GetCodeColNextCode(tableName, CodeColumn, lastCode, ref isThisNew);

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        protected static string EscapeSql(string text)
        {
            // Null comes back as null. For example, A'B becomes A''B, so the quote stays inside
            // the quoted literal.
            return text == null ? text : text.Replace("'", "''");
        }

    }
}
