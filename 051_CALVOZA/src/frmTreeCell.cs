/*
 * Drives a spreadsheet-style voucher form for intermediate measurement records stored in
 * biz_msp_middlems. Six list trees sit on bottom tabs, and the active tab sets CurrentNode and the
 * grid's table name. Double-clicking a node passes through CheckTreeNode, which yields list type,
 * contract number and list project; those values query the table, and SetValues fills the sheet
 * header and rebuilds its reference cells. A non-empty cellInputControl1.ID marks the open
 * voucher, and while it is set every sheet selection change calls SaveUpdate, which copies tagged
 * cells into the voucher row and sends only the changed rows to the service. LoadToolBar picks the
 * audit column from the user's role code, the audit button writes it, and the transfer button
 * sends fully audited rows onward.
 */
using System;
using System.Collections;
using System.Data;

using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using Cyroto.Common;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using IS.VELVETO.WinUI.DataExpress.Grid;

namespace CALVOZA
{
    /// <summary>
    /// 树形风格样例.
    /// </summary>
    public class frmTreeCell : CellRunTime.frmTreeCell, IBizVoucher
    {
        /// <summary>
        /// Each handler is removed before it is added, so it stays attached exactly once. Removing
        /// a handler that is not attached does nothing in .NET.
        /// </summary>
        public frmTreeCell()
        {
            this.GUID = "";
            this.Text = "中间计量单";
            this.cellInputControl1.Cell.Cell.SelectionChanged -= new FarPoint.Win.Spread.SelectionChangedEventHandler(Cell_SelectionChanged);
            this.cellInputControl1.Cell.Cell.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(Cell_SelectionChanged);
            this.cellInputControl1.Cell.Cell.Change -= new FarPoint.Win.Spread.ChangeEventHandler(Cell_Change);
            this.cellInputControl1.Cell.Cell.Change += new FarPoint.Win.Spread.ChangeEventHandler(Cell_Change);
            this.isSelectAll = false;
        }

        #region IBizVoucher 成员

