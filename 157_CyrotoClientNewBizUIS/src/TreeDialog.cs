/*
 * A dialog for picking one node of a defined tree (SYS_TREES / SYS_TREEITEMS, loaded by BizUIS).
 * Only a node whose Selection.TypeFlag is TypeFlag can be picked; OKing lets the caller refuse it
 * (Handled). NeedTreeAuth hides the nodes the user holds no right on; with NotLoadTree the caller
 * fills Tree itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Auths.Runtime;
using Cyroto.Client.BizUI;
using Cyroto.Interfaces;

namespace Cyroto.Client.NewBizUIS
{
    /// <summary>
    /// 树选择对话框
    /// </summary>
    public partial class TreeDialog : Form
    {
        /// <summary>
        /// 树名称（SYS_TREES.TREENAME）
        /// </summary>
        public string TreeName = "";
        /// <summary>
        /// 可选节点的类型
        /// </summary>
        public string TypeFlag = "";
        /// <summary>
        /// 可选节点类型的名称，用于提示
        /// </summary>
        public string TypeFlagDesc = "";
        /// <summary>
        /// 是否只显示有权限的节点
        /// </summary>
        public bool NeedTreeAuth = false;
        /// <summary>
        /// 为真时不载入树，由调用者填充 Tree
        /// </summary>
        public bool NotLoadTree = false;
        /// <summary>
        /// 选中的节点
        /// </summary>
        public TreeNode ReturnNode;
        /// <summary>
        /// 确定之前，args.sender 为选中的节点；Handled 为真时不关闭
        /// </summary>
        public event OK OKing;

        /// <summary>
        /// The one tree the dialog shows, created with the form; Tree exposes it so a caller using
        /// NotLoadTree can fill it before the dialog loads.
        /// </summary>
        private readonly TreeView _Tree = new TreeView();

        public TreeDialog()
        {
            Button ok = new Button();
            Button cancel = new Button();
            Panel buttons = new Panel();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            // Cancel closes the dialog through its DialogResult; OK has none, so it closes only
            // when Confirm sets DialogResult.OK.
            cancel.DialogResult = DialogResult.Cancel;
            ok.Click += delegate { Confirm(); };
            ok.Anchor = cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            // The buttons are placed from the panel's width at creation time, and the right anchor
            // keeps them at the right edge once the panel is docked and resized.
            ok.Location = new Point(buttons.Width - 170, 6);
            cancel.Location = new Point(buttons.Width - 85, 6);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            _Tree.Dock = DockStyle.Fill;
            _Tree.HideSelection = false;
            // Double-clicking a node confirms exactly as the OK button does, including the type
            // check and OKing.
            _Tree.NodeMouseDoubleClick += delegate { Confirm(); };
            // The tree is added before the button panel because docking is laid out in reverse
            // order; this way the bottom panel takes its strip first and the filled tree gets the
            // rest.
            Controls.Add(_Tree);
            Controls.Add(buttons);
            // Enter clicks OK and so runs Confirm; Escape clicks Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(300, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Text = "选择";
        }

        /// <summary>
        /// 对话框的树
        /// </summary>
        public TreeView Tree
        {
            get { return _Tree; }
        }
        /// <summary>
        /// 选中节点的 Selection
        /// </summary>
        public Selection ReturnSelection
        {
            // This is null when nothing has been confirmed or when the node's Tag is not a
            // Selection.
            get { return ReturnNode == null ? null : ReturnNode.Tag as Selection; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The title is set here rather than in the constructor, so a TypeFlagDesc set after
            // construction still shows, for example "选择字段".
            if (TypeFlagDesc != "")
                Text = "选择" + TypeFlagDesc;
            if (NotLoadTree)
                return;
            Cyroto.Client.BizUIS.BizUIS biz = new Cyroto.Client.BizUIS.BizUIS();
            if (NeedTreeAuth)
            {
                biz.IsFilterNode = true;
                // With IsFilterNode set, each node is offered to this handler; Handled is set for
                // a node on which NodeHaveAuth finds no right under TreeName.
                biz.BeforeNodesFresh += delegate (object sender, Cyroto.Client.BizUIS.NodeRefresh args)
                {
                    args.Handled = !AuthCommonRuntime.NodeHaveAuth(TreeName, args.Node);
                };
            }
            biz.LoadTrees(_Tree, TreeName);
        }

        /// <summary>
        /// 选中的节点类型符合时确定
        /// </summary>
        private void Confirm()
        {
            TreeNode node = _Tree.SelectedNode;
            Selection sel = node == null ? null : node.Tag as Selection;
            // An empty TypeFlag accepts any node carrying a Selection; a node without one is
            // always refused, with "请选择节点！" when TypeFlagDesc is empty.
            if (sel == null || (TypeFlag != "" && sel.TypeFlag != TypeFlag))
            {
                FrameManager.ShowWarning("请选择" + (TypeFlagDesc == "" ? "节点" : TypeFlagDesc) + "！");
                return;
            }
            if (OKing != null)
            {
                // Handlers get the candidate node in args.sender before ReturnNode is set; if any
                // handler sets Handled, the dialog stays open and ReturnNode keeps its old value.
                OkCancalArgs args = new OkCancalArgs();
                args.sender = node;
                OKing(args);
                if (args.Handled)
                    return;
            }
            // ReturnNode is set before DialogResult, because setting DialogResult ends the modal
            // dialog.
            ReturnNode = node;
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// 列选择对话框：指标树（COLUMNS）中表之下的列
    /// </summary>
    public partial class ColumnsTreeDialog : TreeDialog
    {
        public ColumnsTreeDialog()
        {
            // NotLoadTree makes the base OnLoad only set the title and then return, so this class
            // loads the COLUMNS tree itself. TypeFlag limits the pick to column nodes.
            TreeName = "COLUMNS";
            TypeFlag = "@COLUMNS";
            TypeFlagDesc = "字段";
            NotLoadTree = true;
        }

        /// <summary>
        /// These filters are copied into a ColumnsTree on load, so they must be set before the
        /// dialog is shown.
        /// </summary>
        public ColumnDispTypeCanViewEnum ColumnDispTypeCanView { get; set; }
        public ColumnTypeCanViewEnum ColumnTypeCanView { get; set; }
        public string MainTableName { get; set; }
        public bool OnlyOpenedTable { get; set; }
        public string[] SpecialTableNames { get; set; }
        public TableCanViewEnum TableCanView { get; set; }
        /// <summary>
        /// 选中的节点（同 ReturnNode）
        /// </summary>
        public object ReturnValue
        {
            get { return ReturnNode; }
        }

        /// <summary>
        /// 按过滤条件载入列树
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base call runs first so that the title and the Load handlers are done before the
            // filtered column tree fills Tree.
            base.OnLoad(e);
            ColumnsTree columnTree = new ColumnsTree();
            columnTree.ColumnDispTypeCanView = ColumnDispTypeCanView;
            columnTree.ColumnTypeCanView = ColumnTypeCanView;
            columnTree.MainTableName = MainTableName;
            columnTree.OnlyOpenedTable = OnlyOpenedTable;
            columnTree.SpecialTableNames = SpecialTableNames;
            columnTree.TableCanView = TableCanView;
            columnTree.LoadTrees(Tree);
        }
    }
}
