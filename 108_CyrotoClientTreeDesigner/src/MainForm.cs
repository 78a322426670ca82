/*
 * Lets a user maintain tree definitions stored in three tables: tree types in sys_treetype, trees
 * in sys_trees and item definitions in SYS_TREEITEMS. The left tree view lists tree types.
 * Double-clicking a type fills the tab control with one page per tree of that type, and each page
 * gets a freshly built grid of that tree's items. Every context-menu click goes through
 * MenuOrButton_Click to ExcuteTool, which dispatches on the item's Tag string. Actions rely on
 * state left by earlier events: SelectedNode from the left tree, the selected tab's Tag as the
 * tree name, and SelectedID and TreeItemTable from the current grid. All reads and writes go
 * through the service agent as SQL text built with SqlText, and most changes end by rebuilding the
 * tabs or the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.TreeDesigner
{
    /// <summary>
    /// The layout sits in the base class's Panel_Main, and all state lives in instance fields; the
    /// grid, view and menu fields are replaced whenever tabs or grids are rebuilt.
    /// </summary>
    public class MainForm : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// Fills the left tree of tree types at load, and again after an insert or delete that
        /// needs a full reload.
        /// </summary>
        Cyroto.Client.BizUIS.BizUIS biz = new Cyroto.Client.BizUIS.BizUIS();
        /// <summary>
        /// Holds the node under the cursor when the left menu last opened or the tree was last
        /// double-clicked.
        /// </summary>
        TreeNode SelectedNode;////LeftTreeConMenu 选中节点
        /// <summary>
        /// Emptied on every grid selection change and refilled only from a valid data row, so an
        /// empty value means no usable row is picked.
        /// </summary>
        string SelectedID;//GridConMenu 选中行的Id
        /// <summary>
        /// Holds the table bound to the current grid; UpdateTreeItem looks up the selected row here
        /// instead of querying again.
        /// </summary>
        DataTable TreeItemTable;////GridConMenu 选中行的Table(提供修改赋值方便)
        ContextMenuStrip LeftTreeConMenu = new ContextMenuStrip();
        ContextMenuStrip TopTabConMenu = new ContextMenuStrip();
        ContextMenuStrip MiddleConMenu = new ContextMenuStrip();
        private IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl1;
        private IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.ComponentModel.IContainer components = null;
        public MainForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs once, from MainForm_Load, so this strip is kept for the form's life, unlike the tab
        /// and grid strips, which are recreated on every reload.
        /// </summary>
        private void SetleftTreeContextMenu()
        {
            treeView1.ContextMenuStrip = LeftTreeConMenu;
            //菜单事件
            ToolStripMenuItem Insert = new ToolStripMenuItem("新建树类型");
            // Name and Tag carry the same key, but only the Tag is read when dispatching in
            // ExcuteTool.
            Insert.Name = "@NewTreeType";
            Insert.Tag = "@NewTreeType"; ;
            LeftTreeConMenu.Items.Add(Insert);

            Insert = new ToolStripMenuItem("新建树");
            Insert.Name = "@NewTree";
            Insert.Tag = "@NewTree"; 
            LeftTreeConMenu.Items.Add(Insert);

            Insert = new ToolStripMenuItem("删除树类型");
            Insert.Name = "@DeleteTreeType";
            Insert.Tag = "@DeleteTreeType";
            LeftTreeConMenu.Items.Add(Insert);

            // Opening fires before any item can be clicked, so SelectedNode is current when a
            // left-menu command runs.
            LeftTreeConMenu.Opening += new System.ComponentModel.CancelEventHandler(LeftTreeConMenu_Opening);
            for (int i = 0; i < LeftTreeConMenu.Items.Count; i++)
            {
                // Removing a handler that was never attached does nothing, so this pair leaves
                // exactly one MenuOrButton_Click subscription per item even if the method runs
                // again.
                LeftTreeConMenu.Items[i].Click -= new EventHandler(MenuOrButton_Click);//取消原来的绑定
                LeftTreeConMenu.Items[i].Click += new EventHandler(MenuOrButton_Click);//增加新的绑定
            }


        }
        /// <summary>
        /// 菜单打开时记录鼠标所在的节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void LeftTreeConMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // MousePosition is in screen coordinates and must be converted to the tree's
                // client coordinates before hit-testing; GetNodeAt returns null over empty space,
                // and any exception leaves the old value.
                Point p = Control.MousePosition;
                Point p0 = treeView1.PointToClient(p);
                SelectedNode = treeView1.GetNodeAt(p0);
            }
            catch { }

        }
        /// <summary>
        /// The strip is recreated on each tab reload, so handlers attach only to the new items.
        /// </summary>
        private void SetTopTabControlContextMenu()
        {
            TopTabConMenu = new ContextMenuStrip();
            tabControl1.ContextMenuStrip = TopTabConMenu;
            //菜单事件
            ToolStripMenuItem Insert = new ToolStripMenuItem("重命名");
            Insert.Name = "@ReNameTreeName";
            Insert.Tag = "@ReNameTreeName"; ;
            TopTabConMenu.Items.Add(Insert);

            Insert = new ToolStripMenuItem("删除树");
            Insert.Name = "@DeleteTreeName";
            Insert.Tag = "@DeleteTreeName"; ;
            TopTabConMenu.Items.Add(Insert);

            for (int i = 0; i < TopTabConMenu.Items.Count; i++)
            {
                TopTabConMenu.Items[i].Click -= new EventHandler(MenuOrButton_Click);//取消原来的绑定
                TopTabConMenu.Items[i].Click += new EventHandler(MenuOrButton_Click);//增加新的绑定
            }
        }
        /// <summary>
        /// InitGridControl calls this for every new grid, so each rebuilt grid gets its own strip
        /// with the add, edit and delete item commands.
        /// </summary>
        private void SetMiddleGridControlContextMenu(IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl)
        {
            MiddleConMenu = new ContextMenuStrip();
            gridControl.ContextMenuStrip = MiddleConMenu;
            //菜单事件
            ToolStripMenuItem Insert = new ToolStripMenuItem("添加");
            Insert.Name = "@InsertTreeItem";
            Insert.Tag = "@InsertTreeItem"; ;
            MiddleConMenu.Items.Add(Insert);

            Insert = new ToolStripMenuItem("修改");
            Insert.Name = "@UpdateTreeItem";
            Insert.Tag = "@UpdateTreeItem"; ;
            MiddleConMenu.Items.Add(Insert);

            Insert = new ToolStripMenuItem("删除");
            Insert.Name = "@DeleteTreeItem";
            Insert.Tag = "@DeleteTreeItem"; ;
            MiddleConMenu.Items.Add(Insert);

            for (int i = 0; i < MiddleConMenu.Items.Count; i++)
            {
                MiddleConMenu.Items[i].Click -= new EventHandler(MenuOrButton_Click);//取消原来的绑定
                MiddleConMenu.Items[i].Click += new EventHandler(MenuOrButton_Click);//增加新的绑定
            }
        }

        /// <summary>
        /// The sender checks compare exact types, so a subclass of either type leaves objtag null
        /// and the click is ignored, just like an item with no Tag.
        /// </summary>
        private void MenuOrButton_Click(object sender, EventArgs e)
        {
            object objtag = null;
            if (sender.GetType() == typeof(ToolStripButton))
            {
                ToolStripButton tdButton = (sender as ToolStripButton);
                objtag = tdButton.Tag;
            }
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripMenuItem tdButton = (sender as ToolStripMenuItem);
                objtag = tdButton.Tag;
            }
            if (objtag == null)
            {
                return;
            }
            // The Tag text is the command key matched by the switch in ExcuteTool.
            string Tag = objtag.ToString();
            ExcuteTool(Tag);
        }
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The tree must be filled before TopNode can be expanded and before the menu and label
            // editing are switched on.
            biz.LoadTrees(treeView1, "TREETYPE");//加载左侧树
            treeView1.TopNode.Expand();
            SetleftTreeContextMenu();
            treeView1.DoubleClick +=new EventHandler(treeView1_DoubleClick);
            // Every node label can be edited; AfterLabelEdit decides whether the new text is
            // saved.
            treeView1.LabelEdit = true;
            treeView1.AfterLabelEdit +=new NodeLabelEditEventHandler(treeView1_AfterLabelEdit);

        }
        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            Point p = Control.MousePosition;
            Point p0 = treeView1.PointToClient(p);
            // The node is found again from the cursor rather than from the tree's selection, and
            // is stored for later tab actions.
            SelectedNode = treeView1.GetNodeAt(p0);
            if (SelectedNode == null)
                return;
            Selection sele = SelectedNode.Tag as Selection;
            // Only nodes tagged as tree types load tabs; sele.Value is the type code used as the
            // TREETYPE filter.
            if (sele != null && sele.TypeFlag == "@TREETYPE")
            {//将树展示的内容显示在Tab里
                InitTabControl(sele.Value);//(代码)
                SetTopTabControlContextMenu();
            }
        }
        /// <summary>
        /// 编辑之后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // e.Label is null when the user leaves edit mode without changing the text; a null or
            // empty label cancels the edit, which restores the old text.
            if (e.Node == null)
                return;
            TreeNode node = e.Node;
            string NewName = e.Label;
            Selection sele = node.Tag as Selection;
            if (sele == null)
                return;
            if (string.IsNullOrEmpty(NewName))
            {
                e.CancelEdit = true;
                return;
            }
            // The comparison ignores case, so a change that only alters letter case is never
            // written to the database.
            if (node.Text.ToUpper() != NewName.ToUpper())
            {
                ExecuteReName(e,sele);
            }
        }
        /// <summary>
        /// Writes the new description for the tree type whose code is sele.Value. When exactly one
        /// row is updated, the selection is cleared before moving to the parent, so assigning the
        /// parent is always a real change even if it was already selected.
        /// </summary>
        private void ExecuteReName(NodeLabelEditEventArgs e,Selection sele)
        {
            string sql = "update sys_treetype set description='" + SqlText(e.Label) + "' where code='" + SqlText(sele.Value) + "'";
            // The result is cast to int and compared with 1, the expected count of changed rows.
            int i = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
            try
            {
                if (i == 1)
                {
                    this.treeView1.SelectedNode = null;
                    this.treeView1.SelectedNode = e.Node.Parent;
                }
            }
            catch
            {
                this.treeView1.SelectedNode = null;
                this.treeView1.SelectedNode = e.Node.Parent;
            }
        }
        /// <summary>
        /// 转义单引号后用于拼接SQL
        /// </summary>
        private static string SqlText(object value)
        {
            // Example: O'Neil becomes O''Neil, and null becomes an empty string, so callers can
            // place the result inside a quoted literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        private void DisposeLater(Control old)
        {
            ContextMenuStrip oldMenu = old.ContextMenuStrip;
            this.BeginInvoke(new MethodInvoker(delegate
            {
                old.Dispose();
                if (oldMenu != null) oldMenu.Dispose();
            }));
        }
        private void InitTabControl(string TreeTypeValue)
        {
            //清空TABCONTROL 的TABPAGE
            tabControl1.Controls.Clear();
            tabControl1.Tag = TreeTypeValue;
            // Each tree of the given type becomes one tab, sorted by description; Text shows
            // DESCRIPTION and Tag holds TREENAME, which every later item query and command uses as
            // the tree name.
            string sql = @"SELECT ID,TREETYPE,TREENAME,DESCRIPTION 
                      FROM SYS_TREES
                      WHERE TREETYPE='" + SqlText(TreeTypeValue) + "' ORDER BY DESCRIPTION";
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            // With no rows the tab control stays empty and no grid is built.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TabPage tabpage = new TabPage();
                    tabpage.Location = new System.Drawing.Point(4, 21);
                    tabpage.Name = "tabPage" + (i + 1).ToString();
                    tabpage.Size = new System.Drawing.Size(657, 441);
                    tabpage.TabIndex = i + 1;
                    tabpage.Text = dt.Rows[i]["DESCRIPTION"].ToString();
                    // Adding the page below raises ControlAdded, which builds the grid for the
                    // first page.
                    tabpage.Tag = dt.Rows[i]["TREENAME"].ToString();
                    tabpage.UseVisualStyleBackColor = true;
                    //绑定对应TreeName 的表格
                    tabControl1.Controls.Add(tabpage);//加载结构之后触发触控事件
                }
            }


        }
        #region  菜单动作
        private void ExcuteTool(string Tag)
        {

            // The keys match the Tags set by the three menu builders; an unknown tag does nothing.
            switch (Tag)
            {
                case "@ReNameTreeName":
                    // Tab commands take the tree name from the selected tab's Tag, set in
                    // InitTabControl.
                    TabPage TabPage_ReNameTreeName = tabControl1.SelectedTab;
                    if (TabPage_ReNameTreeName == null)
                        break;
                    string TreeName1 = TabPage_ReNameTreeName.Tag.ToString();
                    ReNameTree(TreeName1);
                    break;
                case "@DeleteTreeName":
                    TabPage TabPage_DeleteTreeName = tabControl1.SelectedTab;
                    if (TabPage_DeleteTreeName == null)
                        break;
                    string TreeName = TabPage_DeleteTreeName.Tag.ToString();
                    DeleteTree(TreeName);
                    break;
                case "@NewTreeType":
                    // Left-menu commands receive the node recorded when that menu opened.
                    if (SelectedNode == null)
                        break;
                    NewTreeType(SelectedNode);
                    break;
                case "@NewTree":
                    if (SelectedNode == null)
                        break;
                    CreateNewTree();
                    break;
                case "@DeleteTreeType":
                    if (SelectedNode == null)
                        break;
                    DeleteAllTree(SelectedNode);
                    break;
                case "@InsertTreeItem":
                    InsertTreeItem();
                    break;
                case "@UpdateTreeItem":
                    UpdateTreeItem();
                    break;
                case "@DeleteTreeItem":
                    DeleteTreeItem();
                    break;
            }
        }

        private void DeleteTreeItem()
        {
            // SelectedID is empty when no single row has been picked since the last selection
            // change, which includes right after a grid rebuild.
            if (string.IsNullOrEmpty(SelectedID))
            {
                MessageBox.Show("请先选择要删除的对应的行");
                return;
            }
            try
            {
                MessageBoxButtons messButton = MessageBoxButtons.YesNo;
                string caption = "询问", message = "确认要删除该行" + SelectedID + "对应的数据吗？";
                DialogResult dr = Cyroto.Client.BizUI.FrameManager.ShowQuestion(caption, message, messButton, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Yes)
                {
                    string allSql = "delete from SYS_TREEITEMS where ID = '" + SqlText(SelectedID) + "'";
                    object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { allSql });
                    // Only a result of exactly one row shows success and rebuilds the grid; any
                    // exception, including a failed conversion, is swallowed with no message.
                    int i = Convert.ToInt32(obj);
                    if (i == 1)
                    {
                        Cyroto.Client.BizUI.FrameManager.ShowInformation("删除成功");
                        //刷新
                        InitGridControl(tabControl1.SelectedTab);
                    }
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Shows the item dialog again and again until the user answers no to the continue
        /// question, which is asked whether the dialog was confirmed or cancelled.
        /// </summary>
        private void InsertTreeItem()
        {
            try
            {
                DialogResult dr;
                do
                {
                    // Each pass creates a new dialog and gives it the current tab's tree name.
                    TreeItemsForm tfm = new TreeItemsForm();
                    tfm.TreeName = tabControl1.SelectedTab.Tag.ToString();
                    if (tfm.ShowDialog() == DialogResult.OK)
                    {
                        // New rows get a fresh GUID as ID; the order and image index come from
                        // numeric editors and are written unquoted as numbers.
                        string ID = Guid.NewGuid().ToString();
                        // Convert.ToInt32 rounds a decimal to the nearest integer with ties to
                        // even, so 2.5 becomes 2 and 3.5 becomes 4.
                        int Oder = Convert.ToInt32(tfm.numOder.Value);
                        string Sign = tfm.txtSign.Text;
                        //TREENAME绑定Tab的Tag
                        string TREENAME = tabControl1.SelectedTab.Tag.ToString();
                        string CODECOL = tfm.bizCommonButtonEditor1.Text;
                        string DESCCOL = tfm.bizCommonButtonEditor2.Text;
                        string CONNECTFIELD = tfm.bizCommonButtonEditor3.Text;
                        string REFCOL = tfm.bizCommonButtonEditor4.Text;
                        int IMAGEINDEX = Convert.ToInt32(tfm.numImageIndex.Value);
                        string ORDERCOL = tfm.txtOrderCol.Text;
                        string CHARGECODE = tfm.txtChargeCode.Text;
                        string DESCRIPTION = tfm.txtDescription.Text;
                        // ONLYREFNAME is stored as the text 1 or 0, which matches the check made
                        // when a row is loaded for editing.
                        string ONLYREFNAME = tfm.rdoOnlyYes.Checked ? "1" : "0";
                        string NODECLASS = tfm.txtNodeClass.Text;
                        string NODEDLL = tfm.txtNodedll.Text;
                        string insertSql = "insert into SYS_TREEITEMS(ID,ODER,SIGN,TREENAME,CODECOL,DESCCOL,CONNECTFIELD,REFCOL,IMAGEINDEX,ORDERCOL,CHARGECODE,DESCRIPTION,ONLYREFNAME,NODECLASS,NODEDLL)"
                            + " values  ('" + ID + "'," + Oder + ",'" + SqlText(Sign) + "','" + SqlText(TREENAME) + "','" + SqlText(CODECOL) + "','" + SqlText(DESCCOL) + "','" + SqlText(CONNECTFIELD) + "','" + SqlText(REFCOL) + "'," + IMAGEINDEX + ",'" + SqlText(ORDERCOL) + "','"
                            + SqlText(CHARGECODE) + "','" + SqlText(DESCRIPTION) + "','" + ONLYREFNAME + "','" + SqlText(NODECLASS) + "','" + SqlText(NODEDLL) + "')";
                        object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { insertSql });
                        int i = int.Parse(obj.ToString());
                        // Success needs exactly one inserted row; then the grid is rebuilt so the
                        // new item appears in ODER order.
                        if (i == 1)
                        {
                            Cyroto.Client.BizUI.FrameManager.ShowInformation("保存成功");
                            //刷新
                            InitGridControl(tabControl1.SelectedTab);
                        }

                    }
                    string captionA = "消息", messageA = "是否继续添加?";
                    dr = Cyroto.Client.BizUI.FrameManager.ShowQuestion(captionA, messageA, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
                }
                while (dr == DialogResult.Yes);
            }
            catch { }
        }

        /// <summary>
        /// Fills the dialog from the cached TreeItemTable row and, on OK, rewrites every editable
        /// column of that row by ID; the row's TREENAME stays as it was.
        /// </summary>
        private void UpdateTreeItem()
        {
            if (string.IsNullOrEmpty(SelectedID))
            {
                MessageBox.Show("请先选择要修改的对应的行");
                return;
            }
            try
            {

                // Select returns the matching rows; if the ID is not in the cached table, the
                // index throws and the catch ends the command silently.
                DataRow dr = TreeItemTable.Select("ID = '" + SelectedID + "'")[0];
                TreeItemsForm tfm = new TreeItemsForm();
                tfm.TreeName = tabControl1.SelectedTab.Tag.ToString();
                tfm.numOder.Value = decimal.Parse(dr["ODER"].ToString());
                tfm.txtSign.Text = dr["SIGN"].ToString();
                tfm.bizCommonButtonEditor1.Text = dr["CODECOL"].ToString();
                tfm.bizCommonButtonEditor2.Text = dr["DESCCOL"].ToString();
                tfm.bizCommonButtonEditor3.Text = dr["CONNECTFIELD"].ToString();
                tfm.bizCommonButtonEditor4.Text = dr["REFCOL"].ToString();
                tfm.numImageIndex.Value = decimal.Parse(dr["IMAGEINDEX"].ToString());
                tfm.txtOrderCol.Text = dr["ORDERCOL"].ToString();
                tfm.txtChargeCode.Text = dr["CHARGECODE"].ToString();
                tfm.txtDescription.Text = dr["DESCRIPTION"].ToString();
                // Any value other than 1 after trimming, including an empty column, selects the No
                // option.
                if (dr["ONLYREFNAME"].ToString().Trim() == "1")
                {
                    tfm.rdoOnlyYes.Checked = true;

                }
                else
                {
                    tfm.rdoOnlyNo.Checked = true;
                }
                tfm.txtNodeClass.Text = dr["NODECLASS"].ToString();
                tfm.txtNodedll.Text = dr["NODEDLL"].ToString();

                if (tfm.ShowDialog() == DialogResult.OK)
                {
                    int Oder = Convert.ToInt32(tfm.numOder.Value);
                    string Sign = tfm.txtSign.Text;
                    //TREENAME绑定Tab的Tag
                    string TREENAME = tabControl1.SelectedTab.Tag.ToString();
                    string CODECOL = tfm.bizCommonButtonEditor1.Text;
                    string DESCCOL = tfm.bizCommonButtonEditor2.Text;
                    string CONNECTFIELD = tfm.bizCommonButtonEditor3.Text;
                    string REFCOL = tfm.bizCommonButtonEditor4.Text;
                    int IMAGEINDEX = Convert.ToInt32(tfm.numImageIndex.Value);
                    string ORDERCOL = tfm.txtOrderCol.Text;
                    string CHARGECODE = tfm.txtChargeCode.Text;
                    string DESCRIPTION = tfm.txtDescription.Text;
                    string ONLYREFNAME = tfm.rdoOnlyYes.Checked ? "1" : "0";
                    string NODECLASS = tfm.txtNodeClass.Text;
                    string NODEDLL = tfm.txtNodedll.Text;
                    string UpdateSql = "update SYS_TREEITEMS"
                         + " set ODER=" + Oder + ",SIGN = '" + SqlText(Sign) + "',CODECOL = '" + SqlText(CODECOL) + "',DESCCOL = '" + SqlText(DESCCOL) + "',"
                        + " CONNECTFIELD = '" + SqlText(CONNECTFIELD) + "',REFCOL = '" + SqlText(REFCOL) + "',IMAGEINDEX = " + IMAGEINDEX + ",ORDERCOL = '" + SqlText(ORDERCOL) + "',"
                        + " CHARGECODE = '" + SqlText(CHARGECODE) + "',DESCRIPTION = '" + SqlText(DESCRIPTION) + "',ONLYREFNAME = '" + ONLYREFNAME + "'"
                        + " ,NODECLASS = '" + SqlText(NODECLASS) + "' ,NODEDLL = '" + SqlText(NODEDLL) + "' where ID = '" + SqlText(SelectedID) + "'";

                    object updateResult = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { UpdateSql });
                    // As with insert, only exactly one changed row shows success and rebuilds the
                    // grid.
                    int j = int.Parse(updateResult.ToString());
                    if (j == 1)
                    {
                        Cyroto.Client.BizUI.FrameManager.ShowInformation("修改成功");
                        //刷新
                        InitGridControl(tabControl1.SelectedTab);

                    }

                }
            }
            catch
            { }
        }

        /// <summary>
        /// Asks BizCommon for the next code based on the selected node's code and inserts a tree
        /// type with that code and a fixed default description, which the user can then change by
        /// editing the node label.
        /// </summary>
        private void NewTreeType(TreeNode SelectedNode)
        {
            Selection Parentsele = SelectedNode.Tag as Selection;
            bool maxMax = false;
            string code = BizCommon.GetCodeColNextCode("SYS_TREETYPE", "CODE", Parentsele.Value, ref maxMax);
            string sql = "insert into sys_treetype (id,code ,description) values ('" + Guid.NewGuid().ToString() + "','" + code + "','新增加的树类型')";
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
            // Under a tree-type node, reselecting and expanding that node is enough; under any
            // other node, the whole left tree is reloaded so the new type appears.
            if (Parentsele.TypeFlag == "@TREETYPE")
            {
                this.treeView1.SelectedNode = null;
                this.treeView1.SelectedNode = SelectedNode;
                this.treeView1.SelectedNode.Expand();
            }
            else
            {
               biz.LoadTrees(treeView1, "TREETYPE");//加载左侧树
               treeView1.TopNode.Expand();
            }

        }
        /// <summary>
        /// After confirmation, deletes the selected tree type, every type whose code starts with
        /// its code, all trees of those types and all items of those trees.
        /// </summary>
        private void DeleteAllTree(TreeNode SelectedNode)
        {
            Selection selec = SelectedNode.Tag as Selection;
            MessageBoxButtons messButton = MessageBoxButtons.YesNo;
            string caption = "询问", message = "确认要该树类型关联的所有树吗?";
            DialogResult dr = Cyroto.Client.BizUI.FrameManager.ShowQuestion(caption, message, messButton, MessageBoxDefaultButton.Button1);
            if (dr == DialogResult.Yes)
            {
                string prefix = selec.Value;
                Dictionary<string, string> sqlDic = new Dictionary<string, string>();
                // This matches by prefix: code 01 matches 01, 0101 and 0102. The statement is only
                // queued here, and the lookups below run at once, so they still see the rows it
                // will delete.
                sqlDic.Add(Guid.NewGuid().ToString(), "delete from sys_treetype where code like '" + SqlText(prefix) + "%'");//删除获取的先删除sys_treeitem
                string code = "select code from sys_treetype where code like '" + SqlText(prefix) + "%'";
                // The codes found here are used both to delete the trees and to find their tree
                // names.
                DataTable dt1 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { code }) as DataTable;
                if (dt1.Rows.Count > 0)
                {
                    string codeStr = "";
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        // Builds a quoted, comma-separated list; codes 01 and 0101 give
                        // '01','0101', once the trailing comma is cut below.
                        codeStr += "'" + SqlText(dt1.Rows[i]["code"]) + "',";
                    }
                    if (!string.IsNullOrEmpty(codeStr))
                    {
                        codeStr = codeStr.Substring(0, codeStr.Length - 1);
                        // Trees are matched by type code, and their names are then used to find
                        // the item rows, because SYS_TREEITEMS is keyed by tree name.
                        sqlDic.Add(Guid.NewGuid().ToString(), "delete from sys_trees where treetype in(" + codeStr + ")");
                        string treeName = "select treename from sys_trees  where treetype in (" + codeStr + ")";
                        dt1 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { treeName }) as DataTable;
                        if (dt1.Rows.Count > 0)
                        {
                            string treeNameStr = "";
                            for (int i = 0; i < dt1.Rows.Count; i++)
                            {
                                treeNameStr += "'" + SqlText(dt1.Rows[i]["treename"]) + "',";
                            }
                            if (!string.IsNullOrEmpty(treeNameStr))
                            {
                                treeNameStr = treeNameStr.Substring(0, treeNameStr.Length - 1);
                                sqlDic.Add(Guid.NewGuid().ToString(), "delete from sys_treeitems where treename in(" + treeNameStr + ")");
                            }
                        }
                    }

                }
                string[] sql = new string[sqlDic.Count];
                sqlDic.Values.CopyTo(sql, 0);
                // All queued statements are sent in one ExcuteCommands call after every lookup has
                // finished.
                Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { sql });
                this.treeView1.SelectedNode = null;
                // Selection moves to the parent of the deleted type, and the parent's Tag decides
                // how the screen is refreshed.
                this.treeView1.SelectedNode = SelectedNode.Parent;
                //后刷新这下面的TreeTypeTab
                selec = treeView1.SelectedNode == null ? null : treeView1.SelectedNode.Tag as Selection;
                // A tree-type parent reloads its own tabs; otherwise the left tree is reloaded and
                // the tabs are cleared, because the type they belonged to is gone.
                if (selec != null && selec.TypeFlag == "@TREETYPE")
                {//将树展示的内容显示在Tab里
                    InitTabControl(selec.Value);
                    SetTopTabControlContextMenu();
                }
                else
                {
                    //刷新树
                    biz.LoadTrees(treeView1, "TREETYPE");//加载左侧树
                    treeView1.TopNode.Expand();
                    tabControl1.Controls.Clear();
                }
            }
        }
        /// <summary>
        /// Removes the tree row and its item rows together in one ExcuteCommands call, then reloads
        /// the tabs of the type whose tabs are shown; any failure shows a generic message.
        /// </summary>
        private void DeleteTree(string TreeName)
        {
            try
            {
                MessageBoxButtons messButton = MessageBoxButtons.YesNo;
                string caption = "询问", message = "确认要删除树及其树项吗?";
                DialogResult dr = Cyroto.Client.BizUI.FrameManager.ShowQuestion(caption, message, messButton, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Yes)
                {
                    string sql1 = "delete  from sys_trees where treename='" + SqlText(TreeName) + "'";
                    string sql2 = "delete from sys_treeitems  where treename='" + SqlText(TreeName) + "'";
                    string[] alSql = new string[] { sql1, sql2 };
                    Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { alSql });
                    // The tab control's Tag holds the tree type whose tabs are shown, set by
                    // InitTabControl.
                    string treeType = tabControl1.Tag as string;
                    if (treeType != null)
                    {//将树展示的内容显示在Tab里
                        InitTabControl(treeType);
                        SetTopTabControlContextMenu();
                    }
                }
            }
            catch
            {
                MessageBox.Show("删除树有误，请与管理员联系");
            }
        }
        private void ReNameTree(string TreeValue)
        {
            ReNameTreeForm rtf = new ReNameTreeForm();
            // ReNameTreeForm receives the tree name and saves on its own; this method only reloads
            // the tabs when it returns OK.
            rtf.TreeValue = TreeValue;
            rtf.StartPosition = FormStartPosition.CenterScreen;
            rtf.ShowDialog();
            if (rtf.DialogResult == DialogResult.OK)
            {
                string treeType = tabControl1.Tag as string;
                if (treeType != null)
                {//将树展示的内容显示在Tab里
                    InitTabControl(treeType);
                    SetTopTabControlContextMenu();
                }
            }
        }
        private void CreateNewTree()
        {
            NewTreeForm ntf = new NewTreeForm();
            Selection sele = SelectedNode.Tag as Selection;
            // NewTreeForm receives the selected type's code and saves on its own; on OK the type's
            // tabs are reloaded so the new tree shows up.
            ntf.TreeType = sele.Value;
            ntf.ShowDialog();
            if (ntf.DialogResult == DialogResult.OK)
            {
                if (sele.TypeFlag == "@TREETYPE")
                {//将树展示的内容显示在Tab里
                    InitTabControl(sele.Value);
                    SetTopTabControlContextMenu();
                }
            }
        }
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing tabs rebuilds the grid on the newly selected page from the database; after
            // a clear there may be no selected tab.
            if (tabControl1.SelectedTab != null)
            {
                TabPage tabpage = tabControl1.SelectedTab;
                InitGridControl(tabpage);
            }

        }
        /// <summary>
        /// 初始化页面表格
        /// </summary>
        /// <param name="tbpage"></param>
        private void InitGridControl(TabPage tbpage)
        {
            // Builds a new grid and view each time and replaces the gridControl1 and gridView1
            // fields, so events and later menu actions always refer to the grid built last.
            foreach (Control old in tbpage.Controls)
                DisposeLater(old);
            tbpage.Controls.Clear();

            this.gridView1 = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.gridView1.Name = "gridView1";
            this.gridView1.UserColumnFilter = null;
            this.gridView1.OptionsCustomization.AllowRowSizing = true;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            // These handlers are attached to the new view only; the old grid was removed with the
            // page's controls above.
            this.gridView1.CustomDrawCell += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.DoubleClick += new EventHandler(this.gridView1_DoubleClick);
            this.gridView1.SelectionChanged += new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(this.gridView1_SelectionChanged);

            // 
            // gridControl1
            // 
            this.gridControl1 = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(3, 3);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(651, 443);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Text = "gridControl1";
            tbpage.Controls.Add(this.gridControl1);
            //绑定数据源
            string sql = "SELECT ID,SIGN, TREENAME,CODECOL,DESCCOL,CONNECTFIELD,REFCOL,ODER,IMAGEINDEX,ORDERCOL,CHARGECODE,DESCRIPTION,ONLYREFNAME,NODECLASS,NODEDLL "
                                + "FROM SYS_TREEITEMS where TreeName='" + SqlText(tbpage.Tag.ToString()) + "' order by ODER";
            this.TreeItemTable = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            gridControl1.DataSource = TreeItemTable;
            // Columns exist only once the data source is bound, so SetGridEditor must come after
            // it; the grid menu is attached last.
            SetGridEditor(gridControl1, gridView1);
            SetMiddleGridControlContextMenu(gridControl1);
        }
        private void gridView1_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // Cleared first so every early return leaves no row selected.
            SelectedID = "";
            // A header click that changes the whole selection leaves SelectedID empty.
            if (e.AllSelectionChanged)//点击Column行头的时候
            {
                //点击列头全选的时候也会激发该事件.
            }
            else
            {
                if (e.Deleted)
                {//删除动作执行完成后会激发该事件，此时的选中记录行句柄已经失效，故从此返回;
                    return;
                }
                // Negative handles do not refer to data rows, so they are skipped.
                if (e.RowHandle < 0) return;//进入编辑状态...
                if (gridView1.GetDataRow(e.RowHandle) == null) return;
                // With multi-select on, this is the row named by the event, the last row whose
                // selection state changed.
                SelectedID = gridView1.GetDataRow(e.RowHandle)["ID"].ToString();
            }
        }

        /// <summary>
        /// Unlike UpdateTreeItem, this reads the row fresh from the database by ID, then shows the
        /// same dialog and sends the same update.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {

            try
            {
                if (!string.IsNullOrEmpty(SelectedID))
                {

                    string sql = "SELECT SIGN, TREENAME,CODECOL,DESCCOL,CONNECTFIELD,REFCOL,ODER,IMAGEINDEX,ORDERCOL,CHARGECODE,DESCRIPTION,ONLYREFNAME,NODECLASS,NODEDLL "
                              + "FROM SYS_TREEITEMS where id='" + SqlText(SelectedID) + "'";
                    DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
                    // Rows[0] throws when the row no longer exists, and the catch ends the command
                    // silently.
                    DataRow dr = dt.Rows[0];
                    TreeItemsForm tfm = new TreeItemsForm();
                    tfm.TreeName = tabControl1.SelectedTab.Tag.ToString();
                    tfm.numOder.Value = decimal.Parse(dr["ODER"].ToString());
                    tfm.txtSign.Text = dr["SIGN"].ToString();
                    tfm.bizCommonButtonEditor1.Text = dr["CODECOL"].ToString();
                    tfm.bizCommonButtonEditor2.Text = dr["DESCCOL"].ToString();
                    tfm.bizCommonButtonEditor3.Text = dr["CONNECTFIELD"].ToString();
                    tfm.bizCommonButtonEditor4.Text = dr["REFCOL"].ToString();
                    tfm.numImageIndex.Value = decimal.Parse(dr["IMAGEINDEX"].ToString());
                    tfm.txtOrderCol.Text = dr["ORDERCOL"].ToString();
                    tfm.txtChargeCode.Text = dr["CHARGECODE"].ToString();
                    tfm.txtDescription.Text = dr["DESCRIPTION"].ToString();
                    if (dr["ONLYREFNAME"].ToString().Trim() == "1")
                    {
                        tfm.rdoOnlyYes.Checked = true;

                    }
                    else
                    {
                        tfm.rdoOnlyNo.Checked = true;
                    }
                    tfm.txtNodeClass.Text = dr["NODECLASS"].ToString();
                    tfm.txtNodedll.Text = dr["NODEDLL"].ToString();
                    if (tfm.ShowDialog() == DialogResult.OK)
                    {
                        int Oder = Convert.ToInt32(tfm.numOder.Value);
                        string Sign = tfm.txtSign.Text;
                        //TREENAME绑定Tab的Tag
                        string TREENAME = tabControl1.SelectedTab.Tag.ToString();
                        string CODECOL = tfm.bizCommonButtonEditor1.Text;
                        string DESCCOL = tfm.bizCommonButtonEditor2.Text;
                        string CONNECTFIELD = tfm.bizCommonButtonEditor3.Text;
                        string REFCOL = tfm.bizCommonButtonEditor4.Text;
                        int IMAGEINDEX = Convert.ToInt32(tfm.numImageIndex.Value);
                        string ORDERCOL = tfm.txtOrderCol.Text;
                        string CHARGECODE = tfm.txtChargeCode.Text;
                        string DESCRIPTION = tfm.txtDescription.Text;
                        string ONLYREFNAME = tfm.rdoOnlyYes.Checked ? "1" : "0";
                        string NODECLASS = tfm.txtNodeClass.Text;
                        string NODEDLL = tfm.txtNodedll.Text;
                        string UpdateSql = "update SYS_TREEITEMS"
                             + " set ODER=" + Oder + ",SIGN = '" + SqlText(Sign) + "',CODECOL = '" + SqlText(CODECOL) + "',DESCCOL = '" + SqlText(DESCCOL) + "',"
                            + " CONNECTFIELD = '" + SqlText(CONNECTFIELD) + "',REFCOL = '" + SqlText(REFCOL) + "',IMAGEINDEX = " + IMAGEINDEX + ",ORDERCOL = '" + SqlText(ORDERCOL) + "',"
                            + " CHARGECODE = '" + SqlText(CHARGECODE) + "',DESCRIPTION = '" + SqlText(DESCRIPTION) + "',ONLYREFNAME = '" + ONLYREFNAME + "'"
                            + " ,NODECLASS = '" + SqlText(NODECLASS) + "' ,NODEDLL = '" + SqlText(NODEDLL) + "' where ID = '" + SqlText(SelectedID) + "'";

                        object updateResult = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { UpdateSql });
                        int j = int.Parse(updateResult.ToString());
                        if (j == 1)
                        {
                            Cyroto.Client.BizUI.FrameManager.ShowInformation("修改成功");
                            //刷新
                            InitGridControl(tabControl1.SelectedTab);

                        }

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Replaces the text shown in coded cells with looked-up text, caching each column's
        /// reference type and each value's text in the shared CustomCache.
        /// </summary>
        void gridView1_CustomDrawCell(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                string TableName = "SYS_TREEITEMS";
                string ColName = e.Column.FieldName;
                // For column CODECOL with value A1, key is SYS_TREEITEMS_CODECOL_A1 and holds the
                // display text, while SYS_TREEITEMS_CODECOL_REF holds the column's reference type.
                string key = TableName + "_" + ColName + "_" + e.CellValue.ToString();
                //缓冲功能
                string ReftableColKey = TableName + "_" + ColName + "_REF";
                string dispType = BizCommon.GetColDispType(TableName, ColName);
                // Picture and boolean columns keep the grid's default drawing.
                if (dispType == "PICTURE" || dispType == "BOOL")
                {
                    return;
                }
                else if (dispType == "BIGBINARY")
                {
                    if (e.CellValue == null || e.CellValue == DBNull.Value)
                    {
                        e.DisplayText = "";
                    }
                    else
                    {
                        // Binary columns show a fixed label instead of their data, or nothing when
                        // the cell is empty.
                        e.DisplayText = "二进制文件";
                    }
                   
                    return;
                }
                //缓冲功能
               
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(ReftableColKey))
                {
                    // The reference type is looked up once per column and kept for every later
                    // draw.
                    BizCommon.RefType refType1 = BizCommon.GetRefType(TableName, ColName);
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add(ReftableColKey, refType1);
                }
                BizCommon.RefType refType2 = (BizCommon.RefType)Cyroto.Common.ContextCache.Cache.CustomCache[ReftableColKey];
                // With a BEYOND reference type, the raw value stays on screen and no value text is
                // cached.
                if (refType2 == BizCommon.RefType.BEYOND)
                {//超出范围无法缓冲
                    return;
                }
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(key))
                {
                    // The lookup runs once per column and value; later draws of the same value
                    // reuse the stored text.
                    string text = BizCommon.GetTextFromValue(TableName, ColName, e.CellValue);
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add(key, text);
                    e.DisplayText = text;
                }
                else
                {
                    e.DisplayText = Cyroto.Common.ContextCache.Cache.CustomCache[key].ToString();
                }

            }
            catch
            { }

        }

        /// <summary>
        /// 在这个虚拟方法里面用来。个性化设置网格显示控件,将代码提出来方便修改。
        /// </summary>
        public virtual void SetGridEditor(IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl1, IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1)
        {
            // Being virtual, this lets a subclass change captions, widths or editors without
            // touching InitGridControl.
            DataTable dt = (DataTable)gridControl1.DataSource;
            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn aColumn = gridView1.Columns[i];
                //e.Column.AbsoluteIndex用来做表头动态显示//设置，如可动态取用户设置，以此AbsoluteIndex为数组下标的字段，来动态取字段显示等．
                int index = aColumn.AbsoluteIndex;
              
                string fieldName = aColumn.FieldName;
                string tableName = "SYS_TREEITEMS";
                // The ID column stays bound, so rows still carry their ID for selection and
                // updates, but a width of zero hides it.
                if (fieldName.ToUpper() == "ID")
                {
                    aColumn.MinWidth = 0;
                    aColumn.Width = 0;
                }
                else
                {
                    // Other columns take their caption from BizCommon's column description for
                    // SYS_TREEITEMS.
                    aColumn.Caption = BizCommon.GetColDesc(tableName, fieldName);
                }
            }

        }

        private void tabControl1_ControlAdded(object sender, ControlEventArgs e)
        {
            // Every page added by InitTabControl triggers this, and each time it rebuilds the
            // first page's grid, so after loading, the first tab shows its items.
            if (tabControl1.TabPages != null)
            {
                TabPage tabpage = tabControl1.TabPages[0];
                InitGridControl(tabpage);
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only on an explicit dispose, then lets the base
            // class release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the type tree in the left panel, 179 pixels wide, and the tab control in the
        /// right panel, wires the tab events that build grids, and adds the split container to the
        /// base class's Panel_Main.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(665, 466);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.tabControl1_ControlAdded);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(179, 466);
            this.treeView1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(848, 466);
            this.splitContainer1.SplitterDistance = 179;
            this.splitContainer1.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 466);
            this.Panel_Main.Controls.Add(this.splitContainer1);
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
