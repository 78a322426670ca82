/*
 * Base of the property panels of the project tree (project, contract section, specialty, unit,
 * division and sub-division works). The panel edits the record of TableName that RelationNode's
 * Selection names: setting RelationNode hands the node to every extended input control on the
 * panel (their UserOperator) and shows the record's values; each control then saves its own
 * column when the user changes it.
 */
using System.Windows.Forms;
using WelnoZo.Controls.CommonCtlEx;

namespace WelnoZo.Controls
{
    public class ctlBase_Property : ctlBase
    {
        private string _TableName;
        /// <summary>
        /// 对应的表名
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        private TreeNode _RelationNode;
        /// <summary>
        /// 当前记录所在的树节点
        /// </summary>
        public TreeNode RelationNode
        {
            get { return _RelationNode; }
            set
            {
                _RelationNode = value;
                ShowValue();
            }
        }

        /// <summary>
        /// 显示当前记录的值
        /// </summary>
        public virtual void ShowValue()
        {
            foreach (Control ctl in this.Controls)
            {
                clsInterface edit = ctl as clsInterface;
                if (edit == null || edit.UserOperator == null) continue;
                edit.UserOperator.RelationNode = RelationNode;
                // 控件自己指定了表名时用它自己的
                if (string.IsNullOrEmpty(edit.UserOperator.TableName))
                    edit.UserOperator.TableName = TableName;
                edit.UserOperator.ShowValue();
            }
        }
    }
}