        /// <summary>
        /// This fixed view identifier is the only argument Start passes to the base class.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "89e81b74-610f-4894-90d9-2e5daeb930e6";
            }
        }

        /// <summary>
        /// The caller's args are ignored, and the base start receives a one-element array holding
        /// ViewID.
        /// </summary>
        public override void Start(object[] args)
        {

            object[] var = new object[] { this.ViewID };
            base.Start(var);

        }

        /// <summary>
        /// Returns the form's own Hashtable. SetValues gives this table to the list-project
        /// reference cell it creates.
        /// </summary>
        public virtual Hashtable CacheTbl
        {
            get
            {
                return ht;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components is disposed only when it has been created, so a form that never ran
        /// InitializeComponent still disposes through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计器支持所需的方法 - 不要使用代码编辑器修改

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmTreeCell";
        }

        #endregion

        /// <summary>
        /// The six trees are created with the form and each gets its own tab in LoadLeftTree. Their
        /// tab order (0 through 5) is the index order that tbC_SelectedIndexChanged switches on.
        /// </summary>
        System.Windows.Forms.TreeView tvwList = new System.Windows.Forms.TreeView();           // 原始清单树 
        System.Windows.Forms.TreeView tvwChglist = new System.Windows.Forms.TreeView();        // 变更清单树 
        System.Windows.Forms.TreeView tvwDaylist = new System.Windows.Forms.TreeView();        // 计日工清单树 
        System.Windows.Forms.TreeView tvwDdctlist = new System.Windows.Forms.TreeView();       // 扣缓支清单树 
        System.Windows.Forms.TreeView tvwSublist = new System.Windows.Forms.TreeView();        // 增补清单树 
        System.Windows.Forms.TreeView tvwSuplist = new System.Windows.Forms.TreeView();        // 额外清单树 
        /// <summary>
        /// This tab control hosts the six tree pages and replaces whatever panTree held before.
        /// </summary>
        System.Windows.Forms.TabControl tbC = new System.Windows.Forms.TabControl();          // 选择清单树 
        /// <summary>
        /// CurrentNode holds the root node of the active tab's tree. CheckTreeNode reads only its
        /// TreeView (the selected node and the first root), so the node itself serves as a handle
        /// to the tree. A tab index outside 0–5 sets it to null.
        /// </summary>
        System.Windows.Forms.TreeNode CurrentNode = new System.Windows.Forms.TreeNode();

        /// <summary>
        /// 加载界面.
        /// </summary>
        public override void LoadUI()
        {
            // The trees are built first because SetDock docks panTree, which LoadLeftTree has just
            // filled. The double-click and tab handlers are wired last, after every tree and tab
            // exists.
            LoadLeftTree();
            SetMainMenu();
            SetToolBar();
            SetLeftTreeContextMenu();
            SetMainContextmenu();
            LoadCell();
            // The grid's serialized state goes straight back into the base deserializer before the
            // panels are docked.
            base.GridDeSerialize(base.GridSerialize());
            SetDock();
            tvwList.NodeMouseDoubleClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwList_NodeMouseDoubleClick);
            tvwList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwList_NodeMouseDoubleClick);
            tvwChglist.NodeMouseDoubleClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwChglist_NodeMouseDoubleClick);
            tvwChglist.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwChglist_NodeMouseDoubleClick);
            tvwDaylist.NodeMouseDoubleClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwDaylist_NodeMouseDoubleClick);
            tvwDaylist.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwDaylist_NodeMouseDoubleClick);
            tvwDdctlist.NodeMouseDoubleClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwDdctlist_NodeMouseDoubleClick);
            tvwDdctlist.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwDdctlist_NodeMouseDoubleClick);
            tvwSublist.NodeMouseDoubleClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwSublist_NodeMouseDoubleClick);
            tvwSublist.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwSublist_NodeMouseDoubleClick);
            // The extra-list tree is attached to the double-click event like the others, even
            // though its handler is named for a click.
            tvwSuplist.NodeMouseDoubleClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwSuplist_NodeMouseClick);
            tvwSuplist.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tvwSuplist_NodeMouseClick);
            tbC.SelectedIndexChanged -= new EventHandler(tbC_SelectedIndexChanged);
            tbC.SelectedIndexChanged += new EventHandler(tbC_SelectedIndexChanged);
        }

        /// <summary>
        /// 装载左边的Tree.
        /// </summary>
        public virtual void LoadLeftTree()
        {
            //原始清单
            tvwList.Dock = System.Windows.Forms.DockStyle.Fill;
            // Each tab page holds one tree filled to its size. The page text is only a caption;
            // list types are resolved from the tree's root-node text, not from the tab.
            System.Windows.Forms.TabPage tabPage1 = new System.Windows.Forms.TabPage();
            tabPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage1.Text = "原始清单树";
            tabPage1.Controls.Add(tvwList);
            //变更清单
            tvwChglist.Dock = System.Windows.Forms.DockStyle.Fill;
            System.Windows.Forms.TabPage tabPage2 = new System.Windows.Forms.TabPage();
            tabPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage2.Text = "变更清单树";
            tabPage2.Controls.Add(tvwChglist);
            //计日工清单
            tvwDaylist.Dock = System.Windows.Forms.DockStyle.Fill;
            System.Windows.Forms.TabPage tabPage3 = new System.Windows.Forms.TabPage();
            tabPage3.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage3.Text = "记日工清单树";
            tabPage3.Controls.Add(tvwDaylist);
            //扣缓支清单
            tvwDdctlist.Dock = System.Windows.Forms.DockStyle.Fill;
            System.Windows.Forms.TabPage tabPage4 = new System.Windows.Forms.TabPage();
            tabPage4.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage4.Text = "扣缓支清单树";
            tabPage4.Controls.Add(tvwDdctlist);
            //增补清单
            tvwSublist.Dock = System.Windows.Forms.DockStyle.Fill;
            System.Windows.Forms.TabPage tabPage5 = new System.Windows.Forms.TabPage();
            tabPage5.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage5.Text = "增补清单树";
            tabPage5.Controls.Add(tvwSublist);
            //额外清单
            tvwSuplist.Dock = System.Windows.Forms.DockStyle.Fill;
            System.Windows.Forms.TabPage tabPage6 = new System.Windows.Forms.TabPage();
            tabPage6.Dock = System.Windows.Forms.DockStyle.Fill;
            tabPage6.Text = "额外清单树";
            tabPage6.Controls.Add(tvwSuplist);
            //选择清单树
            tbC.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            tbC.Controls.Add(tabPage1);
            tbC.Controls.Add(tabPage2);
            tbC.Controls.Add(tabPage3);
            tbC.Controls.Add(tabPage4);
            tbC.Controls.Add(tabPage5);
            tbC.Controls.Add(tabPage6);
            tbC.Dock = System.Windows.Forms.DockStyle.Fill;
            // The tab-change handler is not attached yet at this point, so selecting tab 0 here
            // does not run tbC_SelectedIndexChanged. OnLoad sets CurrentNode for the first tab
            // instead.
            tbC.SelectedIndex = 0;
            // panTree is emptied so it holds only the tab control that SetDock later docks on the
            // left.
            panTree.Controls.Clear();
            panTree.Controls.Add(tbC);
            //加载清单树
            Cyroto.Client.BizUIS.BizUIS tree1 = new Cyroto.Client.BizUIS.BizUIS();
            tree1.LoadTrees(tvwList, "OGNITEMS");
            tree1 = null;
            tree1 = new Cyroto.Client.BizUIS.BizUIS();
            tree1.LoadTrees(tvwChglist, "CHGLISTTREE");
            tree1 = null;
            tree1 = new Cyroto.Client.BizUIS.BizUIS();
            tree1.LoadTrees(tvwDaylist, "DAYLISTTREE");
            tree1 = null;
            tree1 = new Cyroto.Client.BizUIS.BizUIS();
            tree1.LoadTrees(tvwDdctlist, "DDCTLISTTREE");
            tree1 = null;
            tree1 = new Cyroto.Client.BizUIS.BizUIS();
            tree1.LoadTrees(tvwSublist, "PLUSSUBTREE");
            tree1 = null;
            tree1 = new Cyroto.Client.BizUIS.BizUIS();
            tree1.LoadTrees(tvwSuplist, "SUPLISTTREE");
        }

        /// <summary>
        /// 加载主菜单
        /// </summary>
        public virtual void SetMainMenu()
        {
            // This overridable hook only delegates to the base menu loader.
            LoadMainMenu();
        }

        /// <summary>
        /// 加载工具条
        /// </summary>
        public virtual void SetToolBar()
        {
            // This overridable hook only delegates to LoadToolBar below.
            LoadToolBar();
        }

        /// <summary>
        /// 加载工具条
        /// </summary>
        public override void LoadToolBar()
        {
            // The buttons are appended in display order: add, save, delete, separator, query,
            // separator, role-specific buttons, then exit.
            System.Windows.Forms.ToolStripSeparator line = new System.Windows.Forms.ToolStripSeparator();
            //添加
            System.Windows.Forms.ToolStripButton add = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.New);
            add.ToolTipText = "添加";
            add.Text = "添加";
            add.Click += new EventHandler(this.add_Click);
            this.MyToolStrip.Items.Add(add);
            //保存
            System.Windows.Forms.ToolStripButton update = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.save);
            update.ToolTipText = "保存";
            update.Text = "保存";
            update.Click += new EventHandler(this.update_Click);
            this.MyToolStrip.Items.Add(update);
            //删除
            System.Windows.Forms.ToolStripButton delete = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.del);
            delete.ToolTipText = "删除";
            delete.Text = "删除";
            delete.Click += new EventHandler(this.delete_Click);
            this.MyToolStrip.Items.Add(delete);
            //分隔条
            this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            //查询
            System.Windows.Forms.ToolStripButton select = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.select);
            select.ToolTipText = "数据查询";
            select.Text = "数据查询";
            select.Click += new EventHandler(this.select_Click);
            this.MyToolStrip.Items.Add(select);
            //分隔条
            this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            // The role code chooses which extra buttons appear and which audit column the audit
            // button will set.
            string strRoleCode = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode;
            //审核
            System.Windows.Forms.ToolStripButton auditing = new System.Windows.Forms.ToolStripButton();
            //转入
            System.Windows.Forms.ToolStripButton shiftto = new System.Windows.Forms.ToolStripButton();
            // Role 012 and any code not listed get no audit or transfer button, and Auditing stays
            // empty. Codes 017, 018 and 014 map to AUDITING0, AUDITING1 and AUDITING2. Codes 015
            // and 000 both map to AUDITING3 and also get the transfer button. For example, a user
            // with role "018" sees "审核通过", and pressing it writes 1 into AUDITING1 of each
            // selected row.
            switch (strRoleCode)
            {
                case "012":
                    break;
                case "017":
                    auditing.ToolTipText = "审核通过";
                    auditing.Text = "审核通过";
                    auditing.Click += new EventHandler(auditings_Click);
                    this.MyToolStrip.Items.Add(auditing);
                    Auditing = "AUDITING0";
                    break;
                case "018":
                    auditing.ToolTipText = "审核通过";
                    auditing.Text = "审核通过";
                    auditing.Click += new EventHandler(auditings_Click);
                    this.MyToolStrip.Items.Add(auditing);
                    Auditing = "AUDITING1";
                    break;
                case "014":
                    auditing.ToolTipText = "审核通过";
                    auditing.Text = "审核通过";
                    auditing.Click += new EventHandler(auditings_Click);
                    this.MyToolStrip.Items.Add(auditing);
                    Auditing = "AUDITING2";
                    break;
                case "015":
                    auditing.ToolTipText = "审核通过";
                    auditing.Text = "审核通过";
                    auditing.Click += new EventHandler(auditings_Click);
                    this.MyToolStrip.Items.Add(auditing);
                    Auditing = "AUDITING3";
                    shiftto.ToolTipText = "转入到对应的清单计量表";
                    shiftto.Text = "转入";
                    shiftto.Click += new EventHandler(shiftTo_Click);
                    this.MyToolStrip.Items.Add(shiftto);
                    //分隔条
                    this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                    break;
                case "000":
                    auditing.ToolTipText = "审核通过";
                    auditing.Text = "审核通过";
                    auditing.Click += new EventHandler(auditings_Click);
                    this.MyToolStrip.Items.Add(auditing);
                    Auditing = "AUDITING3";
                    shiftto.ToolTipText = "转入到对应的清单计量表";
                    shiftto.Text = "转入";
                    shiftto.Click += new EventHandler(shiftTo_Click);
                    this.MyToolStrip.Items.Add(shiftto);
                    //分隔条
                    this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                    break;
            }
            //退出
            System.Windows.Forms.ToolStripButton exit = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.exit);
            exit.ToolTipText = "退出";
            exit.Text = "退出";
            exit.Click += new EventHandler(this.exit_Click);
            this.MyToolStrip.Items.Add(exit);
            // This pass runs after every button has been added, so white becomes the transparent
            // image colour on all items, including any the base class put on the strip.
            foreach (System.Windows.Forms.ToolStripItem item in this.MyToolStrip.Items)
            {
                item.ImageTransparentColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// 加载左边的客户端的上下文菜单.
        /// </summary>
        public virtual void SetLeftTreeContextMenu()
        {

        }

        /// <summary>
        /// 加载右边的对象视图的上下文菜单.
        /// </summary>
        public virtual void SetMainContextmenu()
        {

        }

        /// <summary>
        /// 加载结算书.
        /// </summary>
        public virtual void LoadCell()
        {

        }

        /// <summary>
        /// Each permission and save hook from here to DeleteVoucher returns true unconditionally.
        /// As a result, add_Click, delete_Click and update_Click always take their main branch, and
        /// AddNewVoucher always creates the row.
        /// </summary>
        public bool CanNewVoucher()
        {
            return true;
        }

        public bool CanModifyVoucher(string ID)
        {
            return true;
        }

        public bool CanDeleteVoucher(string ID)
        {
            return true;
        }

        public bool SaveNewVoucher(string ID)
        {
            return true;
        }

        public bool SaveUpdateVoucher(string ID)
        {
            return true;
        }

        public bool DeleteVoucher(string ID)
        {
            return true;
        }

        /// <summary>
        /// These interface accessors return null, and GetVoucherData, OpenVoucher and the
        /// SelectVouchers overloads below do the same.
        /// </summary>
        public string GetCellMark(int x, int y)
        {
            return null;
        }

        public object GetCellValue(int x, int y)
        {
            return null;
        }

        public virtual object GetCellValue(string TableName, string ColName)
        {
            return null;
        }

        public DataSet GetVoucherData()
        {
            return null;
        }

        /// <summary>
        /// New() creates, initializes and saves a fresh row under a new GUID, and SetValues then
        /// writes the list type, contract and project into the sheet header. The return value is
        /// always an empty string, not the new ID.
        /// </summary>
        public string AddNewVoucher(string ListType, string ContractNum, string ListNum)
        {
            if (SaveNewVoucher(""))
            {
                this.New();
                SetValues(ListType, ContractNum, ListNum);
            }
            else
            {

            }
            return "";
        }

        public DataSet OpenVoucher(string ID)
        {
            return null;
        }

        public DataSet SelectVouchers()
        {
            return null;
        }

        public DataSet SelectVouchers(string Condition)
        {
            return null;
        }

        public DataSet SelectVouchers(string ListType,string ContractNum)
        {
            return null;
        }

        public DataSet SelectVouchers(string ListType,string ContractNum,string ListNum)
        {
            return null;
        }

        /// <summary>
        /// The list type, contract and list project come from CurrentNode's tree through
        /// CheckTreeNode, and a null result (no usable selection) ends the method. The filter is as
        /// specific as the available values allow. Example: a level-4 node in the original-list
        /// tree under contract "A1" with code "100-1" gives LISTTYPE = 'BIZ_MSP_LISTMNG', ctctnum
        /// like 'A1%' and listprj = '100-1'. A level-1 node gives no list project, so only the
        /// first two conditions apply.
        /// </summary>
        public virtual void OnMouseDoubleClicked(System.Windows.Forms.TreeNode Node)
        {
            string ListType = "";
            string CtctNum = "";
            string ListPrj = "";
            string[] array = this.CheckTreeNode(CurrentNode);
            if (array == null)
                return;
            ListType = array[0];
            CtctNum = array[1];
            ListPrj = array[2];
            string strCondition = "";
            DataTable dt = null;
            if (ListType.Length > 0 && CtctNum.Length > 0 && ListPrj.Length > 0)
            {
                // Single quotes are doubled so each value stays one SQL literal. The contract
                // number is a prefix match, so "A1" also matches "A10".
                strCondition = " where LISTTYPE = '" + ListType.Replace("'", "''") + "' and ctctnum like '" + CtctNum.Replace("'", "''") + "%' and listprj = '" + ListPrj.Replace("'", "''") + "'";
                dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_msp_middlems" + strCondition }) as DataTable;
            }
            else if (ListType.Length > 0 && CtctNum.Length > 0)
            {
                strCondition = " where LISTTYPE = '" + ListType.Replace("'", "''") + "' and ctctnum like '" + CtctNum.Replace("'", "''") + "%'";
                dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_msp_middlems" + strCondition }) as DataTable;
            }
            else if (ListType.Length > 0)
            {
                strCondition = " where LISTTYPE = '" + ListType.Replace("'", "''") + "'";
                dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_msp_middlems" + strCondition }) as DataTable;
            }
            // dt is null whenever no query ran (empty list type) or the service did not return a
            // DataTable. Both cases clear the form.
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    if (strCondition.Length > 0)
                    {
                        // The WHERE keyword is removed because SelectValue takes a bare condition.
                        // The base grid is filtered with the same predicate that found the rows.
                        strCondition = strCondition.Replace(" where ", "");
                        this.SelectValue(strCondition);
                        // Level 1 and 2 nodes carry no list project, and sometimes no exact
                        // contract, so the header is filled from the first matching row instead of
                        // the node.
                        if(CtctNum.Length>0 && ListPrj.Length>0)
                            this.SetValues(ListType, CtctNum, ListPrj);
                        else
                            this.SetValues(ListType, dt.Rows[0]["CTCTNUM"].ToString(), dt.Rows[0]["LISTPRJ"].ToString());
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // No voucher exists yet for this node. If the node names a list project, the
                    // user is asked whether to create one; otherwise the form is cleared.
                    if (array != null)
                    {
                        if (array[2].Length > 0)
                        {
                            System.Windows.Forms.DialogResult result = Cyroto.Client.BizUI.FrameManager.ShowQuestion("要添加这张清单吗?");
                            if (result == System.Windows.Forms.DialogResult.Yes)
                                this.AddNewVoucher(array[0], array[1], array[2]);
                        }
                        else
                        {
                            this.SetValues("","","");
                        }
                    }
                }
            }
            else
            {
                this.SetValues("","","");
            }
        }

        public virtual void OnClicked(string Tager)
        {

        }

        public virtual void OnCellChanged()
        {
        }

        public virtual void OnCellValueChanged()
        {
        }

        public event Cyroto.Client.BizUIS.BeforeNew BeforeNewVoucher;

        public event Cyroto.Client.BizUIS.BeforeModify BeforeModifyVoucher;

        public event Cyroto.Client.BizUIS.BeforeDelete BeforeDeleteVoucher;

        public event Cyroto.Client.BizUIS.AfterNew AfterNewVoucher;

        public event Cyroto.Client.BizUIS.AfterModify AfterModifyVoucher;

        public event Cyroto.Client.BizUIS.AfterDelete AfterDeleteVoucher;

        /// <summary>
        /// 检验选中的树节点代表的信息
        /// </summary>
        /// <param name="tNode"></param>
        protected virtual string[] CheckTreeNode(System.Windows.Forms.TreeNode tNode)
        {
            // The node's depth decides where the contract number and list number come from, and
            // the root caption decides the list type. Level 0 gives neither number. Level 1 is
            // itself the contract, and at level 2 the contract is the parent. At level 3, a code
            // of four characters or fewer (e.g. "101") means the parent is the contract and there
            // is no list number. A longer code means the grandparent is the contract and this node
            // is the list number. At level 4 the great-grandparent is the contract. Deeper levels
            // leave both numbers empty.
            try
            {
                if (tNode == null)
                    return null;
                // The three slots are list type, contract number and list number. Each is an empty
                // string rather than null when it is not found.
                string[] infos = new string[3];
                
                string ListType = "";
                string ContractNum = "";
                string ListNum = "";

                // The switch works on the tree's SelectedNode, not on tNode, so the node passed in
                // only identifies which tree to read.
                switch (tNode.TreeView.SelectedNode.Level)
	            {
                    case 0: break;
                    case 1: ContractNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Tag).Code; break;
                    case 2: ContractNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Parent.Tag).Code; break;
                    case 3:
                        // Node tags are read as Selection objects. A null selected node or a tag
                        // of another type throws, and the catch below then returns null.
                        if (((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Tag).Code.Length <= 4)
                        {
                            ContractNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Parent.Tag).Code;
                        }
                        else
                        {
                            ContractNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Parent.Parent.Tag).Code;
                            ListNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Tag).Code;
                        }
                        break;
                    case 4:
                        ContractNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Parent.Parent.Parent.Tag).Code;
                        ListNum = ((Cyroto.Client.Selection)tNode.TreeView.SelectedNode.Tag).Code;
                        break;
	            }
                // The root caption is turned into the table name that fills LISTTYPE. An unmatched
                // caption leaves the list type empty, and OnMouseDoubleClicked then runs no query.
                switch (tNode.TreeView.Nodes[0].Text)
                {
	                case "原始清单树":
                        ListType = "BIZ_MSP_LISTMNG";
                        break;
	                case "变更清单树":
                        ListType = "BIZ_MSP_CHGLIST";
                        break;
	                case "计日工清单树":
                        ListType = "BIZ_MSP_DAYLIST";
                        break;
	                case "扣缓支清单树":
                        ListType = "BIZ_MSP_DDCTLIST";
                        break;
	                case "增补清单树":
                        ListType = "BIZ_MSP_SUBLIST";
                        break;
	                case "额外清单树":
                        ListType = "BIZ_MSP_SUPLIST";
                        break;
                }
                infos[0] = ListType;
                infos[1] = ContractNum;
                infos[2] = ListNum;
                return infos;
            }
            catch (Exception)
            {
                // Any failure is reported as null, which every caller treats as "no usable tree
                // selection".
                return null;
            }
        }

        /// <summary>
        /// When all three arguments are empty, the open voucher is dropped and the header and grid
        /// are cleared. Otherwise the header is filled when a list project is given, and the
        /// reference editors on the sheet are rebuilt for the given list type.
        /// </summary>
        protected virtual void SetValues(string ListType, string ContractNum, string ListNum)
        {
            string[] infos = new string[3];
            if(ListType=="" && ContractNum=="" && ListNum=="")
            {
            // Clearing ID stops Cell_SelectionChanged from auto-saving, because it only saves
            // while an ID is set.
            cellInputControl1.ID = "";
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[2, 9].Value = "";//清单类型
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[0, 6].Value = "";//路线代码
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[2, 6].Value = "";//工点代码
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[3, 2].Value = "";//标段名称
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[3, 6].Value = "";//清单项目号
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[4, 2].Value = "";//计量单位
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[4, 6].Value = "";//计量条目号
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[5, 2].Value = "";//本期数量
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[5, 6].Value = "";//累计数量
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[6, 2].Value = "";//前期数量
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[6, 6].Value = "";//是否追加
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[7, 2].Value = "";//审批人签字
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[8, 5].Value = "";//图号
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[9, 1].Value = "";//签证备注
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[16, 1].Value = "";//调价备注
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[19, 2].Value = "";//计量时间
            cellInputControl1.Cell.Cell.ActiveSheet.Cells[21, 6].Value = "";//计量说明

            // The grid is bound to the result of an id = '' condition.
            gridControl1.GridData = gridControl1.SelectValue(" id = '' ");
            gridControl1.BindData(gridControl1.GridData);
            }
            else
            {
                infos[0] = ListType;
                infos[1] = ContractNum;
                infos[2] = ListNum;
                if (infos != null)
                {
                    // The header cells are written only when a list project is present. A call
                    // with only a type and contract leaves the header as it was but still rebuilds
                    // the reference cells below.
                    if (infos[2].Length > 0)
                    {
                        cellInputControl1.Cell.Cell.ActiveSheet.Cells[2, 9].Value = infos[0];//类型
                        cellInputControl1.Cell.Cell.ActiveSheet.Cells[0, 6].Value = infos[1];//合同段
                        // The list project is also pushed through SetItemValue under the
                        // upper-cased key "BIZ_MSP_MIDDLEMS.LISTPRJ".
                        this.SetItemValue("biz_msp_middlems.listprj".ToUpper(), infos[2], "");//清单项目号
                        cellInputControl1.Cell.Cell.ActiveSheet.Cells[3, 6].Value = infos[2];//清单项目号
                        // The unit is read from the list table named by the list type, e.g. select
                        // unit from BIZ_MSP_LISTMNG where listprj = '100-1'. Convert.ToString
                        // turns a null result into an empty string.
                        object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "select unit from " + infos[0] + " where  listprj = '" + infos[2].Replace("'", "''") + "'" });
                        cellInputControl1.Cell.Cell.ActiveSheet.Cells[4, 2].Value = Convert.ToString(obj);//单位
                    }
                }
                //设置参照单元格类型
                TagerStruct[] items = Cyroto.Client.BizUIS.cellUtility.GetSheeTagItems(base.Cell.CellActiveSheet);
                foreach (TagerStruct item in items)
                {
                    // Table 3 of the cached table dictionary holds the reference expressions for
                    // each table and column. The three lookups fetch the expressions for LISTNUM,
                    // LISTPRJ and CTCTNUM of the current list type.
                    DataTable dt = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
                    DataRow[] rows = dt.Select(" tablename = '" + infos[0] + "' and colname = 'LISTNUM' ");
                    DataRow[] drows = dt.Select(" tablename = '" + infos[0] + "' and colname = 'LISTPRJ' ");
                    DataRow[] crows = dt.Select(" tablename = '" + infos[0] + "' and colname = 'CTCTNUM' ");
                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            string expression = "", dexpression = "", cexpression = "";
                            if (item.X == 3 && item.Y == 2)
                            {
                                expression = rows[0]["EXPRESSION"].ToString();
                                // All three expressions are registered as "@TBLCO" tags at the
                                // same (3,2) position, and each one also backs its own reference
                                // editor.
                                Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(base.Cell.CellActiveSheet, item.X, item.Y, "@TBLCO", expression);
                                frmMiddleListing f = new frmMiddleListing();
                                // All three expression-driven reference editors share this single
                                // picker form f. Only this first one receives CacheTbl.
                                Cyroto.Client.BizUI.InputRefCellType refCell = new Cyroto.Client.BizUI.InputRefCellType(f);
                                refCell.RefExpression = expression;
                                refCell.CacheTbl = this.CacheTbl;
                                base.Cell.CellActiveSheet.Cells[item.X, item.Y].CellType = refCell;
                                dexpression = drows[0]["EXPRESSION"].ToString();
                                Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(base.Cell.CellActiveSheet, item.X, item.Y, "@TBLCO", dexpression);
                                Cyroto.Client.BizUI.InputRefCellType drefCell = new Cyroto.Client.BizUI.InputRefCellType(f);
                                drefCell.RefExpression = dexpression;
                                // The list-project cell (3,6) gets the LISTPRJ expression, and the
                                // contract cell (0,6) gets the CTCTNUM expression further down.
                                base.Cell.CellActiveSheet.Cells[3, 6].CellType = drefCell;
                                cexpression = crows[0]["EXPRESSION"].ToString();
                                Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(base.Cell.CellActiveSheet, item.X, item.Y, "@TBLCO", cexpression);
                                Cyroto.Client.BizUI.InputRefCellType crefCell = new Cyroto.Client.BizUI.InputRefCellType(f);
                                crefCell.RefExpression = cexpression;
                                // Cell (8,5) gets a reference editor with no expression, backed by
                                // the grid's view.
                                Cyroto.Client.BizUI.InputRefCellType frefCell = new Cyroto.Client.BizUI.InputRefCellType();
                                frefCell.ImgView = this.gridControl1.Grid_View;
                                base.Cell.CellActiveSheet.Cells[8, 5].CellType = frefCell;
                                base.Cell.CellActiveSheet.Cells[0, 6].CellType = crefCell;
                                break;
                            }
                        }
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first. CurrentNode and the grid table are then set to match tab
            // 0, the original list. tvwList must already contain a root node here, or the Nodes[0]
            // indexer throws.
            base.OnLoad(e);
            CurrentNode = tvwList.Nodes[0];
            this.gridControl1.isManyRef = true;
            this.gridControl1.tableName = "BIZ_MSP_LISTMNG";
        }

        /// <summary>
        /// Moving the selection inside the sheet saves the open voucher, so edits are written each
        /// time the user leaves a cell. With no open voucher, the save is skipped, along with the
        /// message SaveUpdate would otherwise show.
        /// </summary>
        protected virtual void Cell_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            OnCellChanged();
            if (cellInputControl1.ID != "")
            {
                SaveUpdate();
            }
        }

        /// <summary>
        /// A value change only raises the overridable hook; saving waits for the next selection
        /// change.
        /// </summary>
        protected virtual void Cell_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e)
        {
            OnCellValueChanged();
        }
        #endregion

        #region IBizVoucher 成员

        /// <summary>
        /// Each tree's double-click passes its own root node on. OnMouseDoubleClicked resolves the
        /// values from CurrentNode, which the tab switch keeps on the same tree.
        /// </summary>
        private void tvwList_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            OnMouseDoubleClicked(tvwList.Nodes[0]);
        }

        private void tvwChglist_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            OnMouseDoubleClicked(tvwChglist.Nodes[0]);
        }

        private void tvwDaylist_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            OnMouseDoubleClicked(tvwDaylist.Nodes[0]);
        }

        private void tvwDdctlist_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            OnMouseDoubleClicked(tvwDdctlist.Nodes[0]);
        }

        private void tvwSublist_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            OnMouseDoubleClicked(tvwSublist.Nodes[0]);
        }

        private void tvwSuplist_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            OnMouseDoubleClicked(tvwSuplist.Nodes[0]);
        }

        #endregion

        #region IBizVoucher 成员

        public override void SetDock()
        {
            try
            {
                // The tree panel is docked on the left as "清单", the detail panel at the bottom as
                // "详细信息", and neither can be closed. The grid panel fills the remaining space. Any
                // exception during docking is swallowed without a message.
                IS.VELVETO.WinUI.Docking.Content ct1 = this.DockManager.Contents.Add(panTree, "清单", imlTree, 0);
                IS.VELVETO.WinUI.Docking.WindowContent wct1 = DockManager.AddContentWithState(ct1, IS.VELVETO.WinUI.Docking.State.DockLeft);
                ct1.CloseButton = false;
                this.DockManager.BringAutoHideIntoView(ct1);

                IS.VELVETO.WinUI.Docking.Content ct3 = this.DockManager.Contents.Add(Panel_right, "详细信息", imlTree, 1);
                IS.VELVETO.WinUI.Docking.WindowContent wct3 = DockManager.AddContentWithState(ct3, IS.VELVETO.WinUI.Docking.State.DockBottom);
                ct3.CloseButton = false;
                this.DockManager.BringAutoHideIntoView(ct3);

                this.panGrid.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panGrid.BringToFront();
                this.RefreshDockWindow();
            }
            catch
            {
            }
        }

        #endregion

        #region IBizVoucher 成员

        /// <summary>
        /// 创建一条新的中间计量单数据行.
        /// </summary>
        /// <returns></returns>
        public DataRow New()
        {
            // A new voucher gets a GUID as its ID, and InitData fills default values and resets
            // the sheet cells. The row is then added and saved straight away. SaveUpdate copies
            // the freshly reset cell values over the matching columns before sending, and the
            // state returns to Browse.
            cellInputControl1.ID = System.Guid.NewGuid().ToString();
            cellInputControl1.NowEditState = Cyroto.Client.EditState.New;
            DataRow dr = cellInputControl1.CellData.Tables[0].NewRow();
            dr["ID"] = cellInputControl1.ID;
            InitData(dr);
            cellInputControl1.CellData.Tables[0].Rows.Add(dr);
            // The row is still in the Added state here, so GetChanges inside SaveUpdate includes
            // it and the service inserts it.
            this.SaveNew();
            cellInputControl1.NowEditState = Cyroto.Client.EditState.Browse;
            return dr;
        }

        public void DeleteData()
        {
            // With no open voucher, only a message is shown and nothing is sent.
            if (cellInputControl1.ID == "")
            {
                FrameManager.ShowInformation("请先选中一张中间计量单！");
            }
            else
            {
                // The whole table is fetched and scanned for the open ID, and at most one matching
                // row is marked deleted. If no row matches, the table goes to Update with no
                // pending changes.
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from " + base.TableName }) as DataTable;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["ID"].ToString() == cellInputControl1.ID)
                    {
                        dt.Rows[i].Delete();
                        break;
                    }
                }
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                int result = int.Parse(obj.ToString());
                // Only a reply of 1 counts as success. The sheet is then reset to defaults and the
                // ID cleared, which also stops auto-save; any other reply shows the save-failed
                // warning.
                if (result == 1)
                {
                    try
                    {
                        dt.AcceptChanges();
                        InitCell();
                        cellInputControl1.ID = "";
                    }
                    catch
                    {
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("保存失败！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// 保存中间计量单.
        /// </summary>
        public void SaveUpdate()
        {
            if (cellInputControl1.ID == "")
            {
                FrameManager.ShowInformation("请先选中一张中间计量单！");
            }
            else
            {
                // The open voucher is found by ID in the form's cell data. If it is missing, the
                // method returns without sending anything.
                DataRow[] drs = cellInputControl1.CellData.Tables[0].Select("ID = '" + cellInputControl1.ID + "'");
                if (drs.Length > 0)
                {
                    TagerStruct[] items = Cyroto.Client.BizUIS.cellUtility.GetSheeTagItems(base.Cell.CellActiveSheet);
                    foreach (TagerStruct item in items)
                    {
                        // The column name is the text after the first '.' of the tag content, so
                        // "BIZ_MSP_MIDDLEMS.MEASDATE" gives "MEASDATE". Content with no '.' is
                        // used whole.
                        string ttr = "";
                        if(item.Content.Contains("."))
                        {
                            ttr =  item.Content.Split(new char[] { '.' })[1].ToString();
                        }
                        else
                        {
                            ttr = item.Content;
                        }
                        // A name containing "utf-8" after its first character is written to
                        // LISTPRJ. A name that starts with "utf-8" (IndexOf returns 0) falls
                        // through to the general branch.
                        if (ttr.IndexOf("utf-8") > 0)
                        {
                            drs[0]["LISTPRJ"] = cellInputControl1.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value;
                        }
                        else if (ttr == "PICTURE" || ttr == "ADDED")
                        {
                            if (cellInputControl1.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value == null)
                            {
                                drs[0][ttr] = DBNull.Value;
                            }
                            else if (cellInputControl1.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value.ToString().Length > 0)
                            {
                                drs[0][ttr] = cellInputControl1.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value;
                            }
                            else
                            {
                                drs[0][ttr] = DBNull.Value;
                            }
                        }
                        else if (ttr == "MEASDATE")
                        {
                            drs[0][ttr] = cellInputControl1.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value;
                        }
                        else
                        {
                            drs[0][ttr] = cellInputControl1.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value;
                        }
                    }
                }
                else
                {
                    return;
                }
                DataTable dt = cellInputControl1.CellData.Tables[0];
                // GetChanges returns null when no row was added, modified or deleted. In that case
                // nothing is sent and the edit state is left unchanged.
                DataTable frmChanges = dt.GetChanges();
                if (frmChanges == null)
                { return; }
                // The changed rows are renamed to the form's table so the service writes them to
                // that table.
                frmChanges.TableName = base.TableName;
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { frmChanges });
                int result = int.Parse(obj.ToString());
                if (result == 1)
                {
                    try
                    {
                        // Accepting changes after a reply of 1 means the next save sends only
                        // newer edits. Any exception here is swallowed, and the state still moves
                        // to Browse.
                        dt.AcceptChanges();
                        cellInputControl1.CellData.AcceptChanges();
                    }
                    catch
                    {
                    }
                    cellInputControl1.NowEditState = Cyroto.Client.EditState.Browse;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("保存失败！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// New and existing vouchers are saved the same way; the row state (Added or Modified)
        /// tells the service what to do.
        /// </summary>
        public void SaveNew()
        {
            SaveUpdate();
        }
        #endregion

        #region 变化编码控件，自动带出基本信息
        /// <summary>
        /// 数据行初始化
        /// </summary>
        /// <param name="dr"></param>
        public void InitData(DataRow dr)
        {
            // Each column receives a type-based default. DateTime gets the current time, and the
            // numeric types get the string "0", which the row converts to the column type. ID is
            // left alone, and SCUS gets the user name only when it is not a date or numeric
            // column. The column's display type can then override the value with the current
            // user's name or code. InitCell runs last.
            cellInputControl1.NowEditState = Cyroto.Client.EditState.New;
            foreach (DataColumn dc in base.CellData.Tables[0].Columns)
            {
                // A column with an empty name is renamed from its caption. The caption must
                // contain a '.', and the part after it becomes the name.
                if (dc.ColumnName.Length <= 0)
                {
                    dc.ColumnName = dc.Caption.Split(new char[] { '.' })[1];
                }
                // Type.GetType("System.DateTime") resolves to the same Type object as
                // typeof(DateTime), so these are type-identity checks.
                if (dc.DataType == Type.GetType("System.DateTime"))
                {
                    dr[dc.ColumnName] = System.DateTime.Now;
                }
                else if (dc.DataType == Type.GetType("System.Int16"))
                {
                    dr[dc.ColumnName] = "0";
                }
                else if (dc.DataType == Type.GetType("System.Int32"))
                {
                    dr[dc.ColumnName] = "0";
                }
                else if (dc.DataType == Type.GetType("System.Int64"))
                {
                    dr[dc.ColumnName] = "0";
                }
                else if (dc.DataType == Type.GetType("System.Decimal"))
                {
                    dr[dc.ColumnName] = "0";
                }
                else if (dc.DataType == Type.GetType("System.Single"))
                {
                    dr[dc.ColumnName] = "0";
                }
                else if (dc.DataType == Type.GetType("System.Double"))
                {
                    dr[dc.ColumnName] = "0";
                }
                else if (dc.ColumnName == "ID")
                {
                }
                else if (dc.ColumnName == "SCUS")
                {
                    dr[dc.ColumnName] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                }

                string strDisplayType = Cyroto.Client.BizCommon.GetColDispType(base.TableName, dc.ColumnName);
                // The display type is parsed ignoring case. A string that is not a ColTypesEnum
                // member throws ArgumentException, which aborts InitData and therefore New.
                Cyroto.Client.ColTypesEnum curColType = (Cyroto.Client.ColTypesEnum)Enum.Parse(typeof(Cyroto.Client.ColTypesEnum), strDisplayType, true);
                if (curColType == Cyroto.Client.ColTypesEnum.当前用户名称或者姓名)
                {
                    dr[dc.ColumnName] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                }
                if (curColType == Cyroto.Client.ColTypesEnum.当前用户代码)
                {
                    // Columns of this display type receive the login's role code, not a user
                    // identifier.
                    dr[dc.ColumnName] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode;
                }
            }
            InitCell();
        }

        /// <summary>
        /// Each tagged cell is reset by the display type of its column: LONG, DECIMAL, INT, SHORT,
        /// CURRENCY and BOOL become 0, DATE and DATETIME become the current time, and everything
        /// else becomes an empty string. Every tag content here must contain a '.', because the
        /// column name is taken from index 1 of the split.
        /// </summary>
        public void InitCell()
        {
            TagerStruct[] items = Cyroto.Client.BizUIS.cellUtility.GetSheeTagItems(base.Cell.CellActiveSheet);
            foreach (TagerStruct item in items)
            {
                string strType = Cyroto.Client.BizCommon.GetColDispType(base.TableName, item.Content.Split(new char[] { '.' })[1]);

                if (strType == "LONG" || strType == "DECIMAL" || strType == "INT" || strType == "SHORT" || strType == "CURRENCY" || strType == "BOOL")
                {
                    base.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value = (object)(0);
                }
                else if (strType == "DATE" || strType == "DATETIME")
                {
                    base.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value = (object)(System.DateTime.Now);
                }
                else
                {
                    base.Cell.Cell.ActiveSheet.Cells[item.X, item.Y].Value = (object)("");
                }
            }
        }
        #endregion

        /// <summary>
        /// This holds the audit column name chosen by role in LoadToolBar, such as "AUDITING2" for
        /// role 014. It stays empty for roles without an audit button.
        /// </summary>
        private string Auditing="";
        /// <summary>
        /// This table is exposed through CacheTbl and handed to the list-project reference editor.
        /// </summary>
        private Hashtable ht = new Hashtable();

        private void auditings_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole table is fetched, and for each selected grid row the record with the
                // same ID gets the role's audit column set to 1. A selected ID missing from the
                // fetched table makes dr[0] throw, and the catch then shows the audit-failed
                // message.
                DataTable dtMid = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_msp_middlems" }) as DataTable;
                int[] rowIndexs = this.gridControl1.Grid_View.GetSelectedRows();
                if (rowIndexs != null)
                {
                    // With no selected rows nothing is changed or sent, and no message appears.
                    if (rowIndexs.Length > 0)
                    {
                        for (int i = 0; i < rowIndexs.Length; i++)
                        {
                            System.Data.DataRow gridViewCurRow = this.gridControl1.Grid_View.GetDataRow(rowIndexs[i]);
                            string id = gridViewCurRow["ID"].ToString();
                            System.Data.DataRow[] dr = dtMid.Select(" ID = '" + id + "'");
                            dr[0][Auditing] = 1;
                        }
                        DataTable frmChanges = dtMid.GetChanges();
                        if (frmChanges == null)
                        { return; }
                        frmChanges.TableName = base.TableName;
                        object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { frmChanges });
                        // Only a reply of "1" counts as success, and the success message points
                        // the user to the transfer button.
                        if (obj.ToString() == "1")
                        {
                            Cyroto.Client.BizUI.FrameManager.ShowInformation("选中的中间计量单已经审核完毕，您可以点击“转入”按钮把这些计量单转入到清单计量表中。");
                        }
                        else
                        {
                            Cyroto.Client.BizUI.FrameManager.ShowInformation("审核失败！");
                        }
                    }
                }
            }
            catch(Exception)
            {
                Cyroto.Client.BizUI.FrameManager.ShowInformation("审核失败！");
            }
        }

        // 转入清单计量表
        private void shiftTo_Click(object sender, EventArgs e)
        {
            try
            {
                // Every record in biz_msp_middlems is considered, not just the grid selection.
                // Records are grouped by list type, and only those with all four audit columns
                // equal to 1 qualify. If no group has any qualifying record, the user is told to
                // audit again and nothing is sent.
                DataTable dtMid = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_msp_middlems" }) as DataTable;
                System.Data.DataRow[] liDr = dtMid.Select(" LISTTYPE = 'BIZ_MSP_LISTMNG' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
                System.Data.DataRow[] chDr = dtMid.Select(" LISTTYPE = 'BIZ_MSP_CHGLIST' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
                System.Data.DataRow[] daDr = dtMid.Select(" LISTTYPE = 'BIZ_MSP_DAYLIST' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
                System.Data.DataRow[] ddDr = dtMid.Select(" LISTTYPE = 'BIZ_MSP_DDCTLIST' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
                System.Data.DataRow[] suDr = dtMid.Select(" LISTTYPE = 'BIZ_MSP_SUBLIST' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
                System.Data.DataRow[] spDr = dtMid.Select(" LISTTYPE = 'BIZ_MSP_SUPLIST' and AUDITING0 = 1  and AUDITING1 = 1  and AUDITING2 = 1  and AUDITING3 = 1 ");
                if (liDr.Length <= 0 && chDr.Length <= 0 && daDr.Length <= 0 && ddDr.Length <= 0 && suDr.Length <= 0 && spDr.Length <= 0)
                {
                    Cyroto.Client.BizUI.FrameManager.ShowInformation("选中的中间计量单并未通过全部审核，请重新审核！");
                    return;
                }
                // The six row arrays are passed in the same order as the tree tabs: original,
                // change, day-work, deduction, supplementary, extra.
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ShiftTo", new object[] { liDr,chDr, daDr, ddDr, suDr, spDr });
                if (obj.ToString() == "1")
                {
                    Cyroto.Client.BizUI.FrameManager.ShowInformation("选中的中间计量单已转入完毕！");
                }
                else
                {
                    Cyroto.Client.BizUI.FrameManager.ShowInformation("转入失败！");
                }
            }
            catch (Exception)
            {
                Cyroto.Client.BizUI.FrameManager.ShowInformation("转入失败！");
            }
        }

        // 加载数据
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            try
            {
                // The base grid handling runs first. The sheet header is then refilled from the
                // newly selected row's list type, contract and project. Any failure, such as a
                // missing row or column, is swallowed and the sheet is left as it was.
                base.Grid_View_SelectionChanged(sender, e);
                int iRowHandle = e.RowHandle;
                DataRow curDr = this.gridControl1.Grid_View.GetDataRow(iRowHandle); //当前选中的DataRow
                this.SetValues(curDr["LISTTYPE"].ToString(), curDr["CTCTNUM"].ToString(), curDr["LISTPRJ"].ToString());
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// 装载左边的Tree时触发切换 BOTTEM菜单时使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbC_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Switching tabs points CurrentNode at that tree's root, sets the grid's table to
                // the matching list table, and clears the form, which also turns off auto-save.
                // Every case needs a root node in its tree, or the Nodes[0] indexer throws and the
                // catch leaves the earlier state in place.
                switch (tbC.SelectedIndex)
                {
                    case 0: 
                        CurrentNode = tvwList.Nodes[0];
                        this.gridControl1.tableName = "BIZ_MSP_LISTMNG";
                        SetValues("", "", "");
                        break;
	                case 1: 
                        CurrentNode = tvwChglist.Nodes[0];
                        SetValues("", "", "");
                        this.gridControl1.tableName = "BIZ_MSP_CHGLIST";
                        break;
	                case 2: 
                        CurrentNode = tvwDaylist.Nodes[0];
                        SetValues("", "", "");
                        this.gridControl1.tableName = "BIZ_MSP_DAYLIST";
                        break;
	                case 3: 
                        CurrentNode = tvwDdctlist.Nodes[0];
                        SetValues("", "", "");
                        this.gridControl1.tableName = "BIZ_MSP_DDCTLIST";
                        break;
                    case 4: 
                        CurrentNode = tvwSublist.Nodes[0];
                        SetValues("", "", "");
                        this.gridControl1.tableName = "BIZ_MSP_SUBLIST";
                        break;
                    case 5: 
                        CurrentNode = tvwSuplist.Nodes[0];
                        SetValues("", "", "");
                        this.gridControl1.tableName = "BIZ_MSP_SUPLIST";
                        break;
                    // An unexpected index sets CurrentNode to null, so CheckTreeNode returns null
                    // and adding shows the "请先选中某一种清单树" message.
                    default: CurrentNode = null; break;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 添加时检验清单项目 
        /// 获取属性值 清单类型、合同段、工程量单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void add_Click(object sender, EventArgs e)
        {
            // The new voucher needs a list type, a contract and a list project. When the selected
            // node already names a list project, they come straight from the tree. Otherwise the
            // picker dialog is shown, filtered by contract and, if known, list type.
            if (CanNewVoucher())
            {
                string ListType = "";
                string ContractNum = "";
                string ListNum = "";
                if (CheckTreeNode(CurrentNode) != null)
                {
                    string[] node = CheckTreeNode(CurrentNode);
                    if (node[2] == "")
                    {
                        frmMiddleListing frm;
                        if (node[0] != "")
                        {
                            frm = new frmMiddleListing(node[1], node[0]);
                        }
                        else
                        {
                            frm = new frmMiddleListing(node[1],"");
                        }
                        frm.ShowDialog();
                        // The picker returns a comma-separated "type,contract,project" string,
                        // e.g. "BIZ_MSP_CHGLIST,A1,200-3". An empty string means the user
                        // cancelled, and nothing is created.
                        if (frm.DataRow.Length > 0)
                        {
                            ListType = frm.DataRow.Split(',')[0];
                            ContractNum = frm.DataRow.Split(',')[1];
                            ListNum = frm.DataRow.Split(',')[2];
                            frm.Dispose();
                        }
                        else
                        {
                            frm.Dispose();
                            return;
                        }
                    }
                    else
                    {
                        ListType = node[0];
                        ContractNum = node[1];
                        ListNum = node[2];
                    }
                }
                else
                {
                    Cyroto.Client.BizUI.FrameManager.ShowInformation("请先选中某一种清单树！");
                    return;
                }
                // AddNewVoucher creates, saves and fills the voucher. The SaveNewVoucher call that
                // follows only returns true.
                this.AddNewVoucher(ListType, ContractNum, ListNum);
                this.SaveNewVoucher("计量单ID");
            }
            else
            {
            }
        }

        protected override void delete_Click(object sender, EventArgs e)
        {
            if (CanDeleteVoucher("清单ID"))
            {
                // After confirmation, DeleteData runs, and the route, list-project and unit cells
                // are then cleared whether or not the delete succeeded or a voucher was open.
                if (Cyroto.Client.BizUI.FrameManager.ShowQuestion("要删除这张清单吗?") == System.Windows.Forms.DialogResult.Yes)
                {
                    this.DeleteData();
                    cellInputControl1.Cell.Cell.ActiveSheet.Cells[0, 6].Value = "";//路线代码
                    cellInputControl1.Cell.Cell.ActiveSheet.Cells[3, 6].Value = "";//清单项目号
                    cellInputControl1.Cell.Cell.ActiveSheet.Cells[4, 2].Value = "";//计量单位
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// 保存修改时带出更改属性值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void update_Click(object sender, EventArgs e)
        {
            // Saving runs the same SaveUpdate path that sheet selection changes trigger.
            if (CanModifyVoucher("清单ID"))
            {
                this.SaveUpdate();
            }
            else
            {
            }
        }
    }
}
