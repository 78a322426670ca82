/*
 * A dialog for picking one node of a tree: with a TreeName it loads that defined tree (SYS_TREES /
 * SYS_TREEITEMS) when shown, without one the caller fills treeView1 first. Only a node whose
 * Selection.TypeFlag is TypeFlag can be picked; SelValue is its Selection.Value and SelText its text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 通用树选择对话框
    /// </summary>
    public partial class CommonTreeDialog : Form
    {
        /// <summary>
        /// 树名称（为空时由调用者填充 treeView1）
        /// </summary>
        public string TreeName = "";
        /// <summary>
        /// 可选节点的类型
        /// </summary>
        public string TypeFlag = "";
        /// <summary>
        /// 选中节点的值
        /// </summary>
        public string SelValue = "";
        /// <summary>
        /// 选中节点的文本
        /// </summary>
        public string SelText = "";
        /// <summary>
        /// 对话框的树
        /// </summary>
        public TreeView treeView1 = new TreeView();

        public CommonTreeDialog()
        {
            Button ok = new Button();
            Button cancel = new Button();
            Panel buttons = new Panel();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            cancel.DialogResult = DialogResult.Cancel;
            ok.Click += delegate { Confirm(); };
            ok.Anchor = cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            ok.Location = new Point(buttons.Width - 170, 6);
            cancel.Location = new Point(buttons.Width - 85, 6);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            treeView1.Dock = DockStyle.Fill;
            treeView1.HideSelection = false;
            treeView1.NodeMouseDoubleClick += delegate { Confirm(); };
            Controls.Add(treeView1);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(300, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Text = "选择";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (TreeName != null && TreeName != "")
                new BizUIS().LoadTrees(treeView1, TreeName);
        }

        /// <summary>
        /// 选中的节点类型符合时确定
        /// </summary>
        private void Confirm()
        {
            TreeNode node = treeView1.SelectedNode;
            Selection sel = node == null ? null : node.Tag as Selection;
            if (sel == null || (TypeFlag != "" && sel.TypeFlag != TypeFlag))
            {
                FrameManager.ShowWarning("请选择节点！");
                return;
            }
            SelValue = sel.Value;
            SelText = node.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
