/*
 * Lets the user pick reports from a checkable category tree and gather them, in order, in a list
 * that becomes the dialog's result. InitControls loads the tree for the "NORMRPT" set and
 * subscribes to the loader's node notifications. It then indexes every node by Selection ID in
 * TreeNodes, and checks and lists any sheets passed in. Each notification of added nodes looks up
 * the VIEWTYPE of every report node, removes those whose type is not in TreeFilter, and indexes
 * the batch. The select button copies checked report nodes into the list, skipping ids already
 * there. OK requires at least one listed item, and SelectedValue reads the list back in its
 * current order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Interfaces;
using Cyroto.Client.BizUIS;
using System.Data;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// InitControls must run before the select button is used, since GetChekedNodes reads
    /// TreeNodes, which stays null until then.
    /// </summary>
    public class AddRPTSheets : CyrotoForm
	{
        /// <summary>
        /// Allowed view types, compared against VIEWTYPE after it is upper-cased, so entries must
        /// be upper case to match; a null or empty list keeps every report.
        /// </summary>
        List<string> _TreeFilter;
        public List<string> TreeFilter
        {
            get { return _TreeFilter; }
            set { _TreeFilter = value; }
        }


        /// <summary>
        /// When true, checking a report unchecks the other checked reports, and each press of the
        /// select button empties the list before refilling it.
        /// </summary>
        public bool OnlyOneTable 
        { 
            get { return _OnlyOneTable; }
            set { _OnlyOneTable = value; } 
        }
        bool _OnlyOneTable = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AddRPTSheets()
        {
            InitializeComponent();
            // Set after InitializeComponent, because assigning CancelButton there gives the button
            // the Cancel result again; button_Cancel_Click sets the result itself.
            this.button_Cancel.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Maps each Selection ID to its tree node; the first node indexed for an id is kept and
        /// later duplicates are ignored.
        /// </summary>
        Dictionary<string, TreeNode> TreeNodes = null;

        /// <summary>
        /// 初始化控件
        /// </summary>
        public virtual void InitControls(SheetSet SelectedSheets)
        {                    
            BizUIS biz = new BizUIS();
            biz.NoDelete = true;
            biz.LoadTrees(this.treeView_Sheets, "NORMRPT");

            biz.TreeNodesAddedRemoved -= new BizUIS.TreeNodesAddedRemovedHandler(biz_TreeNodesAddedRemoved);
            // Later node batches reported by the loader go through biz_TreeNodesAddedRemoved,
            // which filters them by view type and adds them to TreeNodes.
            biz.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(biz_TreeNodesAddedRemoved);

            // The index is built even when no sheets are passed in, so the tree-check and select
            // paths have a dictionary to read.
            TreeNodes = new Dictionary<string, TreeNode>();
            LoadDic(this.treeView_Sheets,ref TreeNodes);
            // With no preselection the list is left untouched and nothing in the tree is checked.
            if (SelectedSheets == null || SelectedSheets.Sheets == null || SelectedSheets.Sheets.Length == 0)
            {
                return;
            }
            TreeNodes = new Dictionary<string, TreeNode>();
            LoadDic(this.treeView_Sheets,ref TreeNodes);

            // Clearing first makes the list hold exactly the passed-in sheets, in their given
            // order.
            listView_Sheets.Items.Clear();
            for (int i = 0; i < SelectedSheets.Sheets.Length; i++)
            {
                SheetSetTager tag = SelectedSheets.Sheets[i];
                // Entries without an id are skipped; an id that is not in the tree is still
                // listed, just not checked.
                if (string.IsNullOrEmpty(tag.SheetID))
                {
                    continue;
                }
                string id = tag.SheetID;
                string text = tag.SheetDescription;
                if (TreeNodes.ContainsKey(id))
                {
                    TreeNode node = TreeNodes[id];
                    // Setting Checked raises AfterCheck, which also checks the node's children
                    // and, with OnlyOneTable, unchecks the other checked reports.
                    node.Checked = true;
                }
                // Column 0 holds the description and column 1 the id, with image 0; Name is set to
                // the id so HaveInListView can find the item by key.
                ListViewItem item = new ListViewItem(new string[] { text, id }, 0);
                item.Name = id;
                listView_Sheets.Items.Add(item);
            }
        }

        void biz_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            // Batches of removed nodes are not filtered, and the indexing loop below skips them.
            if (NodesArgs.Nodes != null
                && NodesArgs.NodesAddedRemovedType != BizUIS.TreeNodesAddedRemovedType.Removed)
            {
                foreach (TreeNode node in NodesArgs.Nodes.Values)
                {
                    Cyroto.Client.Selection sel = node.Tag as Cyroto.Client.Selection;
                    // Only report nodes are filtered; category nodes always stay.
                    if (sel.TypeFlag == "@RPT")
                    {
                        // Single quotes in the id are doubled so the id stays inside the SQL
                        // string literal; a null id yields an empty literal.
                        string sql = "select VIEWTYPE FROM SYS_NORM_RPT where Id='" + (sel.ID == null ? null : sel.ID.Replace("'", "''")) + "'";
                        DataTable dt = Cyroto.Client.DACClient.GetDataTable(sql);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // The stored type is upper-cased, e.g. "x1" becomes "X1" and matches a
                            // filter entry "X1" but not "x1".
                            string type = dt.Rows[0]["VIEWTYPE"].ToString().ToUpper();
                            // A report with no row in SYS_NORM_RPT is kept, and so is every report
                            // when the filter is empty.
                            if (TreeFilter != null && TreeFilter.Count > 0)
                            {
                                if (!TreeFilter.Contains(type))
                                {
                                    node.Remove();
                                }
                            }
                        }
                    }
                }
            }


            // Each node of an added batch that is still in the tree, with its descendants, is
            // added to TreeNodes; ids already present keep their first node.
            if (NodesArgs.Nodes == null)
            {
                return;
            }
            string[] keys = new string[NodesArgs.Nodes.Count];
            NodesArgs.Nodes.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length;i++ )
            {
                TreeNode batchNode = NodesArgs.Nodes[keys[i]];
                if (NodesArgs.NodesAddedRemovedType == BizUIS.TreeNodesAddedRemovedType.Removed || batchNode.TreeView == null)
                {
                    continue;
                }
                LoadDic(batchNode, this.TreeNodes);
            }
        }

        /// <summary>
        /// ref lets this create the dictionary when it is handed null.
        /// </summary>
        private void LoadDic(TreeView Tree, ref Dictionary<string, TreeNode> TreeNodes)
        {
            if (TreeNodes == null)
            {
                TreeNodes = new Dictionary<string, TreeNode>();
            }
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                LoadDic(Tree.Nodes[i], TreeNodes);
            }
        }
        /// <summary>
        /// Depth-first walk: a node whose Tag is not a Selection is not indexed, but its children
        /// still are.
        /// </summary>
        private void LoadDic(TreeNode Node,Dictionary<string,TreeNode> TreeNodes)
        {
            if ((Node.Tag is Cyroto.Client.Selection) == false)
            {
            }
            else
            {
                Cyroto.Client.Selection sel = Node.Tag as Cyroto.Client.Selection;
                string id = sel.ID;
                if (!TreeNodes.ContainsKey(id))
                {
                    TreeNodes.Add(id, Node);
                }
            }

            for (int i=0; i < Node.Nodes.Count; i++)
            {
                LoadDic(Node.Nodes[i], TreeNodes);
            }
        }

        private List<TreeNode> GetChekedNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            string[] keys = new string[TreeNodes.Count];
            TreeNodes.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                TreeNode node = TreeNodes[keys[i]];
                Cyroto.Client.Selection sel = node.Tag as Cyroto.Client.Selection;
                if (sel.TypeFlag != "@RPT")
                {
                    continue;
                }
                if (node.Checked)
                {
                    nodes.Add(node);
                }
            }
            return nodes;
        }

              
        /// <summary>
        /// 判断是否在listView中已经加入的表
        /// </summary>
        private bool HaveInListView(string id)
        {
            // Relies on every added item having Name set to its id.
            return this.listView_Sheets.Items.ContainsKey(id);
        }

     
        private void button_Select_Click(object sender, EventArgs e)
        {
            // Emptying first leaves the list holding only the reports checked now.
            if (OnlyOneTable)
            {
                listView_Sheets.Items.Clear();
            }

            List<TreeNode> SelNodes = GetChekedNodes();
            for (int i = 0; i < SelNodes.Count; i++)
            {
                TreeNode node = SelNodes[i];
                Cyroto.Client.Selection sel = node.Tag as Cyroto.Client.Selection;
                if (sel.TypeFlag != "@RPT")
                {
                    continue;
                }
                string id = sel.ID;
                string text = sel.Text;
                // Ids already listed are skipped, so a second press adds nothing new; new items go
                // after the existing ones.
                if (this.HaveInListView(id))
                {
                    continue;
                }
                ListViewItem item= new ListViewItem(new string[] { text, id }, 0);
                item.Name = id;
                listView_Sheets.Items.Add(item);
            }
        }

        private void button_Remove_Click(object sender, EventArgs e)
        {
            // Walks backwards so each removal does not shift the positions of selected items still
            // to be removed.
            for (int i = listView_Sheets.SelectedItems.Count - 1; i >= 0; i--)
            {
                listView_Sheets.Items.Remove(listView_Sheets.SelectedItems[i]);
            }
        }

        private void button_GoUpper_Click(object sender, EventArgs e)
        {
            if (listView_Sheets.Items.Count <= 1)
            {
                return;
            }
            if (listView_Sheets.SelectedItems.Count == 0)
            {
                return;
            }
            // Only the first selected item moves. At index 0, newIndex clamps to 0, so the item is
            // removed and reinserted where it was.
            int index = listView_Sheets.SelectedItems[0].Index;
            int newIndex = index - 1;
            if (newIndex < 0)
            {
                newIndex = 0;
            }

            ListViewItem temp = this.listView_Sheets.SelectedItems[0];
            listView_Sheets.Items.Remove(temp);
            listView_Sheets.Items.Insert(newIndex, temp);
            // Keeps the moved item selected so that the next click moves the same item again.
            temp.Selected = true;
            
        }

        private void button_GoDown_Click(object sender, EventArgs e)
        {
            if (listView_Sheets.Items.Count <= 1)
            {
                return;
            }
            if (listView_Sheets.SelectedItems.Count == 0)
            {
                return;
            }
            int index = listView_Sheets.SelectedItems[0].Index;
            int newIndex = index + 1;
            // Clamps to the last index, e.g. with 4 items the one at index 3 stays at 3.
            if (newIndex > (listView_Sheets.Items.Count-1))
            {
                newIndex = (listView_Sheets.Items.Count-1);
            }

            ListViewItem temp = this.listView_Sheets.SelectedItems[0];
            listView_Sheets.Items.Remove(temp);
            listView_Sheets.Items.Insert(newIndex, temp);
            temp.Selected = true;
            
        }        

        /// <summary>
        /// 确定按钮的事件处理
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string mess = "";
            // A failed check shows the message and leaves the dialog open with nothing changed.
            if (Check(out mess) == false)
            {
                MessageBoxs.ShowWarningMessage(mess);
                return;
            }
            OkCancalArgs Kargs1 = new OkCancalArgs();
            Kargs1.sender = this;
            OnOKing(Kargs1);
            // If the args come back with Handled set, the dialog stays open and DialogResult is
            // not set.
            if (Kargs1.Handled)
            {
                return;
            }
            // OK is set before closing, and OnOKed then runs after Close with this form as sender.
            this.DialogResult = DialogResult.OK;
            Close();
            
            OkCancalArgs Kargs = new OkCancalArgs();
            Kargs.sender = this;
            OnOKed(Kargs);
            if (Kargs.Handled)
            {
                return;
            }
        }

        /// <summary>
        /// 取消按钮事件的处理
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            OkCancalArgs Kargs1 = new OkCancalArgs();
            Kargs1.sender = this;
            OnCanceling(Kargs1);
            // Handled set on the canceling args stops this handler before it sets DialogResult or
            // closes.
            if (Kargs1.Handled)
            {
                return;
            }
            this.DialogResult = DialogResult.Cancel;
            Close();

            OkCancalArgs Kargs = new OkCancalArgs();
            Kargs.sender = this;
            OnCanceled(Kargs);
            if (Kargs.Handled)
            {
                return;
            }
        }
        
        private void treeView_Sheets_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checking cascades down: each child set to checked raises AfterCheck again, so the
            // whole subtree ends up checked. Unchecking only climbs upward and leaves the children
            // as they are.
            if(OnlyOneTable)
            {
                // Only other checked report nodes are cleared; each clear raises AfterCheck again,
                // which unchecks that report's ancestors.
                List<TreeNode> SelNodes = GetChekedNodes();
                if (e.Node.Checked)
                {
                    if (SelNodes.Count > 0)
                    {
                        for (int i = 0; i < SelNodes.Count; i++)
                        {
                            TreeNode node = SelNodes[i];
                            if (node != e.Node)
                            {
                                node.Checked = false;
                            }
                        }
                    }
                }                
            }
            
            if (e.Node.Checked)
            {
                for (int i = 0; i < e.Node.Nodes.Count; i++)
                {
                    e.Node.Nodes[i].Checked = true;
                }
            }
            else
            {
                UncheckNode(e.Node);
            }
        }

        /// <summary>
        /// Clears every ancestor up to the root, e.g. unchecking a report under A &gt; B clears B,
        /// then A. Each clear raises AfterCheck for that ancestor, which starts the same climb from
        /// there.
        /// </summary>
        private void UncheckNode(TreeNode treeNode)
        {
            if (treeNode.Parent != null)
            {
                treeNode.Parent.Checked = false;
                UncheckNode(treeNode.Parent);
            }
        }


        /// <summary>
        /// 检查界面是否输入合法性
        /// </summary>
        private bool Check(out string mess)
        {
            mess = "";
            // The only rule is a non-empty list; the message points the user to the select button.
            if (listView_Sheets.Items.Count == 0)
            {
                mess = "您至少应该选择一个报表到【已选报表】列表框\r\n（提示：通过单击“选择->”按钮添加到右边的框中）";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获得选择表信息
        /// </summary>
        public SheetSet SelectedValue
        {
            get
            {
                // An empty list returns a new SheetSet without assigning Sheets.
                SheetSet SelectedSheets = new SheetSet();
                if (listView_Sheets.Items.Count == 0)
                {
                    return SelectedSheets;
                }

                // The array follows the list's current display order, so moves made with the up
                // and down buttons carry through; the id comes from column 1 and the description
                // from column 0.
                SelectedSheets.Sheets = new SheetSetTager[listView_Sheets.Items.Count];
                for (int i = 0; i < listView_Sheets.Items.Count; i++)
                {
                    ListViewItem item = listView_Sheets.Items[i];
                    string id = item.SubItems[1].Text;
                    string text = item.SubItems[0].Text;

                    SelectedSheets.Sheets[i] = new SheetSetTager();
                    SelectedSheets.Sheets[i].SheetID = id;
                    SelectedSheets.Sheets[i].SheetDescription = text;
                }
                return SelectedSheets;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components contains imageList1, which InitializeComponent creates inside it, so
            // disposing it releases the image list.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSheets));
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView_Sheets = new System.Windows.Forms.TreeView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listView_Sheets = new System.Windows.Forms.ListView();
            this.DESCRIPTION = new System.Windows.Forms.ColumnHeader();
            this.ID = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button_GoUpper = new System.Windows.Forms.Button();
            this.button_GoDown = new System.Windows.Forms.Button();
            this.button_Select = new System.Windows.Forms.Button();
            this.button_Remove = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(437, 291);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(518, 291);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView_Sheets);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(240, 266);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "备选报表";
            // 
            // treeView_Sheets
            // 
            this.treeView_Sheets.CheckBoxes = true;
            this.treeView_Sheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Sheets.HideSelection = false;
            this.treeView_Sheets.Location = new System.Drawing.Point(3, 17);
            this.treeView_Sheets.Name = "treeView_Sheets";
            this.treeView_Sheets.Size = new System.Drawing.Size(234, 246);
            this.treeView_Sheets.TabIndex = 0;
            this.treeView_Sheets.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Sheets_AfterCheck);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listView_Sheets);
            this.groupBox2.Location = new System.Drawing.Point(323, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(240, 266);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "已选报表";
            // 
            // listView_Sheets
            // 
            this.listView_Sheets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DESCRIPTION,
            this.ID});
            this.listView_Sheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Sheets.FullRowSelect = true;
            this.listView_Sheets.HideSelection = false;
            this.listView_Sheets.Location = new System.Drawing.Point(3, 17);
            this.listView_Sheets.Name = "listView_Sheets";
            this.listView_Sheets.Size = new System.Drawing.Size(234, 246);
            this.listView_Sheets.SmallImageList = this.imageList1;
            this.listView_Sheets.TabIndex = 0;
            this.listView_Sheets.UseCompatibleStateImageBehavior = false;
            this.listView_Sheets.View = System.Windows.Forms.View.Details;
            // 
            // DESCRIPTION
            // 
            this.DESCRIPTION.Text = "报表";
            this.DESCRIPTION.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.DESCRIPTION.Width = 220;
            // 
            // ID
            // 
            this.ID.Text = "ID";
            this.ID.Width = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Table.jpg");
            // 
            // button_GoUpper
            // 
            this.button_GoUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoUpper.Location = new System.Drawing.Point(569, 59);
            this.button_GoUpper.Name = "button_GoUpper";
            this.button_GoUpper.Size = new System.Drawing.Size(24, 64);
            this.button_GoUpper.TabIndex = 9;
            this.button_GoUpper.Text = "△ 向上";
            this.button_GoUpper.UseVisualStyleBackColor = true;
            this.button_GoUpper.Click += new System.EventHandler(this.button_GoUpper_Click);
            // 
            // button_GoDown
            // 
            this.button_GoDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoDown.Location = new System.Drawing.Point(569, 129);
            this.button_GoDown.Name = "button_GoDown";
            this.button_GoDown.Size = new System.Drawing.Size(24, 64);
            this.button_GoDown.TabIndex = 10;
            this.button_GoDown.Text = "向下 ▽";
            this.button_GoDown.UseVisualStyleBackColor = true;
            this.button_GoDown.Click += new System.EventHandler(this.button_GoDown_Click);
            // 
            // button_Select
            // 
            this.button_Select.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Select.Location = new System.Drawing.Point(258, 100);
            this.button_Select.Name = "button_Select";
            this.button_Select.Size = new System.Drawing.Size(59, 23);
            this.button_Select.TabIndex = 11;
            this.button_Select.Text = "选择 ->";
            this.button_Select.UseVisualStyleBackColor = true;
            this.button_Select.Click += new System.EventHandler(this.button_Select_Click);
            // 
            // button_Remove
            // 
            this.button_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Remove.Location = new System.Drawing.Point(258, 129);
            this.button_Remove.Name = "button_Remove";
            this.button_Remove.Size = new System.Drawing.Size(59, 23);
            this.button_Remove.TabIndex = 12;
            this.button_Remove.Text = "<- 移除";
            this.button_Remove.UseVisualStyleBackColor = true;
            this.button_Remove.Click += new System.EventHandler(this.button_Remove_Click);
            // 
            // AddSheets
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(603, 326);
            this.Controls.Add(this.button_Remove);
            this.Controls.Add(this.button_Select);
            this.Controls.Add(this.button_GoDown);
            this.Controls.Add(this.button_GoUpper);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSheets";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关联报表";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion        

		private Button button_OK;
        private Button button_Cancel;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Button button_GoUpper;
        /// <summary>
        /// The tree has CheckBoxes on; its checked report nodes are what the select button copies.
        /// </summary>
        private TreeView treeView_Sheets;
        /// <summary>
        /// The item order of this list is the order SelectedValue returns.
        /// </summary>
        private ListView listView_Sheets;
        private Button button_GoDown;
        private Button button_Select;
        private Button button_Remove;
        private ColumnHeader DESCRIPTION;
        /// <summary>
        /// This column has width 0, so each item carries its id without showing it.
        /// </summary>
        private ColumnHeader ID;
        private ImageList imageList1;


        
	}
}
