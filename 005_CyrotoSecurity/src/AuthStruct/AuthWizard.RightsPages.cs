/*
 * Handles four pages of the permission wizard: grouping modules, function rights, row rights and
 * column rights. On the grouping page, the children of the TreeView's top node mirror the
 * ListView's groups, and each such node keeps its ListViewGroup in Tag, so adding, renaming and
 * deleting must change both sides together. Each of the other pages pairs a grantee tree with a
 * module tree and drives a Spread sheet. A click on either tree first clears the sheet. Only when
 * a grantee and a level-2 module node are both chosen does it load the module's tables and
 * columns, then ask the page's manager for that grantee's saved rights.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Controls;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Bases.ClassBases;
using Cyroto.Norm.UniversalNorm;

namespace Cyroto.Security.AuthStruct
{
    public partial class AuthWizard : WizardBase
    {
        #region 模块权限设置
        private void GroupContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // With nothing selected, the top node is selected so that the text checks below, and
            // deleteGroup, which reads SelectedNode, always get a node.
            if (ModuleTreeView.SelectedNode == null)
                ModuleTreeView.SelectedNode = ModuleTreeView.TopNode;

            GroupContextMenu.Items[1].Enabled = (ModuleTreeView.SelectedNode.Text != "没有分组的项" && ModuleTreeView.SelectedNode.Text != "所有分组");
            GroupContextMenu.Items[2].Enabled = (ModuleTreeView.SelectedNode.Text != "没有分组的项" && ModuleTreeView.SelectedNode.Text != "所有分组"); 
        }

        private void GroupContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is closed before the handler runs, because editGroup starts an in-place
            // label edit and deleteGroup may show a message box.
            GroupContextMenu.Close();

            if (e.ClickedItem == addGroupMenuItem)
            {
                addGroup();
                return;
            }

            if (e.ClickedItem == editGroupMenuItem)
            {
                editGroup();
                return;
            }

            if (e.ClickedItem == deleteGroupMenuItem)
            {
                deleteGroup();
                return;
            }
        }

        /// <summary>
        /// Only level-1 nodes can be deleted, meaning direct children of the top node where
        /// addGroup puts groups, and never the ungrouped-items node. After the user confirms, the
        /// group's items are handed to the group returned by GetDefaultGroup, then the group is
        /// removed from the ListView and its node from the tree.
        /// </summary>
        private void deleteGroup()
        {
            if (ModuleTreeView.SelectedNode.Level == 1 && ModuleTreeView.SelectedNode.Text != "没有分组的项")
            {
                ListViewGroup LVG = ModuleTreeView.SelectedNode.Tag as ListViewGroup;
                if (LVG != null)
                {
                    string msg = "你确实要删除分组‘" + LVG.Header + "’吗?";
                    DialogResult dr = MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (DialogResult.Yes == dr)
                    {
                        // Items are moved out before the group is removed, so none stay attached
                        // to a group that is no longer in the ListView.
                        if (LVG.Items.Count > 0)
                        {
                            for (int i = 0; i < LVG.Items.Count; i++)
                            {
                                GetDefaultGroup(ModuleListView).Items.AddRange(LVG.Items);
                            }
                        }
                        ModuleListView.Groups.Remove(LVG);
                    }
                    else
                    {
                        // Answering No returns before the node is removed, so the tree and the
                        // list still match.
                        return;
                    }
                }
                // If the node's Tag is not a ListViewGroup, the node is removed without asking.
                ModuleTreeView.SelectedNode.Remove();
            }
            else
            {
                ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel.Text = "请选择一个分组。";
                System.Media.SystemSounds.Asterisk.Play();
            }
        }

        /// <summary>
        /// Acts on mySelectedNode, not the tree's selection. That is the node under the mouse at
        /// the last MouseDown, or the node addGroup has just created. Requiring a parent keeps the
        /// root from being renamed. LabelEdit is switched on only here and off again in
        /// ModuleTreeView_AfterLabelEdit, so nodes cannot be renamed by clicking alone.
        /// </summary>
        private void editGroup()
        {
            if (mySelectedNode != null && mySelectedNode.Parent != null)
            {
                ModuleTreeView.SelectedNode = mySelectedNode;
                ModuleTreeView.LabelEdit = true;
                if (!mySelectedNode.IsEditing)
                {
                    mySelectedNode.BeginEdit();
                }
            }
            else
            {
                ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel.Text = "请选择一个分组。";
                System.Media.SystemSounds.Asterisk.Play();
            }
        }

        /// <summary>
        /// Picks the smallest n for which no group header equals the caption followed by n.
        /// Example: with headers 分组0 and 分组2, n=0 is taken and n=1 is free, so the new group is
        /// 分组1. The group and a tree node tagged with it are added under the top node, and then a
        /// rename is started straight away.
        /// </summary>
        private void addGroup()
        {
            string caption = "分组";
            bool found = false;
            int n = 0;

            while (true)
            {
                foreach (System.Windows.Forms.ListViewGroup lvg in ModuleListView.Groups)
                {
                    // The flag collects matches over every group in one pass, and it is reset
                    // below before the next candidate is tried.
                    found |= (lvg.Header == caption + n.ToString());
                }
                if (!found)
                    break;
                n++;
                found = false;
            }
            System.Windows.Forms.ListViewGroup NewLVG = new System.Windows.Forms.ListViewGroup(caption + n.ToString());
            ModuleListView.Groups.Add(NewLVG);
            TreeNode NewNode = new TreeNode(NewLVG.Header);
            NewNode.Tag = NewLVG;

            ModuleTreeView.Nodes[0].Nodes.Add(NewNode);
            mySelectedNode = NewNode;
            editGroup();
        }

        private void ModuleTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking empty space stores null, which editGroup treats as no group chosen.
            mySelectedNode = ModuleTreeView.GetNodeAt(e.X, e.Y);
        }

        /// <summary>
        /// Validation runs in a fixed order: the name must be non-empty, then free of @ . , !, then
        /// unused by any group node. Each failure cancels the edit, shows the reason in the label
        /// and in a message box, and reopens the editor so the user can try again. A null label
        /// means the edit ended without new text, so nothing is checked.
        /// </summary>
        private void ModuleTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label != null)
            {
                if (e.Label.Length > 0)
                {
                    if (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) == -1)
                    {
                        // ExistGroup compares with the node texts under the top node, so
                        // uniqueness is judged by the tree, not by the ListView's groups.
                        if (!ExistGroup(e.Label))
                        {
                            // Commits the new text to the node. The matching ListViewGroup header
                            // is then updated so the list shows the same name as the tree.
                            e.Node.EndEdit(false);
                            ListViewGroup LVG = e.Node.Tag as ListViewGroup;
                            if (LVG != null)
                            {
                                LVG.Header = e.Label;
                            }
                        }
                        else
                        {
                            e.CancelEdit = true;
                            ModuleLabel.ForeColor = Color.Blue;
                            ModuleLabel.Text = "说明：分组名称已经存在，请重新命名.";
                            MessageBox.Show("分组名称已经存在，请重新命名.", "编辑分组名称");
                            e.Node.BeginEdit();
                        }
                    }
                    else
                    {
                        e.CancelEdit = true;
                        ModuleLabel.ForeColor = Color.Blue;
                        ModuleLabel.Text = "说明：不合法的分组名称.\n不合法的字符: '@','.', ',', '!'";
                        MessageBox.Show("不合法的分组名称.\n不合法的字符: '@','.', ',', '!'", "编辑分组名称");
                        e.Node.BeginEdit();
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    ModuleLabel.ForeColor = Color.Blue;
                    ModuleLabel.Text = "说明：不合法的分组名称.\n名称不能是空的";
                    MessageBox.Show("不合法的分组名称.\n名称不能是空的", "编辑分组名称");
                    e.Node.BeginEdit();
                }
                // Label editing is turned off after every non-null outcome, so only editGroup can
                // start the next rename.
                ModuleTreeView.LabelEdit = false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match of node text against the children of the top node; deeper
        /// nodes are not searched.
        /// </summary>
        private bool ExistGroup(string GroupHeader)
        {
            bool exist = false;
            foreach (TreeNode node in ModuleTreeView.Nodes[0].Nodes)
            {
                if (node.Text == GroupHeader)
                {
                    exist = true;
                    break;
                }
            }
            return exist;
        }

        /// <summary>
        /// Returns the first ListView group whose header matches exactly, or null if none does.
        /// </summary>
        public ListViewGroup GetGroup(string GroupHeader)
        {
            ListViewGroup result = null;
            foreach (System.Windows.Forms.ListViewGroup lvg in ModuleListView.Groups)
            {
                if (lvg.Header == GroupHeader)
                {
                    result = lvg;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same header test as GetGroup, giving only a yes or no.
        /// </summary>
        public bool ContainGroup(string GroupHeader)
        {
            bool result = false;
            foreach (System.Windows.Forms.ListViewGroup lvg in ModuleListView.Groups)
            {
                if (lvg.Header == GroupHeader)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        #endregion


        #region ListView

        private void ModuleListView_MouseUp(object sender, MouseEventArgs e)
        {
            // Clicks on empty space, or with a button other than the right one, show no menu.
            ListViewItem LVI = ModuleListView.GetItemAt(e.X, e.Y);
            if (LVI == null)
                return;

            if (e.Button == MouseButtons.Right)
            {
                System.Drawing.Point menuPoint = ModuleListView.PointToScreen(new Point(e.X, e.Y));
                ListViewContextMenu.Show(menuPoint);
                return;
            }
        }

        private void ListViewContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The submenu under item 0 is rebuilt every time the menu opens, so groups that were
            // added, renamed or deleted since the last opening show up correctly. Each entry keeps
            // its group in Tag for MenuItem_Click.
            ToolStripMenuItem toolStripMenuItem = ListViewContextMenu.Items[0] as ToolStripMenuItem;
            // Clearing drops the previous entries, and with them their Click handlers, so each
            // opening wires only fresh items.
            toolStripMenuItem.DropDownItems.Clear();

            ToolStripMenuItem tsMenuItem;
            foreach (System.Windows.Forms.ListViewGroup lvg in ModuleListView.Groups)
            {
                tsMenuItem = new ToolStripMenuItem(lvg.Header);
                tsMenuItem.Tag = lvg;
                tsMenuItem.Click += new EventHandler(MenuItem_Click);
                toolStripMenuItem.DropDownItems.Add(tsMenuItem);
            }
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsMenuItem = sender as ToolStripMenuItem;
            ListViewGroup LVG = tsMenuItem.Tag as ListViewGroup;

            // Moves every selected item, not just the one under the cursor, into the chosen group.
            foreach (ListViewItem LVI in ModuleListView.SelectedItems)
            {
                LVI.Group = LVG;
            }
            ModuleLabel.ForeColor = Color.Black;
            ModuleLabel.Text = "移动到组 ‘" + tsMenuItem.Text + "’";
        }

        private void ListViewContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // This entry removes items from their group rather than from the list: each selected
            // item goes back to the group GetDefaultGroup returns.
            if (e.ClickedItem == DeleteMenuItem)
            {
                foreach (ListViewItem LVI in ModuleListView.SelectedItems)
                {
                    LVI.Group = GetDefaultGroup(ModuleListView);
                }
            }
        }
        #endregion
        #region 功能权限
        /// <summary>
        /// ModuleTreeView1 holds the grantees, each node tagged with a Selection (TypeFlag, Value).
        /// ModuleTreeView2 holds the modules, whose level-2 nodes are tagged with a module code.
        /// The sheet is first cut to one blank row. The function layout for the module is then
        /// built, and after that the grantee's rights are loaded for it. The mirror handler below
        /// uses the same order.
        /// </summary>
        private void ModuleTreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ModuleSpread_Sheet1.Rows.Count = 1;
            ModuleSpread_Sheet1.Cells[0, 0].ResetText();
            ModuleSpread_Sheet1.Cells[0, 1].ResetText();
            // A click on the grantee root stops after clearing, leaving the sheet empty.
            if (e.Node.Parent == null)
                return;
            if (ModuleTreeView2.SelectedNode != null && ModuleTreeView2.SelectedNode.Tag != null && ModuleTreeView2.SelectedNode.Level == 2)
            {
                string Code = ModuleTreeView2.SelectedNode.Tag.ToString();
                this.InitSubModules(Code);
                Selection selection = e.Node.Tag as Selection;
                this.AuthorizerManager.InitAuthInfo(selection.TypeFlag, selection.Value, Code);
            }
            else
            {
                ModuleLabel2.ForeColor = Color.Blue;
                ModuleLabel2.Text = "说明：请选择一个模块。";
                System.Media.SystemSounds.Beep.Play();
            }
            // Reached on every path except the root click, so the cursor returns to the function
            // column.
            ModuleSpread_Sheet1.SetActiveCell(0, 1);
        }

        /// <summary>
        /// Mirror of the grantee-tree handler: here the clicked node supplies the module code and
        /// the selected grantee node supplies the Selection.
        /// </summary>
        private void ModuleTreeView2_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ModuleSpread_Sheet1.Rows.Count = 1;
            ModuleSpread_Sheet1.Cells[0, 0].ResetText();
            ModuleSpread_Sheet1.Cells[0, 1].ResetText();

            // With the grantee root selected, no grantee is defined, so the sheet stays empty.
            if (ModuleTreeView1.SelectedNode == null || ModuleTreeView1.SelectedNode.Parent == null)
                return;
            TreeNode node = e.Node;
            if (node.Tag != null && node.Level == 2)
            {
                string Code = node.Tag.ToString();
                this.InitSubModules(Code);
                Selection selection = ModuleTreeView1.SelectedNode.Tag as Selection;
                this.AuthorizerManager.InitAuthInfo(selection.TypeFlag, selection.Value, Code);
                ModuleLabel2.ForeColor = Color.Black;
                ModuleLabel2.Text = "说明：初始化模块功能完毕。";
            }
            else
            {
                ModuleLabel2.ForeColor = Color.Blue;
                ModuleLabel2.Text = "说明：请选择一个模块。";
                System.Media.SystemSounds.Beep.Play();
            }

            ModuleSpread_Sheet1.SetActiveCell(0, 1);
        }

        private void InitSubModules(string Code)
        {
            // Passes the module code together with OrganizerManager.AuthName to the manager, which
            // builds the function rows.
            AuthorizerManager.InitAuthStyle(Code, OrganizerManager.AuthName);
        }

        /// <summary>
        /// Sets up the three-column function sheet: category, function and a selection column. The
        /// column Tags are marker strings kept apart from the visible labels. The sheet is
        /// protected and all three columns are locked, so users cannot type into cells, and the
        /// selection column is drawn in a symbol font.
        /// </summary>
        private void InitModuleAuthorizerInfo()
        {
            //清空记录
            ModuleSpread_Sheet1.Rows.Count = 1;
            ModuleSpread_Sheet1.Columns.Count = 3;
            ModuleSpread_Sheet1.Columns[0].Label = "功能分类";
            ModuleSpread_Sheet1.Columns[1].Label = "功能";
            ModuleSpread_Sheet1.Columns[2].Label = "选择";
            ModuleSpread_Sheet1.Columns[0].Width = 130;
            ModuleSpread_Sheet1.Columns[1].Width = 150;
            ModuleSpread_Sheet1.Columns[2].Width = 60;

            //单元格列名 @Module, '@ModuleItem', '@ItemTag'
            ModuleSpread_Sheet1.Columns[0].Tag = "@Module";
            ModuleSpread_Sheet1.Columns[1].Tag = "@ModuleItem";
            ModuleSpread_Sheet1.Columns[2].Tag = "@ItemTag";

            ModuleSpread_Sheet1.Columns[0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            ModuleSpread_Sheet1.Columns[0].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            ModuleSpread_Sheet1.Columns[1].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
            ModuleSpread_Sheet1.Columns[1].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            ModuleSpread_Sheet1.Columns[2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            ModuleSpread_Sheet1.Columns[2].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            ModuleSpread_Sheet1.Protect = true;
            ModuleSpread_Sheet1.Columns[0].Locked = true;
            ModuleSpread_Sheet1.Columns[1].Locked = true;
            ModuleSpread_Sheet1.Columns[2].Locked = true;
            ModuleSpread_Sheet1.Columns[2].Font = new Font("Wingdings", 12);
        }
        #endregion 
        #region 数据权限

        /// <summary>
        /// Data-rights version of the module click. DataTreeView holds grantees and DataTreeView1
        /// holds modules. Besides the text, the row tag in the first row is cleared, so no
        /// condition info from the previous module is left behind.
        /// </summary>
        private void DataTreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DataSpread_Sheet1.Rows.Count = 1;
            this.DataSpread_Sheet1.Cells[0, 0].ResetText();
            this.DataSpread_Sheet1.Cells[0, 1].ResetText();
            this.DataSpread_Sheet1.Cells[0, 1].Tag = null;

            if (DataTreeView.SelectedNode == null || DataTreeView.SelectedNode.Parent == null)
            {
                DataLabel.ForeColor = Color.Black;
                DataLabel.Text = "说明：请选择一个授权对象。";
                return;
            }
            if (e.Node.Tag != null && e.Node.Level == 2)
            {
                // Loads the module's tables and columns into the sheet before DataAuthManager
                // loads the grantee's saved conditions for the same module code.
                this.InitDynamicTrees(e.Node.Tag.ToString(), e.Node.Text);
                Selection selection = DataTreeView.SelectedNode.Tag as Selection;
                this.DataAuthManager.InitAuthInfo(selection.TypeFlag, selection.Value, e.Node.Tag.ToString());
            }
            else
            {
                DataLabel.ForeColor = Color.Black;
                DataLabel.Text = "说明：请选择一个模块。";
                System.Media.SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Grantee click on the data page. The module comes from the selected node of DataTreeView1
        /// and must be a level-2 node with a tag.
        /// </summary>
        private void DataTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DataSpread_Sheet1.Rows.Count = 1;
            this.DataSpread_Sheet1.Cells[0, 0].ResetText();
            this.DataSpread_Sheet1.Cells[0, 1].ResetText();
            this.DataSpread_Sheet1.Cells[0, 1].Tag = null;

            if (e.Node.Parent == null)
            {
                DataLabel.ForeColor = Color.Black;
                DataLabel.Text = "说明：请选择一个授权对象。";
                return;
            }
            if (DataTreeView1.SelectedNode != null && DataTreeView1.SelectedNode.Tag != null && DataTreeView1.SelectedNode.Level == 2)
            {
                this.InitDynamicTrees(DataTreeView1.SelectedNode.Tag.ToString(), DataTreeView1.SelectedNode.Text);
                Selection selection = e.Node.Tag as Selection;
                this.DataAuthManager.InitAuthInfo(selection.TypeFlag, selection.Value, DataTreeView1.SelectedNode.Tag.ToString());
            }
            else
            {
                DataLabel.ForeColor = Color.Black;
                DataLabel.Text = "说明：请选择一个模块。";
                System.Media.SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Searches the two levels under the top node of DataTreeView1 for a node tagged with the
        /// code and returns its text. It returns an empty string when none matches. The result is
        /// used only in messages.
        /// </summary>
        private string GetModuleSheetName(string ModuleIndex)
        {
            foreach (TreeNode node1 in DataTreeView1.Nodes[0].Nodes)
            {
                foreach (TreeNode node2 in node1.Nodes)
                {
                    if (node2.Tag != null && node2.Tag.ToString() == ModuleIndex)
                    {
                        return node2.Text;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Doubles each single quote so the value can be placed inside a quoted SQL literal.
        /// Example: O'Neil becomes O''Neil. Null is returned as null.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// First looks up the module's name in SYS_SOLCONTENT by id. A null or empty result shows a
        /// warning and returns an empty list. That name, not the id, is then the key into
        /// SYS_NORM_INPUTRUN, which holds the serialized form layout. The layout's main and sub
        /// sheet codes select rows of sys_norm_input, and each row becomes a TableInfo (Name from
        /// TableName, Text from Description).
        /// </summary>
        public List<TableInfo> GetModuleSheets(string ModuleIndex)
        {
            List<TableInfo> result = new List<TableInfo>();
            string ModuleCode = ModuleIndex;
            string sql = "select name from SYS_SOLCONTENT where id = '" + QuoteSqlValue(ModuleIndex) + "'";
            object obj = DACClient.ExcuteScalar(sql);
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
            {
                MessageBoxs.ShowWarningMessage("说明：模块  ‘" + this.GetModuleSheetName(ModuleIndex) + "’ 没有定义。");
                return result;
            }
            else
            {
                // From here on ModuleIndex holds the module name from SYS_SOLCONTENT rather than
                // the code passed in.
                ModuleIndex = obj.ToString();
            }

            bool havefile = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", ModuleIndex);

            if (havefile)
            {
                byte[] characters = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", ModuleIndex, "FILECONTENT", 10240);

                // The stored layout bytes are read as UTF-8 text and loaded into the empty
                // main/sub structure that NormUtility.GetMainSubUIStruct supplies.
                string deserializedata = Encoding.UTF8.GetString(characters);
                
                DataSet ds = NormUtility.GetMainSubUIStruct();
                ds = NormUtility.DeSerialize(ds, deserializedata);
                List<string> lst_code = new List<string>();
                // Sheet codes from MAINSHEETS come first and SUBSHEETS after. Blank codes are
                // skipped, and each code is quote-escaped.
                foreach (DataRow dr in ds.Tables["MAINSHEETS"].Rows)
                {
                    string code = dr["UISHEETS"].ToString();
                    if (!string.IsNullOrEmpty(code))
                    {
                        lst_code.Add(QuoteSqlValue(code));
                    }
                }
                foreach (DataRow dr in ds.Tables["SUBSHEETS"].Rows)
                {
                    string name = dr["UISHEETS"].ToString();
                    if (!string.IsNullOrEmpty(name))
                    {
                        lst_code.Add(QuoteSqlValue(name));
                    }
                }
                // Together with the quotes written around it, the join builds the IN list.
                // Example: codes A and B'C give in('A','B''C').
                string codes = string.Join("','", lst_code.ToArray());
                StringBuilder sb = new StringBuilder();
                sb.Append("select TableName,Description from sys_norm_input where id in('");
                sb.Append(codes);
                sb.Append("')");

                DataTable Tables = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sb.ToString() }) as DataTable;
                List<string> TableName = new List<string>();
                foreach (DataRow dr in Tables.Rows)
                {
                    TableName.Add(dr["TableName"].ToString());
                }

                foreach (DataRow dr in Tables.Rows)
                {
                    TableInfo item = new TableInfo();
                    item.Name =  dr["TableName"].ToString();
                    item.Text = dr["Description"].ToString();
                    result.Add(item);
                }
            }
            else
            {
                DataLabel.ForeColor = Color.Blue;
                DataLabel.Text = "说明：模块  ‘" + this.GetModuleSheetName(ModuleCode) + "’ 没有定义。";
                System.Media.SystemSounds.Beep.Play();
            }
            return result;
        }

        /// <summary>
        /// For each table of the module, takes that table's column rows from the second table of
        /// Cache.TableDictionary and adds them to the data sheet. Tables reported as missing are
        /// listed in DataLabel. The success message is shown only when at least one table was found
        /// and none was missing.
        /// </summary>
        private void InitDynamicTrees(string ModuleIndex, string ModuleName)
        {
            List<TableInfo> TableInfos = GetModuleSheets(ModuleIndex);
            List<string> NonExistTable = new List<string>();
            foreach (TableInfo tableinfo in TableInfos)
            {
                System.Data.DataRow[] Rows = Cache.TableDictionary.Tables[1].Select("TableName='" + tableinfo.Name + "'");
                if (Rows != null && Rows.Length > 0)
                {
                    InsertDataConditions(DataSpread_Sheet1, tableinfo.Name, tableinfo.Text, Rows);
                }
                else
                {
                    NonExistTable.Add(tableinfo.Text);
                }
            }

            if (NonExistTable.Count > 0)
            {
                string text = "说明：没有定义的表：" + string.Join(",", NonExistTable.ToArray());
                DataLabel.ForeColor = Color.Blue;
                DataLabel.Text = text;
                System.Media.SystemSounds.Beep.Play();
            }
            else
            {
                if (TableInfos.Count > 0)
                {
                    DataLabel.ForeColor = Color.Black;
                    DataLabel.Text = "说明：初始化完成。";
                }
            }
        }

        /// <summary>
        /// Inserts one sheet row per column row, at index 0, so each table's block goes above the
        /// ones added before it and the starting blank row ends up last. Example: table A with 3
        /// columns, then table B with 2, leaves B in rows 0-1, A in rows 2-4 and the blank row at
        /// 5. Column 0 of the new block is spanned so the table description shows once.
        /// </summary>
        private void InsertDataConditions(FarPoint.Win.Spread.SheetView sheetView, string TableName, string TableDescription, System.Data.DataRow[] Rows)
        {
            NormCellType CellType = null;

            if (Rows != null && Rows.Length > 0)
            {
                sheetView.Rows.Add(0, Rows.Length);
                for (int i = 0; i < Rows.Length; i++)
                {
                    // CellTagInfo is a value type (built with default), so each cell gets its own
                    // copy. It marks the cell as a row condition of this table and column.
                    CellTagInfo CellTag = default(CellTagInfo);
                    CellTag.CatlogCode = TableName;
                    CellTag.ItemTypeFlag = "@Row";
                    CellTag.ItemCode = Rows[i]["ColName"].ToString();
                    sheetView.Cells[i, 0].Text = TableDescription;
                    sheetView.Cells[i, 1].Tag = CellTag;
                    sheetView.Cells[i, 1].Text = BizCommon.GetColDesc(TableName, Rows[i]["ColName"].ToString());

                    // Each condition cell gets its own NormCellType bound to Table.Column, so its
                    // editor works on that column.
                    CellType = new NormCellType();
                    CellType.BindColumns = TableName + "." + Rows[i]["ColName"].ToString();
                    sheetView.Cells[i, 2].CellType = CellType;
                }
                sheetView.AddSpanCell(0, 0, Rows.Length, 1);
            }
            else
            {
                // A table with no column rows still gets one row showing its description.
                sheetView.Rows.Add(0, 1);
                sheetView.Cells[0, 0].Text = TableDescription;
            }
        }

        /// <summary>
        /// Sets up the five-column data-rights sheet: sheet name, column name, condition, and two
        /// button columns. Protection is switched on but only the first two columns are locked, so
        /// the condition and button columns stay usable.
        /// </summary>
        private void InitDataAuthConfigration()
        {
            //清空记录
            DataSpread_Sheet1.Rows.Count = 1;
            DataSpread_Sheet1.Columns.Count = 5;
            DataSpread_Sheet1.Columns[0].Label = "表单名称";
            DataSpread_Sheet1.Columns[1].Label = "列名称";
            DataSpread_Sheet1.Columns[2].Label = "条件项";
            DataSpread_Sheet1.Columns[3].Label = " ";
            DataSpread_Sheet1.Columns[4].Label = " ";
            DataSpread_Sheet1.Columns[0].Width = 100;
            DataSpread_Sheet1.Columns[1].Width = 100;
            DataSpread_Sheet1.Columns[2].Width = 100;
            DataSpread_Sheet1.Columns[3].Width = 40;
            DataSpread_Sheet1.Columns[4].Width = 40;

            DataSpread_Sheet1.Columns[0].Tag = "@Sheet";
            DataSpread_Sheet1.Columns[1].Tag = "@Sheet_Column";
            DataSpread_Sheet1.Columns[2].Tag = "@Condition";
            DataSpread_Sheet1.Columns[3].Tag = "@AddButton";
            DataSpread_Sheet1.Columns[4].Tag = "@DelButton";

            DataSpread_Sheet1.Columns[0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            DataSpread_Sheet1.Columns[0].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            DataSpread_Sheet1.Columns[1].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            DataSpread_Sheet1.Columns[1].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            DataSpread_Sheet1.Columns[2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            DataSpread_Sheet1.Columns[2].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            DataSpread_Sheet1.Protect = true;
            DataSpread_Sheet1.Columns[0].Locked = true;
            DataSpread_Sheet1.Columns[1].Locked = true;
        }
        #endregion
        #region 列权限

        /// <summary>
        /// Like GetModuleSheetName, but searches the module tree on the column page.
        /// </summary>
        private string GetModuleTableName(string ModuleIndex)
        {
            foreach (TreeNode node1 in ColumnTreeView1.Nodes[0].Nodes)
            {
                foreach (TreeNode node2 in node1.Nodes)
                {
                    if (node2.Tag != null && node2.Tag.ToString() == ModuleIndex)
                        return node2.Text;
                }
            }
            return "";
        }

        /// <summary>
        /// Same lookup chain as GetModuleSheets: module name from SYS_SOLCONTENT, then the layout
        /// from SYS_NORM_INPUTRUN, then table names and descriptions from sys_norm_input. Here the
        /// result fills the column-rights sheet.
        /// </summary>
        public List<TableInfo> GetModuleTables(string ModuleIndex)
        {
            List<TableInfo> result = new List<TableInfo>();
            string ModuleCode = ModuleIndex;
            string sql = "select name from SYS_SOLCONTENT where id = '" + QuoteSqlValue(ModuleIndex) + "'";
            object obj = DACClient.ExcuteScalar(sql);
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
            {
                MessageBoxs.ShowWarningMessage("说明：模块  ‘" + this.GetModuleSheetName(ModuleIndex) + "’ 没有定义。");
                return result;
            }
            else
            {
                ModuleIndex = obj.ToString();
            }

            bool havefile = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", ModuleIndex);
            if (havefile)
            {
                byte[] characters = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", ModuleIndex, "FILECONTENT", 10240);
                string deserializedata = Encoding.UTF8.GetString(characters);

                DataSet ds = NormUtility.GetMainSubUIStruct();
                ds = NormUtility.DeSerialize(ds, deserializedata);
                List<string> lst_code = new List<string>();
                foreach (DataRow dr in ds.Tables["MAINSHEETS"].Rows)
                {
                    string code = dr["UISHEETS"].ToString();
                    if (!string.IsNullOrEmpty(code))
                    {
                        lst_code.Add(QuoteSqlValue(code));
                    }
                }
                foreach (DataRow dr in ds.Tables["SUBSHEETS"].Rows)
                {
                    string name = dr["UISHEETS"].ToString();
                    if (!string.IsNullOrEmpty(name))
                    {
                        lst_code.Add(QuoteSqlValue(name));
                    }
                }
                string codes = string.Join("','", lst_code.ToArray());
                StringBuilder sb = new StringBuilder();
                sb.Append("select TableName,Description from sys_norm_input where id in('");
                sb.Append(codes);
                sb.Append("')");

                DataTable Tables = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sb.ToString() }) as DataTable;
                TableInfo item = null;
                foreach (DataRow dr in Tables.Rows)
                {
                    string tablecaption = dr["Description"].ToString();
                    string tablecode = dr["TableName"].ToString();

                    item = new TableInfo();
                    item.Name = tablecode;
                    item.Text = tablecaption;
                    result.Add(item);
                }
            }
            else
            {
                ColumnLabel.ForeColor = Color.Blue;
                ColumnLabel.Text = "说明：模块  ‘" + GetModuleTableName(ModuleCode) + "’ 没有定义。";
                System.Media.SystemSounds.Beep.Play();
            }
            return result;
        }

        private void InitModuleTables(string ModuleIndex, string ModuleName)
        {
            // Same flow as InitDynamicTrees, except that each table's column rows are written to
            // the column-rights sheet through InsertColumnCatlogAndColumn.
            List<TableInfo> TableInfos = GetModuleTables(ModuleIndex);
            List<string> NonExistTable = new List<string>();
            foreach (TableInfo item in TableInfos)
            {
                string tablecaption = item.Text;
                string tablecode = item.Name;
                System.Data.DataRow[] Rows = Cache.TableDictionary.Tables[1].Select("TableName='" + tablecode + "'");
                if (Rows != null && Rows.Length > 0)
                {
                    InsertColumnCatlogAndColumn(ColumnSpread_Sheet1, tablecode, tablecaption, Rows);
                }
                else
                {
                    NonExistTable.Add(tablecaption);
                }
            }

            if (NonExistTable.Count > 0)
            {
                string text = "说明：没有定义的表：" + string.Join(",", NonExistTable.ToArray());
                ColumnLabel.ForeColor = Color.Blue;
                ColumnLabel.Text = text;
                System.Media.SystemSounds.Beep.Play();
            }
            else
            {
                if (TableInfos.Count > 0)
                {
                    ColumnLabel.ForeColor = Color.Black;
                    ColumnLabel.Text = "说明：初始化完成。";
                }
            }
        }

        /// <summary>
        /// Column-page module click. ColumnTreeView holds grantees and ColumnTreeView1 holds
        /// modules. The tables are loaded first, then ColumnAuthManager loads the grantee's rights.
        /// LoadDefaultAuths is then called with the same Selection. At the end the cursor is placed
        /// on the third column.
        /// </summary>
        private void ColumnTreeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ColumnSpread_Sheet1.Rows.Count = 1;
            this.ColumnSpread_Sheet1.Cells[0, 0].ResetText();
            this.ColumnSpread_Sheet1.Cells[0, 1].ResetText();
            if (ColumnTreeView.SelectedNode == null || ColumnTreeView.SelectedNode.Parent == null)
            {
                ColumnLabel.ForeColor = Color.Black;
                ColumnLabel.Text = "说明：请选择一个授权对象。";
                System.Media.SystemSounds.Beep.Play();
                return;
            }
            if (e.Node.Tag != null && e.Node.Level == 2)
            {
                string ModuleIndex = e.Node.Tag.ToString();
                string ModuleName = e.Node.Text;
                this.InitModuleTables(ModuleIndex, ModuleName);
                Selection selection = ColumnTreeView.SelectedNode.Tag as Selection;
                this.ColumnAuthManager.InitAuthInfo(selection.TypeFlag, selection.Value, ModuleIndex);

                LoadDefaultAuths(selection);
            }
            else
            {
                ColumnLabel.ForeColor = Color.Black;
                ColumnLabel.Text = "说明：请选择一个模块。";
                System.Media.SystemSounds.Beep.Play();
            }
            ColumnSpread_Sheet1.SetActiveCell(0, 2);
        }
        #endregion
    }
}
