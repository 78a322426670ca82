/*
 * Loads and edits construction progress data for one project and contract. The constructor wires
 * the tab and load events, docks the tree and edit panels, and takes the shared progress bars from
 * the context cache. Del removes the focused plan through a service call, but only after the user
 * confirms. LoadProgress fills a read-only tree grid with progress rows for a code prefix and
 * hides the quantity columns the user may not see. LoadListPlanSpanChart builds one row per plan
 * period for a single work item, sums that item's quantities for each plan, and expands template
 * rows on the chart sheet to fit. Set prj and pct before calling either loader, because they
 * filter every query.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Common.ContextCache;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client.BizUIS.Controls;
using FarPoint.Win.Spread.CellType;
using Cyroto.Client.InputItems;
using Cyroto.Client.BizUI;
using Cyroto.Auths.Runtime;

namespace Cyroto.Projects.Clients
{
    /// <summary>
    /// 进度管理
    /// </summary>
    public partial class PRGManage : ControlStandard
    {
        #region 变量
        /// <summary>
        /// Project code used in the WHERE clause of every query. It is empty until set, so a loader
        /// called before that filters on an empty code.
        /// </summary>
        private string _prj = "";
        private string _pct = "";
        private string _plst = "";
        private string _PLANID = "";
        private StringCollection _DetailCodes = new StringCollection();
        private StringCollection _InputDetailCodes = new StringCollection();
        private StringCollection _InputCheckDetailCodes = new StringCollection();
        /// <summary>
        /// Filled only by LoadProgress with distinct, non-empty codes. The shown code never clears
        /// it, so codes collect across successive loads.
        /// </summary>
        private StringCollection _LstDetailCodes = new StringCollection();
        protected Dictionary<string, bool> Dirty = new Dictionary<string, bool>();
        private string _TreeName = "JDGL";
        private System.ComponentModel.IContainer components = null;
        #endregion


        /// <summary>
        /// 工程
        /// </summary>
        protected string prj
        {
            get { return _prj; }
            set { _prj = value; }
        }

        /// <summary>
        /// 合同
        /// </summary>
        protected string pct
        {
            get { return _pct; }
            set { _pct = value; }
        }
        /// <summary>
        /// 工程量清单
        /// </summary>
        protected string EndPlst
        {
            get { return _plst; }
            set { _plst = value; }
        }
        /// <summary>
        /// 主计划ID
        /// </summary>
        protected string PLANID
        {
            get { return _PLANID; }
            set { _PLANID = value; }
        }
        /// <summary>
        /// 进度细节
        /// </summary>
        protected StringCollection DetailCodes
        {
            get { return _DetailCodes; }
            set { _DetailCodes = value; }
        }
        /// <summary>
        /// 进度细节
        /// </summary>
        protected StringCollection InputDetailCodes
        {
            get { return _InputDetailCodes; }
            set { _InputDetailCodes = value; }
        }
        /// <summary>
        /// 进度细节
        /// </summary>
        protected StringCollection InputCheckDetailCodes
        {
            get { return _InputCheckDetailCodes; }
            set { _InputCheckDetailCodes = value; }
        }
        /// <summary>
        /// 工程建设明细表数据
        /// </summary>
        protected StringCollection LstDetailCodes
        {
            get { return _LstDetailCodes; }
            set { _LstDetailCodes = value; }
        }

        #region Dataset
        private DataSet _PlanDataSet;
        protected virtual DataSet PlanDataSet
        {
            get
            {
                return _PlanDataSet;
            }
            set
            {
                _PlanDataSet = value;
            }
        }
        private DataSet _PRGInputDataSet;

        protected virtual DataSet PRGInputDataSet
        {
            get { return _PRGInputDataSet; }
            set { _PRGInputDataSet = value; }
        }
        private DataSet _PRGInputCheckSet;
        protected virtual DataSet PRGInputCheckSet
        {
            get
            {
                return _PRGInputCheckSet;
            }
            set
            {
                _PRGInputCheckSet = value;
            }
        }

        #endregion
        #region 加载基本控件
        /// <summary>
        /// 加载基本控件,与加载事件
        /// </summary>
        public PRGManage()
        {
            InitializeComponent();

            // In design mode the tabs, sub controls and event handlers are skipped, but LoadEvents
            // and the docking below still run.
            if (!this.DesignMode)
            {
                //加载列表
                LoadTabControl();
                //加载子明细列表，和进度加载
                LoadSubControls();
                //页面初次加载
                this.Load += new EventHandler(PRGManage_Load);
                //表格选中发生改变
                tab.TabStripItemSelectionChanged += new TabStripItemChangedHandler(tab_TabStripItemSelectionChanged);
            }
            this.LoadEvents();
            // Any failure while docking is swallowed, so the control is still built when the dock
            // host cannot take the panels.
            try
            {
                AddDockControl(this.Panel_Tree, "指标列表", DockStyle.Right);
                AddDockControl(this.Panel_Edit, "", DockStyle.Fill);
            }
            catch { }

            //从当前上下文中获取进度条
            mainBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar;
            subBar = Cyroto.Common.ContextCache.Cache.CustomCache["IDE_SUBPROGRESSBAR"] as ToolStripProgressBar;

            // If the cache holds no bar, a detached bar that is never shown takes its place. The
            // loaders can then set Maximum and Value without null checks.
            if (mainBar == null) mainBar = new ToolStripProgressBar();
            if (subBar == null) subBar = new ToolStripProgressBar();
        }
        #endregion

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, for
            // example a'b becomes a''b. Null becomes empty text.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 没有权限设定
        /// <summary>
        /// 没有权限设定
        /// </summary>
        protected virtual void SetNoAuth()
        {
            //控件不存在时，不进行新增修改
            if (this.Grid_MainPlan.GridData != null)
            {
                // AcceptChanges right after Clear keeps the removed rows from staying in the table
                // as pending deletions.
                this.Grid_MainPlan.GridData.Tables[0].Clear();
                this.Grid_MainPlan.GridData.AcceptChanges();
            }
            // A row count of 1 keeps only the header row in each grid and drops all data rows.
            this.Grid_SubPlan.Rows.Count = 1;
            this.Grid_PRGInput.Rows.Count = 1;
            this.Grid_CheckInput.Rows.Count = 1;
            this.Grid_PRGDetail.Rows.Count = 1;
        }
        #endregion

        #region 删除计划
        /// <summary>
        /// 删除计划
        /// </summary>
        protected virtual void Del()
        {
            // Acts only when the plan main tab is selected. On any other tab the method does
            // nothing.
            if (this.tab.SelectedItem == this.TabPage_PlanMain)//选中主题页面
            {
                // A negative handle means no data row has focus, so there is no plan to delete.
                if (this.Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
                {
                    return; ;
                }
                //获取焦点行计划ID
                string strPlanId = this.Grid_MainPlan.Grid_View.GetDataRow(this.Grid_MainPlan.Grid_View.FocusedRowHandle)["ID"].ToString();
                //删除计划
                DialogResult d = this.ShowCancelAskMessage("删除计划将同步删除该计划的计划明细、进度明细等数据，您一定要删除吗？");
                // Any answer other than Yes, including Cancel, ends the method without calling the
                // service.
                if (d != DialogResult.Yes)
                {
                    return;
                }

                //调用服务处理删除计划
                object re = Services.Agent.CallService("Cyroto.Projects.BO.PRGBO.dll", "DelPlan", new object[] { strPlanId });
                //删除计划成功
                if (int.Parse(re.ToString()) == 1)
                {
                    this.ShowInfoMessage("删除计划成功！");
                    (this.Grid_MainPlan.Grid_View as IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.ColumnView).DeleteRow((this.Grid_MainPlan.Grid_View as IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.ColumnView).FocusedRowHandle);
                    this.Grid_MainPlan.GridData.AcceptChanges();
                }
                else
                {
                    this.ShowWarningMessage("删除计划失败！");
                }
                return;
            }

        }
        #endregion
        #region My加载进度
        /// <summary>
        /// My加载进度
        /// </summary>
        /// <param name="DetailList"></param>
        protected virtual void LoadProgress(string DetailList)
        {
            // The LIKE filter matches every code that starts with DetailList, for example 01
            // matches 01 and 0102. Because that filter is on BIZ_PRG_PARTLIST.CODE, rows from the
            // right join with no matching part list entry are dropped. The result is sorted newest
            // STARTTM first, then by code. The 12 selected columns set the column indexes used
            // below.
            string sql = "select "
                + " BIZ_PRG_PARTLIST.ID,"
                + " BIZ_PRG_PARTLIST.CODE,"
                + " BIZ_PRG_PARTLIST.DESCRIPTION,"
                + " BIZ_PRG_PARTLIST.NOCODE,"
                + " BIZ_PRG_PARTLIST.UNITNAME,"
                + "  BIZ_PRG_PARTLIST.PRICE,"
            +" BIZ_PRG_PARTLIST.SANCTIONNUM "
                + "as ORIGINALNUM,"
                +" BIZ_PRG_PRG.STARTTM,"
                +" BIZ_PRG_PRG.STRENGTHNUM,"
                + " BIZ_PRG_PRG.VERIFYNUM,"
                +" BIZ_PRG_PRG.APPROVENUM,"
                + " BIZ_PRG_PRG.SANCTIONNUM "
                + "FROM"
                +" BIZ_PRG_PARTLIST "
                + " RIGHT JOIN BIZ_PRG_PRG ON BIZ_PRG_PARTLIST.CODE = dbo.BIZ_PRG_PRG.OFSUBCT AND  BIZ_PRG_PARTLIST.OFCONT = BIZ_PRG_PRG.OFCT AND BIZ_PRG_PARTLIST.OFPRJ = BIZ_PRG_PRG.OFPRJ"
                + " where BIZ_PRG_PRG.OFPRJ = '" + SqlEscape(prj) + "' "
                + "AND BIZ_PRG_PRG.OFCT = '" + SqlEscape(pct) + "' "
                + "AND BIZ_PRG_PARTLIST.CODE LIKE '" + SqlEscape(DetailList) + "%' ORDER BY BIZ_PRG_PRG.STARTTM DESC,BIZ_PRG_PARTLIST.CODE ASC";
            object d = Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql });
            DataSet ds = d as DataSet;
            // With no fixed column and one grid column per query column, grid column i shows query
            // column i.
            this.Grid_PRGDetail.Cols.Fixed = 0;
            this.Grid_PRGDetail.Cols.Count = ds.Tables[0].Columns.Count;
            // Going back to the header row alone clears any rows left from an earlier load before
            // the new rows are added.
            this.Grid_PRGDetail.Rows.Count = 1;
            // The tree lines are drawn in column 2, which holds DESCRIPTION.
            this.Grid_PRGDetail.Tree.Column = 2;
            this.Grid_PRGDetail.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.SimpleLeaf;
            this.Grid_PRGDetail.Tree.LineColor = System.Drawing.Color.DarkBlue;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string d_code = ds.Tables[0].Rows[i]["CODE"].ToString();
                if (d_code != "")
                {
                    // The Contains check prevents duplicate codes, and rows with an empty code are
                    // not recorded.
                    if (!LstDetailCodes.Contains(d_code)) LstDetailCodes.Add(d_code);
                }
                object[] obj = ds.Tables[0].Rows[i].ItemArray;
                this.Grid_PRGDetail.AddItem(obj);
                // Grid row i + 1 holds result row i because row 0 is the header. Every data row is
                // marked as a tree node.
                C1.Win.C1FlexGrid.Row r = this.Grid_PRGDetail.Rows[i + 1];
                r.IsNode = true;
            }
            // The captions follow the SELECT column order, so caption i labels grid column i.
            StringCollection collection = new StringCollection();
            collection.Add("ID");
            collection.Add("编码");
            collection.Add("名称");
            collection.Add("编号");
            collection.Add("计量单位");
            collection.Add("单价");
            collection.Add("总量");
            collection.Add("完成日期");
            collection.Add("上报完成");
            collection.Add("审核数量");
            collection.Add("审批数量");
            collection.Add("核准数量");

            for (int i = 0; i < collection.Count; i++)
            {
                this.Grid_PRGDetail.Rows[0][i] = collection[i];
            }
            // ID and CODE stay in the grid but are hidden. The first five columns are frozen, so
            // the first visible ones stay in place when the grid scrolls sideways.
            this.Grid_PRGDetail.Cols[0].Visible = false;
            this.Grid_PRGDetail.Cols[1].Visible = false;
            this.Grid_PRGDetail.Cols[2].Width = 160;
            this.Grid_PRGDetail.Cols[3].Width = 60;
            this.Grid_PRGDetail.Cols[4].Width = 60;
            this.Grid_PRGDetail.Cols[5].Width = 40;
            this.Grid_PRGDetail.Cols[6].Width = 40;
            this.Grid_PRGDetail.Cols[7].Width = 60;
            this.Grid_PRGDetail.Cols[8].Width = 60;
            this.Grid_PRGDetail.Cols[9].Width = 60;
            this.Grid_PRGDetail.Cols.Frozen = 5;
            this.Grid_PRGDetail.Cols[2].AllowMerging = true;
            this.Grid_PRGDetail.Cols[3].AllowMerging = true;
            this.Grid_PRGDetail.Cols[4].AllowMerging = true;
            // Every column is read-only; this grid only displays data.
            for (int i = 0; i < this.Grid_PRGDetail.Cols.Count; i++)
            {
                this.Grid_PRGDetail.Cols[i].AllowEditing = false;
            }
            // Each permission check maps to a fixed grid index from the SELECT order: STRENGTHNUM
            // is 8, VERIFYNUM is 9, APPROVENUM is 10 and SANCTIONNUM is 11. If the query columns
            // change, these indexes must change with them.
            Cyroto.Interfaces.ColumnAuthType auth;
            auth = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "STRENGTHNUM");
            if (!auth.PermitSee)
            {
                this.Grid_PRGDetail.Cols[8].Visible = false;
            }
            auth = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "VERIFYNUM");
            if (!auth.PermitSee)
            {
                this.Grid_PRGDetail.Cols[9].Visible = false;
            }
            auth = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "APPROVENUM");
            if (!auth.PermitSee)
            {
                this.Grid_PRGDetail.Cols[10].Visible = false;
            }
            auth = AuthCommonRuntime.GetColumnAuth("BIZ_PRG_PRG", "SANCTIONNUM");
            if (!auth.PermitSee)
            {
                this.Grid_PRGDetail.Cols[11].Visible = false;
            }
            ds.AcceptChanges();
            // The tag records which code prefix the grid currently shows.
            this.Grid_PRGDetail.Tag = DetailList;
            ds.AcceptChanges();
        }
        #endregion
        #region 加载进度图表
        /// <summary>
        /// 加载进度图表
        /// </summary>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="Lst">分部工程</param>
        /// <param name="Description">名称</param>
        protected virtual void LoadListPlanSpanChart(DateTime StartDate, DateTime EndDate, string Lst, string Description)
        {
            // The main bar steps through 5, 15, 25, 35, 65, 75 and 100 and is then reset to 0. The
            // sub bar counts rows inside each loop.
            mainBar.Maximum = 100;
            mainBar.Value = 5;
            string tbegin = StartDate.ToShortDateString();
            string tend = EndDate.ToShortDateString();
            mainBar.Value = 15;
            // Looks up the work item by exact code. Only the first matching row is read, and its
            // table is then reused as the template for the plan rows.
            string sql = "select ID,CODE,NOCODE,DESCRIPTION,UNITNAME FROM BIZ_PRG_PARTLIST where CODE =  '" + SqlEscape(Lst) + "'";
            DataSet ds = DACClient.GetDataSet(sql);
            // With no match, the bar is reset and the chart sheet is left untouched.
            if (ds.Tables[0].Rows.Count == 0)
            {
                mainBar.Value = 0;
            }
            else
            {
                //合同分部工程的基本数据
                string ID = ds.Tables[0].Rows[0]["ID"].ToString();
                string CODE = ds.Tables[0].Rows[0]["CODE"].ToString();
                string NOCODE = ds.Tables[0].Rows[0]["NOCODE"].ToString();
                string DESCRIPTION = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                string UNITNAME = ds.Tables[0].Rows[0]["UNITNAME"].ToString();

                // Clearing the rows keeps the schema. The computed columns are then added, and the
                // table is refilled with one row per plan.
                ds.Tables[0].Clear();
                ds.AcceptChanges();

                ds.Tables[0].Columns.Add(new DataColumn("ORIGINALNUM", typeof(decimal)));
                ds.Tables[0].Columns.Add(new DataColumn("TOTALNUM", typeof(decimal)));
                ds.Tables[0].Columns.Add(new DataColumn("PERCENT", typeof(decimal)));
                ds.Tables[0].Columns.Add(new DataColumn("STARTTM", typeof(DateTime)));
                ds.Tables[0].Columns.Add(new DataColumn("ENDTM", typeof(DateTime)));

                ds.Tables[0].Columns.Add(new DataColumn("PLANID", typeof(string)));
                // Selects only plans whose whole period lies between StartDate and EndDate for
                // this project and contract, in order of start date.
                sql = "select ID,STARTTM,ENDTM FROM BIZ_PRG_PLANMAIN where " +
                    "  STARTTM >= '" + StartDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' " +
                    "AND ENDTM <= '" + EndDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' " +
                    "AND OFPRJ = '" + SqlEscape(prj) + "' " +
                    "AND OFCONT = '" + SqlEscape(pct) + "' ORDER BY STARTTM";
                DataSet dt = DACClient.GetDataSet(sql);
                // With no plans in range, the bar is reset and the sheet is left as it was.
                if (dt.Tables[0].Rows.Count == 0)
                {
                    mainBar.Value = 0;
                }
                else
                {
                    // Each row copies the work item's fields and adds the period and ID of one
                    // plan.
                    for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = ds.Tables[0].NewRow();
                        //合同分部工程的基本数据
                        dr["ID"] = ID;
                        dr["CODE"] = CODE;
                        dr["NOCODE"] = NOCODE;
                        dr["DESCRIPTION"] = DESCRIPTION;
                        dr["UNITNAME"] = UNITNAME;
                        dr["STARTTM"] = dt.Tables[0].Rows[i]["STARTTM"];
                        dr["ENDTM"] = dt.Tables[0].Rows[i]["ENDTM"];
                        dr["PLANID"] = dt.Tables[0].Rows[i]["ID"];
                        ds.Tables[0].Rows.Add(dr);
                    }
                    mainBar.Value = 25;
                    //保存每个计划的计划量
                    subBar.Maximum = ds.Tables[0].Rows.Count;
                    //加载绘图数据
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        subBar.Value = i + 1;
                        DataRow dr = ds.Tables[0].Rows[i];
                        string d_code = dr["CODE"].ToString();
                        string planId = dr["PLANID"].ToString();
                        // Fetches this plan's data for the work item. Its table must have the
                        // ORIGINALNUM and TOTALNUM columns that the sums below read.
                        DataSet PlanDataSet = ListPRGSetByDateAndCodeAndNoCode(prj, pct, planId, d_code);
                        object d = null;
                        //原始数量
                        try
                        {
                            // Sums over all rows. If there are no rows the sum is DBNull, its text
                            // is empty, and decimal.Parse throws. The catch then leaves the column
                            // null for the zero pass below.
                            d = PlanDataSet.Tables[0].Compute("SUM(ORIGINALNUM)", "");
                            if (d != null)                       
                            {
                                // The .## format rounds to two decimals and drops a leading zero,
                                // for example 0.456 becomes .46. The decimal column converts that
                                // text back to 0.46.
                                string desc = decimal.Parse(d.ToString()).ToString(".##");
                                dr["ORIGINALNUM"] = desc;
                            }
                        }
                        catch { }
                        try
                        {
                            d = PlanDataSet.Tables[0].Compute("SUM(TOTALNUM)", "");
                            if (d != null)                       
                            {
                                string desc = decimal.Parse(d.ToString()).ToString(".##");
                                dr["TOTALNUM"] = desc;
                            }
                        }
                        catch { }
                        try
                        {
                            // The percentage is the total divided by the original quantity, times
                            // 100. For example, total 30 and original 120 give 25. An original of
                            // 0 or a missing value throws, which leaves PERCENT null.
                            decimal total = decimal.Parse(dr["TOTALNUM"].ToString());
                            decimal origin = decimal.Parse(dr["ORIGINALNUM"].ToString());
                            string desc = (total / origin * 100).ToString(".##");
                            dr["PERCENT"] = desc;
                        }
                        catch { }
                    }
                    subBar.Value = 0;
                    mainBar.Value = 35;
                    //如果有空值的情况
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (ds.Tables[0].Rows[i]["ORIGINALNUM"].ToString() == "")
                        {
                            ds.Tables[0].Rows[i]["ORIGINALNUM"] = 0;
                        }
                        if (ds.Tables[0].Rows[i]["TOTALNUM"].ToString() == "")
                        {
                            ds.Tables[0].Rows[i]["TOTALNUM"] = 0;
                        }
                        if (ds.Tables[0].Rows[i]["PERCENT"].ToString() == "")
                        {
                            ds.Tables[0].Rows[i]["PERCENT"] = 0;
                        }
                    }
                    //新建多行
                    this.ChartSheetDesigner.Cell.Cell.ActiveSheet.AddRows(5, ds.Tables[0].Rows.Count);
                    subBar.Maximum = ds.Tables[0].Rows.Count;
                    //复制有多少能条数据行数据
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        subBar.Value = i + 1;
                        // Copies the nine columns of template row 4 into row i + 5 and gives it
                        // the template's height.
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.CopyRange(4, 0, i + 1 + 4, 0, 1, 9, false);
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + i + 1].Height = this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4].Height;
                    }
                    mainBar.Value = 65;
                    subBar.Maximum = ds.Tables[0].Rows.Count;
                    //循环复制相关行
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        subBar.Value = j + 1;
                        //合同
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 0].Value =
                            Cyroto.Client.BizCommon.GetNodeText(this.TreeView_List.SelectedNode, "@PCT");
                        //时间段
                        try
                        {
                            // If a date cannot be parsed, the period cell keeps its template
                            // value.
                            this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 1].Value =
                            DateTime.Parse(ds.Tables[0].Rows[j]["STARTTM"].ToString()).ToShortDateString() + " 至 " +
                            DateTime.Parse(ds.Tables[0].Rows[j]["ENDTM"].ToString()).ToShortDateString();
                        }
                        catch { }
                        //描述
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 2].Value = Description;
                        //编号
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 3].Value = NOCODE;
                        //原始数量
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 4].Value = ds.Tables[0].Rows[j]["ORIGINALNUM"];
                        //总就数量
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 5].Value = ds.Tables[0].Rows[j]["TOTALNUM"];
                        //完成进度
                        this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells[j + 4, 7].Value = ds.Tables[0].Rows[j]["PERCENT"];
                    }
                    subBar.Value = 0;
                    mainBar.Value = 75;
                    //最后一条为空（没有数据）
                    this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Rows[4 + ds.Tables[0].Rows.Count].Height = 0;
                    //动态创建SheetChart的报表内容
                    this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B1"].Value = Cyroto.Client.BizCommon.GetNodeText(this.TreeView_List.SelectedNode, "@PRJ");
                    this.ChartSheetDesigner.Cell.Cell.ActiveSheet.Cells["B3"].Value = tbegin + " - " + tend;
                    mainBar.Value = 100;
                    mainBar.Value = 0;
                    //图表调用
                    FarPoint.Win.Spread.SheetView ns = this.ChartSheetDesigner.Cell.Cell.ActiveSheet;
                    string chartWizardTag = "@CHARTWIZARD";
                    TagerStruct[] tags = cellUtility.GetSheeTagItems(ns, chartWizardTag);

                    for (int i = 0; i < tags.Length; i++)
                    {
                        if (tags[i].Content == "") continue;
                        int rowIdx = tags[i].X + ds.Tables[0].Rows.Count;
                        int colIdx = tags[i].Y;
                        FarPoint.Win.Spread.Cell cell = ns.Cells[rowIdx, colIdx];
                        // Only cells whose type supports redrawing are updated; all others are
                        // skipped.
                        if (!(cell.CellType is IReDraw)) continue;
                        ChartTypeNew chartType = (ChartTypeNew)cell.CellType;

                        string area = chartType.chartForm.DataArea;

                        if (area == "") continue;
                        // The data area is split on colons. The first three parts are kept and the
                        // fourth is replaced with the row count, for example 4:0:5:1 with three
                        // plans becomes 4:0:5:3. The chart is then redrawn, and the active cell
                        // ends on the last chart handled.
                        string[] sr = area.Split(":".ToCharArray());
                        area = sr[0] + ":" + sr[1] + ":" + sr[2] + ":" + ds.Tables[0].Rows.Count;

                        chartType.chartForm.DataArea = area;
                        IReDraw redraw = (IReDraw)cell.CellType;
                        redraw.ReDraw();
                        ns.SetActiveCell(rowIdx, colIdx);
                    }
                }
            }
        }
        #endregion
    }
}
