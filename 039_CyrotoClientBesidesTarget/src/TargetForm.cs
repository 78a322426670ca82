/*
 * Drives a field designer with two views: a tree of table types, tables and columns on the left,
 * and a grid of one table's columns on the right. It supports add, edit, delete, column copy-paste
 * and whole-table copy-paste. Selecting a tree node fills the grid from the nodes' Selection tags.
 * Selecting a grid row walks the tree to paint the matching node red and store it in selTreeNode,
 * which the grid-driven edit, delete and copy paths act on. MaintreeSelect and ListviewSelect tell
 * the shared toolbar which route to take. Each change goes to the server through Agent.CallService
 * and is then written by hand into the cached column, code-scheme, reference and table lists, with
 * the tree node and grid row patched in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI;
using System.Data;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using DalriLor;

namespace Cyroto.Client.BesidesTarget
{
    public partial class TargetForm : Cyroto.Client.BizUI.UIBase.FormBase
    {
        /// <summary>
        /// Set only by CopyTableMenuItem_Click after a table has been put on the clipboard. While
        /// it is false, the table paste button and menu item stay disabled on type nodes, both in
        /// NodeMouseClick and in the tree's context menu. Nothing sets it back to false, so one
        /// table copy keeps paste available on type nodes for the rest of the form's life.
        /// </summary>
        private bool bln_Flag = false;

        /// <summary>
        /// Cached column definitions, taken once when the form is built, since field initializers
        /// run before the constructor body. Insert adds rows here, UPdate edits the row with the
        /// matching ID, and Delete removes it. Each is followed by AcceptChanges so the cached rows
        /// hold no pending row state.
        /// </summary>
        private DataTable coltable = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SysTablecols]);
        /// <summary>
        /// Cached lookup expressions, keyed by column ID. Insert adds a row only when the dialog
        /// produced a non-empty expression, and UPdate rewrites a row that is already there but
        /// never adds one.
        /// </summary>
        private DataTable reftable = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_COLUMNREFERS]);

        #region 是否操作左树的标志
        /// <summary>
        /// True when the last selection came from the tree (MainTree_AfterSelect); PrintRecursive
        /// clears it when a grid row is matched. The toolbar add, edit and delete buttons use it to
        /// choose the tree-driven handlers.
        /// </summary>
        private bool MaintreeSelect = false;
        #endregion

        #region 是否操作右列表框的标志
        /// <summary>
        /// Counterpart of MaintreeSelect, set by PrintRecursive when a grid row's ID is found in
        /// the tree. Each setter clears the other flag, so at most one is true; both are false
        /// until something has been selected.
        /// </summary>
        private bool ListviewSelect = false;
        #endregion

        #region 创建添加时TreeNode临时变量
        /// <summary>
        /// Tree node whose Selection ID matched the last grid row walked by PrintRecursive.
        /// Grid-driven edit, delete and column copy act on this node, not on whatever the tree
        /// shows as selected. It stays null until a grid row has been matched.
        /// </summary>
        private TreeNode selTreeNode = null;
        #endregion


        #region TargetForm 构造函数

        /**//// <summary>
        /// TargetForm 构造函数
        /// </summary>
        public TargetForm()
        {
            InitializeComponent();

            // Load is wired here in code; the tree is only filled once the form loads, so the tree
            // handlers have nothing to act on before then.
            this.Load +=new EventHandler(TargetForm_Load);
        }
        #endregion

        #region 窗体加载事件TargetForm_Load
        void TargetForm_Load(object sender,EventArgs e)
        {
            // Any failure while building the tree is swallowed. The tree is then left empty and
            // every toolbar button keeps the disabled state set in the designer.
            try
            {
                BizTrees bt = new BizTrees();
                // GetSystemTree fills MainTree. Every handler below casts a node's Tag to
                // Selection without checking, so each node must carry one.
                bt.GetSystemTree(MainTree,true);
            }
            catch { }
        }
        #endregion

        #region 树的节点操作事件集

        #region 左树的节点选中事件
        /**//// <summary>
        /// 左树的节点选中事件
        /// </summary>
        private void MainTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Column-type lookup used to turn each column's stored type (Value1, matched against
            // column 2) into the name shown in the grid (column 1).
            DataTable table = BizCommon.GetColTypes();
            Selection set = (Selection)this.MainTree.SelectedNode.Tag;
            // Any grid row that NodeMouseClick selects can run the grid selection handlers, which
            // set ListviewSelect. The two flag assignments below come after the call so that the
            // tree route stays in charge.
            NodeMouseClick(table,set);
            MaintreeSelect = true;
            ListviewSelect = false;
        }
        #endregion

        #region 左树的节点双击事件
        /**//// <summary>
        /// 左树的节点双击事件
        /// </summary>
        private void MainTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Selection TheSelection = (Selection)e.Node.Tag;
            // Double-clicking a table node opens DalriLor.TargetForm, a different class from
            // this one, showing the table's name, description and type. Double-clicking a column
            // node goes down the grid edit path.
            if (TheSelection.TypeFlag == "@TABLENAME")
            {
                string name = TheSelection.Text;
                string desc = TheSelection.Description;
                string type = TheSelection.Value1;

                DalriLor.TargetForm frm = new DalriLor.TargetForm();

                frm.txt_Name.Text = name;
                frm.txt_Desc.Text = desc;
                frm.cmb_Type.Text = type;

                // Every field is locked and the dialog result is ignored, so the dialog only
                // displays the table.
                frm.txt_Name.ReadOnly = true;
                frm.txt_Desc.ReadOnly = true;
                frm.cmb_Type.Enabled = false;
                
                frm.ShowDialog();
            }
            else if (TheSelection.TypeFlag == "@TREENODE")
            {
                // UpdateStripMenuItem_Click edits selTreeNode, not e.Node. This works because the
                // preceding single click selected the node, and NodeMouseClick's grid highlight
                // made PrintRecursive record that node.
                this.UpdateStripMenuItem_Click(sender, e);
            }
        }
        #endregion

        #endregion


        #region 列表框的节点操作事件集

        #region 列表框的节点选中事件集
        /// <summary>
        /// Runs on every change to the grid selection. The toolbar switches to edit and delete
        /// only, every row is reset to black, and each selected row is checked and traced back to
        /// its tree node through the hidden ID in SubItems[1].
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.toolStripButton1.Enabled = false;
            this.toolStripButton2.Enabled = true;
            this.toolStripButton3.Enabled = true;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton5.Enabled = false;

            // With several rows selected, CallRecursive runs once per row and the last one wins,
            // because each pass repaints the whole tree black before marking its own match.
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                this.listView1.Items[i].ForeColor = Color.Black;
                if (this.listView1.Items[i].Selected)
                {
                    this.listView1.Items[i].Checked = true; 

                    // SubItems[1] is the zero-width ID column built by CreateMyListView;
                    // SubItems[0] is the blank first column.
                    string id = this.listView1.Items[i].SubItems[1].Text;
                    this.CallRecursive(this.MainTree, id);
                }
            }
        }
        #endregion

        #region 列表框的选中节点选中事件集
        /// <summary>
        /// Does the same work as SelectedIndexChanged for each item event, but leaves the table
        /// copy and paste buttons as they were. Both handlers are wired, so one click can walk the
        /// tree more than once. The result is the same, because the walk gives the same outcome for
        /// the same selection.
        /// </summary>
        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.toolStripButton1.Enabled = false;
            this.toolStripButton2.Enabled = true;
            this.toolStripButton3.Enabled = true;

            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                this.listView1.Items[i].ForeColor = Color.Black;
                if (this.listView1.Items[i].Selected)
                {
                    this.listView1.Items[i].Checked = true;

                    string id = this.listView1.Items[i].SubItems[1].Text;
                    this.CallRecursive(this.MainTree, id);
                }
            }
        }
        #endregion

        #region 列表框的节点双击事件
        /**//// <summary>
        /// 列表框的节点双击事件
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Same route as the grid context menu's edit item: the node matched when the row was
            // selected is the one edited.
            this.UpdateStripMenuItem_Click(sender, e);
        }
        #endregion

        #endregion


        #region 菜单操作事件集

        #region 添加事件
        /**//// <summary>
        /// 添加事件
        /// </summary>
        private void InsertMenuItem_Click(object sender, EventArgs e)
        {
            // New columns are added under the selected tree node, and only a table node supplies a
            // table name. Both the tree menu item and toolbar add button are enabled only on table
            // nodes.
            Selection set = (Selection)this.MainTree.SelectedNode.Tag;
            string tablename = "";
            if (set.TypeFlag == "@TABLENAME")
            {
                tablename = set.Text;
            }
            Insert(tablename);

            // Called once Insert has returned, that is, after the user stops adding or a server
            // insert does not return 1.
            BizCommon.GetCache();
        }	
        #endregion

        #region 修改事件
        /**//// <summary>
        /// 修改事件
        /// </summary>
        private void UpdateMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the column from selTreeNode, not from MainTree.SelectedNode. Selecting a
            // column in the tree highlights its grid row, and PrintRecursive then sets selTreeNode
            // to that same node. A node that is not a column leaves every value empty or zero.
            Selection set = (Selection)this.selTreeNode.Tag;
            string id = "";
            string tablename = "";
            string colname = "";
            string dsc = "";
            string getdictjwidit = "";
            int length = 0;
            int Digit = 0;
            if (set.TypeFlag == "@TREENODE")
            {
                id = set.ID;
                tablename = set.Value;
                colname = set.Text;
                dsc = set.Description;
                getdictjwidit = set.Value1;
                length = set.Length;
            }

            // Maps the stored type (Value1) to the name the dialog's type combo uses. The first
            // row whose column 2 equals Value1 supplies its column 1; with no match, type stays
            // empty. For example, a Value1 of DECIMAL picks the row whose column 2 is DECIMAL and
            // passes on that row's column 1 text.
            DataTable table = BizCommon.GetColTypes();
            string type = "";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i][2].ToString() == getdictjwidit)
                {
                    type = table.Rows[i][1].ToString();
                    break;
                }
            }

            // Decimal places are read back from Value2 only for CURRENCY and DECIMAL columns;
            // every other type opens the dialog with 0. Value2 holds the digit count as text, as
            // written by Insert, UPdate and the paste path.
            if (getdictjwidit == "CURRENCY" || getdictjwidit == "DECIMAL")
            {
                if (set.Value2 != "" || set.Value2.Length != 0)
                {
                    Digit = int.Parse(set.Value2);
                }
                else
                {
                    Digit = 0;
                }
            }

            // UPdate shows the dialog, sends the change, and patches the tree, grid and cache; on
            // cancel it returns without doing any of that.
            UPdate(id, tablename, colname, dsc, type, length, Digit);

            BizCommon.GetCache();
        }
        #endregion

        #region 删除事件
        /**//// <summary>
        /// 删除事件
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            // A column can be deleted only when no lookup expression in SYS_COLREFS and no
            // relation in SYS_TBLRELAION mentions it as table.column; the message names the first
            // row that blocks it. Only column nodes supply names, and the tree menu enables delete
            // only on those.
            Selection set = (Selection)this.MainTree.SelectedNode.Tag;
            string tableName = "";
            string columnName = "";
            if (set.TypeFlag == "@TREENODE")
            {
                tableName = set.Value;
                columnName = set.Text;
            }

            // Both names are passed through EscapeSql before going into the LIKE pattern. For
            // table ORDERS and column QTY the filter is EXPRESSION like '%ORDERS.QTY%', which
            // matches that text anywhere inside the expression.
            string Sql = "select * from SYS_COLREFS where EXPRESSION like '%" + EscapeSql(tableName) + "." + EscapeSql(columnName) + "%' ";
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
            if (dt.Rows.Count > 0)
            {
                System.Windows.Forms.MessageBox.Show("该字段不能被删除！因为它已被" + dt.Rows[0]["TABLENAME"].ToString() + "表" + dt.Rows[0]["COLNAME"].ToString() + "字段所参照。", "提示");
            }
            else
            {
                // The relation check runs only when no lookup refers to the column.
                Sql = "select * from SYS_TBLRELAION where EXPRESSION like '%" + EscapeSql(tableName) + "." + EscapeSql(columnName) + "%'";
                DataTable dataTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                if (dataTable.Rows.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show("该字段不能被删除！因为它已被" + dataTable.Rows[0]["FIRSTTBL"].ToString() + "表和" + dataTable.Rows[0]["SECONDTBL"].ToString() + "表的关联所引用。", "提示");
                }
                else
                {
                    // Delete asks for confirmation itself, so a blocked column never reaches that
                    // question.
                    Delete(tableName, columnName);

                    BizCommon.GetCache();
                }
            }
        }
        #endregion

        #region SQL字符串转义
        /// <summary>
        /// Doubles each single quote so a name stays one string literal; for example, O'NEIL
        /// becomes O''NEIL. A null value stays null, and C# string concatenation then treats it as
        /// empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region 右键的修改事件
        /**//// <summary>
        /// 右键的修改事件
        /// </summary>
        private void UpdateStripMenuItem_Click(object sender, EventArgs e)
        {
            // Selecting selTreeNode first raises AfterSelect, which rebuilds the grid and
            // re-highlights the row. It also makes MainTree.SelectedNode the node that UPdate
            // later writes to. Any exception is reported with a warning, including a null
            // selTreeNode before any grid row was matched.
            try
            {
                this.MainTree.SelectedNode = this.selTreeNode;
                this.UpdateMenuItem_Click(sender, e);
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }
        }
        #endregion

        #region 右键的删除事件
        /**//// <summary>
        /// 右键的删除事件
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Makes the grid-matched node the tree selection, because DeleteMenuItem_Click and
            // Delete both read MainTree.SelectedNode. Unlike the edit path, exceptions here are
            // not caught.
            this.MainTree.SelectedNode = this.selTreeNode;
            this.DeleteMenuItem_Click(sender, e);
        }
        #endregion

        #endregion


        #region 工具栏的增加事件
        /**//// <summary>
        /// 工具栏的增加事件
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Adding only goes through the tree, and this button is enabled only after a table
            // node was selected.
            if (this.MaintreeSelect)
            {
                this.InsertMenuItem_Click(sender, e);
            }
        }
        #endregion

        #region 工具栏的编辑事件
        /**//// <summary>
        /// 工具栏的编辑事件
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Edit takes the tree route or the grid route according to the flags; since at most
            // one flag is true, at most one handler runs.
            if (this.MaintreeSelect)
            {
                this.UpdateMenuItem_Click(sender, e);
            }
            if (this.ListviewSelect)
            {
                this.UpdateStripMenuItem_Click(sender, e);
            }
        } 
        #endregion

        #region 工具栏的删除事件
        /**//// <summary>
        /// 工具栏的删除事件
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (this.MaintreeSelect)
            {
                this.DeleteMenuItem_Click(sender, e);
            }
            if (this.ListviewSelect)
            {
                this.toolStripMenuItem2_Click(sender, e);
            }
        }
        #endregion


        #region 右键弹出菜单事件

        #region 左树右键弹出菜单事件
        /**//// <summary>
        /// 左树右键弹出菜单事件
        /// </summary>
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The node under the mouse is selected before the menu opens, so every menu action
                // targets the right-clicked node; this also raises AfterSelect and refreshes the
                // grid. Right-clicking empty space gives a null node, reading its Tag throws, and
                // the catch leaves the menu items as they were.
                TreeNode ds = this.MainTree.GetNodeAt(this.MainTree.PointToClient(Control.MousePosition));
                this.MainTree.SelectedNode = ds;
                Selection set = (Selection)this.MainTree.SelectedNode.Tag;


                // Insert, update and delete start disabled and are turned back on only by the
                // matching node type below. Copy and paste table are set by each of the four known
                // types, and keep their previous state for any other type.
                this.InsertMenuItem.Enabled = false;
                this.UpdateMenuItem.Enabled = false;
                this.DeleteMenuItem.Enabled = false;

                if (set.TypeFlag == "@TOPNODE")
                {
                    this.InsertMenuItem.Enabled = false;
                    this.UpdateMenuItem.Enabled = false;
                    this.DeleteMenuItem.Enabled = false;
                    this.CopyTableMenuItem.Enabled = false;
                    this.PasteTableMenuItem.Enabled = false;
                }
                // Type nodes are where a copied table is pasted, so paste is offered only once a
                // table copy has set bln_Flag. The toolbar buttons are set here too, the same way
                // NodeMouseClick sets them for a type node.
                if (set.TypeFlag == "@TYPETREE")
                {
                    this.toolStripButton1.Enabled = false;
                    this.toolStripButton2.Enabled = false;
                    this.toolStripButton3.Enabled = false;
                    this.toolStripButton4.Enabled = false;
                    if (this.bln_Flag)
                    {
                        this.toolStripButton5.Enabled = true;
                        this.PasteTableMenuItem.Enabled = true;
                    }
                    else
                    {
                        this.toolStripButton5.Enabled = false;
                        this.PasteTableMenuItem.Enabled = false;
                    }

                    this.CopyTableMenuItem.Enabled = false;
                }
                // Table nodes offer add and table copy; column nodes offer edit and delete.
                if (set.TypeFlag == "@TABLENAME")
                {
                    this.InsertMenuItem.Enabled = true;
                    this.UpdateMenuItem.Enabled = false;
                    this.DeleteMenuItem.Enabled = false;
                    this.CopyTableMenuItem.Enabled = true;
                    this.PasteTableMenuItem.Enabled = false;
                }
                if (set.TypeFlag == "@TREENODE")
                {
                    this.InsertMenuItem.Enabled = false;
                    this.UpdateMenuItem.Enabled = true;
                    this.DeleteMenuItem.Enabled = true;
                    this.CopyTableMenuItem.Enabled = false;
                    this.PasteTableMenuItem.Enabled = false;
                }

            }
            catch
            {
            }
        }
        #endregion

        #region 右树右键弹出菜单事件
        /**//// <summary>
        /// 右树右键弹出菜单事件
        /// </summary>
        private void contextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }	
        #endregion

        #endregion


        #region 树的相应节点操作方法集

        #region 递归查找ListView与左树相关联的节点
        /// <summary>
        /// Starts a depth-first walk from each root node; PrintRecursive paints every node black
        /// and the node whose Selection ID equals id red.
        /// </summary>
        private void CallRecursive(TreeView treeView, string id)
        {
            TreeNodeCollection nodes = treeView.Nodes;
            foreach (TreeNode n in nodes)
            {
                this.PrintRecursive(n, id);
            }
        } 
        #endregion

        #region 递归查找左树与ListView相关联的节点
        /// <summary>
        /// Visits every node, not just the first match. With duplicate IDs the last node visited
        /// becomes selTreeNode; with no match, selTreeNode and both flags keep their earlier
        /// values. Every node's Tag must be a Selection, or the cast throws.
        /// </summary>
        private void PrintRecursive(TreeNode treeNode, string id)
        {
            treeNode.ForeColor = Color.Black;
            Selection set = (Selection)treeNode.Tag;
            if (set.ID == id)
            {
                selTreeNode = treeNode;
                treeNode.ForeColor = Color.Red;

                this.ListviewSelect = true;
                this.MaintreeSelect = false;
            }
            foreach (TreeNode tn in treeNode.Nodes)
            {
                this.PrintRecursive(tn, id);
            }
        }	
        #endregion

        #region 列表框生成方法
        /// <summary>
        /// Rebuilds the grid from scratch. Column j of dt lands in SubItems[j + 1], because each
        /// item starts with a blank text column. With NodeMouseClick's table that puts ID at 1,
        /// COLNAME at 2, DESC at 3, TYPE at 4, LENGTH at 5 and CONSULT at 6. The rest of the form
        /// finds rows by SubItems[1], so ID must stay first. A failure is swallowed, leaving the
        /// grid partly built.
        /// </summary>
        private void CreateMyListView(DataTable dt)
        {
            try
            {
                listView1.Columns.Clear();
                this.listView1.Items.Clear();

                listView1.Columns.Add("", 20);
                // Width 0 hides the ID column, which can still be read through SubItems[1].
                listView1.Columns.Add("编码", 0);
                listView1.Columns.Add("指标项名称", 100);
                listView1.Columns.Add("指标项描述", 100);
                listView1.Columns.Add("指标项类型", 90);
                listView1.Columns.Add("指标项长度", 90);
                listView1.Columns.Add("指标项参照", 120);

                // Items are collected into an array first and added with a single AddRange call.
                ListViewItem[] lvi = new ListViewItem[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ListViewItem ListItem = new ListViewItem("", 0);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        ListItem.SubItems.Add(dt.Rows[i][j].ToString());
                    }
                    lvi[i] = ListItem;
                }
                this.listView1.Items.AddRange(lvi);
            }
            catch
            {
            }
        }
        #endregion

        #region 左树节点操作方法
        /// <summary>
        /// Sets the toolbar for the node type and fills the grid. A table node lists its child
        /// columns, a column node lists its siblings and highlights itself, and top or type nodes
        /// clear the grid. Each row is built from a tree node's Selection: the type name is mapped
        /// through the column-type lookup, and the lookup expression comes from
        /// BizCommon.GetColRefExpression using the table (Value) and column (Text).
        /// </summary>
        private void NodeMouseClick(DataTable table, Selection set)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("COLNAME");
                dt.Columns.Add("DESC");
                dt.Columns.Add("TYPE");
                dt.Columns.Add("LENGTH");
                dt.Columns.Add("CONSULT");

                if (set.TypeFlag == "@TOPNODE")
                {
                    this.toolStripButton1.Enabled = false;
                    this.toolStripButton2.Enabled = false;
                    this.toolStripButton3.Enabled = false;
                    this.toolStripButton4.Enabled = false;
                    this.toolStripButton5.Enabled = false;

                    this.listView1.Items.Clear();
                }
                if (set.TypeFlag == "@TYPETREE")
                {
                    this.toolStripButton1.Enabled = false;
                    this.toolStripButton2.Enabled = false;
                    this.toolStripButton3.Enabled = false;
                    this.toolStripButton4.Enabled = false;
                    if (this.bln_Flag)
                    {
                        this.toolStripButton5.Enabled = true;
                    }
                    else
                    {
                        this.toolStripButton5.Enabled = false;
                    }

                    this.listView1.Items.Clear();
                }
                if (set.TypeFlag == "@TABLENAME")
                {
                    // A table node enables add and table copy only.
                    this.toolStripButton1.Enabled = true;
                    this.toolStripButton2.Enabled = false;
                    this.toolStripButton3.Enabled = false;
                    this.toolStripButton4.Enabled = true;
                    this.toolStripButton5.Enabled = false;

                    // Rows come from the tree nodes, not from the cache, so the grid shows exactly
                    // what the tree holds.
                    for (int i = 0; i < this.MainTree.SelectedNode.Nodes.Count; i++)
                    {
                        Selection TheSelection = (Selection)this.MainTree.SelectedNode.Nodes[i].Tag;
                        DataRow drow = dt.NewRow();
                        drow["ID"] = TheSelection.ID;
                        drow["COLNAME"] = TheSelection.Text;
                        drow["DESC"] = TheSelection.Description;
                        string type = TheSelection.Value1;
                        string getdictjwidit = "";
                        // Same lookup as in UpdateMenuItem_Click: column 2 holds the stored type
                        // and column 1 the display name; a type with no match shows blank.
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            if (table.Rows[j][2].ToString() == type)
                            {
                                getdictjwidit = table.Rows[j][1].ToString();
                                break;
                            }
                        }
                        drow["TYPE"] = getdictjwidit.ToString();

                        drow["LENGTH"] = TheSelection.Length; ;
                        string DictString = BizCommon.GetColRefExpression(TheSelection.Value, TheSelection.Text);
                        drow["CONSULT"] = DictString;
                        dt.Rows.Add(drow);
                    }

                    CreateMyListView(dt);
                    // The grid holds its own copies of the strings, so dt can be emptied once the
                    // grid is built.
                    dt.Clear();
                }
                if (set.TypeFlag == "@TREENODE")
                {
                    this.toolStripButton1.Enabled = false;
                    this.toolStripButton2.Enabled = true;
                    this.toolStripButton3.Enabled = true;
                    this.toolStripButton4.Enabled = false;
                    this.toolStripButton5.Enabled = false;

                    // For a column node the grid lists every column of its parent table.
                    for (int i = 0; i < this.MainTree.SelectedNode.Parent.Nodes.Count; i++)
                    {
                        Selection TheSelection = (Selection)this.MainTree.SelectedNode.Parent.Nodes[i].Tag;
                        DataRow drow = dt.NewRow();
                        drow["ID"] = TheSelection.ID;
                        drow["COLNAME"] = TheSelection.Text;
                        drow["DESC"] = TheSelection.Description;
                        string type = TheSelection.Value1;
                        string getdictjwidit = "";
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            if (table.Rows[j][2].ToString() == type)
                            {
                                getdictjwidit = table.Rows[j][1].ToString();
                                break;
                            }
                        }
                        drow["TYPE"] = getdictjwidit.ToString();

                        drow["LENGTH"] = TheSelection.Length; ;
                        string DictString = BizCommon.GetColRefExpression(TheSelection.Value, TheSelection.Text);
                        drow["CONSULT"] = DictString;
                        dt.Rows.Add(drow);
                    }

                    CreateMyListView(dt);
                    dt.Clear();

                    // Finds the grid row for the selected column by ID. Selecting it runs the grid
                    // handlers, which set selTreeNode to this node. The red colour is set
                    // afterwards because those handlers first reset every row to black.
                    string id = set.ID;
                    for (int i = 0; i < this.listView1.Items.Count; i++)
                    {
                        if (this.listView1.Items[i].SubItems[1].Text == id)
                        {
                            this.listView1.Items[i].Selected = true;
                            this.listView1.Items[i].ForeColor = Color.Red;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 树节点的增加方法
        /// <summary>
        /// Repeats the add dialog until the user declines to continue. A 编码 type without a code
        /// scheme is refused and the dialog reopens at once, skipping the continue question. A
        /// server result other than 1 ends the whole loop. On success the column is added under the
        /// selected tree node, appended to the grid and written to the column cache, and to the
        /// reference cache when there is an expression.
        /// </summary>
        private void Insert(string tablename)
        {
            while (true)
            {
                SonTargetForm frm = new SonTargetForm();
                frm.txt_Code.ReadOnly = false;
                frm.tablename = tablename;
                Selection set = new Selection();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (frm.cmb_Type.Text == "编码" && frm.bet_CodeProject.Text.Length == 0)
                    {
                        FrameManager.ShowWarning("必须设计编码！");
                        frm.Close();
                        continue;
                    }

                    // The column ID is generated here and used in the server insert, the tree tag,
                    // the grid row and the cache row alike; this shared ID is how the grid and
                    // tree find each other later.
                    string id = Guid.NewGuid().ToString();
                    string colname = frm.txt_Code.Text;
                    string dsc = frm.txt_Desc.Text;
                    string type = frm.cmb_Type.SelectedItem.ToString();
                    DataTable table = BizCommon.GetColTypes();
                    string dbtype = "";
                    string showtype = "";
                    // The combo shows column 1 of the type table. The matching row gives the
                    // database type (column 0) and the stored display type (column 2); with no
                    // match, both stay empty.
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        if (table.Rows[i][1].ToString() == type)
                        {
                            dbtype = table.Rows[i][0].ToString();
                            showtype = table.Rows[i][2].ToString();
                            break;
                        }
                    }
                    // NumericUpDown values are decimal; Convert.ToInt32 rounds them to the nearest
                    // integer, sending ties to the even one.
                    int length = System.Convert.ToInt32(frm.nud_Length.Value);
                    int digit = System.Convert.ToInt32(frm.nud_Digit.Value);
                    string DictEpxression = frm.DICT;

                    if ((DictEpxression != null) && (DictEpxression != ""))
                    {
                        frm.bet_Consult.Text = "已设计";
                    }
                    DataTable design = frm.DESIGN;
                    // The dialog's DESIGN table is sent with the insert, together with the
                    // expression taken from DICT.
                    object objResult = Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertSystem", id, tablename, colname, dsc, dbtype, showtype, length, digit, DictEpxression, design);
                    int iResult = System.Convert.ToInt32(objResult);
                    if (iResult == 1)
                    {
                        FrameManager.ShowInformation("添加成功");
                    }
                    else
                    {
                        return;
                    }

                    // Image index 2 is the column icon, used for every column node this form
                    // creates.
                    TreeNode tn = new TreeNode(dsc, 2, 2);
                    set.TypeFlag = "@TREENODE";
                    set.Text = colname;
                    set.Value = type;
                    set.Description = dsc;
                    set.ID = id;
                    set.Length = length;
                    // Value ends up holding the table name, which DeleteMenuItem_Click and
                    // CopyToolStripMenuItem_Click read back as the column's table.
                    set.Value = tablename;
                    set.Value1 = showtype;
                    // Value2 keeps the digit count as text so that UpdateMenuItem_Click can read
                    // it back.
                    set.Value2 = digit.ToString();
                    tn.Tag = set;
                    this.MainTree.SelectedNode.Nodes.Add(tn);

                    // The grid row follows CreateMyListView's layout, with the combo's type name
                    // at SubItems[4] and the raw expression at SubItems[6].
                    ListViewItem ListItem = new ListViewItem("", 0);
                    ListItem.SubItems.Add(id);
                    ListItem.SubItems.Add(colname);
                    ListItem.SubItems.Add(dsc);
                    ListItem.SubItems.Add(type);
                    ListItem.SubItems.Add(length.ToString());
                    ListItem.SubItems.Add(DictEpxression);
                    this.listView1.Items.Add(ListItem);

                    // The cache row mirrors the server insert; new columns are cached as nullable
                    // with an empty OPENTYPE.
                    DataRow drow = coltable.NewRow();
                    drow["ID"] = id;
                    drow["TABLENAME"] = tablename;
                    drow["COLNAME"] = colname;
                    drow["DESCRIPTION"] = dsc;
                    drow["COLTYPE"] = dbtype;
                    drow["DISPTYPE"] = showtype;
                    drow["NULLABLE"] = "NULL";
                    drow["COLLENGHT"] = length;
                    drow["DECIMALLEN"] = digit;
                    drow["OPENTYPE"] = "";
                    coltable.Rows.Add(drow);
                    coltable.AcceptChanges();
                    if ((DictEpxression != null) && (DictEpxression != ""))
                    {
                        DataRow drow1 = reftable.NewRow();
                        drow1["ID"] = id;
                        drow1["COLNAME"] = colname;
                        drow1["EXPRESSION"] = DictEpxression;
                        drow1["TABLENAME"] = tablename;
                        reftable.Rows.Add(drow1);
                        reftable.AcceptChanges();
                    }
                }
                // Asked after every dialog round that did not restart, whether it ended in a
                // successful add or a cancel.
                string str = "是否继续添加?";
                string title = "消息";
                DialogResult result = FrameManager.ShowQuestion(title, str, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
                if (result != DialogResult.Yes)
                {
                    break;
                }
            }
        }	
        #endregion

        #region 树节点的修改方法
        /// <summary>
        /// Opens the edit dialog with the column's current values and its name locked. It loops
        /// while a 编码 type lacks a code scheme, and returns without changes on cancel. After OK it
        /// sends UpdateSystem and, when it succeeds, replaces the selected tree node's Selection,
        /// rewrites the grid row with the same ID, and patches the cached column and reference rows.
        /// MainTree.SelectedNode must be the column being edited, which the callers arrange.
        /// </summary>
        private void UPdate(string id, string tablename, string came, string dsc, string tpe, int len,int Digit)
        {
            SonTargetForm frm;
            while (true)
            {
                frm = new SonTargetForm();
                frm.txt_Code.ReadOnly = true;
                frm.txt_Code.Text = came;
                frm.txt_Desc.Text = dsc;
                frm.cmb_Type.Text = tpe;
                frm.tablename = tablename;
                frm.nud_Length.Value = len;
                frm.nud_Digit.Value = Digit;
                // The lookup and code-scheme buttons show 已设计 when something is already set. The
                // grid row that is both red and selected is taken as the current column, and its
                // sub-item at index 6 decides the lookup text; the code-scheme text reads index 5.
                if (frm.bet_Consult.Enabled)
                {
                    for (int i = 0; i < this.listView1.Items.Count; i++)
                    {
                        if (this.listView1.Items[i].ForeColor == Color.Red && this.listView1.Items[i].Selected)
                        {
                            string str = this.listView1.Items[i].SubItems.Count > 6 ? this.listView1.Items[i].SubItems[6].Text : "";
                            if (str != "")
                            {
                                frm.bet_Consult.Text = "已设计";
                            }
                            else
                            {
                                frm.bet_Consult.Text = "";
                            }

                            break;
                        }
                    }
                }
                if (frm.bet_CodeProject.Enabled)
                {
                    for (int i = 0; i < this.listView1.Items.Count; i++)
                    {
                        if (this.listView1.Items[i].ForeColor == Color.Red)
                        {
                            string str = this.listView1.Items[i].SubItems[5].Text;
                            if (str != "")
                            {
                                frm.bet_CodeProject.Text = "已设计";
                            }
                            else
                            {
                                frm.bet_CodeProject.Text = "";
                            }

                            break;
                        }
                    }
                }
                // When both names are known, the code-scheme marker is decided by the cached
                // SYS_TABLECOLUMNCODE rows instead, replacing the grid-based value set just above.
                if (tablename.Length > 0 && came.Length > 0)
                {
                    DataTable sysTblcols = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_TABLECOLUMNCODE]);
                    DataRow[] drRows = sysTblcols.Select("TABLENAME = '" + tablename + "' AND COLNAME = '" + came + "'");
                    if (drRows.Length > 0)
                    {
                        frm.bet_CodeProject.Text = "已设计";
                    }
                    else
                    {
                        frm.bet_CodeProject.Text = "";
                    }
                }
                // A disabled lookup button never shows the marker.
                if (!frm.bet_Consult.Enabled)
                {
                    frm.bet_Consult.Text = "";
                }
                // OK with a 编码 type and no code scheme warns and reopens a fresh dialog. Any other
                // OK leaves the loop with frm holding the accepted values.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (frm.cmb_Type.Text == "编码" && frm.bet_CodeProject.Text.Length == 0)
                    {
                        FrameManager.ShowWarning("必须设计编码！");
                        frm.Close();
                        continue;
                    }
                }
                else
                {
                    return;
                }
                break;
            }

            string Guid = id;
            string colname = frm.txt_Code.Text;
            dsc = frm.txt_Desc.Text;
            string type = frm.cmb_Type.SelectedItem.ToString();
            DataTable table = BizCommon.GetColTypes();
            string dbtype = "";
            string showtype = "";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i][1].ToString() == type)
                {
                    dbtype = table.Rows[i][0].ToString();
                    showtype = table.Rows[i][2].ToString();
                    break;
                }
            }
            int length = System.Convert.ToInt32(frm.nud_Length.Value);
            int MyDigit = System.Convert.ToInt32(frm.nud_Digit.Value);
            string DictEpxression = frm.DICT;
            // If the lookup was already designed and the dialog returned no new expression, the
            // existing one is fetched so that the update sends it again instead of an empty value.
            if (frm.bet_Consult.Text == "已设计")
            {
                if ((DictEpxression == null) || (DictEpxression == ""))
                {
                    DictEpxression = BizCommon.GetColRefExpression(tablename, colname);
                }
            }
            DataTable design = frm.DESIGN ;
            // The code flag sent to the server is true only for the 编码 type with a code scheme
            // present. For example, a 编码 column whose scheme marker is empty sends false.
            bool blnTableCode = false;
            if (type == "编码")
            {
                blnTableCode = true;
            }
            else
            {
                blnTableCode = false;
            }
            if (frm.bet_CodeProject.Text.Length == 0)
            {
                blnTableCode = false;
            }
            object objResult = Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateSystem", Guid, tablename, colname, dsc, dbtype, showtype, length, MyDigit, DictEpxression, design, blnTableCode);
            int iResult = System.Convert.ToInt32(objResult);
            if (iResult != 1)
            {
                FrameManager.ShowWarning("数据库操作失败，请重新操作！");
                return;
            }
            // The old Selection is kept so its ID can be used to find the cached rows after the
            // tag is replaced.
            Selection set = (Selection)this.MainTree.SelectedNode.Tag;
            Selection newset = new Selection();
            newset.TypeFlag = "@TREENODE";
            newset.Text = colname;
            newset.Value = type;
            newset.Description = dsc;
            newset.ID = Guid;
            newset.Length = length;
            newset.Value = tablename;
            newset.Value1 = showtype;
            newset.Value2 = MyDigit.ToString();
            this.MainTree.SelectedNode.Tag = newset;
            // The node text becomes the new description, since column nodes show their
            // descriptions.
            this.MainTree.SelectedNode.Text = dsc;
            
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                if (this.listView1.Items[i].SubItems[1].Text == Guid)
                {
                    this.listView1.Items[i].SubItems[2].Text = colname;
                    this.listView1.Items[i].SubItems[3].Text = dsc;
                    this.listView1.Items[i].SubItems[4].Text = type;
                    this.listView1.Items[i].SubItems[5].Text = length.ToString();
                    this.listView1.Items[i].SubItems[6].Text = DictEpxression;
                    break;
                }
            }
            // Collapsing and then expanding the parent table node redraws its children with the
            // new text.
            this.MainTree.SelectedNode.Parent.Collapse();
            this.MainTree.SelectedNode.Parent.Expand();

            //同时修正缓存中的SYS_TABLECOLS内存
            DataRow[] drColDescripts = coltable.Select("ID = '" + set.ID + "'");
            // Each cached field is overwritten from the dialog; NULLABLE and OPENTYPE keep their
            // earlier values.
            drColDescripts[0]["DESCRIPTION"] = dsc;
            drColDescripts[0]["TABLENAME"] = tablename;
            drColDescripts[0]["COLNAME"] = colname;
            drColDescripts[0]["COLTYPE"] = dbtype;
            drColDescripts[0]["DISPTYPE"] = showtype;
            drColDescripts[0]["COLLENGHT"] = length;
            drColDescripts[0]["DECIMALLEN"] = MyDigit;
            coltable.AcceptChanges();
            //同时修正缓存中的SYS_COLREFS内存
            if ((DictEpxression != null) && (DictEpxression != ""))
            {
                // Looked up by the column ID, the same key Insert gives the reference row.
                DataRow[] drColrefs = reftable.Select("ID = '" + set.ID + "'");
                if (drColrefs.Length > 0)
                {
                    drColrefs[0]["COLNAME"] = colname;
                    drColrefs[0]["EXPRESSION"] = DictEpxression;
                    drColrefs[0]["TABLENAME"] = tablename;
                    reftable.AcceptChanges();
                }
            }
        }	
        #endregion

        #region 树节点的删除方法
        /// <summary>
        /// Asks for confirmation and calls DeleteSystem with the table and column names. On success
        /// it removes the selected tree node and its cached column row by ID. The selected node must
        /// be the column, as DeleteMenuItem_Click and its callers arrange.
        /// </summary>
        private void Delete(string tablename, string colname)
        {
            string str = "是否删除?";
            string title = "询问";
            DialogResult result = FrameManager.ShowQuestion(title, str, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                object objResult = Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteSystem", tablename, colname);
                int iResult = System.Convert.ToInt32(objResult);
                // Any result other than 1 shows a warning and leaves the node and the cache as they are.
                if (iResult != 1)
                {
                    FrameManager.ShowWarning("数据库操作失败，请重新操作！");
                    return;
                }
                // The tag is read before Remove so that the ID is still available for the cache
                // lookup.
                Selection set = (Selection)this.MainTree.SelectedNode.Tag;
                this.MainTree.SelectedNode.Remove();

                //同时修正缓存中的SYS_TABLECOLS内存
                DataRow drDelete = coltable.Select("ID = '" + set.ID + "'")[0];
                drDelete.Delete();
                coltable.AcceptChanges();

            }
        }	
        #endregion

        #region 树复制时确定的方法

        /// <summary>
        /// Copies the grid-matched column to the clipboard as table/column/description text, for
        /// example ORDERS/QTY/Quantity, and enables the grid paste item. A null description becomes
        /// empty, giving ORDERS/QTY/. It reads selTreeNode, so a grid row must have been matched
        /// first.
        /// </summary>
        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Selection set = (Selection)this.selTreeNode.Tag;	//取当前所放置 TreeView 节点的“标记”
            if (set.TypeFlag == "@TREENODE")
            {
                string[] str = new string[3];
                str[0] = set.Value;//关联的表名
                str[1] = set.Text;//列名
                if (set.Description != null)
                {
                    str[2] = set.Description;//列描述
                }
                else
                {
                    str[2] = string.Empty;;//列描述
                }

                string strText = str[0] + "/" + str[1] + "/" + str[2];
                object obj = strText;
                // A string passed to SetDataObject is stored as text, which
                // PasteToolStripMenuItem_Click reads back with DataFormats.Text.
                System.Windows.Forms.Clipboard.SetDataObject(obj);
                this.PasteToolStripMenuItem.Enabled = true;
            }
            else
            {
                FrameManager.ShowWarning("选择的节点没有此功能！");
            }
        }
        #endregion

        #region 树粘贴时确定的方法
        /// <summary>
        /// Pastes a copied column into the selected table node. If the target table already has a
        /// column of that name, UpdataName asks for a new name and description, both sent
        /// upper-cased; otherwise the source name is kept. On success UpdataMemoryCol extends the
        /// cache, and the new column is added to the tree and grid from the cached row.
        /// </summary>
        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDataObject idata = System.Windows.Forms.Clipboard.GetDataObject();
            // present stays 1 unless a server call sets it; only -1 counts as failure.
            int present = 1;
            if (idata.GetDataPresent(DataFormats.Text))
            {
                string str = string.Empty;
                string tablename = string.Empty;
                string parentTablename = string.Empty;
                string colRefName = string.Empty;
                //从粘贴板中取出的值
                str = (string)idata.GetData(DataFormats.Text);
                //从粘贴板中获取的值,将关联表名与列名分开
                string[] Array_Tabcolname = str.Split('/');
                if (Array_Tabcolname.Length < 3)
                {
                    FrameManager.ShowWarning("复制的数据出错，请重新操作！");
                    return;
                }
                // The clipboard text must split on '/' into at least three parts: source table,
                // column and description, as CopyToolStripMenuItem_Click writes them.
                string sourceTablename = Array_Tabcolname[0];
                string sourceColname = Array_Tabcolname[1];
                string sourceColdesc = Array_Tabcolname[2];

                // The paste target is the tree's selected node, not the grid selection.
                Selection sMat = (Selection)this.MainTree.SelectedNode.Tag;
                if (sMat.TypeFlag == "@TABLENAME")
                {
                    tablename = sMat.Text;
                }
                // A selection that is not a table leaves tablename empty and ends in the warning
                // at the bottom.
                if (tablename != null && tablename != string.Empty)
                {
                    DataTable tablecolumns = BizCommon.GetTableColumns(tablename);
                    // Matching rows are gathered into a clone with the target's schema; any row at
                    // all means the name is already taken in the target table.
                    DataTable dt = tablecolumns.Clone();
                    DataRow[] drRows = tablecolumns.Select("COLNAME = '" + sourceColname + "'");
                    for (int i = 0; i < drRows.Length; i++)
                    {
                        dt.ImportRow(drRows[i]);
                    }
                    if (dt.Rows.Count != 0)
                    {
                        // UpdataName receives the target's columns and returns the chosen name and
                        // description in sColname and sDesc.
                        UpdataName up = new UpdataName(tablecolumns);
                        up.txb_Colname.Text = sourceColname;
                        up.txb_Desc.Text = sourceColdesc;
                        if (up.ShowDialog() == DialogResult.OK)
                        {
                            // The server gets the whole clipboard array together with the new
                            // upper-cased name and description.
                            present = System.Convert.ToInt32(Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteColname", Array_Tabcolname, up.sColname.ToUpper(), up.sDesc.ToUpper(), tablename));
                            //目标表
                            if (present != -1)
                            {
                                // The cache is extended before the new row is looked up, because
                                // the tree node and grid row are built from that cached row.
                                UpdataMemoryCol(Array_Tabcolname, up.sColname.ToUpper(), up.sDesc.ToUpper(), tablename);

                                DataTable dt_columns = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SysTablecols]);
                                DataRow[] colarray = dt_columns.Select("COLNAME = '" + up.sColname + "' AND TABLENAME = '" + tablename + "'");
                                TreeNode tn = this.MainTree.SelectedNode;
                                string sDesc = up.sDesc.ToUpper();
                                TreeNode treenode = new TreeNode(sDesc, 2, 2);
                                tn.Nodes.Add(treenode);
                                Selection set = new Selection();
                                set.TypeFlag = "@TREENODE";
                                // colarray[0] must exist; its ID, type, length and digits become
                                // the new node's Selection, matching what Insert stores.
                                set.ID = colarray[0]["ID"].ToString();
                                set.Text = colarray[0]["COLName"].ToString();
                                set.Length = System.Convert.ToInt32(colarray[0]["COLLENGHT"].ToString());
                                set.Description = colarray[0]["Description"].ToString();
                                set.Value = tablename;
                                set.Value1 = colarray[0]["DISPTYPE"].ToString();
                                set.Value2 = colarray[0]["DECIMALLEN"].ToString();
                                treenode.Tag = set;
                                ListViewItem[] lvi = new ListViewItem[1];
                                ListViewItem ListItem = new ListViewItem("", 0);
                                DataTable dt_colref = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_COLUMNREFERS]);
                                DataRow[] colAllarray = dt_colref.Select("COLNAME = '" + up.sColname + "' AND TABLENAME = '" + tablename + "'");
                                // The grid row is built from the last matching cached row and the
                                // tree node from the first; with a single match they are the same
                                // row.
                                int co = colarray.Length;
                                if (co > 0)
                                {
                                    ListItem.SubItems.Add(colarray[co - 1]["ID"].ToString());
                                    ListItem.SubItems.Add(colarray[co - 1]["COLNAME"].ToString());
                                    ListItem.SubItems.Add(colarray[co - 1]["DESCRIPTION"].ToString());
                                    ListItem.SubItems.Add(colarray[co - 1]["DISPTYPE"].ToString());
                                    ListItem.SubItems.Add(colarray[co - 1]["COLLENGHT"].ToString());
                                    // The grid row gets its expression sub-item only when a cached
                                    // reference row exists for the new column.
                                    if (colAllarray.Length > 0)
                                    {
                                        ListItem.SubItems.Add(colAllarray[0]["EXPRESSION"].ToString());
                                    }

                                    lvi[0] = ListItem;
                                    this.listView1.Items.AddRange(lvi);
                                }
                            }
                            else
                            {
                                FrameManager.ShowWarning("复制的数据出错，请重新操作！");
                            }
                        }
                    }
                    else
                    {
                        // No name clash, so the column keeps its source name and the server
                        // receives only the clipboard array and the target table.
                        present = System.Convert.ToInt32(Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteColname", Array_Tabcolname, tablename));
                        //目标表
                        if (present != -1)
                        {
                            UpdataMemoryCol(Array_Tabcolname, sourceColname.ToUpper(), sourceColdesc.ToUpper(), tablename);

                            DataTable dt_columns = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SysTablecols]);
                            DataRow[] colarray = dt_columns.Select("COLNAME = '" + sourceColname + "' AND TABLENAME = '" + tablename + "'");
                            TreeNode tn = this.MainTree.SelectedNode;
                            string sDesc = sourceColdesc;
                            TreeNode treenode = new TreeNode(sDesc, 2, 2);
                            tn.Nodes.Add(treenode);
                            Selection set = new Selection();
                            set.TypeFlag = "@TREENODE";
                            set.ID = colarray[0]["ID"].ToString();
                            set.Text = colarray[0]["COLName"].ToString();
                            set.Length = System.Convert.ToInt32(colarray[0]["COLLENGHT"].ToString());
                            set.Description = colarray[0]["Description"].ToString();
                            set.Value = tablename;
                            set.Value1 = colarray[0]["DISPTYPE"].ToString();
                            set.Value2 = colarray[0]["DECIMALLEN"].ToString();
                            treenode.Tag = set;
                            ListViewItem[] lvi = new ListViewItem[1];
                            ListViewItem ListItem = new ListViewItem("", 0);
                            DataTable dt_colref = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_COLUMNREFERS]);
                            DataRow[] colAllarray = dt_colref.Select("COLNAME = '" + sourceColname + "' AND TABLENAME = '" + tablename + "'");
                            int co = colarray.Length;
                            if (co > 0)
                            {
                                ListItem.SubItems.Add(colarray[co - 1]["ID"].ToString());
                                ListItem.SubItems.Add(colarray[co - 1]["COLNAME"].ToString());
                                ListItem.SubItems.Add(colarray[co - 1]["DESCRIPTION"].ToString());
                                ListItem.SubItems.Add(colarray[co - 1]["DISPTYPE"].ToString());
                                ListItem.SubItems.Add(colarray[co - 1]["COLLENGHT"].ToString());
                                if (colAllarray.Length > 0)
                                {
                                    ListItem.SubItems.Add(colAllarray[0]["EXPRESSION"].ToString());
                                }

                                lvi[0] = ListItem;
                                this.listView1.Items.AddRange(lvi);
                            }
                        }
                        else
                        {
                            FrameManager.ShowWarning("复制的数据出错，请重新操作！");
                        }
                    }
                }
                else
                {
                    // Reached when the selected node is not a table.
                    FrameManager.ShowWarning("复制的数据出错，请重新操作！");
                }
            }
            else
            {
                FrameManager.ShowWarning("粘贴板没有数据，请重新操作！");
            }
        }
        #endregion

        #region 更新缓存中的SYS_COLUMNS,SYS_TABLECOLUMNCODE,SYS_COLREFS的值
        /// <summary>
        /// Mirrors a pasted column into the cache. Every cached row of the source column in the
        /// column, code-scheme and reference lists is staged in a clone, then added again for the
        /// target table under the new name. For example, copying ORDERS/QTY into INVOICE as QTY2
        /// adds a column row with TABLENAME INVOICE, COLNAME QTY2, the new description and a fresh
        /// ID, copying every other field from the source.
        /// </summary>
        private void UpdataMemoryCol(string[] Array_Tabcolname, string sColname, string sDesc, string sTablename)
        {
            string sourceTablename = Array_Tabcolname[0];
            string sourceColname = Array_Tabcolname[1];

            //修改SYS_COLUMNS内存
            DataTable dt_Columns = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SysTablecols]);
            // Rows are staged in a clone so the helpers loop over a fixed set of rows while
            // appending to the cached table.
            DataTable dt_Clone = dt_Columns.Clone();
            DataRow[] drRows = ((DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SysTablecols])).Select("TABLENAME = '" + sourceTablename + "' AND COLNAME = '" + sourceColname + "'");
            for (int i = 0; i < drRows.Length; i++)
            {
                dt_Clone.ImportRow(drRows[i]);
            }
            this.SonTableColumns(dt_Clone, dt_Columns, sColname, sDesc, sTablename);

            //修改SYS_TABLECOLUMNCODE内存
            DataTable dt_codes = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_TABLECOLUMNCODE]);
            DataTable dt_All = dt_codes.Clone();
            DataRow[] colRows = ((DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_TABLECOLUMNCODE])).Select("TABLENAME = '" + sourceTablename + "' AND COLNAME = '" + sourceColname + "'");
            for (int i = 0; i < colRows.Length; i++)
            {
                dt_All.ImportRow(colRows[i]);
            }
            // Code-scheme and reference rows are copied only when the source has any; the column
            // list is always processed, even when it has no rows.
            if (dt_All != null && dt_All.Rows.Count != 0)
            {
                this.SonTableCodecol(dt_All, dt_codes, sTablename, sColname);
            }

            //修改SYS_COLREFS内存
            DataTable dt_Colrefs = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_COLUMNREFERS]);
            DataRow[] refRows = dt_Colrefs.Select("TABLENAME = '" + sourceTablename + "' AND COLNAME = '" + sourceColname + "'");
            DataTable dt_refsAll = dt_Colrefs.Clone();
            for (int i = 0; i < refRows.Length; i++)
            {
                dt_refsAll.ImportRow(refRows[i]);
            }
            if (dt_refsAll != null && dt_refsAll.Rows.Count != 0)
            {
                this.SonTableColrefs(dt_refsAll, dt_Colrefs, sColname, sTablename);
            }
        }
        #endregion

        #region 更新缓存中的SYS_COLUMNS的值
        /// <summary>
        /// Appends one new row to dt for each row in dt_Clone, copying every column by name and
        /// then overriding some. ID always gets a new GUID and TABLENAME always the target. COLNAME
        /// and DESCRIPTION take the given values unless these are the *Colname* and *Desc* markers,
        /// which keep the source values. The whole-table copy passes the markers; the single-column
        /// paste passes real names.
        /// </summary>
        private void SonTableColumns(DataTable dt_Clone, DataTable dt, string sColname, string sDesc, string Tablename)
        {
            for (int maxrow = 0; maxrow < dt_Clone.Rows.Count; maxrow++)
            {

                DataRow ddr = dt.NewRow();
                for (int m = 0; m < dt_Clone.Columns.Count; m++)
                {
                    // Columns are copied by name, so dt must have every column that dt_Clone has;
                    // the clone was made from dt, so it does.
                    ddr[dt_Clone.Columns[m].ColumnName] = dt_Clone.Rows[maxrow][dt_Clone.Columns[m].ColumnName];
                    if (dt_Clone.Columns[m].ColumnName.ToUpper() == "COLNAME")
                    {
                        if (sColname == "*Colname*")
                        {
                            ddr["COLNAME"] = dt_Clone.Rows[maxrow]["COLNAME"];
                        }
                        else
                        {
                            ddr["COLNAME"] = sColname;
                        }
                    }
                    if (dt_Clone.Columns[m].ColumnName.ToUpper() == "DESCRIPTION")
                    {
                        if (sDesc == "*Desc*")
                        {
                            ddr["DESCRIPTION"] = dt_Clone.Rows[maxrow]["DESCRIPTION"];
                        }
                        else
                        {
                            ddr["DESCRIPTION"] = sDesc;
                        }
                    }
                    if (dt_Clone.Columns[m].ColumnName.ToUpper() == "ID")
                    {
                        ddr["ID"] = Guid.NewGuid().ToString();
                    }
                    if (dt_Clone.Columns[m].ColumnName.ToUpper() == "TABLENAME")
                    {
                        ddr["TABLENAME"] = Tablename;
                    }
                }
                dt.Rows.Add(ddr);
            }
            dt.AcceptChanges();
        }
        #endregion

        #region 更新缓存中的SYS_TABLECOLUMNCODE的值
        /// <summary>
        /// Does the same copy for code-scheme rows, without a description: a fresh ID, TABLENAME
        /// set to the target, and COLNAME replaced unless *Colname* is passed. The table name comes
        /// before the column name here, the reverse of SonTableColrefs.
        /// </summary>
        private void SonTableCodecol(DataTable dt, DataTable dt_Table, string tablename, string colname)
        {
            for (int maxrow = 0; maxrow < dt.Rows.Count; maxrow++)
            {
                DataRow ddr = dt_Table.NewRow();
                for (int m = 0; m < dt.Columns.Count; m++)
                {
                    ddr[dt.Columns[m].ColumnName] = dt.Rows[maxrow][dt.Columns[m].ColumnName];
                    if (dt.Columns[m].ColumnName.ToUpper() == "COLNAME")
                    {
                        if (colname == "*Colname*")
                        {
                            ddr["COLNAME"] = dt.Rows[maxrow]["COLNAME"];
                        }
                        else
                        {
                            ddr["COLNAME"] = colname;
                        }
                    }
                    if (dt.Columns[m].ColumnName.ToUpper() == "ID")
                    {
                        ddr["ID"] = Guid.NewGuid().ToString();
                    }
                    if (dt.Columns[m].ColumnName.ToUpper() == "TABLENAME")
                    {
                        ddr["TABLENAME"] = tablename;
                    }
                }
                dt_Table.Rows.Add(ddr);
            }
            dt_Table.AcceptChanges();
        }
        #endregion

        #region 更新缓存中的SYS_COLREFS的值
        /// <summary>
        /// Appends one row per staged reference row, copying every field and then setting COLNAME (or the source name when
        /// *Colname* is passed), a new ID and the target TABLENAME.
        /// </summary>
        private void SonTableColrefs(DataTable dt_Colrefs, DataTable dt_TableColrefs, string sColname, string Tablename)
        {
            for (int maxrow = 0; maxrow < dt_Colrefs.Rows.Count; maxrow++)
            {
                DataRow ddr = dt_TableColrefs.NewRow();
                for (int m = 0; m < dt_Colrefs.Columns.Count; m++)
                {
                    ddr[dt_Colrefs.Columns[m].ColumnName] = dt_Colrefs.Rows[maxrow][dt_Colrefs.Columns[m].ColumnName];
                    if (dt_Colrefs.Columns[m].ColumnName.ToUpper() == "COLNAME")
                    {
                        if (sColname == "*Colname*")
                        {
                            ddr["COLNAME"] = dt_Colrefs.Rows[maxrow]["COLNAME"];
                        }
                        else
                        {
                            ddr["COLNAME"] = sColname;
                        }
                    }
                    if (dt_Colrefs.Columns[m].ColumnName.ToUpper() == "ID")
                    {
                        ddr["ID"] = Guid.NewGuid().ToString();
                    }
                    if (dt_Colrefs.Columns[m].ColumnName.ToUpper() == "TABLENAME")
                    {
                        ddr["TABLENAME"] = Tablename;
                    }
                }
                dt_TableColrefs.Rows.Add(ddr);
            }
            dt_TableColrefs.AcceptChanges();
        }
        #endregion

        #region 树表名复制时确定的方法

        /// <summary>
        /// Copies the selected table node as name/Value1 text, for example ORDERS/MASTER. It then
        /// sets bln_Flag and enables the table paste menu item and toolbar button.
        /// </summary>
        private void CopyTableMenuItem_Click(object sender, EventArgs e)
        {
            Selection set = (Selection)this.MainTree.SelectedNode.Tag;	//取当前所放置 TreeView 节点的“标记”
            if (set.TypeFlag == "@TABLENAME")
            {
                string[] array = new string[2];
                array[0] = set.Text;
                array[1] = set.Value1;

                string strText = array[0] + "/" + array[1];
                object obj = strText;
                System.Windows.Forms.Clipboard.SetDataObject(obj);

                this.bln_Flag = true;
                this.PasteTableMenuItem.Enabled = true;
                this.toolStripButton5.Enabled = true;
            }
            else
            {
                FrameManager.ShowWarning("选择的节点没有此功能！");
            }
        }
        #endregion

        #region 树表名粘贴时确定的方法
        /// <summary>
        /// Creates a copy of the clipboard's table under the selected type node; the node's Code
        /// becomes the new table's type, and UpdataName asks for the new name and description.
        /// PasteTable gets the source name, the copied second part, the new description, the type
        /// code and the new name, all but the source name upper-cased. Any result other than -1
        /// mirrors the copy into the cache. Nothing happens on a node that is not a type node, or
        /// on cancel.
        /// </summary>
        private void PasteTableMenuItem_Click(object sender, EventArgs e)
        {
            IDataObject idata = System.Windows.Forms.Clipboard.GetDataObject();
            if (idata.GetDataPresent(DataFormats.Text))
            {
                string str = string.Empty;
                string type = string.Empty;
                //从粘贴板中取出的值
                str = (string)idata.GetData(DataFormats.Text);
                //从粘贴板中获取的值,将关联表名与列名分开
                string[] Array = str.Split('/');
                if (Array.Length < 2)
                {
                    FrameManager.ShowWarning("复制的数据出错，请重新操作！");
                    return;
                }
                string sourceTablename = Array[0];
                string sourceTabledesc = Array[1];

                Selection set = (Selection)this.MainTree.SelectedNode.Tag;
                if (set.TypeFlag == "@TYPETREE")
                {
                    type = set.Code;

                    // The rename dialog is reused, with its captions changed to ask for a table
                    // name.
                    UpdataName up = new UpdataName();
                    up.Text = "复制表";
                    up.lb_Colname.Text = "表名";
                    up.lb_Text.Text = "请你输入要创建的新表名及表的描述均不能为空！";
                    string ntableName = string.Empty;
                    string tabledesc = string.Empty;
                    if (up.ShowDialog() == DialogResult.OK)
                    {
                        ntableName = up.txb_Colname.Text;
                        tabledesc = up.txb_Desc.Text;
                        int present = System.Convert.ToInt32(Agent.CallService("Cyroto.BO.LoginBO.dll", "PasteTable", sourceTablename, sourceTabledesc.ToUpper(), tabledesc.ToUpper(), type.ToUpper(), ntableName.ToUpper()));
                        //目标表
                        if (present != -1)
                        {
                            // Arguments go by position: the copied second part goes to str_Type,
                            // the new description to str_Desc, the type code to str_Code and the
                            // new name to str_NTablename.
                            UpdataMemoryTable(sourceTablename, sourceTabledesc.ToUpper(), tabledesc.ToUpper(), type.ToUpper(), ntableName.ToUpper());
                            // The cache is patched by hand first, and BizCommon.GetCache is called
                            // after that.
                            Cyroto.Client.BizCommon.GetCache();
                        }
                    }
                }
            }
            else
            {
                FrameManager.ShowWarning("粘贴板没有数据，请重新操作！");
            }
        }
        #endregion

        #region 更新缓存中的SYS_TABLES,SYS_COLUMNS,SYS_TABLECOLUMNCODE,SYS_COLREFS的值
        /// <summary>
        /// Mirrors a table copy into the cache. It adds one SYS_TABLES row, then re-adds every
        /// cached column, code-scheme and reference row of the source table for the new table with
        /// fresh IDs. The *Colname* and *Desc* markers make each column keep its own name and
        /// description.
        /// </summary>
        private void UpdataMemoryTable(string str_Tablename, string str_Type, string str_Desc, string str_Code, string str_NTablename)
        {
            //更新SYS_TABLES增加记录
            DataTable dt = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_TABLES]);
            AddTables(dt, str_NTablename, str_Code, str_Desc);

            //修改SYS_COLUMNS内存
            DataTable dt_Columns = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SysTablecols]);
            DataTable dt_Clone = dt_Columns.Clone();
            DataRow[] drRows = dt_Columns.Select("TABLENAME = '" + str_Tablename + "' ");
            for (int i = 0; i < drRows.Length; i++)
            {
                dt_Clone.ImportRow(drRows[i]);
            }
            // Column rows are copied even when the source has none; code-scheme and reference rows
            // only when there are some.
            this.SonTableColumns(dt_Clone, dt_Columns, "*Colname*", "*Desc*", str_NTablename);

            //修改SYS_TABLECOLUMNCODE内存
            DataTable dt_codes = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_TABLECOLUMNCODE]);
            DataTable dt_codeClone = dt_codes.Clone();
            DataRow[] codeRows = dt_codes.Select("TABLENAME = '" + str_Tablename + "'");
            for (int i = 0; i < codeRows.Length; i++)
            {
                dt_codeClone.ImportRow(codeRows[i]);
            }
            if (dt_codeClone != null && dt_codeClone.Rows.Count != 0)
            {
                this.SonTableCodecol(dt_codeClone, dt_codes, str_NTablename, "*Colname*");
            }

            //修改SYS_COLREFS内存
            DataTable dt_Colrefs = (DataTable)(Cache.TableDictionary.Tables[(int)CACHETABLEINDEX.SYS_COLUMNREFERS]);
            DataRow[] refRows = dt_Colrefs.Select("TABLENAME = '" + str_Tablename + "'");
            DataTable dt_refsAll = dt_Colrefs.Clone();
            for (int i = 0; i < refRows.Length; i++)
            {
                dt_refsAll.ImportRow(refRows[i]);
            }
            if (dt_refsAll != null && dt_refsAll.Rows.Count != 0)
            {
                this.SonTableColrefs(dt_refsAll, dt_Colrefs, "*Colname*", str_NTablename);
            }
        }
        #endregion

        #region 更新缓存中的SYS_TABLES的值
        /// <summary>
        /// Adds one SYS_TABLES row with a new GUID; TABLETYPE gets str_Type, which the table paste
        /// fills with the target type node's code.
        /// </summary>
        private void AddTables(DataTable dt, string str_NTablename, string str_Type, string str_Desc)
        {
            //增加SYS_TABLES记录
            DataRow ddr = dt.NewRow();
            ddr["DESCRIPTION"] = str_Desc;
            ddr["ID"] = Guid.NewGuid().ToString();
            ddr["TABLENAME"] = str_NTablename;
            ddr["TABLETYPE"] = str_Type;
            dt.Rows.Add(ddr);
            dt.AcceptChanges();
        }
        #endregion

        #region 工具栏的复制表方法
        /// <summary>
        /// The toolbar copy does the same as the tree menu's copy, and is enabled only for table
        /// nodes.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            this.CopyTableMenuItem_Click(sender, e);
        }
        #endregion

        #region 工具栏的粘贴表方法
        /// <summary>
        /// The toolbar paste acts on the selected tree node like the menu item. It is enabled on
        /// type nodes once a table has been copied, and also right after the copy itself.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            this.PasteTableMenuItem_Click(sender, e);
        } 
        #endregion
        #endregion

        #region 列表框的键盘操作事件集
        /// <summary>
        /// Ctrl+C copies the grid-matched column. Ctrl+V pastes only once a column copy has enabled
        /// the paste item, and otherwise shows a warning. KeyCode.ToString() returns the key's
        /// name, so the letter keys compare as C and V.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode.ToString().ToUpper() == "C")
            {
                this.CopyToolStripMenuItem_Click(sender, e);
            }
            if (e.Control && e.KeyCode.ToString().ToUpper() == "V")
            {
                if (this.PasteToolStripMenuItem.Enabled)
                {
                    this.PasteToolStripMenuItem_Click(sender, e);
                }
                else
                {
                    FrameManager.ShowWarning("请您先复制(Ctrl+C)之后再粘贴(Ctrl+V)！");
                }
            }
        } 
        #endregion
    }
}
