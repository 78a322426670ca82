/*
 * Presents the records of BIZ_PRJ_FILES in a grid, filtered from a left tree of work lists, and
 * moves each file through a status workflow kept in STATENOW. A new file starts as 待审核; audit sets
 * 待审批 or 审核未通过, approval sets 待报送 or 审批未通过, and submission sets 完成 or 待审批, with 完成 also adding a
 * record to BIZ_PRJ_EXAMINE. currentRow follows the focused grid row and is the input to the
 * audit, approval, submission and standard-document actions, which edit it through DlgSave and
 * then send only ID and STATENOW back. MakeNotify counts records per status through the back-end
 * service into eight fixed Notify slots, and PopNotify shows them and routes their clicks back
 * into grid filters. MakeNotify reads the Visible state of toolbar buttons created in LoadToolBar,
 * so those buttons must exist before it runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Services;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;

namespace FileManage
{
    /// <summary>
    /// Both the grid and the tree feed shared state here: currentRow and ClickedNode are set by
    /// event handlers and read later by the toolbar actions.
    /// </summary>
    public class FileManage : ListMainForm
    {
        public ToolStripButton add;
        public ToolStripButton audit;
        public ToolStripButton exam;
        public ToolStripButton report;
        public ToolStripButton update;
        public ToolStripButton delete;
        public ToolStripButton saveData;
        public ToolStripButton loadall;
        public ToolStripButton select;
        public ToolStripButton fileAlert;
        public ToolStripButton examAlert;
        public ToolStripButton standard;
        public ToolStripButton export;
        public ToolStripButton close;

        /// <summary>
        /// Both fields are refreshed together from the focused grid row; currentRow is the row
        /// object that the workflow dialogs edit in place.
        /// </summary>
        string currentID = null;
        DataRow currentRow = null;

        private bool bAlertFile     = true;  //文件编制，审核，审批的提示
        private bool bAlertExam     = true;  //考评提示

        BackgroundWorker worker = null;




        /// <summary>
        /// Running vertical position for the next popup, rebuilt from 0 on every MakeNotify call;
        /// each placed popup moves it up by NotifyHeight.
        /// </summary>
        private int NotifyBottom = 0;
        //每一个Notify的高度
        private int NotifyHeight = 80;
        /// <summary>
        /// One slot per alert kind, fixed by index: 0 待编制, 1 审核未通过, 2 待审核, 3 审批未通过, 4 待审批, 5 待报送, 6
        /// 逾期未报, 7 考评不合格; empty slots stay null.
        /// </summary>
        private Notify[] Notifys = new Notify[8];

        /// <summary>
        /// GUID and TableName are set before the base form loads, and TableName is later passed to
        /// the dialogs, the permission checks and the code generator.
        /// </summary>
        public FileManage()
            : base()
        {
            GUID = "87B5F373-F354-4c86-ABF8-8069EF5667FB";
            TableName = "BIZ_PRJ_FILES";

            this.Text = "工作管理";

        }

        /// <summary>
        /// The base load runs first so the tree, grid and toolbar exist before handlers are
        /// attached and the popups are built.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadUI();
            // Keeps the clicked tree node highlighted while the grid has focus, since ShowAdd acts
            // on ClickedNode even after focus has moved.
            treeView1.HideSelection = false;
            this.gridView1.SelectionChanged += new SelectionChangedEventHandler(gridView1_SelectionChanged);
            // A single click records ClickedNode, so ShowAdd can use the last clicked node without
            // a double-click refilter.
            this.treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);

            //加载显示提示信息
            RunSTA();

            //窗体关闭时关闭所有的notify
            this.FormClosed += this.FileManage_FormClosed;

            // Subscribed after the first popup pass, so rebinding the grid from a popup click or a
            // tree double-click refreshes currentRow.
            this.gridView1.DataSourceChanged += gridView1_DataSourceChanged;
        }

        /// <summary>
        /// After a rebind, currentRow is taken from the new table, which matters because
        /// SaveDataWithErrMsg collects changes from the grid's current DataSource; edits to a row
        /// of an old table would not be found there.
        /// </summary>
        void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                int rowindex = gridView1.FocusedRowHandle;
                // A negative handle means no data row is focused, for example in an empty grid,
                // and then the previous currentRow is kept.
                if (rowindex > -1)
                {
                    currentRow = this.gridView1.GetDataRow(rowindex);
                    this.currentID = this.currentRow["ID"].ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Updates currentRow only when the mouse pointer is over a grid row at the moment
        /// selection changes; a change made while the pointer is elsewhere, such as by keyboard,
        /// leaves currentRow as it was.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            try
            {
                // The hit test uses the current screen mouse position converted to grid
                // coordinates, not any position carried by the event.
                GridHitInfo info = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
                if (info.InRow == false) return;

                int rowindex = gridView1.FocusedRowHandle;
                if (rowindex > -1)
                {
                    currentRow = this.gridView1.GetDataRow(rowindex);
                    this.currentID = this.currentRow["ID"].ToString();
                }
            }
            catch { }
        }

        /// <summary>
        /// Records the node under any mouse click, so later actions see it even if the user never
        /// double-clicks.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
        }

        /// <summary>
        /// The popups are separate windows that the form does not own, so they are closed here
        /// explicitly; slots already disposed or never filled are skipped.
        /// </summary>
        private void FileManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach(var notify in this.Notifys)
            {
                if (null != notify && !notify.IsDisposed)
                    notify.Close();
            }
        }

        #region 信息提示

        /// <summary>
        /// Builds and shows the popups synchronously on the calling thread; OnLoad and both alert
        /// buttons use this path.
        /// </summary>
        public void RunSTA ()
        {
            MakeNotify();
            PopNotify();
        }
        /// <summary>
        /// The new thread only posts DealNotify back to the form with BeginInvoke, so MakeNotify
        /// and its service queries still run on the UI thread, after the current message finishes.
        /// </summary>
        public void RunThread ()
        {
            Thread tMakeNotify = new Thread(new ThreadStart(delegate { this.BeginInvoke(new MethodInvoker(DealNotify)); }));
            tMakeNotify.Start();
        }

        public void DealNotify ()
        {
            //执行Notify操作以显示信息提示
            MakeNotify();
            PopNotify();
        }

        /// <summary>
        /// A fresh worker is created for each call; DoWork marshals MakeNotify to the UI thread
        /// with a blocking Invoke, and the completion handler then shows the popups.
        /// </summary>
        protected void RunBackGroundWorker()
        {
            worker = null;
            worker = new BackgroundWorker();
            worker.DoWork += OnDoWorkEventHandler;
            worker.RunWorkerCompleted += OnRunWorkerCompletedEventHandler;
            worker.RunWorkerAsync();
        }

        private void OnRunWorkerCompletedEventHandler(Object sender, RunWorkerCompletedEventArgs e)
        {
            PopNotify();
        }

        /// <summary>
        /// Invoke waits until MakeNotify has finished on the UI thread, so all slots are filled
        /// before RunWorkerCompleted calls PopNotify.
        /// </summary>
        private void OnDoWorkEventHandler(Object sender, DoWorkEventArgs e)
        {
            this.Invoke(new MethodInvoker(MakeNotify));
        }




        /// <summary>
        /// Each check runs one count query and, when the count is above zero, fills its fixed slot
        /// and moves NotifyBottom up. bAlertFile covers slots 0 to 5 and bAlertExam covers slots 6
        /// and 7, and each group is further gated by which toolbar buttons are visible.
        /// </summary>
        public void MakeNotify()
        {
            // All previous popups are closed and their slots cleared first, so a rerun with
            // different flags shows only the new set.
            NotifyBottom = 0;
            for (int i = 0; i < this.Notifys.Length; i++)
            {
                if (null != this.Notifys[i] && !this.Notifys[i].IsDisposed)
                    this.Notifys[i].Close();
                this.Notifys[i] = null;
            }

            //文件编制
            if (this.bAlertFile)
            {
                // The add button's visibility comes from the FILECODE edit permission in
                // SetToolBarState, so only users who may compile files get these two alerts.
                if (add.Visible)
                {
                    //待编制信息提示
                    try
                    {
                        // Adding an int to a SQL Server datetime adds days, so FIRSTDATE + PERIOD
                        // * ALLFINISH is the next due date and subtracting getdate() gives the
                        // days left. A record counts when that is above 0 and at most AHEADOF; for
                        // example, PERIOD 30 and ALLFINISH 2 put the due date 60 days after
                        // FIRSTDATE, and 5 days left with AHEADOF 7 is counted.
                        string StrSql = "select count(MNGCODE) from BIZ_PRJ_WORKMANAG " +
                                                           " where 0 < FIRSTDATE + PERIOD * ALLFINISH " +
                                                           " - getdate() and FIRSTDATE + PERIOD * ALLFINISH " +
                                                           " - getdate() <= AHEADOF";

                        DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                        // A count query always returns one row, and a zero count creates no popup
                        // and leaves NotifyBottom unchanged.
                        if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                        {
                            Notify ntfyWaited = new Notify();
                            ntfyWaited.OriginWidht = 250;
                            ntfyWaited.OriginHeight = NotifyHeight;
                            ntfyWaited.OrginBottom = NotifyBottom;
                            ntfyWaited.ContentRectangle = new Rectangle(0, 10, 240, 50);
                            ntfyWaited.Text = "文件编制";
                            ntfyWaited.ContentText = "您当前的待编制清单为：" + dt.Rows[0][0].ToString() + "份";
                            ntfyWaited.Tag = "待编制";
                            this.Notifys[0] = ntfyWaited;
                            // The first popup placed uses OrginBottom 0, and the next position is
                            // derived from its Top; later ones step up by 80 each. For example, a
                            // first Top of 700 gives 700 - 80 - 34 = 586 for the second popup and
                            // 506 for the third.
                            if (NotifyBottom == 0)
                            {
                                NotifyBottom = ntfyWaited.Top - NotifyHeight - 34;
                            }
                            else
                            {
                                NotifyBottom = NotifyBottom - NotifyHeight;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        string a = err.ToString();
                    }

                    //审核未通过文件的信息提示
                    try
                    {
                        // Counts files rejected at audit; clicking this popup filters the grid to
                        // STATENOW 审核未通过 through the fallback branch in notify_ContentClick.
                        string StrSql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='审核未通过'";

                        DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                        if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                        {
                            Notify nTobeReviewedFile = new Notify();
                            nTobeReviewedFile.OriginWidht = 250;
                            nTobeReviewedFile.OriginHeight = NotifyHeight;
                            nTobeReviewedFile.OrginBottom = NotifyBottom;
                            nTobeReviewedFile.ContentRectangle = new Rectangle(0, 10, 240, 50);
                            nTobeReviewedFile.Text = "文件编制";
                            nTobeReviewedFile.ContentText = "您当前审核未通过的清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                            nTobeReviewedFile.Tag = "审核未通过";
                            this.Notifys[1] = nTobeReviewedFile;
                            if (NotifyBottom == 0)
                            {
                                NotifyBottom = nTobeReviewedFile.Top - NotifyHeight - 34;
                            }
                            else
                            {
                                NotifyBottom = NotifyBottom - NotifyHeight;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        string b = err.ToString();
                    }
                }

                //待审核信息提示
                if (audit.Visible)
                {
                    // Unlike the two queries above, this query and the others below have no try
                    // block, so a failed service call propagates out of MakeNotify to its caller.
                    string StrSql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待审核'";

                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                    if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        Notify ntfyWaited = new Notify();
                        ntfyWaited.OriginWidht = 250;
                        ntfyWaited.OriginHeight = NotifyHeight;
                        ntfyWaited.OrginBottom = NotifyBottom;
                        ntfyWaited.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        ntfyWaited.Text = "文件审核";
                        ntfyWaited.ContentText = "您当前的待审核清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        ntfyWaited.Tag = "待审核";
                        this.Notifys[2] = ntfyWaited;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = ntfyWaited.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }

                    //审批未通过文件的信息提示
                    StrSql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='审批未通过'";

                    // The same StrSql and dt variables are reused for the second audit-stage
                    // count, which fills slot 3.
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                    if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        Notify nTobeApprovedFile = new Notify();
                        nTobeApprovedFile.OriginWidht = 250;
                        nTobeApprovedFile.OriginHeight = NotifyHeight;
                        nTobeApprovedFile.OrginBottom = NotifyBottom;
                        nTobeApprovedFile.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        nTobeApprovedFile.Text = "文件审核";
                        nTobeApprovedFile.ContentText = "您当前审批未通过清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        nTobeApprovedFile.Tag = "审批未通过";
                        this.Notifys[3] = nTobeApprovedFile;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = nTobeApprovedFile.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }
                }

                //待审批信息提示
                if (exam.Visible)
                {
                    // Approval-stage alerts are gated on the exam button, so they depend on the
                    // IFAPPROVED edit permission.
                    string StrSql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待审批'";

                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                    if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        Notify ntfyWaited = new Notify();
                        ntfyWaited.OriginWidht = 250;
                        ntfyWaited.OriginHeight = NotifyHeight;
                        ntfyWaited.OrginBottom = NotifyBottom;
                        ntfyWaited.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        ntfyWaited.Text = "文件审批";
                        ntfyWaited.ContentText = "您当前的待审批清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        ntfyWaited.Tag = "待审批";
                        this.Notifys[4] = ntfyWaited;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = ntfyWaited.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }

                    //待报送文件的信息提示
                    StrSql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待报送'";

                    // Files approved but not yet submitted fill slot 5, and clicking the popup
                    // filters the grid on STATENOW 待报送.
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                    if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        Notify nTobeApprovedFile = new Notify();
                        nTobeApprovedFile.OriginWidht = 250;
                        nTobeApprovedFile.OriginHeight = NotifyHeight;
                        nTobeApprovedFile.OrginBottom = NotifyBottom;
                        nTobeApprovedFile.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        nTobeApprovedFile.Text = "文件审批";
                        nTobeApprovedFile.ContentText = "您当前待报送清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        nTobeApprovedFile.Tag = "待报送";
                        this.Notifys[5] = nTobeApprovedFile;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = nTobeApprovedFile.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }
                }
            }

            //考评提示
            if (this.bAlertExam)
            {
                // Both evaluation alerts also depend on the exam button, not on a separate
                // permission.
                if (exam.Visible)
                {
                    //逾期未报信息提示
                    string StrSql = "select count(MNGCODE) from BIZ_PRJ_WORKMANAG " +
                                                       " where FIRSTDATE + PERIOD * ALLFINISH " +
                                                       " - getdate() < 0 and cast((getdate() - FirstDate) as int)/PERIOD " +
                                                       "-ALLFINISH-LATENUM > 0";

                    // A record counts when its due date has passed and the whole periods elapsed
                    // since FirstDate, minus ALLFINISH and LATENUM, is still above zero. For
                    // example, 95 days with PERIOD 30 gives 3, and with ALLFINISH 2 and LATENUM 0
                    // the result is 1, so the record is counted.
                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                    if (Int32.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        Notify ntfyOutDate = new Notify();
                        ntfyOutDate.OriginWidht = 250;
                        ntfyOutDate.OriginHeight = NotifyHeight;
                        ntfyOutDate.OrginBottom = NotifyBottom;
                        ntfyOutDate.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        ntfyOutDate.Text = "考评提示";
                        ntfyOutDate.ContentText = "您当前逾期未报的清单数量为：" + dt.Rows[0][0].ToString() + "份";
                        ntfyOutDate.Tag = "逾期未报";
                        this.Notifys[6] = ntfyOutDate;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = ntfyOutDate.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }

                    //考评不合格信息提示
                    StrSql = "select filename,isaccess from BIZ_PRJ_EXAMINE group by filename,isaccess "+
                             "having filename not in ( select distinct filename from BIZ_PRJ_EXAMINE where "+
                             "isaccess=1 or isaccess is null)";

                    // Filenames with any isaccess of 1 or null are excluded, so only files whose
                    // results are all non-null and not 1 remain. The popup shows the number of
                    // returned (filename, isaccess) groups rather than a COUNT value.
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", StrSql);
                    if (dt.Rows.Count > 0)
                    {
                        Notify ntfyOutDate = new Notify();
                        ntfyOutDate.OriginWidht = 250;
                        ntfyOutDate.OriginHeight = NotifyHeight;
                        ntfyOutDate.OrginBottom = NotifyBottom;
                        ntfyOutDate.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        ntfyOutDate.Text = "考评提示";
                        ntfyOutDate.ContentText = "您当前考评不合格的清单文件数量为：" + dt.Rows.Count + "份";
                        ntfyOutDate.Tag = "考评不合格";
                        this.Notifys[7] = ntfyOutDate;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = ntfyOutDate.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every live slot gets the click handler and is shown; the three Show arguments are passed
        /// to Notify unchanged.
        /// </summary>
        public void PopNotify()
        {
            foreach (var me in this.Notifys)
            {
                if (null != me && !me.IsDisposed)
                {
                    // Removing the handler before adding it keeps a popup that is shown again from
                    // firing notify_ContentClick twice per click.
                    me.ContentClick -= notify_ContentClick;
                    me.ContentClick += notify_ContentClick;
                    me.Show(500, 10000, 500);
                }
            }
        }

        /// <summary>
        /// Dispatches on the Tag string set in MakeNotify: two tags open separate forms, and the
        /// rest rebuild the grid filter and rebind, which also refreshes currentRow through
        /// DataSourceChanged.
        /// </summary>
        void notify_ContentClick(object sender, EventArgs e)
        {
            Notify notify = sender as Notify;
            string notifytext = notify.Tag as string;
            // 待编制 and 逾期未报 come from BIZ_PRJ_WORKMANAG rather than file status, so they open their
            // own forms instead of filtering this grid.
            if (notifytext == "待编制")
            {
                new FrmEdit().Show();
            }
            else if (notifytext == "逾期未报")
            {
                new FrmOutDate().Show();
            }
            else if (notifytext == "待审核")
            {
                this.Where = "BIZ_PRJ_FILES.STATENOW = '待审核'";
                this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                this.BindGrid();
            }
            else if (notifytext == "考评不合格")
            {
                // Uses the same failed-evaluation subquery as MakeNotify, matching FILECODE
                // against the exam table's filename column.
                this.Where = "BIZ_PRJ_FILES.FILECODE in (select filename from BIZ_PRJ_EXAMINE group by filename having filename not in ( select distinct filename from BIZ_PRJ_EXAMINE where isaccess=1 or isaccess is null))";
                this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                this.BindGrid();

            }
            else
            {
                // This fallback handles 审核未通过, 审批未通过, 待审批 and 待报送, whose tags equal the STATENOW
                // values they filter on.
                this.Where = "BIZ_PRJ_FILES.STATENOW ='" + notifytext + "'";
                this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                this.BindGrid();
            }
        }

        #endregion



        /// <summary>
        /// Builds the left tree from the PRJFILETREE definition under a fixed top-node caption
        /// after the base initialisation.
        /// </summary>
        public override void LoadLeftTree()
        {

            InitiLeftTree();
            BizUIS biz = new BizUIS();
            biz.TopNodeText = "示例公司项目部";
            biz.LoadTrees(treeView1, "PRJFILETREE");
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) 
        {
            this.ClickedNode = e.Node;
            Selection sel = this.ClickedNode.Tag as Selection;
            if (sel != null)
            {
                string code = sel.Code;
                if (sel.TypeFlag == "@WORKSTRUST")
                {
                    //选择清单策划节点
                    if (code != null && code.Length > 0)
                    {
                        // A prefix match, so code A01 lists files whose WORKLIST is A01 or starts
                        // with it, such as A0105; single quotes in the code are doubled for the
                        // SQL literal.
                        this.Where = "BIZ_PRJ_FILES.WORKLIST like '" + code.Replace("'", "''") + "%'";
                        this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                        this.BindGrid();
                    }
                }
            }
        }

        /// <summary>
        /// 设置是否可以进行添加,删除,更新,选择的操作
        /// 用户如果有确认,审核等权限那么当前按钮(添加等都是有效的)
        /// </summary>
        public virtual void SetToolBarState()
        {
            // Each workflow button is shown only when the user may edit its column, and MakeNotify
            // uses the same visibility to choose which counts to query.
            add.Visible       = BizCommon.IsEdit(this.TableName, "FILECODE");
            audit.Visible     = BizCommon.IsEdit(this.TableName, "IFASSESSOR");
            exam.Visible      = BizCommon.IsEdit(this.TableName, "IFAPPROVED");
            report.Visible    = BizCommon.IsEdit(this.TableName, "IFDEPOSIT");
            // The empty column name is passed unchanged to the permission check for the
            // maintenance button.
            update.Visible    = BizCommon.IsEdit(this.TableName, "");
        }

        /// <summary>
        /// Creates every button before SetToolBarState runs at the end, because it sets Visible on
        /// them.
        /// </summary>
        public override void LoadToolBar()
        {
            ToolStripSeparator seprator = new ToolStripSeparator();
            add = new ToolStripButton(TreeMainFormResources.New);
            add.ToolTipText = "文件编制";
            add.Text = "文件编制";
            add.Click += new EventHandler(this.add_Click);
            MyToolStrip.Items.Add(add);

            audit = new ToolStripButton(TreeMainFormResources.SaveLayout);
            audit.ToolTipText = "文件审核";
            audit.Text = "文件审核";
            audit.Click += new EventHandler(this.audit_Click);
            MyToolStrip.Items.Add(audit);

            exam = new ToolStripButton(TreeMainFormResources.SaveLayout);
            exam.ToolTipText = "文件审批";
            exam.Text = "文件审批";
            exam.Click += new EventHandler(this.exam_Click);
            MyToolStrip.Items.Add(exam);

            report = new ToolStripButton(TreeMainFormResources.SaveLayout);
            report.ToolTipText = "文件报送";
            report.Text = "文件报送";
            report.Click += new EventHandler(this.report_Click);
            MyToolStrip.Items.Add(report);

            MyToolStrip.Items.Add(new ToolStripSeparator());

            update = new ToolStripButton(TreeMainFormResources.Update);
            update.ToolTipText = "维护";
            update.Text = "维护";
            update.Click += new EventHandler(this.update_Click);
            MyToolStrip.Items.Add(update);

            delete = new ToolStripButton(TreeMainFormResources.Delete);
            delete.ToolTipText = "删除";
            delete.Text = "删除";
            delete.Click += new EventHandler(this.delete_Click);
            MyToolStrip.Items.Add(delete);

            select = new ToolStripButton(TreeMainFormResources.Select);
            select.ToolTipText = "数据查询";
            select.Text = "数据查询";
            select.Click += new EventHandler(this.select_Click);
            MyToolStrip.Items.Add(select);

            fileAlert = new ToolStripButton(TreeMainFormResources.ConfigColumns);
            fileAlert.ToolTipText = "文件提示";
            fileAlert.Text = "文件提示";
            fileAlert.Click += new EventHandler(this.fileAlert_Click);
            MyToolStrip.Items.Add(fileAlert);

            examAlert = new ToolStripButton(TreeMainFormResources.ConfigColumns);
            examAlert.ToolTipText = "考评提示";
            examAlert.Text = "考评提示";
            examAlert.Click += new EventHandler(this.examAlert_Click);
            MyToolStrip.Items.Add(examAlert);

            standard = new ToolStripButton(TreeMainFormResources.Select);
            standard.ToolTipText = "依据标准";
            standard.Text = "依据标准";
            standard.Click += new EventHandler(standard_Click);
            MyToolStrip.Items.Add(standard);

            MyToolStrip.Items.Add(new ToolStripSeparator());

            export = new ToolStripButton(TreeMainFormResources.ExpandToExcell);
            export.ToolTipText = "导出到Excel";
            export.Text = "导出到Excel";
            export.Click += new EventHandler(this.export_Click);
            MyToolStrip.Items.Add(export);

            close = new ToolStripButton(TreeMainFormResources.Close);
            close.ToolTipText = "关闭窗体";
            close.Text = "关闭窗体";
            close.Click += new EventHandler(this.close_Click);
            MyToolStrip.Items.Add(close);
            //设置ToolBar状态
            SetToolBarState();
        }



        /// <summary>
        /// Two entry points that depend on focus: with a work-list node focused in the tree a new
        /// file is compiled for that list, and with a current row focused in the grid that file is
        /// compiled again.
        /// </summary>
        public override void ShowAdd()
        {
            if ( this.ClickedNode != null && this.treeView1.Focused )
            {
                //工作清单节点下才能添加
                Selection sel = ClickedNode.Tag as Selection;
                // Files can be added only under work-list nodes; project or other nodes return
                // without a dialog.
                if (sel == null || sel.TypeFlag != "@WORKSTRUST")
                    return;

                DlgSave dlg = new DlgSave();
                dlg.Text = "文件编制";
                dlg.TableName = this.TableName;

                //显示列
                StringCollection strDisCols = new StringCollection();
                strDisCols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILECODE","FILENUM", "FILENAME","RELATEFILE","ORGANIZEDEP","ORGANIZER",
                                                    "KEYWORD","CONTENT","OTHER", "SETDATE"});
                dlg.DisplayColumns = strDisCols;

                Hashtable tbColNameAndValues = new Hashtable();
                // The new record gets STATENOW 待审核 without showing the field, so each compiled
                // file enters the workflow at audit.
                tbColNameAndValues.Add("STATENOW", "待审核");
                dlg.NotDispColNameAndValue = tbColNameAndValues;

                //生成一行默认值
                DataTable dtDefValues = new DataTable();
                // Each default row holds the column name, the text the dialog shows and the stored
                // value.
                dtDefValues.Columns.Add("ColName", typeof(string));
                dtDefValues.Columns.Add("DislayText", typeof(string));
                dtDefValues.Columns.Add("Value", typeof(string));




                //添加文件编码的默认值
                DataRow newFileCode = dtDefValues.NewRow();
                // The next file code is used as both display text and value, so the user sees the
                // code that will be saved.
                newFileCode.ItemArray = new object[] { "FILECODE", this.GetNextCode(""), this.GetNextCode("") };
                dtDefValues.Rows.Add(newFileCode);

                //添加清单默认值
                DataRow newWorkList = dtDefValues.NewRow();
                newWorkList.ItemArray = new object[] { "WORKLIST", sel.Description, sel.Code };
                dtDefValues.Rows.Add(newWorkList);

                DataRow newRelateLine = dtDefValues.NewRow();
                TreeNode node;
                // Walks up from the work-list node to its project ancestor, whose text and code
                // become the default RELATEPRJ.
                this.GetPRJNode(this.ClickedNode, out node);
                Selection selParentSel = node.Tag as Selection;
                newRelateLine.ItemArray = new object[] { "RELATEPRJ", node.Text, selParentSel.Code };
                dtDefValues.Rows.Add(newRelateLine);


                //设置控件数量
                dlg.DefaultVelueModify = false;
                dlg.ColumnControlCount = 7;
                dlg.FileVisible = false;
                dlg.IsRunDialog = true;

                // On OK the grid is refreshed by replaying the double-click handler on the same
                // node, so the new file appears under its work list.
                if (dlg.ShowDialogEx(dtDefValues) == DialogResult.OK)
                {
                    // The synthetic event carries only the node and a left button, which is all
                    // the double-click handler reads.
                    TreeNodeMouseClickEventArgs e = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);
                    this.treeView1_NodeMouseDoubleClick(this.treeView1, e);
                }
            }
            // currentRow may come from an earlier click, so this branch runs whenever the grid has
            // focus and a row was recorded.
            if (this.currentRow != null && gridControl1.Focused)
            {
                DlgSave dlg = new DlgSave();
                dlg.Text = "文件再编制";
                dlg.TableName = this.TableName;

                //显示列
                StringCollection strDisCols = new StringCollection();
                strDisCols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILECODE","FILENUM", "FILENAME","RELATEFILE","ORGANIZEDEP","ORGANIZER",
                                                    "KEYWORD","CONTENT","OTHER","SETDATE"});
                dlg.DisplayColumns = strDisCols;


                StringCollection defCols = new StringCollection();
                defCols.AddRange(new string[] { "FILENUM","FILENAME","RELATEFILE","ORGANIZEDEP","ORGANIZER",
                                                    "KEYWORD","CONTENT","OTHER","SETDATE"});

                dlg.DefaultVelueModify = false;
                dlg.ColumnControlCount = 7;
                dlg.FileVisible = false;
                dlg.IsRunDialog = true;
                // The status is set to 待审核 before the dialog so a recompiled file goes back to
                // audit; the old value is kept for a cancel.
                object oldState = currentRow["STATENOW"];
                currentRow["STATENOW"] = "待审核";
                // defCols lists the nine content columns and is passed with the row to the dialog.
                if (dlg.ShowDialogEx(currentRow, defCols) == DialogResult.OK)
                {
                }
                else
                {
                    // Restores the status on cancel, so a dismissed dialog leaves no pending
                    // change for the next save.
                    currentRow["STATENOW"] = oldState;
                }

            }
        }

        /// <summary>
        /// 对右边的记录进行修改。实现了使用UpdateBy来自动选择节点的功能
        /// </summary>
        public override void UpdateData()
        {
            // GetSelectedRows is read again below; with no selection the method returns before any
            // form is built.
            if (this.gridView1.GetSelectedRows() == null || this.gridView1.GetSelectedRows().Length == 0)
                return;
            int RowHandle = this.gridView1.GetSelectedRows()[0];
            string AssortGuid = this.gridView1.GetRowCellValue(RowHandle, gridView1.Columns["ID"]).ToString();
            if (AssortGuid.Length > 0)
            {
                FrmInsertOrUpdate frm = new FrmInsertOrUpdate();
                frm.TableName = this.TableName;
                
                
                int[] selRows = this.gridView1.GetSelectedRows();
                if (selRows == null || selRows.Length == 0)
                {
                    MessageBox.Show("没有选中要修改的数据行!");
                    return;
                }
                // A ClickedGuid already set elsewhere takes priority over the selected row's ID as
                // the record to edit.
                if (ClickedGuid == null)
                    this.ClickedGuid = AssortGuid;
                frm.UpdateBy = ClickedGuid;
                // Cleared right after use, so the next update falls back to the grid selection.
                this.ClickedGuid = null;

                //设置控件类型
                StringCollection dstCloums = new StringCollection();
                dstCloums.AddRange(new string[] { "WORKLIST","FILECODE","FILELIST","FILENAME","FILENUM","RELATEPRJ","RELATEFILE","KEYWORD","CONTENT",
                                                "DATAFORMAT","OTHER","SETDATE","RENEWAL","ORGANIZEDEP","ORGANIZER",
                                                "ASSESSORDEP","ASSESSOR","ASSESSORS","ASSESSORDATE",
                                                "APPROVEDEP","APPROVED","APPROVEDS",
                                                "DEPOSITDEP","DEPOSIT"});
                frm.DisplayColumns = dstCloums;

                this.UpdateForm = frm;

                AddOrUpdateEventArgs arg = new AddOrUpdateEventArgs();
                arg.Form = frm;
                // The base hooks prepare the form before it is shown and handle its result after
                // it closes, in that order.
                InitUpdateForm(frm, arg);
                frm.ShowDialog();

                UpdateFormClosed(frm, arg);
            }
        }



        public virtual void examAlert_Click(object sender, EventArgs e)
        {
            //考评提示
            this.examAlertClick();
        }

        /// <summary>
        /// Switches to evaluation alerts only; RunSTA closes every current popup first, so file
        /// alerts disappear. The flags stay set, so later RunSTA calls use the same choice.
        /// </summary>
        public virtual void examAlertClick()
        {
            //考评提示
            this.bAlertFile = false;
            this.bAlertExam = true;
            this.RunSTA();
        }

        public virtual void fileAlert_Click(object sender, EventArgs e)
        {
            //清单编制提示
            this.fileAlertClick();
        }

        /// <summary>
        /// The reverse of examAlertClick: file workflow alerts on, evaluation alerts off, then a
        /// full rebuild.
        /// </summary>
        public virtual void fileAlertClick()
        {


            //清单编制提示
            this.bAlertFile = true;
            this.bAlertExam = false;
            this.RunSTA();
        }
        public virtual void report_Click(object sender, EventArgs e)
        {
            this.reportClick();
        }
        /// <summary>
        /// Submission step: the dialog edits only the deposit columns of currentRow, and the
        /// IFDEPOSIT choice then sets the final status.
        /// </summary>
        public virtual void reportClick()
        {
            //文件报送
            if (this.currentRow == null)
                return;

            DlgSave dlg = new DlgSave();
            dlg.Text = "文件报送";
            dlg.TableName = this.TableName;

            //显示列
            StringCollection strDisplayCols = new StringCollection();
            strDisplayCols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILENUM", "FILENAME", "DEPOSITDEP", "DEPOSIT", "SENDDATE", "IFDEPOSIT" });
            dlg.DisplayColumns = strDisplayCols;


            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 5;
            dlg.IsRunDialog = true;
            // The dialog is given the file's work-list code.
            dlg.WorkList = currentRow["WORKLIST"].ToString();
            //可修改列
            StringCollection strUpdateCols = new StringCollection();
            strUpdateCols.AddRange(new string[] { "DEPOSITDEP", "DEPOSIT", "SENDDATE", "IFDEPOSIT" });

            // The editor for a column is found by the name "editor" plus the column name,
            // searching nested controls.
            if (dlg.ShowDialogEx(currentRow, strUpdateCols) == DialogResult.OK)
            {
                //如果文件报送通过，状态为“完成”，并提交到考评表

                BizCommonButtonEditor buttonEditor = dlg.Controls.Find("editorIFDEPOSIT", true)[0] as BizCommonButtonEditor;
                // A value that is not a Boolean, such as one never set, leaves STATENOW unchanged
                // while the other edits are still saved.
                if (buttonEditor.Value is Boolean)
                {
                    this.currentRow["STATENOW"] = ((bool)buttonEditor.Value) == true ? "完成" : "待审批";
                }
                // A submitted file is added to the evaluation table only after the status save
                // succeeds and the box is checked; a failed save returns without adding it.
                if (this.SaveDataWithErrMsg("发生未知的错误，审核未成功！") && buttonEditor.Value is Boolean && ((bool)buttonEditor.Value) == true)
                {
                    // currentRow is passed as the row, so its FILECODE becomes the evaluation
                    // record's FILENAME.
                    if (this.SaveDataToExaming(currentRow, "发生未知的错误，未能把文件提交到考评表！"))
                    {

                    }
                }
            }
        }


        public virtual void standard_Click(object sender, EventArgs e)
        {
            this.standardClick();
        }

        public virtual void standardClick()
        {
            //依据标准
            if (this.currentRow == null)
                return;
            this.OpenStandard();
        }

        /// <summary>
        /// Loads the standard document for the current file's work list, writes it to a temporary
        /// file and opens it in the Word form when the type allows, or otherwise with the shell's
        /// default program; any error is shown in a message box.
        /// </summary>
        public virtual void OpenStandard()
        {
            try
            {
                byte[] fileData = this.GetStandardFileData(currentRow["WORKLIST"].ToString());
                // An empty array means there is no standard document. GetStandardFileData returns
                // one when the work-list code is blank.
                if (fileData.Length == 0)
                {
                    MessageBox.Show("  当前清单不存在“依据标准”文件！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string filetype = null;
                byte[] contentData = null;

                // The stored bytes are split into the document content and its file type, which is
                // used both as the file-name suffix and to choose the viewer.
                WinWordBase.WordUtility.unWrapFileData(fileData, ref contentData, ref filetype);
                // The temporary file name is the file record's ID plus the type, so each file gets
                // its own copy.
                string filepath = WinWordBase.WordUtility.WriteFileToTem(contentData, this.currentRow["ID"].ToString() + filetype);

                // Document types the Word form accepts open inside the application; anything else
                // is started through the shell, which opens it with its registered program.
                if (WinWordBase.WordUtility.CanOpenInWord(filetype))
                {
                    WinWordBase.WordBaseForm srv = new WinWordBase.WordBaseForm();
                    srv.Text = "依据标准";
                    srv.Show();
                    srv.LoadDocument(filepath);
                }
                else
                {
                    Process p = new Process();
                    p.StartInfo.FileName = filepath;
                    p.Start();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("出现未处理的错误：" + err.ToString());
            }
        }

        /// <summary>
        /// Looks up the document in BIZ_DOC_CLGTDOC whose code is the STANDARD of the work
        /// structure linked to the given management code, and returns the Expression column as
        /// bytes.
        /// </summary>
        public virtual byte[] GetStandardFileData(string workcode)
        {
            if (string.IsNullOrEmpty(workcode))
            {
                return new byte[0];
            }
            else
            {
                try
                {
                    // The management code is joined to the work structure through LISTCODE, and
                    // single quotes in it are doubled for the SQL literal.
                    string where = " where code =(select a.STANDARD from BIZ_PRJ_WORKSTRUST a right join BIZ_PRJ_WORKMANAG b on b.LISTCODE =a.LISTCODE where b.MNGCODE='" + workcode.Replace("'", "''") + "')";
                    return DataUtility.GetBinaryData("BIZ_DOC_CLGTDOC", "Expression", where, 10240);
                }
                catch
                {
                    // Rethrows with the original stack, so OpenStandard's catch reports the error.
                    throw;
                }
            }
        }

        public virtual void exam_Click(object sender, EventArgs e)
        {
            //产生审批记录
            this.examClick();
        }

        /// <summary>
        /// Approval step, built like auditClick: the approval columns of currentRow are edited,
        /// then IFAPPROVED picks the next status.
        /// </summary>
        public virtual void examClick()
        {
            if (this.currentRow == null)
                return;

            DlgSave dlg = new DlgSave();
            dlg.Text = "文件审批";
            dlg.TableName = this.TableName;

            //显示列
            StringCollection strDisplayCols = new StringCollection();
            strDisplayCols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILENUM","FILENAME","APPROVEDEP","APPROVED","APPROVEDDATE","IFAPPROVED","APPROVEDS" });
            dlg.DisplayColumns = strDisplayCols;


            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 5;
            dlg.IsRunDialog = true;
            dlg.WorkList = currentRow["WORKLIST"].ToString();
            //可修改列
            StringCollection strUpdateCols = new StringCollection();
            strUpdateCols.AddRange(new string[] { "APPROVEDEP", "APPROVED", "APPROVEDDATE", "IFAPPROVED","APPROVEDS" });

            // Cancelling the dialog saves nothing and leaves the status as it was.
            if (dlg.ShowDialogEx(currentRow, strUpdateCols) == DialogResult.OK)
            {
                //如果文件审批通过，系统默认为“待审批”下一个状态，待报送
                //如审批未通过状态为：审批未通过
                BizCommonButtonEditor buttonEditor = dlg.Controls.Find("editorIFAPPROVED", true)[0] as BizCommonButtonEditor;
                if (buttonEditor.Value is Boolean)
                {
                    // Checked gives 待报送, unchecked gives 审批未通过; the save result is not checked
                    // here.
                    this.currentRow["STATENOW"] = ((bool)buttonEditor.Value) == true ? "待报送" : "审批未通过";
                }

                this.SaveDataWithErrMsg("发生未知的错误，审核未成功！");

            }
        }

        public virtual void audit_Click(object sender, EventArgs e)
        {
            //审核
            this.auditClick();
        }

        /// <summary>
        /// Audit step: only the assessor columns of currentRow are editable, and IFASSESSOR decides
        /// the next status.
        /// </summary>
        public virtual void auditClick()
        {
            if (this.currentRow == null)
                return;
            DlgSave dlg = new DlgSave();
            dlg.Text = "文件审核";
            dlg.TableName = this.TableName;

            //显示列
            StringCollection strDisplayCols = new StringCollection();
            strDisplayCols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILENUM", "FILENAME", "ASSESSORDEP", "ASSESSOR", "ASSESSORDATE", "IFASSESSOR", "ASSESSORS" });
            dlg.DisplayColumns = strDisplayCols;


            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 5;
            dlg.IsRunDialog = true;
            dlg.WorkList = currentRow["WORKLIST"].ToString();
            //可修改列
            StringCollection strUpdateCols = new StringCollection();
            strUpdateCols.AddRange(new string[] { "ASSESSORDEP", "ASSESSOR", "ASSESSORDATE", "IFASSESSOR", "ASSESSORS" });

            if (dlg.ShowDialogEx(currentRow, strUpdateCols) == DialogResult.OK)
            {
                //如果文件通过，系统默认为“待审核”下一个状态，待审批
                //如审核未通过状态为：审核未通过
                BizCommonButtonEditor buttonEditor = dlg.Controls.Find("editorIFASSESSOR", true)[0] as BizCommonButtonEditor;
                if (buttonEditor.Value is Boolean)
                {
                    // Checked gives 待审批, unchecked gives 审核未通过, and the change is sent by
                    // SaveDataWithErrMsg below.
                    this.currentRow["STATENOW"] = ((bool)buttonEditor.Value) == true ? "待审批" : "审核未通过";
                }
                this.SaveDataWithErrMsg("发生未知的错误，审核未成功！");
            }
        }

        /// <summary>
        /// 获取下一个文件编号
        /// </summary>
        /// <param name="Code">编号</param>
        /// <returns>返回下一个文件编号</returns>
        private string GetNextCode(string Code)
        {

            // The flag is passed by reference to the code generator and not read afterwards; the
            // result is the next FILECODE for this table after Code.
            bool B = false;
            return BizCommon.GetCodeColNextCode(this.TableName, "FILECODE", Code, ref B);
        }

        private TreeNode GetPRJNode(TreeNode node, out TreeNode rstNode)
        {
            TreeNode pParentNode = node.Parent;
            Selection sel = pParentNode.Tag as Selection;
            if (sel.TypeFlag != "@PRJINFO")
            {
                // The recursive call's return value is ignored; only rstNode carries the found
                // node up.
                GetPRJNode(pParentNode, out rstNode);
            }
            else
            {
                rstNode = pParentNode;
            }
            // Returns the immediate parent, not the project node; callers use rstNode for that.
            return pParentNode;
        }

        #region


        
        /// <summary>
        /// Sends the changed rows of the grid's table to the service with only ID and STATENOW
        /// kept. It returns true when there is no table or no change, and shows Strmsg and returns
        /// false when the update does not report 1.
        /// </summary>
        public bool SaveDataWithErrMsg(string Strmsg)
        {
            try
            {
                // Commits any open cell edit and the focused row first, so those values are
                // included in GetChanges.
                this.gridView1.CloseEditor();
                this.gridView1.UpdateCurrentRow();
                DataTable dtOldSource = this.gridControl1.DataSource as DataTable;
                if (dtOldSource == null)
                {
                    return true;
                }
                // GetChanges returns null when nothing was modified, so no service call is made.
                DataTable dtChanges = dtOldSource.GetChanges();
                if (dtChanges == null)
                {
                    return true;
                }

                // Columns are removed from a copy, so the grid's own table keeps all its columns.
                DataTable dtNewRows = dtChanges.Copy();

                //删除不需要更新的列            
                for (int i = dtNewRows.Columns.Count - 1; i >= 0; i--)
                {
                    // Walks backwards so RemoveAt does not shift the columns not yet checked;
                    // names are compared in upper case.
                    if (dtNewRows.Columns[i].ColumnName.ToUpper() != "ID" && dtNewRows.Columns[i].ColumnName.ToUpper() != "STATENOW")
                        dtNewRows.Columns.RemoveAt(i);
                }
               

                int iRst = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtNewRows);
                // Success needs exactly 1 back from the service; only then are the changes
                // accepted. Otherwise they stay pending and a later save sends them again.
                if (iRst == 1)
                {
                    dtOldSource.AcceptChanges();//更新成功后保存原始数据集
                    return true;
                }
                else
                {
                    FrameManager.ShowWarning(Strmsg);
                    return false;
                }
            }
            catch (Exception err)
            {
                FrameManager.ShowWarning("异常:" + err.Message);
                return false;
            }
        }

        /// <summary>
        /// 保存数据到考评表(将完成文件报送后的数据保存到考评表中，使可以考评).
        /// </summary>
        public bool SaveDataToExaming(DataRow row, string Strmsg)
        {
            // Builds one new BIZ_PRJ_EXAMINE row from the work-list record, with FILENAME set to
            // the file's FILECODE, and saves it; it returns true when the service reports more
            // than 0.
            try
            {
                //读取文件清单
                string whereClause = "select * from BIZ_PRJ_WORKMANAG where MNGCODE ='" + currentRow["WORKLIST"].ToString().Replace("'", "''") + "'";
                // The work-list code is read from currentRow, and only FILECODE comes from the row
                // parameter; the one caller passes currentRow for both.
                DataTable dtWorkManager = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", whereClause);
                //生成空表结构（设置筛选条件不成功，不能返回NULL值）
                DataTable dtOldSource = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", "BIZ_PRJ_EXAMINE");

                // The row gets a new GUID as its ID, so each completed submission adds a separate
                // evaluation record.
                DataRow NewRow = dtOldSource.NewRow();
                string ID = System.Guid.NewGuid().ToString();
                NewRow["ID"] = ID;

                // With no matching work-list record, the row is still added with only its ID set.
                if (dtWorkManager != null && dtWorkManager.Rows.Count > 0)
                {
                    NewRow["WORKLIST"] = dtWorkManager.Rows[0]["MNGCODE"];
                    NewRow["LISTNAME"] = dtWorkManager.Rows[0]["LISTNAME"];
                    NewRow["LISTNUM"] = dtWorkManager.Rows[0]["LISTNUM"];
                    NewRow["FIRSTDATE"] = dtWorkManager.Rows[0]["FIRSTDATE"];
                    NewRow["PERIOD"] = dtWorkManager.Rows[0]["PERIOD"];
                    NewRow["FILESCORE"] = dtWorkManager.Rows[0]["FILESCORE"];
                    NewRow["FILENAME"] = row["FILECODE"];
                }
                dtOldSource.Rows.Add(NewRow);


                // Unlike SaveDataWithErrMsg, any positive result counts as success here, and a
                // failure returns false without a message.
                int iRst = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtOldSource);
                if (iRst > 0)
                {
                    dtOldSource.AcceptChanges();//更新成功后保存原始数据集
                    return true;
                }
                else
                {
                    return false; ;
                }
            }
            catch (Exception err)
            {
                FrameManager.ShowWarning("异常:" + err.Message);
                return false;
            }
        }
        #endregion
    }
}
