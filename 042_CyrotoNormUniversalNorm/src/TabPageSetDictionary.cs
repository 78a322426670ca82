/*
 * Builds a dictionary editor from the SYS_DICTIONARY table: on load, each class header row
 * (PARENTCODE and CODE both null or empty) becomes a tab whose Tag holds its CODECLASS. Selecting
 * a tab puts a fresh tree on it, loads that class's header rows into the shared field dt and lists
 * them under a fixed root node. Clicking a node rebuilds its children from BizCommon.GetDataTable
 * and, on a right click, enables only the menu items that fit the node's depth. Add and edit open
 * frmDicEdit on the current tree, while deletes call the DeleteDic service and then prune dt and
 * the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    public class TabPageSetDictionary : Cyroto.Bases.CyrotoForm
    {
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem 添加类别AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改类别MToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除类别DToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 添加字典项AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改字典项MToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除字典项DToolStripMenuItem;
        private System.Windows.Forms.ImageList iml;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Submit;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Replaced every time a tab is selected, so it always refers to the tree on the current
        /// tab, which the edit dialogs and delete handlers act on.
        /// </summary>
        private System.Windows.Forms.TreeView tvwDic;
        private System.Windows.Forms.TabControl mainsmartTabControl;
        /// <summary>
        /// Holds the header rows of the current tab's class, reloaded by the tab handler and pruned
        /// by both delete handlers.
        /// </summary>
        System.Data.DataTable dt = new DataTable();
        private System.ComponentModel.IContainer components = null;

        public TabPageSetDictionary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK only closes the dialog: deletions already went to the service when their menu item
        /// ran, so nothing is written here.
        /// </summary>
        private void btn_Submit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Any exception ends the loop and is shown in a message box, leaving whatever tabs were
        /// added so far.
        /// </summary>
        private void TabPageSetDictionary_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable dt_Source = new DataTable();
                dt_Source = Cyroto.Client.BizCommon.GetDataTable();
                string Sql;
                // The type name is lowercased, so any casing of "sqlite" takes the plain LENGTH
                // branch; every other database gets the ODBC escape {fn LENGTH(...)}.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.DataBaseType.ToLower() != "sqlite")
                {
                    Sql = "select * from SYS_DICTIONARY where (PARENTCODE IS NULL AND CODE IS NULL) or ({fn LENGTH(PARENTCODE)} <=0 AND {fn LENGTH(CODE)} <= 0) ";
                    dt_Source = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql }) as DataTable;
                }
                else
                {
                    Sql = "select * from SYS_DICTIONARY where (PARENTCODE IS NULL AND CODE IS NULL) or (LENGTH(PARENTCODE) <=0 AND LENGTH(CODE) <= 0) ";
                    dt_Source = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql }) as DataTable;
                } 
                // An empty filter keeps every row, sorted by QUICKINPUT ascending, so tab order
                // follows that column.
                DataRow[] drs = dt_Source.Select("", "QUICKINPUT ASC");
                for (int i = 0; i < drs.Length; i++)
                {
                    TabPage fatab = new TabPage();
                    fatab.Name = "faTabStripItem" + i.ToString();
                    fatab.TabIndex = i;
                    fatab.Text = drs[i]["description"].ToString();
                    // The tab handler reads this CODECLASS back to filter the rows for the tab.
                    fatab.Tag = drs[i]["CODECLASS"].ToString();
                    fatab.Location = new System.Drawing.Point(4, 21);
                    fatab.Padding = new System.Windows.Forms.Padding(3);
                    fatab.UseVisualStyleBackColor = true;
                    mainsmartTabControl.Controls.Add(fatab);
                }
                // When SelectedIndex is already 0, setting it raises no SelectedIndexChanged, so
                // the handler is called directly to build the first tab's tree.
                mainsmartTabControl.SelectedIndex = 0;
                mainsmartTabControl_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text);
            }
        }

        //类别添加
        private void 添加类别AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes the current tab's tree and a mode text to frmDicEdit, shown modally.
            Cyroto.Client.DicDesigner.frmDicEdit fde = new Cyroto.Client.DicDesigner.frmDicEdit(this.tvwDic, "添加类别");
            fde.ShowDialog();
            fde.Dispose();
        }
        //类别修改
        private void 修改类别MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cyroto.Client.DicDesigner.frmDicEdit fde = new Cyroto.Client.DicDesigner.frmDicEdit(this.tvwDic, "修改类别");
            fde.ShowDialog();
            fde.Dispose();
        }
        //类别删除
        private void 删除类别DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // This item is enabled only for level-1 nodes, whose Selection.Flag holds the
                // CODECLASS.
                Selection sel = (Selection)tvwDic.SelectedNode.Tag;
                // Only the class code is sent here, whereas deleting an entry sends its code,
                // class and length.
                object objTemp = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteDic", new object[] { sel.Flag });
                // Drops every cached row of the class, e.g. Flag "A1" removes all rows with
                // CODECLASS 'A1'.
                DataRow[] drs = dt.Select("CODECLASS = '" + sel.Flag + "'");
                for (int i = drs.Length - 1; i >= 0; i--)
                {
                    drs[i].Delete();
                }
                // Commits the Delete marks so the rows actually leave dt.
                dt.AcceptChanges();
                // Reached only if the service call and pruning did not throw; otherwise the catch
                // skips this and the node stays in the tree.
                tvwDic.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //字典项添加
        private void 添加字典项AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cyroto.Client.DicDesigner.frmDicEdit fde = new Cyroto.Client.DicDesigner.frmDicEdit(this.tvwDic, "添加字典项");
            fde.ShowDialog();
            fde.Dispose();
        }
        //字典项修改
        private void 修改字典项MToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cyroto.Client.DicDesigner.frmDicEdit fde = new Cyroto.Client.DicDesigner.frmDicEdit(this.tvwDic, "修改字典项");
            fde.ShowDialog();
            fde.Dispose();
        }
        //字典项删除
        private void 删除字典项DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Selection sel = (Selection)tvwDic.SelectedNode.Tag;
                // Length is sent as text, next to the entry code and its class.
                object objTemp = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "DeleteDic", new object[] { sel.Code, sel.Flag, sel.Length.ToString() });
                // A prefix match on CODE within the class: code "01" matches "01", "0102" and
                // "010203".
                DataRow[] drs = dt.Select("CODECLASS = '" + sel.Flag + "' and CODE like '" + sel.Code + "%'");
                for (int i = drs.Length - 1; i >= 0; i--)
                {
                    drs[i].Delete();
                }
                dt.AcceptChanges();
                tvwDic.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Lists the header rows of the selected tab's class under a single root node, one level-1
        /// node per row.
        /// </summary>
        private void mainsmartTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.mainsmartTabControl.SelectedTab != null)
            { 
                // A new tree is built on every call and added to the selected tab.
                this.tvwDic = new System.Windows.Forms.TreeView();
                this.tvwDic.ContextMenuStrip = this.popMenu;
                this.tvwDic.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tvwDic.Location = new System.Drawing.Point(1, 20);
                this.tvwDic.Name = "tvwDic";
                this.tvwDic.Size = new System.Drawing.Size(683, 300);
                this.tvwDic.TabIndex = 0;
                this.tvwDic.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwDic_NodeMouseClick);
                // 页上只留这棵树：载入时本方法会运行两次（Mono 选中第一页的事件和直接调用），先加的树会盖住后加的
                this.mainsmartTabControl.SelectedTab.Controls.Clear();
                this.mainsmartTabControl.SelectedTab.Controls.Add(this.tvwDic);
                string strClassCode = this.mainsmartTabControl.SelectedTab.Tag.ToString();
                tvwDic.Nodes.Clear();
                // The node click handler recognises the root by this exact text.
                TreeNode node = new TreeNode("快捷字典列表", 0, 0);
                tvwDic.Nodes.Add(node);
                string Sql;
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.DataBaseType.ToLower() != "sqlite")
                {
                    // Single quotes are doubled for the SQL literal, e.g. class O'K becomes
                    // 'O''K'.
                    Sql = "select * from SYS_DICTIONARY where ((PARENTCODE IS NULL AND CODE IS NULL) or ({fn LENGTH(PARENTCODE)} <=0 AND {fn LENGTH(CODE)} <= 0))  AND CODECLASS = '" + strClassCode.Replace("'", "''") + "'";
                    // The result replaces the field dt, so the delete handlers work on this
                    // class's rows.
                    dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql }) as DataTable;
                }
                else
                {
                    Sql = "select * from SYS_DICTIONARY where ((PARENTCODE IS NULL AND CODE IS NULL) or (LENGTH(PARENTCODE) <=0 AND LENGTH(CODE) <= 0))  AND CODECLASS = '" + strClassCode.Replace("'", "''") + "'";
                    dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql }) as DataTable;
                }
                DataRow[] drs = dt.Select("", "QUICKINPUT ASC");
                for (int j = 0; j < drs.Length; j++)
                {
                    string description = drs[j]["description"].ToString();
                    TreeNode node1 = new TreeNode(description, 1, 1);
                    node.Nodes.Add(node1);
                    Selection sel = new Selection();
                    // An empty Code marks a category node, so a click on it loads the class's
                    // top-level entries.
                    sel.Code = "";
                    sel.Flag = drs[j]["CODECLASS"].ToString();
                    sel.Value1 = "";
                    sel.Description = drs[j]["DESCRIPTION"].ToString();
                    sel.ID = drs[j]["ID"].ToString();
                    node1.Tag = sel;
                }
                tvwDic.ExpandAll();
            }
            
        }

        /// <summary>
        /// Rebuilds the clicked node's children, then, on a right click, shows the menu with the
        /// items that fit the node's level.
        /// </summary>
        private void tvwDic_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {             
                // This local table hides the field dt, so child rows come from
                // BizCommon.GetDataTable, not from the cached class rows.
                DataTable dt = null;
                dt = Cyroto.Client.BizCommon.GetDataTable();
                TreeNode node = e.Node;
                if (e.Button == MouseButtons.Right)
                {
                    node.TreeView.SelectedNode = node;
                }
                Cyroto.Client.Selection sel = (Cyroto.Client.Selection)node.Tag;               
                if (node.Text == "快捷字典列表")
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        // At the root, only item 0 (add category) stays enabled.
                        this.popMenu.Show(node.TreeView, e.X, e.Y);
                        this.popMenu.Items[0].Enabled = true;
                        for (int i = 1; i < this.popMenu.Items.Count; i++)
                        {
                            this.popMenu.Items[i].Enabled = false;
                        }
                    }
                    return;
                }
                // A node whose Code, Value and Value2 are all empty is a category; any other node
                // is an entry.
                if ((sel.Code.Length == 0 || sel.Code == "") && (sel.Value.Length == 0 || sel.Value == "") && (sel.Value2.Length == 0 || sel.Value2 == ""))
                {
                    // Children are cleared and rebuilt on every click, so they show the table as
                    // it is now.
                    node.Nodes.Clear();
                    // Top-level entries of a class have no PARENTCODE but do have a CODE.
                    DataRow[] drs = dt.Select("CODECLASS = '" + sel.Flag + "' AND PARENTCODE IS NULL AND CODE IS NOT NULL", "QUICKINPUT ASC");
                    for (int j = 0; j < drs.Length; j++)
                    {
                        string description = drs[j]["description"].ToString();
                        TreeNode node1 = new TreeNode(description, 2, 2);
                        node.Nodes.Add(node1);
                        Cyroto.Client.Selection sel1 = new Cyroto.Client.Selection();
                        sel1.Code = drs[j]["CODE"].ToString();
                        sel1.Description = drs[j]["DESCRIPTION"].ToString();
                        // int.Parse throws on an empty or non-numeric LENGTH; the catch then
                        // leaves the children added so far.
                        sel1.Length = int.Parse(drs[j]["LENGTH"].ToString());
                        sel1.Flag = drs[j]["CODECLASS"].ToString();
                        sel1.Value = drs[j]["QUICKINPUT"].ToString();
                        sel1.Value1 = drs[j]["CANANYLEVEL"].ToString();
                        sel1.Value2 = "";
                        sel1.ID = drs[j]["ID"].ToString();
                        node1.Tag = sel1;
                    }
                }
                else
                {
                    node.Nodes.Clear();
                    // Lists direct children, e.g. an entry with code "01" lists the rows whose
                    // PARENTCODE is '01'.
                    DataRow[] drs = dt.Select("CODECLASS = '" + sel.Flag + "' AND PARENTCODE = '" + sel.Code + "'", "QUICKINPUT ASC");
                    for (int j = 0; j < drs.Length; j++)
                    {
                        string description = drs[j]["description"].ToString();
                        TreeNode node1 = new TreeNode(description, 2, 2);
                        node.Nodes.Add(node1);
                        Cyroto.Client.Selection sel1 = new Cyroto.Client.Selection();
                        sel1.Code = drs[j]["CODE"].ToString();
                        sel1.Description = drs[j]["DESCRIPTION"].ToString();
                        sel1.Length = int.Parse(drs[j]["LENGTH"].ToString());
                        sel1.Flag = drs[j]["CODECLASS"].ToString();
                        sel1.Value = drs[j]["QUICKINPUT"].ToString();
                        sel1.Value1 = drs[j]["CANANYLEVEL"].ToString();
                        sel1.Value2 = drs[j]["PARENTCODE"].ToString();
                        sel1.ID = drs[j]["ID"].ToString();
                        node1.Tag = sel1;
                    }
                }

                // Menu indexes follow the order set in InitializeComponent: 0 to 2 are category
                // items, 3 is the separator (never toggled), 4 to 6 are entry items.
                if (e.Button == MouseButtons.Right)
                { 
                    this.popMenu.Show(node.TreeView, e.X, e.Y);
                    // A category allows editing or deleting itself and adding an entry, but not
                    // editing or deleting entries.
                    if (e.Node.Level == 1)
                    {
                        this.popMenu.Items[0].Enabled = false;
                        this.popMenu.Items[5].Enabled = false;
                        this.popMenu.Items[6].Enabled = false;
                        this.popMenu.Items[1].Enabled = true;
                        this.popMenu.Items[2].Enabled = true;
                        this.popMenu.Items[4].Enabled = true;
                    }
                    else
                    { 
                        // Deeper nodes allow only the entry items: add, edit and delete.
                        this.popMenu.Items[0].Enabled = false;
                        this.popMenu.Items[1].Enabled = false;
                        this.popMenu.Items[2].Enabled = false;
                        this.popMenu.Items[4].Enabled = true;
                        this.popMenu.Items[5].Enabled = true;
                        this.popMenu.Items[6].Enabled = true;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of items added to popMenu fixes the indexes the node click handler enables and
        /// disables.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加类别AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改类别MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除类别DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.添加字典项AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改字典项MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除字典项DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iml = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Submit = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.mainsmartTabControl = new System.Windows.Forms.TabControl();
            this.popMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加类别AToolStripMenuItem,
            this.修改类别MToolStripMenuItem,
            this.删除类别DToolStripMenuItem,
            this.toolStripMenuItem1,
            this.添加字典项AToolStripMenuItem,
            this.修改字典项MToolStripMenuItem,
            this.删除字典项DToolStripMenuItem});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(149, 142);
            // 
            // 添加类别AToolStripMenuItem
            // 
            this.添加类别AToolStripMenuItem.Name = "添加类别AToolStripMenuItem";
            this.添加类别AToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.添加类别AToolStripMenuItem.Text = "添加类别[&A]";
            this.添加类别AToolStripMenuItem.Click += new System.EventHandler(this.添加类别AToolStripMenuItem_Click);
            // 
            // 修改类别MToolStripMenuItem
            // 
            this.修改类别MToolStripMenuItem.Name = "修改类别MToolStripMenuItem";
            this.修改类别MToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.修改类别MToolStripMenuItem.Text = "修改类别[&M]";
            this.修改类别MToolStripMenuItem.Click += new System.EventHandler(this.修改类别MToolStripMenuItem_Click);
            // 
            // 删除类别DToolStripMenuItem
            // 
            this.删除类别DToolStripMenuItem.Name = "删除类别DToolStripMenuItem";
            this.删除类别DToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.删除类别DToolStripMenuItem.Text = "删除类别[&D]";
            this.删除类别DToolStripMenuItem.Click += new System.EventHandler(this.删除类别DToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
            // 
            // 添加字典项AToolStripMenuItem
            // 
            this.添加字典项AToolStripMenuItem.Name = "添加字典项AToolStripMenuItem";
            this.添加字典项AToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.添加字典项AToolStripMenuItem.Text = "添加字典项[&A]";
            this.添加字典项AToolStripMenuItem.Click += new System.EventHandler(this.添加字典项AToolStripMenuItem_Click);
            // 
            // 修改字典项MToolStripMenuItem
            // 
            this.修改字典项MToolStripMenuItem.Name = "修改字典项MToolStripMenuItem";
            this.修改字典项MToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.修改字典项MToolStripMenuItem.Text = "修改字典项[&M]";
            this.修改字典项MToolStripMenuItem.Click += new System.EventHandler(this.修改字典项MToolStripMenuItem_Click);
            // 
            // 删除字典项DToolStripMenuItem
            // 
            this.删除字典项DToolStripMenuItem.Name = "删除字典项DToolStripMenuItem";
            this.删除字典项DToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.删除字典项DToolStripMenuItem.Text = "删除字典项[&D]";
            this.删除字典项DToolStripMenuItem.Click += new System.EventHandler(this.删除字典项DToolStripMenuItem_Click);
            // 
            // iml
            // 
            this.iml.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.iml.ImageSize = new System.Drawing.Size(16, 16);
            this.iml.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(685, 409);
            this.panel1.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.mainsmartTabControl);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 28);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(685, 321);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btn_Cancel);
            this.panel3.Controls.Add(this.btn_Submit);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 349);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(685, 60);
            this.panel3.TabIndex = 1;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(585, 20);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Submit
            // 
            this.btn_Submit.Location = new System.Drawing.Point(490, 20);
            this.btn_Submit.Name = "btn_Submit";
            this.btn_Submit.Size = new System.Drawing.Size(75, 23);
            this.btn_Submit.TabIndex = 0;
            this.btn_Submit.Text = "确定";
            this.btn_Submit.UseVisualStyleBackColor = true;
            this.btn_Submit.Click += new System.EventHandler(this.btn_Submit_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(685, 28);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "字典列表(点击右键进行设计)";
            // 
            // mainsmartTabControl
            // 
            this.mainsmartTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainsmartTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainsmartTabControl.Multiline = true;
            this.mainsmartTabControl.Name = "mainsmartTabControl";
            this.mainsmartTabControl.SelectedIndex = 0;
            this.mainsmartTabControl.Size = new System.Drawing.Size(685, 321);
            this.mainsmartTabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.mainsmartTabControl.TabIndex = 0;
            this.mainsmartTabControl.SelectedIndexChanged += new System.EventHandler(this.mainsmartTabControl_SelectedIndexChanged);
            // 
            // TabPageSetDictionary
            // 
            this.AcceptButton = this.btn_Submit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(685, 409);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TabPageSetDictionary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "字典配置器";
            this.Load += new System.EventHandler(this.TabPageSetDictionary_Load);
            this.popMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
