/*
 * Shows personnel records in a grid next to a docked tree of organisational units, and limits what
 * each role can see and do. OnLoad docks the tree, turns off the main grid's built-in navigator
 * and menu actions, and calls GetToolChild to add tagged toolbar buttons. Every button click, and
 * a double-click on a grid row, goes through CommControlAuth to ExcuteCommand, which checks the
 * action permission before it runs the command. The handlers share several fields: ds holds the
 * last bound dataset, IndexRow the focused row, cards the open card dialog, and SelectCase and tn
 * support the registration report. Dragging selected grid rows onto a tree node moves those people
 * to that unit and saves the table through the Update service.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ManyGridRunTime;
using Cyroto.Common.ContextCache;
using System.Xml;
using Cyroto.Common.BizCommon;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Auths.Runtime;
using Cyroto.Interfaces;
using Cyroto.Client.Report;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Drawing;
using Cyroto.Client.BizUI;
using static Cyroto.Common.ContextCache.ClientLoginInfos;



namespace ERPBOMS
{
    public partial class frmPsnManyCard : FormManyGridRunTime
    {
        /// <summary>
        /// Holds the node that chkNode matched to SelectCase. It is reset to a fresh detached
        /// TreeNode before each search, so if nothing matches, GetRunTimeSQL receives that empty
        /// node.
        /// </summary>
        private TreeNode tn;
        /// <summary>
        /// The CODE value of the focused person, taken just before the registration report is built
        /// and compared against Selection.Code in chkNode.
        /// </summary>
        private string SelectCase = "";
        private DataSet ds = null;
        /// <summary>
        /// The row handle from Grid_View_SelectionChanged. Some paths pass it to
        /// Grid_View.GetDataRow, and others use it as an index into ds.Tables[0].Rows.
        /// </summary>
        private int IndexRow = 0;
        /// <summary>
        /// The card dialog opened most recently. The add paths close it and replace it with a new
        /// instance rather than reusing it.
        /// </summary>
        private frmCards cards = null;
        public bool IsShow = false;

        /// <summary>
        /// GUID is set to an empty string only after the designer has built the controls.
        /// </summary>
        public frmPsnManyCard()
        {
            InitializeComponent();
            this.GUID = "";
        }

        /// <summary>
        /// This constant is the view identifier that both Start overloads hand to the base start
        /// routine.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "erp4";
            }
        }

        /// <summary>
        /// The args parameter is ignored. The form hides the tab strip and panel4 so that pl_Mid
        /// fills the form, then starts the base view with ViewID and applies the role rules.
        /// </summary>
        public override void Start(object[] args)
        {
            tabControl1.Visible = false;
            panel4.Visible = false;
            pl_Mid.Dock = DockStyle.Fill;
            base.Start(ViewID);
            int UserRole = ClientLoginInfo.UserRoleType;
            
            // Role type 3 loses the first two context-menu entries on both the main grid and the
            // detail grid. This needs a selected tab whose first control is a GridControl, and at
            // least two items in each menu; otherwise an exception is thrown.
            if (UserRole == 3)
            {
                ContextMenuStrip menu = gridControl.ContextMenuStrip;
                menu.Items[0].Enabled = false;
                menu.Items[1].Enabled = false;
                // The detail grid is always assumed to be the first control of the selected tab.
                // The same cast appears in OnLoad, tabControl1_SelectedIndexChanged and
                // Grid_View_SelectionChanged.
                Cyroto.Client.BizUIS.Controls.GridControl myDetail = (Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
                ContextMenuStrip menus = myDetail.ContextMenuStrip;
                menus.Items[0].Enabled = false;
                menus.Items[1].Enabled = false;
            }

            // For any role type other than 0, the CODE column is collapsed to zero width instead
            // of being removed. Its value stays in each data row, where the registration report
            // reads it. The field name is upper-cased, so "code" and "Code" also match.
            if (UserRole != 0)
            {
                foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn column in gridControl.Grid_View.Columns)
                {
                    if (column.FieldName.ToUpper() == "CODE")
                    {
                        column.MinWidth = 0;
                        column.Width = 0;
                    }
                }
            }

        }

        /// <summary>
        /// This overload runs the same setup as Start(object[]) but wraps ViewID in an array
        /// itself. A change to the role rules must be made in both methods and in BindMainData.
        /// </summary>
        public void Start()
        {
            tabControl1.Visible = false;
            panel4.Visible = false;
            pl_Mid.Dock = DockStyle.Fill;
            base.Start(new object[] { ViewID });
            int UserRole = ClientLoginInfo.UserRoleType;

            if (UserRole == 3)
            {
                ContextMenuStrip menu = gridControl.ContextMenuStrip;
                menu.Items[0].Enabled = false;
                menu.Items[1].Enabled = false;
                Cyroto.Client.BizUIS.Controls.GridControl myDetail = (Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
                ContextMenuStrip menus = myDetail.ContextMenuStrip;
                menus.Items[0].Enabled = false;
                menus.Items[1].Enabled = false;
            }

            if (UserRole != 0)
            {
                foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn column in gridControl.Grid_View.Columns)
                {
                    if (column.FieldName.ToUpper() == "CODE")
                    {
                        column.MinWidth = 0;
                        column.Width = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the toolbar. Every button added here routes its click through CommControlAuth,
        /// so each command passes the permission check. OnLoad calls this method once; calling it
        /// again would add a second set of buttons and a second double-click subscription.
        /// </summary>
        public void GetToolChild()
        {
            foreach (ToolStripItem statToolStripItem in MyToolStrip.Items)
            {
                // The base Query and Exit buttons are found by their exact captions. If a caption
                // differs, that button simply stays visible.
                if (statToolStripItem.Text == "查询")
                {
                    statToolStripItem.Visible = false;
                }
                if (statToolStripItem.Text == "退出")
                {
                    statToolStripItem.Visible = false;
                }
            }

            // Each Tag string is the command key that ExcuteCommand switches on and also the
            // action name passed to the permission check, so tags and switch cases must match
            // exactly.
            ToolStripButton toolStripInsert = new ToolStripButton("新增");
            toolStripInsert.ToolTipText = "新增";
            toolStripInsert.Tag = "@ADD";
            MyToolStrip.Items.Add(toolStripInsert);
            ToolStripButton toolStripDel = new ToolStripButton("删除");
            toolStripDel.ToolTipText = "";
            toolStripDel.Tag = "@DEL";
            MyToolStrip.Items.Add(toolStripDel);
            toolStripInsert.Click += new EventHandler(CommControlAuth);
            toolStripDel.Click += new EventHandler(CommControlAuth);
            // The first toolbar item, which the base toolbar provides, gets the @SAVE tag so that
            // it maps to a case in ExcuteCommand.
            MyToolStrip.Items[0].Tag = "@SAVE";
            // The salary report and department buttons are added only for the account and
            // role-code pairs listed here, or for role code "000". Other users never see these two
            // buttons.
            if (
                (ClientLoginInfo.UserName == "lead" && ClientLoginInfo.UserRoleCode == "002")
                ||(ClientLoginInfo.UserName == "hruser" && ClientLoginInfo.UserRoleCode == "017")
                || ClientLoginInfo.UserRoleCode == "000")
            {
                ToolStripButton ToolBtnReport = new ToolStripButton("工资报表");
                ToolBtnReport.ToolTipText = "工资报表";
                ToolBtnReport.Tag = "@GZBB";
                ToolBtnReport.Click += new EventHandler(CommControlAuth);
                MyToolStrip.Items.Add(ToolBtnReport);
                ToolStripButton ToolBtnDep = new ToolStripButton("部门表");
                ToolBtnDep.ToolTipText = "部门表";
                ToolBtnDep.Tag = "@DEPT";
                ToolBtnDep.Click += new EventHandler(CommControlAuth);
                MyToolStrip.Items.Add(ToolBtnDep);
            }
            // This Query button replaces the hidden base one. Its @SEL tag opens the condition
            // dialog rather than the base query.
            ToolStripButton ToolBtnSelect = new ToolStripButton("查询");
            ToolBtnSelect.ToolTipText = "查询";
            ToolBtnSelect.Tag = "@SEL";
            ToolBtnSelect.Click += new EventHandler(CommControlAuth);
            MyToolStrip.Items.Add(ToolBtnSelect);
            ToolStripButton ToolBtnBookIn = new ToolStripButton("人员登记表");
            ToolBtnBookIn.ToolTipText = "人员登记表";
            ToolBtnBookIn.Tag = "@RYDJ";
            ToolBtnBookIn.Click += new EventHandler(CommControlAuth);
            MyToolStrip.Items.Add(ToolBtnBookIn);
            ToolStripButton ToolBtnCheckIn = new ToolStripButton("考勤表");
            ToolBtnCheckIn.ToolTipText = "考勤表";
            ToolBtnCheckIn.Tag = "@KQT";
            ToolBtnCheckIn.Click += new EventHandler(CommControlAuth);
            MyToolStrip.Items.Add(ToolBtnCheckIn);

            // A double-click on the grid becomes the @OPEN command, which is checked for
            // permission like a toolbar button.
            gridControl.Grid_View.DoubleClick += new EventHandler(Grid_View_DoubleClick);
        }

        private void ToolBtnSelect_Click(object sender, EventArgs e)
        {
            FrmQueryCond fWhere = new FrmQueryCond();
            fWhere.ShowDialog();
            if (fWhere.SqlstrQuery == "")
            {
                return;
            }
            this.MainGridData = this.gridControl.SelectValue(fWhere.SqlstrQuery);
            if (this.MainGridData == null)
            {
                return;
            }
            this.BindMainData(this.MainGridData);
        }

        /// <summary>
        /// Opens the department grid through its own Start method.
        /// </summary>
        private void ToolBtnDep_Click(object sender, EventArgs e)
        {
            frmDepGrid fDep = new frmDepGrid();
            fDep.Start();
        }

        /// <summary>
        /// Opens the attendance form modally; this form waits until it closes.
        /// </summary>
        private void ToolBtnCheckIn_Click(object sender, EventArgs e)
        {
            FrmWork fWork = new FrmWork();
            fWork.ShowDialog();
        }

        private void ToolBtnBookIn_Click(object sender, EventArgs e)
        {
            try
            {
                if (ds != null)
                {
                    SelectCase = ds.Tables[0].Rows[IndexRow]["CODE"].ToString();
                }
                else
                {
                    return;
                }
                //人员登记表
                frmReportEdit fEdit = new frmReportEdit("daacb5fa-6ee9-45bc-acc1-3f48004cc9a5", 1);
                // Sets the caption of the report window.
                fEdit.Text = "示例公司人员登记表";
                fEdit.Show();
                // The report window is shown first, and then its docked panels are cleared.
                fEdit.DockManager.Contents.Clear();
                Cyroto.Client.BizUIS.BizUIS fBizUI = new Cyroto.Client.BizUIS.BizUIS();
                // tn is reset before the search so that a match from an earlier run cannot carry
                // over.
                tn = new TreeNode();
                // The personnel tree is loaded into t, the TreeView that the designer adds to
                // pl_Mid. It is filled here and then searched instead of being shown to the user.
                fBizUI.LoadTrees(t, "MAN");
                // Selects every node of the tree in turn before the search, so that any
                // node-selection handling runs across the whole tree.
                LoadAllNode(t.Nodes[0]);
                if (fBizUI != null)
                {
                    chkNode(t.Nodes[0]);
                }
                string click = "";
                // The runtime SQL is built from the node that was found. The out parameter click
                // comes back with the tagger string that is cached next to the SQL.
                string sqlstr = fEdit.GetRunTimeSQL(tn, fEdit.TreeTagers, out click);
                string User = "";
                Cursor.Current = Cursors.WaitCursor;
                fEdit.shtTag.SetRunTimeCondition(User);
               
                // Both values go into the shared custom cache, keyed by the cell control's GUID
                // and by the same GUID with a "_TAGGER" suffix. Both are written before the sheet
                // is recalculated.
                Cyroto.Common.ContextCache.Cache.CustomCache[fEdit.ctlCell.GUID] = sqlstr;
                Cyroto.Common.ContextCache.Cache.CustomCache[fEdit.ctlCell.GUID + "_TAGGER"] = click;
               
                fEdit.ctlCell.CellActiveSheet.RecalculateAll();
                fEdit.shtTag.SetCellValue();
                Cursor.Current = Cursors.Default;
                // Sets the printed sheet to show no row or column headers and to be centred both
                // horizontally and vertically.
                fEdit.ctlCell.CellActiveSheet.PrintInfo.ShowColumnHeaders = false;
                fEdit.ctlCell.CellActiveSheet.PrintInfo.ShowRowHeaders = false;
                fEdit.ctlCell.CellActiveSheet.PrintInfo.Centering = FarPoint.Win.Spread.Centering.Both;
            }
            catch (Exception z)
            {

            }
        }

        /// <summary>
        /// Walks the tree depth-first and makes each node the selected node in turn. It recurses
        /// only into children that have their own children, so leaves are selected but not
        /// descended. The node must belong to a TreeView; any exception ends the walk with a
        /// warning.
        /// </summary>
        private void LoadAllNode(TreeNode in_Node)
        {
            try
            {
                in_Node.TreeView.SelectedNode = in_Node;
                foreach (TreeNode leach_Node in in_Node.Nodes)
                {
                    in_Node.TreeView.SelectedNode = leach_Node;
                    if (leach_Node.Nodes.Count > 0)
                        LoadAllNode(leach_Node);
                }
            }
            catch (Exception ex)
            {
                Cyroto.Client.BizUI.FrameManager.ShowWarning(ex.Message);
            }
        }

        public void chkNode(TreeNode Node)
        {
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                chkNode(Node.Nodes[i]);
                Selection Selection = (Selection)Node.Nodes[i].Tag;
                if (Selection.TypeFlag == "@MAN" && Selection.Code == SelectCase)
                {
                    tn = Node.Nodes[i];
                }
            }
        }

        /// <summary>
        /// Opens the salary report modally. Any exception it throws ends in the empty catch.
        /// </summary>
        private void ToolBtnReport_Click(object sender, EventArgs e)
        {
            try
            {
                FrmReport fReport = new FrmReport();
                fReport.ShowDialog();
            }
            catch (Exception z)
            { 
            }
        }

        private void Grid_View_DoubleClick(object sender, EventArgs e)
        {
            GridHitInfo info = gridControl.Grid_View.CalcHitInfo(gridControl.PointToClient(Control.MousePosition));
            if (!info.InRow)
                return;
            ExcuteCommand("@OPEN");
        }

        /// <summary>
        /// Opens the card dialog for the ID in row IndexRow and waits for it to close. RushData
        /// then returns the card's dataset. Only when that dataset has rows and the card reports
        /// Isdirty or IsUpdata are MainGridData re-queried and ds3 bound. This needs a selected
        /// tree node whose Tag is a Selection; failures appear as a warning.
        /// </summary>
        protected virtual void OpenGridRow()
        {
            DataSet ds3 = null;
            try
            {
                if (ds != null)
                {
                    cards = new frmCards((gridControl.Grid_View.GetDataRow(IndexRow)["ID"]).ToString());
                    cards.ShowDialog();
                    gridControl.Refresh();
                    ds3 = cards.RushData();
                    if (ds3.Tables[0].Rows.Count != 0)
                    {
                        if (cards.Isdirty || cards.IsUpdata)
                        {
                            Selection selection = (Selection)GridTree.SelectedNode.Tag;
                            // Builds a prefix filter on RelationCol with quotes doubled. For
                            // example, a node code of "01" gives " <RelationCol> like '01%'",
                            // which matches that unit and every code that starts with 01. A code
                            // such as O'K becomes O''K.
                            string strWhere = " " + RelationCol + " like '" + (selection.Code ?? "").Replace("'", "''") + "%'";
                            this.MainGridData = this.gridControl.SelectValue(strWhere);
                            // MainGridData has just been re-queried, but the grid is bound to ds3,
                            // the dataset returned by the card.
                            BindMainData(ds3);
                        }
                    }
                }
                else
                {
                    cards.Close();
                    cards = null;
                    cards = new frmCards((ds.Tables[0].Rows[IndexRow]["ID"]).ToString());
                    cards.ShowDialog();
                    gridControl.Refresh();
                    ds3 = cards.RushData();
                    if (ds3.Tables[0].Rows.Count != 0)
                    {
                        if (cards.Isdirty || cards.IsUpdata)
                        {
                            Selection selection = (Selection)GridTree.SelectedNode.Tag;
                            string strWhere = " " + RelationCol + " like '" + (selection.Code ?? "").Replace("'", "''") + "%'";
                            this.MainGridData = this.gridControl.SelectValue(strWhere);
                            BindMainData(ds3);
                        }
                    }
                }
            }
            catch (Exception z)
            {
                Cyroto.Client.BizUI.FrameManager.ShowWarning(z.Message);
            }
        }

        private void ToolBtnInsert_Click(object sender, EventArgs e)
        {
            DataSet ds3 = null;
            try
            {
                ds = this.MainGridData;
                if (ds != null)
                {
                    if (cards == null)
                    {
                        cards = new frmCards();
                        cards.ShowDialog();
                        ds3 = cards.RushData();
                        if (ds3.Tables[0].Rows.Count != 0)
                        {
                            if (cards.Isdirty || cards.IsInsert)
                            {
                                BindMainData(ds3);
                            }
                        }
                    }
                    else
                    {
                        cards.Close();
                        cards = null;
                        cards = new frmCards();
                        cards.ShowDialog();
                        ds3 = cards.RushData();
                        if (ds3.Tables[0].Rows.Count != 0)
                        {
                            if (cards.Isdirty || cards.IsInsert)
                            {
                                BindMainData(ds3);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("请选择部门!");
                }
            }
            catch (Exception z)
            {
            }
        }

        #region  控制按钮的权限

        /// <summary>
        /// 加载控制界面按钮
        /// </summary>
        private void CommControlAuth(object sender, EventArgs e)
        {
            // Only ToolStripItems are wired to this handler. A click from any other sender would
            // make item null. An item without a Tag does nothing.
            ToolStripItem item = sender as ToolStripItem;
            object objtag = item.Tag;
            if (objtag == null)
            {
                return;
            }
            string tag = objtag.ToString();
            #region //加载控制界面按钮
            ExcuteCommand(tag);
            #endregion
        }

        /// <summary>
        /// Asks AuthCommonRuntime whether the current role code may perform Tager on a business
        /// form. If not, it shows a warning and runs nothing. Otherwise it switches on the tag; a
        /// tag with no matching case has no effect.
        /// </summary>
        private void ExcuteCommand(String Tager)
        {
            #region //按钮功能权限
            bool ToolNameAuth = AuthCommonRuntime.GetActionAuth(ClientLoginInfo.UserRoleCode, Tager, UIType.BizForm);
            if (!ToolNameAuth)
            {
                MessageBox.Show("当前用户没有使用该功能的权限！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                switch (Tager)
                {
                    //保存
                    case "@SAVE":
                        break;

                    // Opens an empty card to add a person. The grid is re-bound only when the
                    // returned dataset has rows and the card reports Isdirty or IsInsert.
                    case "@ADD":
                        DataSet ds3 = null;
                        try
                        {
                            // ds is taken from MainGridData at this moment, so a null value means
                            // no unit's data is loaded, and the add is refused with a prompt.
                            ds = this.MainGridData;
                            if (ds != null)
                            {
                                if (cards == null)
                                {
                                    cards = new frmCards();
                                    cards.ShowDialog();
                                    ds3 = cards.RushData();
                                    if (ds3.Tables[0].Rows.Count != 0)
                                    {
                                        if (cards.Isdirty || cards.IsInsert)
                                        {
                                            BindMainData(ds3);
                                        }
                                    }
                                }
                                else
                                {
                                    // Any previous card is closed and dropped before a new card is
                                    // created, so only one card instance is held at a time.
                                    cards.Close();
                                    cards = null;
                                    cards = new frmCards();
                                    cards.ShowDialog();
                                    ds3 = cards.RushData();
                                    if (ds3.Tables[0].Rows.Count != 0)
                                    {
                                        if (cards.Isdirty || cards.IsInsert)
                                        {
                                            BindMainData(ds3);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show("请选择部门!");
                            }
                        }
                        catch (Exception z)
                        {
                            Cyroto.Client.BizUI.FrameManager.ShowWarning(z.Message);
                        }
                        break;

                    case "@DEL":
                        // The delete handler receives a null sender, so it must not depend on
                        // which control raised the command.
                        btn_Del_Click(null, new EventArgs());
                        break;

                    case "@GZBB":
                        try
                        {
                            FrmReport fReport = new FrmReport();
                            fReport.ShowDialog();
                        }
                        catch (Exception z)
                        {
                        }
                        break;
                    case "@DEPT":
                        frmDepGrid fDep = new frmDepGrid();
                        fDep.Start();
                        break;
                    // Runs a query built in the condition dialog. An empty query string stops the
                    // command, and a null result leaves the current binding unchanged.
                    case "@SEL":
                        FrmQueryCond fWhere = new FrmQueryCond();
                        fWhere.ShowDialog();
                        if (fWhere.SqlstrQuery == "")
                        {
                            break;
                        }
                        this.MainGridData = this.gridControl.SelectValue(fWhere.SqlstrQuery);
                        if (this.MainGridData == null)
                        {
                            break;
                        }
                        this.BindMainData(this.MainGridData);
                        break;
                    // Builds the personnel registration report. Here CODE is read through the grid
                    // view's row handle, and the command stops if nothing has been bound yet. The
                    // remaining steps match ToolBtnBookIn_Click: search the tree, build the SQL,
                    // cache it and recalculate.
                    case "@RYDJ":
                        try
                        {
                            if (ds != null)
                            {
                                SelectCase = gridControl.Grid_View.GetDataRow(IndexRow)["CODE"].ToString();
                            }
                            else
                            {
                                break;
                            }
                            //人员登记表
                            frmReportEdit fEdit = new frmReportEdit("daacb5fa-6ee9-45bc-acc1-3f48004cc9a5", 1);
                            fEdit.Text = "示例公司人员登记表";
                            fEdit.Show();
                            fEdit.DockManager.Contents.Clear();
                            Cyroto.Client.BizUIS.BizUIS fBizUI = new Cyroto.Client.BizUIS.BizUIS();
                            tn = new TreeNode();
                            fBizUI.LoadTrees(t, "MAN");
                            LoadAllNode(t.Nodes[0]);
                            if (fBizUI != null)
                            {
                                chkNode(t.Nodes[0]);
                            }
                            string click = "";
                            string sqlstr = fEdit.GetRunTimeSQL(tn, fEdit.TreeTagers, out click);
                            string User = "";
                            Cursor.Current = Cursors.WaitCursor;
                            fEdit.shtTag.SetRunTimeCondition(User);
                           
                            Cyroto.Common.ContextCache.Cache.CustomCache[fEdit.ctlCell.GUID] = sqlstr;
                            Cyroto.Common.ContextCache.Cache.CustomCache[fEdit.ctlCell.GUID + "_TAGGER"] = click;
                            
                            fEdit.ctlCell.CellActiveSheet.RecalculateAll();
                            fEdit.shtTag.SetCellValue();
                            Cursor.Current = Cursors.Default;
                            fEdit.ctlCell.CellActiveSheet.PrintInfo.ShowColumnHeaders = false;
                            fEdit.ctlCell.CellActiveSheet.PrintInfo.ShowRowHeaders = false;
                            fEdit.ctlCell.CellActiveSheet.PrintInfo.Centering = FarPoint.Win.Spread.Centering.Both;
                        }
                        catch (Exception z)
                        {
                            // Restores the normal cursor, because a failure after the wait cursor
                            // is set would otherwise leave it showing.
                            Cursor.Current = Cursors.Default;
                            Cyroto.Client.BizUI.FrameManager.ShowWarning(z.Message);
                        }
                        break;

                    case "@KQT":
                        FrmWork fWork = new FrmWork();
                        fWork.ShowDialog();
                        break;

                    // Reached from a row double-click through Grid_View_DoubleClick.
                    case "@OPEN":
                        OpenGridRow();
                        break;
                        
                }
            }
            #endregion
        }

        #endregion

        /// <summary>
        /// 根据单位属性判断是否有相关权限
        /// </summary>
        public override void GridTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            #region//单位节点控制权限
            // A double-click on a unit node reaches the base behaviour only when the node passes
            // the "DEP" node permission. Otherwise the user sees a warning and nothing else
            // happens.
            bool DepAuth = AuthCommonRuntime.NodeHaveAuth("DEP", e.Node);
            if (!DepAuth)
            {
                MessageBox.Show("当前用户没有操作当前节点的权限！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
                base.GridTree_NodeMouseDoubleClick(sender, e);
            #endregion
        }

        /// <summary>
        /// AllowDrop is set before base.OnLoad, which raises Load and so runs frmPsnManyCard_Load
        /// before the docking setup below. The unit tree panel is then docked on the left without
        /// close or hide buttons. The content named "列表树" is hidden, and role rules are applied to
        /// the detail grid.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.GridTree.AllowDrop = true;
            base.OnLoad(e);
            IS.VELVETO.WinUI.Docking.Content ctLiftTree = this.DockManager.Contents.Add(this.pl_Lift, "单位", this.imageList1, 0);
            IS.VELVETO.WinUI.Docking.WindowContent w = this.DockManager.AddContentWithState(ctLiftTree, IS.VELVETO.WinUI.Docking.State.DockLeft);
            ctLiftTree.CloseButton = false;
            ctLiftTree.HideButton = false;
            this.DockManager.BringAutoHideIntoView(ctLiftTree);

            this.panel2.Dock = DockStyle.Fill;
            this.panel2.BringToFront();

            this.RefreshDockWindow();

            // The docked content is looked up by its caption, so the caption must match the name
            // the base form registered.
            this.DockManager.HideContent(this.DockManager.Contents["列表树"]);

            pl_Lift.Visible = true;
            GridTree.Visible = true;
            int UserRole = ClientLoginInfo.UserRoleType;
            Cyroto.Client.BizUIS.Controls.GridControl myDetail = (Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
            if (UserRole == 3)
            {
                myDetail.Grid_Control.EmbeddedNavigator.Enabled = false;
            }
            else
            {
                myDetail.Grid_Control.EmbeddedNavigator.Enabled = true;
            }
            // The main grid's navigator and every one of its context-menu entries are disabled for
            // all roles. Adding and opening rows go through the toolbar commands and double-click
            // instead.
            gridControl.Grid_Control.EmbeddedNavigator.Enabled = false;
            for (int i = 0; i < gridControl.ContextMenuStrip.Items.Count; i++)
            {
                gridControl.ContextMenuStrip.Items[i].Enabled = false;
            }
            // Runs last so that the base toolbar already exists when its items are hidden,
            // retagged and extended.
            GetToolChild();
        }

        //装载菜单
        public override void LoadMainMenu()
        {
            base.LoadMainMenu();
        }

        //装载工具栏
        public override void LoadToolBar()
        {
            // After the base builds the toolbar, role type 3 gets a disabled Save ("保存") button,
            // found by its caption. White is set as the transparent image colour on every item.
            int UserRole = ClientLoginInfo.UserRoleType;
            base.LoadToolBar();
            foreach (ToolStripItem item in MyToolStrip.Items)
            { 
                if(item.Text == "保存")
                {
                if (UserRole == 3)
                    item.Enabled = false;
                }
                
                item.ImageTransparentColor = Color.White;
            }
        }

        /// <summary>
        /// Each tab has its own detail grid. The navigator and menu restrictions are therefore
        /// reapplied to the newly selected grid every time the tab changes.
        /// </summary>
        public override void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.tabControl1_SelectedIndexChanged(sender, e);
            int UserRole = ClientLoginInfo.UserRoleType;
            Cyroto.Client.BizUIS.Controls.GridControl myDetail = (Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
            if (UserRole == 3)
            {
                myDetail.Grid_Control.EmbeddedNavigator.Enabled = false;
                ContextMenuStrip menu = myDetail.ContextMenuStrip;
                menu.Items[0].Enabled = false;
                menu.Items[1].Enabled = false;
            }
            else
            {
                myDetail.Grid_Control.EmbeddedNavigator.Enabled = true;
            }
        }

        /// <summary>
        /// Enforces a row-level rule before a new person is added. It reads the SYS_ROWAUTH
        /// expression for the current role code and table, with quotes doubled. If a row exists,
        /// its XML value at MARKER/ITEM/VALUE/TEXT, with quotes removed, must occur somewhere in
        /// the selected node's code. For example, marker "0102" allows node "010203" and refuses
        /// "0103". A blank marker allows the add.
        /// </summary>
        public override void gridControl_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            base.gridControl_DataBeforeAdd(sender, args);
            string user = ClientLoginInfo.UserName.ToString();
            string intable = gridControl.TableName;
            string Correlation = ClientLoginInfo.UserRoleCode.ToString();
            // The loop runs at most twice. If no rule exists for the grid's table, it retries once
            // with BIZ_DEP_BASEINFO. If that table has no rule either, it exits and leaves
            // args.Handled as the base set it.
            while (true)
            {
                object ob = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "SELECT EXPRESSION  FROM SYS_ROWAUTH where USERNAME = '" + Correlation.Replace("'", "''") + "' and UNAUTBL = '" + (intable ?? "").Replace("'", "''") + "'" });
                string marker = "";
                if (ob != null)
                {
                    marker = ob.ToString();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(marker);
                    string markerValue = "";

                    XmlNode xNode = doc.DocumentElement;
                    XmlNode node = xNode.SelectSingleNode("MARKER/ITEM/VALUE/TEXT");
                    markerValue = node.InnerText;
                    markerValue = markerValue.Replace("'", "");
                    if (markerValue.Trim() != "")
                    {
                        TreeNode tNode = GridTree.SelectedNode;
                        Selection selection = tNode.Tag as Selection;
                        // IndexOf matches the marker anywhere in the code, not only as a prefix.
                        if (selection.Code.IndexOf(markerValue) < 0)
                        {
                            // Handled is set to true together with the message when the add is
                            // refused; false lets it continue.
                            args.Handled = true;
                            Cyroto.Client.BizUI.FrameManager.ShowInformation("您无权在此部门添加新员工!");
                        }
                        else
                            args.Handled = false;
                    }
                    else
                        args.Handled = false;
                    break;
                }
                else
                {
                    if (intable != "BIZ_DEP_BASEINFO")
                        intable = "BIZ_DEP_BASEINFO";
                    else
                        break;
                }
            }

        }

        /// <summary>
        /// Records the dataset in ds before the base binds it, so the commands that check ds see
        /// the latest data. It then hides CODE for roles other than 0 and resets each column's
        /// options. Editors are matched by exact type, so a subclass of GridEditor or
        /// RepositoryItemCheckEdit falls through to the date check.
        /// </summary>
        public override void BindMainData(DataSet MainGridData)
        {
            ds = MainGridData;
            base.BindMainData(MainGridData);
            int UserRole = ClientLoginInfo.UserRoleType;
            if (UserRole != 0)
            {
                foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn column in gridControl.Grid_View.Columns)
                {
                    if (column.FieldName.ToUpper() == "CODE")
                    {
                        column.MinWidth = 0;
                        column.Width = 0;
                    }
                }
            }

            for (int i = 0; i < gridControl.Grid_View.Columns.Count; i++)
            {
                gridControl.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowLinkButtonForEditor;
                if (gridControl.Grid_View.Columns[i].ColumnEdit != null)
                {
                    string coldisptype = Cyroto.Client.BizCommon.GetColDispType(gridControl.TableName, gridControl.Grid_View.Columns[i].FieldName);
                    if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(Cyroto.Client.BizUI.TreeListEdit.GridEditor))
                    {
                        Cyroto.Client.BizUI.TreeListEdit.GridEditor BE = (Cyroto.Client.BizUI.TreeListEdit.GridEditor)gridControl.Grid_View.Columns[i].ColumnEdit;
                        // Picture editors keep every button except indexes 0 and 2 enabled, which
                        // assumes at least three buttons. All other GridEditors have every button
                        // disabled.
                        if (BE.ColDispType.ToString() == "PICTURE")
                        {
                            BE.Buttons[0].Enabled = false;
                            BE.Buttons[2].Enabled = false;
                        }
                        else
                        {
                            for (int j = 0; j < BE.Buttons.Count; j++)
                            {
                                BE.Buttons[j].Enabled = false;
                            }
                        }
                    }
                    else if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit))
                    {
                        IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit check = (IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit)gridControl.Grid_View.Columns[i].ColumnEdit;
                        check.Enabled = false;
                    }
                    else if (coldisptype == "DATETIME" || coldisptype == "DATE")
                    {
                        gridControl.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowDateTimeMaskEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowLinkButtonForEditor;
                        gridControl.Grid_View.Columns[i].ColumnEdit.Enabled = false;
                    }
                }
                else
                {
                    // Columns without an editor get the full option set, including the date-time
                    // mask.
                    gridControl.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowDateTimeMaskEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowLinkButtonForEditor;
                }
            }



        }

        /// <summary>
        /// IndexRow is updated before the base handler runs, so anything the base triggers already
        /// sees the new row. For role type 3, every detail column is then reset to the same option
        /// set.
        /// </summary>
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            IndexRow = e.RowHandle;
            base.Grid_View_SelectionChanged(sender, e);
            int UserRole = ClientLoginInfo.UserRoleType;
            Cyroto.Client.BizUIS.Controls.GridControl myDetail = (Cyroto.Client.BizUIS.Controls.GridControl)tabControl1.SelectedTab.Controls[0];
            DataTable detailTable = myDetail.Grid_Control.DataSource as DataTable;
            if (UserRole == 3)
            {
                for (int i = 0; i < myDetail.Grid_View.Columns.Count; i++)
                {
                    myDetail.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowDateTimeMaskEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowLinkButtonForEditor;
                }
            }
        }

        /// <summary>
        /// After the base query, columns are reset as in BindMainData, with two differences. Editor
        /// columns do not get the link-button option, and CODE is not hidden again here.
        /// </summary>
        public override void btn_Query_Click(object sender, EventArgs e)
        {
            base.btn_Query_Click(sender, e);
            for (int i = 0; i < gridControl.Grid_View.Columns.Count; i++)
            {
                gridControl.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor;
                if (gridControl.Grid_View.Columns[i].ColumnEdit != null)
                {
                    string coldisptype = Cyroto.Client.BizCommon.GetColDispType(gridControl.TableName, gridControl.Grid_View.Columns[i].FieldName);
                    if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(Cyroto.Client.BizUI.TreeListEdit.GridEditor))
                    {
                        Cyroto.Client.BizUI.TreeListEdit.GridEditor BE = (Cyroto.Client.BizUI.TreeListEdit.GridEditor)gridControl.Grid_View.Columns[i].ColumnEdit;
                        if (BE.ColDispType.ToString() == "PICTURE")
                        {
                            BE.Buttons[0].Enabled = false;
                            BE.Buttons[2].Enabled = false;
                        }
                        else
                        {
                            for (int j = 0; j < BE.Buttons.Count; j++)
                            {
                                BE.Buttons[j].Enabled = false;
                            }
                        }
                    }
                    else if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit))
                    {
                        IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit check = (IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit)gridControl.Grid_View.Columns[i].ColumnEdit;
                        check.Enabled = false;
                    }
                    else if (coldisptype == "DATETIME" || coldisptype == "DATE")
                    {
                        gridControl.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowDateTimeMaskEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor;
                        gridControl.Grid_View.Columns[i].ColumnEdit.Enabled = false;
                    }
                }
                else
                {
                    gridControl.Grid_View.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanSort | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowDateTimeMaskEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowEditor | IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.CanShowLinkButtonForEditor;
                }
            }
        }

        private void frmPsnManyCard_Load(object sender, EventArgs e)
        {
            // Loads the main data with an empty condition.
            this.MainGridData = this.gridControl.SelectValue("");
            this.GridTree.HideSelection = false;
            // Each handler is removed before it is added, so if Load runs more than once, each
            // event still has only one subscription.
            this.gridControl.Grid_View.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.Grid_View_MouseDown);
            this.gridControl.Grid_View.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid_View_MouseDown);
            this.gridControl.Grid_View.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.Grid_View_MouseUp);
            this.gridControl.Grid_View.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid_View_MouseUp);
            this.gridControl.Grid_View.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.Grid_View_MouseMove);
            this.gridControl.Grid_View.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Grid_View_MouseMove);
            this.gridControl.Grid_View.DragObjectDrop -= new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.DragObjectDropEventHandler(this.Grid_View_DragObjectDrop);
            this.gridControl.Grid_View.DragObjectDrop += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.DragObjectDropEventHandler(this.Grid_View_DragObjectDrop);
            this.GridTree.DragEnter -= new DragEventHandler(this.GridTree_DragEnter);
            this.GridTree.DragEnter += new DragEventHandler(this.GridTree_DragEnter);
            this.GridTree.DragOver -= new DragEventHandler(this.GridTree_DragOver);
            this.GridTree.DragOver += new DragEventHandler(this.GridTree_DragOver);
            this.GridTree.DragDrop -= new DragEventHandler(this.GridTree_DragDrop);
            this.GridTree.DragDrop += new DragEventHandler(this.GridTree_DragDrop);
        }

        /// <summary>
        /// The row handles selected when the left button was pressed. The drop handler moves these
        /// rows, not the drag payload.
        /// </summary>
        private int[] SelectRows;
        /// <summary>
        /// A box of SystemInformation.DragSize centred on the press point; Rectangle.Empty means no
        /// drag is armed. For example, a 4x4 drag size and a press at (100,50) give a box from x 98
        /// up to but not including 102, so moving to x 103 starts the drag.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;

        private void Grid_View_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                Size DragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (DragSize.Width / 2),
                                                         e.Y - (DragSize.Height / 2)), DragSize);
                SelectRows = this.gridControl.Grid_View.GetSelectedRows();
            }
        }

        private void Grid_View_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button disarms the drag so that a later move cannot start one.
            dragBoxFromMouseDown = Rectangle.Empty;
        }

        //定义一个变量，用来保存拖动数据
        private DataGridViewRow dragData = new DataGridViewRow();
        /// <summary>
        /// Starts a Move drag once the left button is held and the pointer leaves the drag box. The
        /// payload is an empty DataGridViewRow whose only job is to let the drop handler recognise
        /// the data format.
        /// </summary>
        private void Grid_View_MouseMove(object sender, MouseEventArgs e)
        {

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (dragData != null && dragBoxFromMouseDown != Rectangle.Empty
          && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    gridControl.DoDragDrop(dragData, DragDropEffects.Move);
                }
            }


        }

        private void Grid_View_DragObjectDrop(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.DragObjectDropEventArgs e)
        {

        }

        /// <summary>
        /// Any drag entering the tree is accepted as a move. The data format is checked only on
        /// drop.
        /// </summary>
        private void GridTree_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Highlights the node under the pointer by selecting it, converting the screen point to
        /// tree coordinates first. When no node is under the pointer, the previous selection stays.
        /// </summary>
        private void GridTree_DragOver(object sender, DragEventArgs e)
        {
            Point mousepoint = this.GridTree.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo hit = GridTree.HitTest(mousepoint);
            if (hit.Node != null)
            {
                GridTree.SelectedNode = hit.Node;
            }
        }

        /// <summary>
        /// Accepts only data in the DataGridViewRow format, and acts only when the drop lands on a
        /// node and rows were captured at mouse-down. After the user confirms, the captured rows
        /// get that node's code in OFDEP, and the whole table is sent to the Update service.
        /// </summary>
        private void GridTree_DragDrop(object sender, DragEventArgs e)
        {
            Point mousepoint = this.GridTree.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo hit = GridTree.HitTest(mousepoint);
            object ob;
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)))
            {
                ob = e.Data.GetData(typeof(DataGridViewRow));
            }
            else
            {
                return;
            }
            if (hit.Node != null && SelectRows != null)
            {
                Selection sel = (Selection)hit.Node.Tag;
                this.GridTree.SelectedNode = hit.Node;
                MessageBoxButtons messButton = MessageBoxButtons.YesNo;
                DialogResult dr = MessageBox.Show("是否要把这些人员转到\"" + hit.Node.Text + "\"部门？", "提示", messButton);
                if (dr == DialogResult.Yes)
                {
                    DataTable table = gridControl.Grid_Control.DataSource as DataTable;
                    //先取出选中的行，改部门后视图中的行号会变
                    DataRow[] rows = new DataRow[SelectRows.Length];
                    for (int i = 0; i < SelectRows.Length; i++)
                    {
                        rows[i] = gridControl.Grid_View.GetDataRow(SelectRows[i]);
                    }
                    // The target is matched by its exact node text. Only the node named "离职" also
                    // sets ISWAGE to 0.
                    if (hit.Node.Text != "离职")
                    {
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i]["OFDEP"] = sel.Code;
                        }
                    }
                    else
                    {//如果编辑状态是正常状态，转入部门为离职时则进入修改状态
                        // The grid is switched to the modifying state while the rows change and
                        // back to the reading state afterwards.
                        this.gridControl.NowEditState = (EditState)EditState.Modifing;
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i]["OFDEP"] = sel.Code;
                            rows[i]["ISWAGE"] = 0;
                        }
                        this.gridControl.NowEditState = (EditState)EditState.Reading;
                    }
                    // The table is renamed so that the service receives it under the personnel
                    // base table name.
                    table.TableName = "BIZ_PSN_BASEINFO";
                    try
                    {
                        ob = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { table });
                    }
                    catch (Exception ex)
                    {
                        ob = null;
                        Cyroto.Client.BizUI.FrameManager.ShowWarning(ex.Message);
                    }
                    // Only a service result of "1" counts as success; any other result or a thrown
                    // exception falls to the failure path.
                    if (ob != null && ob.ToString() == "1")
                    {
                        table.AcceptChanges();
                        MessageBox.Show("转入\"" + hit.Node.Text + "\"部门成功！", "提示");
                    }
                    else
                    {
                        // RejectChanges reverts every pending change in the table, not only the
                        // moved rows.
                        table.RejectChanges();
                        MessageBox.Show("转入\"" + hit.Node.Text + "\"部门失败！", "提示");
                    }

                    gridControl.Refresh();
                }
            }
        }
        
        /// <summary>
        /// The override has an empty body and does not call the base, so the base's after-change
        /// handling never runs for this form.
        /// </summary>
        public override void gridControl_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
        }

    }
}
