/*
 * Runs a file-approval list over BIZ_PRJ_FILES: a left tree of work items filters the grid,
 * toolbar dialogs move each file through its STATENOW stages, and popups show counts of files
 * waiting at each stage. A file drafted under a tree node starts at 待审核. The review dialog moves
 * it to 待审批 or 审核未通过, the approval dialog to 待报送 or 审批未通过, and the submission dialog to 完成 or back
 * to 待审批; each step saves through SaveDataWithErrMsg, which sends only ID and STATENOW. A
 * completed submission also adds a BIZ_PRJ_EXAMINE row keyed by the file code. Grid clicks set
 * currentRow, and the review, approval, submission and standard handlers do nothing while it is
 * null. On load, MakeNotify fills eight fixed popup slots from count queries, gated by two alert
 * flags and by which toolbar buttons are visible, and PopNotify shows them; clicking a popup opens
 * another form or rewrites Where and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Cyroto.Client;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUIS;
using Cyroto.Client.Log;
using WinWordBase;
using System.Collections.Specialized;
using System.Data;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.BizUI;
using Cyroto.Client.SelectionToGrid;

using Cyroto.Client.BizPage;
using Cyroto.Common.ContextVariantKeys;
using System.Collections;
using Cyroto.Common.ContextVariantKeys;

using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCache;
using Cyroto.Client.BizUI;
using Cyroto.Client.HelpGenerator;

using Cyroto.Common.BizProperty.UnitTypeNoteBuilder;
using Cyroto.Common.BizProperty;
using System.ComponentModel;
namespace FileManage
{
    public class FileManage2 : ListMainForm
    {
        public ToolStripButton add;
        public ToolStripButton audit;
        public ToolStripButton exam;
        public ToolStripButton report;
        public ToolStripButton update;
        private string currentID;//文件序号

        private System.ComponentModel.BackgroundWorker worker;

        /// <summary>
        /// Vertical offset handed to the next popup built in the current MakeNotify run; 0 means no
        /// popup has been placed yet in that run.
        /// </summary>
        private int NotifyBottom = 0;
        /// <summary>
        /// Both flags start true, so the popups built at load cover both the file group and the
        /// evaluation group; the two alert buttons later make them exclusive.
        /// </summary>
        private bool bAlertFile = true;
        private bool bAlertExam = true;

        /// <summary>
        /// Height given to every popup, and also the step by which each later popup is moved up.
        /// </summary>
        private int NotifyHeight = 80;

       /// <summary>
       /// Row of the grid's own DataTable that the dialogs edit in place; it stays null until a
       /// click lands on a data row.
       /// </summary>
       DataRow currentRow = null;

        /// <summary>
        /// TableName set here is what the dialogs, GetNextCode and SetToolBarState read, so it must
        /// be set before any of them run.
        /// </summary>
        public FileManage2()
        {
            this.GUID = "B16815CD-F3D9-4f04-9839-8B3CCB8E9202";
            this.TableName = "BIZ_PRJ_FILES";
            this.Text = "文件审批";
        }

        /// <summary>
        /// The click handlers are wired only after base.OnLoad and LoadUI have run, and RunSTA
        /// builds and shows the popups at once on the UI thread.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadUI();

            treeView1.HideSelection = false;

            this.gridView1.Click += new EventHandler(gridView1_Click);

            treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);
            RunSTA();
            this.FormClosed += new FormClosedEventHandler(FileManage_FormClosed);
        }

        /// <summary>
        /// A single click also records the node, so ShowAdd can act on a node that was clicked but
        /// not double-clicked.
        /// </summary>
        void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
        }

        /// <summary>
        /// Popups are separate Notify forms, so each one still open is closed here; empty slots and
        /// disposed popups are skipped.
        /// </summary>
        void FileManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (Notify notify in Notifys)
            {
                if (notify != null)
                {
                    if (!notify.IsDisposed)
                        notify.Close();
                }
            }
        }

        /// <summary>
        /// Builds and shows the popups synchronously on the calling thread; fileAlert_Click and
        /// examAlert_Click call it again after clearing the slots.
        /// </summary>
        public void RunSTA()
        {//创建Notify对象窗体
            MakeNotify();
            PopNotify();
        }

        /// <summary>
        /// The new thread only posts DealNotify back through BeginInvoke, so the queries and popups
        /// still run on the form's thread; the form handle must already exist.
        /// </summary>
        public void RunThread()
        {//创建Notify对象窗体
            System.Threading.Thread thread = new System.Threading.Thread(
               new System.Threading.ThreadStart(delegate { this.BeginInvoke(new MethodInvoker(DealNotify)); }));
            thread.Start();
        }

        /// <summary>
        /// Same sequence as RunSTA; this is the target that RunThread posts to the form.
        /// </summary>
        public void DealNotify()
        {
            MakeNotify();
            PopNotify();
        }

        /// <summary>
        /// The worker thread has MakeNotify run on the form's thread and PopNotify runs in the
        /// completion handler, so the popups are shown after every query has finished.
        /// </summary>
        protected void RunBackGroundWorker()
        {
            worker = null; // 设成null来释放前一个
            worker = new System.ComponentModel.BackgroundWorker();

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            // 通过这个事件，我们可以在当前任务被终止之后把UI更改为原始状态。
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            //运行而不发生阻塞。
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after worker_DoWork returns, and by then the blocking Invoke has already let
        /// MakeNotify finish.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PopNotify();
        }

        /// <summary>
        /// Invoke blocks the worker until MakeNotify has finished on the UI thread, because the
        /// popups are forms and must be created there.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new MethodInvoker(MakeNotify));
        }

        /// <summary>
        /// One slot per reminder kind: 0 待编制, 1 审核未通过, 2 待审核, 3 审批未通过, 4 待审批, 5 待报送, 6 逾期未报, 7
        /// 考评不合格. PopNotify shows them in this order.
        /// </summary>
        private Notify[] Notifys = new Notify[8];

        /// <summary>
        /// Runs up to eight count queries and builds one popup for each non-zero count, storing it
        /// in its fixed slot and stacking it upward through NotifyBottom. A slot is written only
        /// when its count is positive, so a slot whose count is zero keeps whatever it held before
        /// unless ClearNotifys ran first. The add, audit and exam buttons are read here, so
        /// LoadToolBar must already have created them.
        /// </summary>
        public void MakeNotify()
        {
            string sql;
            DataTable dt;
            Notify notify;

            // Resetting here makes each run stack its popups from the first popup's own position.
            NotifyBottom = 0;

            // File-stage reminders; fileAlert_Click switches this group on alone.
            if (bAlertFile)
            {
                // Only users who see the drafting button get the drafting and rejected-at-review
                // counts.
                if (this.add.Visible)
                {
                    try
                    {
                        // Counts work records whose next due point, FIRSTDATE plus PERIOD times
                        // ALLFINISH days, is still in the future but no more than AHEADOF days
                        // away. For example, with PERIOD 30 and ALLFINISH 2 the due point is 60
                        // days after FIRSTDATE; if that is 3 days from now and AHEADOF is 5, the
                        // record is counted.
                        sql = "select count(MNGCODE) from BIZ_PRJ_WORKMANAG  where 0 < FIRSTDATE + PERIOD * ALLFINISH  - getdate() and FIRSTDATE + PERIOD * ALLFINISH  - getdate() <= AHEADOF";
                        dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                        // The count arrives as the first cell of a one-row table and is parsed
                        // from its text; a count of 0 builds no popup and leaves NotifyBottom
                        // unchanged.
                        if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                        {
                            notify = new Notify();
                            notify.OriginWidht = 250;
                            notify.OriginHeight = NotifyHeight;
                            // The first popup of a run gets 0 here; later ones get the offset
                            // computed after the previous popup.
                            notify.OrginBottom = NotifyBottom;
                            notify.ContentRectangle = new Rectangle(
                                0,
                                10,
                                240,
                                50);
                            notify.Text = "文件编制";

                            notify.ContentText = "您当前的待编制清单为：" + dt.Rows[0][0].ToString() + "份";

                            notify.Tag = "待编制";
                            Notifys[0] = notify;
                            if (NotifyBottom == 0)
                            {
                                // Only the first popup derives the offset, from its own Top: for
                                // example, a Top of 700 gives 700 - 80 - 34 = 586.
                                NotifyBottom = notify.Top - NotifyHeight - 34;
                            }
                            else
                            {
                                // Each later popup sits one NotifyHeight (80) above the previous
                                // one, so 586 becomes 506. NotifyBottom is reset at the start of
                                // each run, so a repeated run stacks from the same origin.
                                NotifyBottom = NotifyBottom - NotifyHeight;
                            }
                        }
                    }
                    catch (Exception er)
                    {
                        // An exception from this query or parse is caught, so this popup is
                        // skipped and the next check still runs.
                        string ex = er.ToString();
                    }

                    try
                    {
                        // Files rejected at review; a click on this popup filters the grid to
                        // STATENOW 审核未通过.
                        sql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='审核未通过'";
                        dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                        if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                        {
                            notify = new Notify();
                            notify.OriginWidht = 250;
                            notify.OriginHeight = NotifyHeight;
                            notify.OrginBottom = NotifyBottom;
                            notify.ContentRectangle = new Rectangle(
                                0,
                                10,
                                240,
                                50);
                            notify.Text = "文件编制";

                            notify.ContentText = "您当前审核未通过的清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                            notify.Tag = "审核未通过";
                            Notifys[1] = notify;
                            if (NotifyBottom == 0)
                            {
                                NotifyBottom = notify.Top - NotifyHeight - 34;
                            }
                            else
                            {
                                NotifyBottom = NotifyBottom - NotifyHeight;
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        string strI = error.ToString();
                    }
                }

                // Unlike the two checks above, the review-stage and later queries are not wrapped
                // in try, so an exception from them leaves MakeNotify and ends the run there.
                if (this.audit.Visible)
                {
                    // Files waiting for review; slot 2 is the only file-stage popup whose click
                    // uses a fixed filter instead of the tag.
                    sql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待审核'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(
                            0,
                            10,
                            240,
                            50);
                        notify.Text = "文件审核";

                        notify.ContentText = "您当前的待审核清单文件数量为：" + dt.Rows[0][0].ToString() + "份";

                        notify.Tag = "待审核";
                        Notifys[2] = notify;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = notify.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }

                    // Files rejected at approval, shown to reviewers so they can follow them up.
                    sql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='审批未通过'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(
                            0,
                            10,
                            240,
                            50);
                        notify.Text = "文件审核";

                        notify.ContentText = "您当前审批未通过清单文件数量为：" + dt.Rows[0][0].ToString() + "份";

                        notify.Tag = "审批未通过";
                        Notifys[3] = notify;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = notify.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }
                }

                // Approval-stage counts are shown only to users who see the approval button.
                if (this.exam.Visible)
                {
                    // Files that passed review and wait for approval.
                    sql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待审批'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(
                            0,
                            10,
                            240,
                            50);
                        notify.Text = "文件审批";

                        notify.ContentText = "您当前的待审批清单文件数量为：" + dt.Rows[0][0].ToString() + "份";

                        notify.Tag = "待审批";
                        Notifys[4] = notify;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = notify.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }

                    // Files approved and waiting to be submitted.
                    sql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待报送'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(
                            0,
                            10,
                            240,
                            50);
                        notify.Text = "文件审批";

                        notify.ContentText = "您当前待报送清单文件数量为：" + dt.Rows[0][0].ToString() + "份";

                        notify.Tag = "待报送";
                        Notifys[5] = notify;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = notify.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }
                }
            }


            // Evaluation reminders; examAlert_Click switches this group on alone.
            if (bAlertExam)
            {
                if (this.exam.Visible)
                {
                    // Counts work records whose due point has passed and whose whole periods
                    // elapsed exceed finished and late ones. For example, 95 days after FIRSTDATE
                    // with PERIOD 30 gives 95/30 = 3 by integer division; with ALLFINISH 1 and
                    // LATENUM 1 that is 3 - 1 - 1 = 1 > 0, so it counts.
                    sql = "select count(MNGCODE) from BIZ_PRJ_WORKMANAG  where FIRSTDATE + PERIOD * ALLFINISH  - getdate() < 0 and cast((getdate() - FirstDate) as int)/PERIOD -ALLFINISH-LATENUM > 0";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(
                            0,
                            10,
                            240,
                            50);
                        notify.Text = "考评提示";

                        notify.ContentText = "您当前逾期未报的清单数量为：" + dt.Rows[0][0].ToString() + "份";

                        notify.Tag = "逾期未报";
                        Notifys[6] = notify;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = notify.Top - NotifyHeight - 34;
                        }
                        else
                        {
                            NotifyBottom = NotifyBottom - NotifyHeight;
                        }
                    }

                    // Lists files whose evaluation rows never have isaccess 1 or null. The result
                    // is grouped by filename and isaccess, so a file that has rows with two
                    // different other isaccess values yields two rows.
                    sql = "select filename,isaccess from BIZ_PRJ_EXAMINE group by filename,isaccess having filename not in ( select distinct filename from BIZ_PRJ_EXAMINE where isaccess=1 or isaccess is null)";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                    // The popup counts result rows here instead of reading a count cell.
                    if (dt.Rows.Count > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(
                            0,
                            10,
                            240,
                            50);
                        notify.Text = "考评提示";

                        notify.ContentText = "您当前考评不合格的清单文件数量为：" + dt.Rows.Count + "份";

                        notify.Tag = "考评不合格";
                        Notifys[7] = notify;
                        if (NotifyBottom == 0)
                        {
                            NotifyBottom = notify.Top - NotifyHeight - 34;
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
        /// Every call attaches one ContentClick handler to each live popup in the slots,
        /// replacing any attached by an earlier call.
        /// </summary>
        public void PopNotify()
        {
            foreach (Notify noti in Notifys)
            {
                if (noti != null && !noti.IsDisposed)
                {
                    noti.ContentClick -= new EventHandler(notify_ContentClick);
                    noti.ContentClick +=new EventHandler(notify_ContentClick);
                    noti.Show(500, 10000, 500);
                }
            }

        }

        /// <summary>
        /// Routes a popup click by its Tag: two tags open their own forms, and every other tag
        /// rebinds this grid with a new Where ordered by FILECODE.
        /// </summary>
        void notify_ContentClick(object sender, EventArgs e)
        {
            // The sender is the clicked Notify, whose Tag was set to one of the eight strings in
            // MakeNotify.
            Notify noti = sender as Notify;
            string tag = noti.Tag as string;
            if (tag == "待编制")
            {
               FrmEdit frm= new FrmEdit();
               frm.Show();
            }
            else if (tag == "逾期未报")
            {
                FrmOutDate frml = new FrmOutDate ();
                frml .Show ();
            }
            else if (tag == "待审核")
            {
                // Same filter the else branch would build from this tag, written out directly.
                this.Where = "BIZ_PRJ_FILES.STATENOW = '待审核'";
                this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                BindGrid();
            }
            else if (tag == "考评不合格")
            {
                // Matches files by FILECODE, because SaveDataToExaming stores the file's FILECODE
                // in BIZ_PRJ_EXAMINE.filename.
                this.Where = "BIZ_PRJ_FILES.FILECODE in (select filename from BIZ_PRJ_EXAMINE group by filename having filename not in ( select distinct filename from BIZ_PRJ_EXAMINE where isaccess=1 or isaccess is null))";
                this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                BindGrid();
            }
            else
            {
                // The remaining tags, 审核未通过, 审批未通过, 待审批 and 待报送, are STATENOW values themselves,
                // so the tag goes straight into the filter.
                this.Where = "BIZ_PRJ_FILES.STATENOW ='" + tag + "'";
                this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                BindGrid();
            }
        }
        /// <summary>
        /// Rebuilds the left tree from the PRJFILETREE source with a fixed top node text; node Tags
        /// hold Selection objects whose TypeFlag the other handlers test.
        /// </summary>
        public override void LoadLeftTree()
        {
            InitiLeftTree();

            BizUIS bizUIS = new BizUIS();
            bizUIS.TopNodeText = "示例单位项目部";
            bizUIS.LoadTrees(treeView1, "PRJFILETREE");
        }

        void gridView1_Click(object sender, EventArgs e)
        {
            try
            {
                // Hit-tests the current cursor position, so clicks on headers, empty space or
                // group rows leave currentRow as it was.
                GridHitInfo GridHitInfo = gridView1.CalcHitInfo(gridControl1.PointToClient(System.Windows.Forms.Control.MousePosition));

                if (!GridHitInfo.InRow)
                    return;
                // Negative handles are not data rows, so only a focused data row updates
                // currentRow and currentID.
                int focusHandle = gridView1.FocusedRowHandle;

                if (focusHandle > -1)
                {

                    // Any exception during the hit test or row lookup is swallowed, and the
                    // previous selection is kept.
                    currentRow = gridView1.GetDataRow(focusHandle);

                    currentID = currentRow["ID"].ToString();
                }
            }
            catch { }
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
            Cyroto.Client.Selection sldata = this.ClickedNode.Tag as Cyroto.Client.Selection;
            if (sldata != null)
            {
                string code = sldata.Code;
                if (sldata.TypeFlag == "@WORKSTRUST")
                {
                    if (code != null && code.Length > 0)
                    {
                        // Prefix match on WORKLIST with quotes doubled: a code of 01'A gives
                        // WORKLIST like '01''A%', which also matches child codes that start with
                        // it.
                        this.Where = "BIZ_PRJ_FILES.WORKLIST like '" + code.Replace("'", "''") + "%'";
                        this.OrderByColumn = "BIZ_PRJ_FILES.FILECODE";
                        BindGrid();
                    }
                }
            }
        }

       /// <summary>
       /// Shows each stage button only if the user may edit that stage's column in BIZ_PRJ_FILES;
       /// these flags also decide which counts MakeNotify queries.
       /// </summary>
       public virtual void  SetToolBarState()
        {
            add.Visible = BizCommon.IsEdit(TableName, "FILECODE");
            audit.Visible = BizCommon.IsEdit(TableName, "IFASSESSOR");
            exam.Visible = BizCommon.IsEdit(TableName, "IFAPPROVED");
            report.Visible = BizCommon.IsEdit(TableName, "IFDEPOSIT");
            update.Visible = BizCommon.IsEdit(TableName, "");
        }
        /// <summary>
        /// Creates the toolbar buttons in display order; add, audit and exam are kept in fields
        /// because MakeNotify and SetToolBarState read their visibility.
        /// </summary>
        public override void LoadToolBar() 
        {
            ToolStripSeparator toolStripSeparator = new ToolStripSeparator();

            add = new ToolStripButton(TreeMainFormResources.New);
            add.ToolTipText = "文件编制";
            add.Text = "文件编制";
            add.Click += new EventHandler(add_Click);
            this.MyToolStrip.Items.Add(add);
            // Hidden until SetToolBarState grants the matching permission.
            add.Visible = false;


            audit = new ToolStripButton(TreeMainFormResources.SaveLayout);
            audit.ToolTipText = "文件审核";
            audit.Text = "文件审核";
            audit.Click += new EventHandler(audit_Click);
            this.MyToolStrip.Items.Add(audit);
            audit.Visible =false;


            exam = new ToolStripButton(TreeMainFormResources.SaveLayout);
            exam.ToolTipText = "文件审批";
            exam.Text = "文件审批";
            exam.Click += new EventHandler(exam_Click);
            this.MyToolStrip.Items.Add(exam);

            report = new ToolStripButton(TreeMainFormResources.SaveLayout);
            report.ToolTipText = "文件报送";
            report.Text = "文件报送";
            report.Click += new EventHandler(report_Click);
            this.MyToolStrip.Items.Add(report);
            this.MyToolStrip.Items.Add(new ToolStripSeparator());
            report.Visible = false;

            update = new ToolStripButton(TreeMainFormResources.Update);
            update.ToolTipText = "维护";
            update.Text = "维护";
            update.Click += new EventHandler(update_Click);
            this.MyToolStrip.Items.Add(update);
            update.Visible = false;

            ToolStripButton delete = new ToolStripButton(TreeMainFormResources.Delete);
            delete.ToolTipText = "删除";
            delete.Text = "删除";
            delete.Click += new EventHandler(delete_Click);
            this.MyToolStrip.Items.Add(delete);


            ToolStripButton select = new ToolStripButton(TreeMainFormResources.Select);
            select.ToolTipText = "数据查询";
            select.Text = "数据查询";
            select.Click += new EventHandler(select_Click);
            this.MyToolStrip.Items.Add(select);

            ToolStripButton fileAlert = new ToolStripButton(TreeMainFormResources.ConfigColumns);
            fileAlert.ToolTipText = "文件提示";
            fileAlert.Text = "文件提示";
            fileAlert.Click += new EventHandler(fileAlert_Click);
            this.MyToolStrip.Items.Add(fileAlert);

            ToolStripButton examAlert = new ToolStripButton(TreeMainFormResources.ConfigColumns);
            examAlert.ToolTipText = "考评提示";
            examAlert.Text = "考评提示";
            examAlert.Click += new EventHandler(examAlert_Click);
            this.MyToolStrip.Items.Add(examAlert);


            ToolStripButton standard = new ToolStripButton(TreeMainFormResources.Select);
            standard.ToolTipText = "依据标准";
            standard.Text = "依据标准";
            standard.Click += new EventHandler(standard_Click);
            this.MyToolStrip.Items.Add(standard);
            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            ToolStripButton export = new ToolStripButton(TreeMainFormResources.ExpandToExcell);
            export.ToolTipText = "导出到Excel";
            export.Text = "导出到Excel";
            export.Click += new EventHandler(export_Click);
            this.MyToolStrip.Items.Add(export);


            ToolStripButton close = new ToolStripButton(TreeMainFormResources.Close);
            close.ToolTipText = "关闭窗体";
            close.Text = "关闭窗体";
            close.Click += new EventHandler(close_Click);
            this.MyToolStrip.Items.Add(close);
        }

        /// <summary>
        /// Two paths: with the tree focused on a work-item node it drafts a new file under that
        /// node, and with the grid focused on a selected row it re-drafts that row.
        /// </summary>
        public override void ShowAdd()
         {
            // Both focus checks keep the two paths apart: a toolbar click reaches the path for
            // whichever control had focus.
            if (this.ClickedNode != null && treeView1.Focused)
            {
                Cyroto.Client.Selection seldata = this.ClickedNode.Tag as Cyroto.Client.Selection;
                // This return leaves the whole method, so the re-draft path below does not run
                // while the tree is focused on another kind of node.
                if (seldata == null || seldata.TypeFlag != "@WORKSTRUST")
                    return;

                DlgSave dlg = new DlgSave();
                dlg.Text = "文件编制";
                dlg.TableName = TableName;

                StringCollection cols = new StringCollection();
                cols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILECODE", "FILENUM", "FILENAME", "RELATEFILE", "ORGANIZEDEP", "ORGANIZER", "KEYWORD", "CONTENT", "OTHER","SETDATE" });
                dlg.DisplayColumns = cols;

               
                Hashtable NotDisp = new Hashtable();
                // STATENOW is not shown in the dialog but is saved as 待审核, so every new file
                // enters the review stage.
                NotDisp.Add("STATENOW","待审核");
                dlg.NotDispColNameAndValue = NotDisp;

                  DataTable dt = new DataTable();

                dt.Columns.Add("ColName", typeof(string));
                dt.Columns.Add("DislayText", typeof(string));
                dt.Columns.Add("Value", typeof(string));

                DataRow dr1 = dt.NewRow();
                // Each default row holds the column name, the text shown and the value stored;
                // FILECODE gets the next code from GetNextCode for both.
                dr1.ItemArray = new string[] { "FILECODE", GetNextCode(""), GetNextCode("") };
                dt.Rows.Add(dr1);

                DataRow dr2 = dt.NewRow();
                // The work item comes from the clicked node: its Description is shown and its Code
                // stored.
                dr2.ItemArray = new string[] { "WORKLIST", seldata.Description, seldata.Code };
                dt.Rows.Add(dr2);

                DataRow dr3 = dt.NewRow();
                TreeNode prjNode;

                // Walks up to the nearest @PRJINFO ancestor to fill the related project; the
                // clicked node must have one or the lookup below throws.
                GetPRJNode(this.ClickedNode, out prjNode);
                Cyroto.Client.Selection prjSel = prjNode.Tag as Cyroto.Client.Selection;
                dr3.ItemArray = new string[] { "RELATEPRJ", prjNode.Text, prjSel.Code };
                dt.Rows.Add(dr3);

                dlg.DefaultVelueModify = false;
                dlg.ColumnControlCount = 7;
                dlg.FileVisible = false;
                dlg.IsRunDialog = true;
                if (dlg.ShowDialogEx(dt) == DialogResult.OK)
                {
                    // Replays a double-click on the same node so the grid is filtered again and
                    // shows the new file.
                    TreeNodeMouseClickEventArgs args1 = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);
                    //文件编制后再次赋值
                    treeView1_NodeMouseDoubleClick(treeView1, args1);
                }
            }

            //再编制
            if (currentRow != null && gridControl1.Focused )
            {
                // Re-draft: the selected row is reopened in the same dialog and, as in a new
                // draft, sent back to 待审核.
                DlgSave dlg = new DlgSave();
                dlg.Text = "文件再编制";
                dlg.TableName = TableName;

                StringCollection cols = new StringCollection();
                cols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILECODE", "FILENUM", "FILENAME", "RELATEFILE", "ORGANIZEDEP", "ORGANIZER", "KEYWORD", "CONTENT", "OTHER", "SETDATE" });
                dlg.DisplayColumns = cols;
               


                StringCollection controlCols = new StringCollection();
                controlCols.AddRange(new string[] { "FILENUM", "FILENAME", "RELATEFILE", "ORGANIZEDEP", "ORGANIZER", "KEYWORD", "CONTENT", "OTHER", "SETDATE" });
                

                dlg.DefaultVelueModify = false;
               dlg.ColumnControlCount = 7;
                dlg.FileVisible = false;
                dlg.IsRunDialog = true;
                // The status is reset to pending review on the in-memory row before the dialog
                // opens, and restored if the dialog is cancelled.
                DataRowState oldRowState = currentRow.RowState;
                object oldState = currentRow["STATENOW"];
                currentRow["STATENOW"] = "待审核";
                if (dlg.ShowDialogEx(currentRow, controlCols) == DialogResult.OK)
                {

                }
                else
                {
                    currentRow["STATENOW"] = oldState;
                    // Putting the old value back still leaves the row Modified, so a row that was
                    // Unchanged is also rejected to return it to Unchanged; a row that already had
                    // edits is left alone so those edits are not discarded.
                    if (oldRowState == DataRowState.Unchanged)
                        currentRow.RejectChanges();
                }
            } 
        }
        /// <summary>
        /// Opens the full edit form for the first selected grid row; nothing happens without a
        /// selection.
        /// </summary>
        public override void UpdateData()
        {
            if (this.gridView1.GetSelectedRows() == null || this.gridView1.GetSelectedRows().Length == 0)
                return;

            int rowID = gridView1.GetSelectedRows()[0];
            // The ID cell must not be null, since its text decides whether the form opens.
            string ID = gridView1.GetRowCellValue(rowID, this.gridView1.Columns["ID"]).ToString();
            if (ID.Length > 0)
            {
                FrmInsertOrUpdate frm = new FrmInsertOrUpdate();
                frm.TableName = TableName;

                if (gridView1.GetSelectedRows() == null || gridView1.GetSelectedRows().Length == 0)
                {
                    MessageBox.Show("没有选中要修改的数据行!");
                    return;
                }

                // A ClickedGuid set elsewhere takes precedence over the selected row, and it is
                // cleared after use so the next call falls back to the selection.
                if (this.ClickedGuid == null)
                {
                    this.ClickedGuid = ID;
                }
                frm.UpdateBy = this.ClickedGuid;
                this.ClickedGuid = null;

                StringCollection cols = new StringCollection();

                cols.AddRange(new string[] 
                                {"WORKLIST",
                                    "FILECODE",
                                    "FILELIST", 
                                    "FILENAME",
                                    "FILENUM",
                                    "RELATEPRJ",
                                    "RELATEFILE",
                                    "KEYWORD",
                                    "CONTENT",
                                    "DATAFORMAT",
                                    "OTHER",
                                    "SETDATE",
                                    "RENEWAL",
                                    "ORGANIZEDEP",
                                    "ORGANIZER",
                                    "ASSESSORDEP",
                                    "ASSESSOR",   
                                    "ASSESSORS",
                                    "ASSESSORDATE",
                                    "APPROVEDEP",
                                    "APPROVED",
                                    "APPROVEDS",
                                    "DEPOSITDEP",
                                    "DEPOSIT" });
                frm.DisplayColumns = cols;
                UpdateForm = frm;
                AddOrUpdateEventArgs args = new AddOrUpdateEventArgs();
                args.Form = frm;
                // InitUpdateForm runs before the modal form opens and UpdateFormClosed only after
                // it closes, both with the same args.
                InitUpdateForm(frm, args);
                frm.ShowDialog();
                UpdateFormClosed(frm, args);
            }
        }

        /// <summary>
        /// Switches to evaluation reminders only, closes the current popups and builds them again.
        /// </summary>
        private void examAlert_Click(object sender, EventArgs e)
        {
            bAlertFile = false;
            bAlertExam = true;
            ClearNotifys();
            this.RunSTA();
        }
        /// <summary>
        /// Switches to file-stage reminders only, closes the current popups and builds them again.
        /// </summary>
        private void fileAlert_Click(object sender, EventArgs e)
        {
            bAlertFile = true;
            bAlertExam = false;
            ClearNotifys();
            this.RunSTA();
        }

        /// <summary>
        /// Closes every popup still open and empties all eight slots, so MakeNotify's skipped slots
        /// cannot show stale popups afterwards.
        /// </summary>
        private void ClearNotifys()
        {
            for (int i = 0; i < Notifys.Length; i++)
            {
                if (Notifys[i] != null && !Notifys[i].IsDisposed)
                    Notifys[i].Close();
                Notifys[i] = null;
            }
        }

        /// <summary>
        /// Submission dialog for the selected file. A checked IFDEPOSIT marks the file 完成, saves it
        /// and adds an evaluation row; unchecked returns it to 待审批.
        /// </summary>
        private void report_Click(object sender, EventArgs e)
        {
            if (currentRow == null)
                return;
            DlgSave dlg = new DlgSave();
            dlg.Text = "文件报送";
            dlg.TableName = TableName;

            StringCollection cols = new StringCollection();
            cols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILENUM", "FILENAME", "DEPOSITDEP", "DEPOSIT","SENDDATE","IFDEPOSIT"});
            dlg.DisplayColumns = cols;
            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 5;
            dlg.IsRunDialog = true;
            dlg.WorkList = currentRow["WORKLIST"].ToString();

            StringCollection controlCols = new StringCollection();
            controlCols.AddRange(new string[] {"DEPOSITDEP", "DEPOSIT", "SENDDATE","IFDEPOSIT" });
            
            if (dlg.ShowDialogEx(currentRow,controlCols) == DialogResult.OK)
            {
                // The dialog must contain a control named editorIFDEPOSIT of this editor type;
                // otherwise Find's empty result or the cast throws.
                ButtonEdit editorIFAPPROVED = (BizCommonButtonEditor)dlg.Controls.Find("editorIFDEPOSIT", true)[0];
                if (editorIFAPPROVED.Value is bool)
                {
                    // A non-bool value, such as an empty editor, leaves STATENOW unchanged.
                    currentRow["STATENOW"] = (bool)editorIFAPPROVED.Value ? "完成" : "待审批";
                }
                // The evaluation row is added only after the status save succeeds and only when
                // the file was marked submitted; its result is not checked.
                if (SaveDataWithErrMsg("发生未知的错误，审核未成功！") && editorIFAPPROVED.Value is bool && (bool)editorIFAPPROVED.Value)
                {
                    if (SaveDataToExaming(currentRow, "发生未知的错误，未能把文件提交到考评表！"))
                    { }
                }
            }
        }

       /// <summary>
       /// Needs a selected row, because the standard is found through its WORKLIST.
       /// </summary>
       void  standard_Click(object sender, EventArgs e)
       {
           if (currentRow == null)
               return;
            OpenStandard();
        }

        /// <summary>
        /// Loads the standard document linked to the row's work item, writes it to a temporary file
        /// named after the row ID, and opens it in the Word form when the extension allows,
        /// otherwise through the shell. Any exception ends up in a message box.
        /// </summary>
        public virtual void OpenStandard() 
        {
            string ExtentionName;

            byte[] outStream;

            try
            {
                byte[] fileData = GetStandardFileData(currentRow["WORKLIST"].ToString());

                // GetStandardFileData reports "missing" as an empty array.
                if (fileData.Length == 0)
                {
                    MessageBox.Show("  当前清单不存在“依据标准”文件！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                    
                }
                // The stored bytes hold both the file content and its extension, which are split
                // apart here.
                WordUtility.unWrapFileData(fileData, out outStream, out ExtentionName);

                // The extension from the stored data is kept, so the shell can pick a handler when
                // Word cannot open the file.
                string fileName = WordUtility.WriteFileToTem(outStream, currentRow["ID"].ToString() + ExtentionName);

                if (WordUtility.CanOpenInWord(ExtentionName))
                {

                    WordBaseForm frm = new WordBaseForm();
                    frm.Text = "依据标准";
                    frm.Show();
                    frm.LoadDocument(fileName);
                }
                else
                {
                    System.Diagnostics.Process.Start(fileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("出现未处理的错误：" + ex.ToString());
            }
        }
        /// <summary>
        /// Returns the stored standard file for a work item as bytes, or an empty array when the
        /// code is empty, no row matches or the column is null.
        /// </summary>
        public virtual byte[] GetStandardFileData(string workcode)
        {
            if (string.IsNullOrEmpty(workcode))
            {
                return new byte[] { };
            }
            else
            {
                try
                {
                    // Follows the work record (MNGCODE) to its list entry by LISTCODE, takes that
                    // entry's STANDARD code and reads the matching document's Expression bytes;
                    // quotes in the code are doubled.
                    string sql ="select Expression from BIZ_DOC_CLGTDOC where code =(select a.STANDARD from BIZ_PRJ_WORKSTRUST a right join BIZ_PRJ_WORKMANAG b on b.LISTCODE =a.LISTCODE where b.MNGCODE='" + workcode.Replace("'", "''") + "')";
                     DataTable dt=(DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                    if(dt.Rows.Count>0)
                    {
                        // A null column is reported as empty, so the caller shows the same message
                        // as when no row is found.
                        if(dt.Rows[0]["Expression"]==System.DBNull.Value)
                        {
                           return new byte[] { };
                        }
                        else
                        {
                            // DataRow column lookup falls back to ignoring case when no exact
                            // match exists, so this spelling reaches the same Expression column.
                            return dt.Rows[0]["EXPRESSION"] as byte[];
                        
                        }
                    }
                    return new byte[] { };
                }
                catch
                {
                    throw;
                }
            }
        }

       /// <summary>
       /// Approval dialog: a checked IFAPPROVED moves the file to 待报送, unchecked to 审批未通过, and the
       /// new status is saved.
       /// </summary>
       void  exam_Click(object sender, EventArgs e)
        {
            if (currentRow == null)
                return;
            DlgSave dlg = new DlgSave();
            dlg.Text = "文件审批";
            dlg.TableName = TableName;

            StringCollection cols = new StringCollection();
            cols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILENUM", "FILENAME","APPROVEDEP", "APPROVED","APPROVEDDATE","IFAPPROVED","APPROVEDS"});
            dlg.DisplayColumns = cols;
            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 5;
            dlg.IsRunDialog = true;
            dlg.WorkList = currentRow["WORKLIST"].ToString();

            StringCollection controlCols = new StringCollection();
            controlCols.AddRange(new string[] { "APPROVEDEP", "APPROVED", "APPROVEDDATE", "IFAPPROVED","APPROVEDS" });

            if (dlg.ShowDialogEx(currentRow, controlCols) == DialogResult.OK)
            {
                // Requires a control named editorIFAPPROVED of this editor type in the dialog.
                ButtonEdit editorIFAPPROVED = (BizCommonButtonEditor)dlg.Controls.Find("editorIFAPPROVED", true)[0];
               if (editorIFAPPROVED.Value is bool)
                {
                    currentRow["STATENOW"] = (bool)editorIFAPPROVED.Value ? "待报送" : "审批未通过";
               }

               // The save result is not checked; on failure the warning is shown and the table's
               // pending change remains.
               SaveDataWithErrMsg("发生未知的错误，审核未成功！");
            }
        }

        /// <summary>
        /// Review dialog: a checked IFASSESSOR moves the file to 待审批, unchecked to 审核未通过, and the
        /// new status is saved.
        /// </summary>
        void audit_Click(object sender, EventArgs e)
        {
            if (currentRow == null)
                return;
            DlgSave dlg = new DlgSave();
            dlg.Text = "文件审核";
            dlg.TableName = TableName;

            StringCollection cols = new StringCollection();
            cols.AddRange(new string[] { "WORKLIST", "RELATEPRJ", "FILENUM", "FILENAME", "ASSESSORDEP", "ASSESSOR", "ASSESSORDATE", "IFASSESSOR","ASSESSORS"});
            dlg.DisplayColumns = cols;
            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 5;
            dlg.IsRunDialog = true;
            dlg.WorkList = currentRow["WORKLIST"].ToString();

            StringCollection controlCols = new StringCollection();
            controlCols.AddRange(new string[] { "ASSESSORDEP", "ASSESSOR", "ASSESSORDATE", "IFASSESSOR","ASSESSORS" });

            if (dlg.ShowDialogEx(currentRow, controlCols) == DialogResult.OK)
            {
                // Requires a control named editorIFASSESSOR of this editor type in the dialog.
                ButtonEdit editorIFAPPROVED = (BizCommonButtonEditor)dlg.Controls.Find("editorIFASSESSOR", true)[0];
                 if (editorIFAPPROVED.Value is bool)
                {
                    currentRow["STATENOW"] = (bool)editorIFAPPROVED.Value ? "待审批" : "审核未通过";
                }

                SaveDataWithErrMsg("发生未知的错误，审核未成功！");
            }
        }
        /// <summary>
        /// Asks BizCommon for the next FILECODE in this table after Code; the flag returned through
        /// ref is not read.
        /// </summary>
        string GetNextCode(string Code) 
        {
            bool b = false;
            return BizCommon.GetCodeColNextCode(TableName,"FILECODE", Code,ref b);
        }


         TreeNode GetPRJNode(TreeNode node, out TreeNode rstNode)
        {
            TreeNode parentnode = node.Parent;
            Cyroto.Client.Selection parentselect = parentnode.Tag as Cyroto.Client.Selection;
            if (parentselect.TypeFlag != "@PRJINFO")
            {
                GetPRJNode(parentnode, out rstNode);
            }
            else
            {
                rstNode = parentnode;
            }
            return parentnode;
        }

            /// <summary>
            /// Saves the grid's pending changes but sends only ID and STATENOW to the Update
            /// service; it returns true when there is nothing to save or the source is not a
            /// DataTable, and shows Strmsg when the service reports no rows.
            /// </summary>
            public  bool SaveDataWithErrMsg(string Strmsg)
             {
                 try
                 {
                     // Commits any open cell edit into the DataRow first, so GetChanges sees it.
                     gridView1.CloseEditor();
                     gridView1.UpdateCurrentRow();
                     if (gridControl1.DataSource is DataTable)
                     {

                         DataTable tempTable = gridControl1.DataSource as DataTable;
                         // GetChanges returns null when no row has changed.
                         DataTable table=tempTable.GetChanges();
                         if (table != null)
                         {
                             DataTable dtUpdate = table.Copy();
                             // Removes columns from the end backwards, because RemoveAt shifts
                             // later indices down; a forward loop would skip the column after each
                             // removed one.
                             for (int i = dtUpdate.Columns.Count - 1; i >= 0; i--)
                             {
                                 if (
                                 (dtUpdate.Columns[i].ColumnName.ToUpper() != "ID") &&
                                 (dtUpdate.Columns[i].ColumnName.ToUpper() != "STATENOW"))
                                 {
                                     dtUpdate.Columns.RemoveAt(i);
                                 }
                             }
                             int rows = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtUpdate });
                             // The service answers 1 when every row with pending changes was
                             // updated. Otherwise the save reports failure and none of the local
                             // changes are accepted.
                             if (rows > 0)
                             {
                                 // Accepts the whole grid table, so edits to columns that were
                                 // removed from the update copy are also marked unchanged.
                                 tempTable.AcceptChanges();
                                 return true;
                             }
                             else
                             {
                                 FrameManager.ShowWarning(Strmsg);
                                 return false;
                             }

                         }
                         //数据表的Changes属性为NULL时，所有数据无需更新保存
                         return true;                     
                     }

                     return true;
        
                 }
                 catch (Exception ex)
                 {
                     FrameManager.ShowWarning("异常:" + ex.Message);
                     return false;
                 }

             }

         /// <summary>
         /// Adds one BIZ_PRJ_EXAMINE row for a submitted file, copying the schedule and score of
         /// its work record and storing the file's FILECODE as filename; the 考评不合格 checks then find
         /// the file through that column.
         /// </summary>
         public bool SaveDataToExaming(DataRow row,string Strmsg)
            {
            try
            {
                // The work record is looked up from currentRow's WORKLIST, while the row parameter
                // supplies only FILECODE below.
                string sql = "select * from BIZ_PRJ_WORKMANAG where MNGCODE ='"+currentRow ["WORKLIST"].ToString().Replace("'", "''") +"'";
                DataTable dtJob = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

                // Takes the empty table structure from the service, so the new row has the target
                // table's columns.
                DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { "BIZ_PRJ_EXAMINE" });
                DataRow newrow = dt.NewRow();
                // A fresh GUID is used as the new row's ID.
                string strID=Guid.NewGuid().ToString();
                newrow["ID"] = strID;

                // When no matching work record exists, no entry is inserted.
                if (dtJob != null && dtJob.Rows.Count > 0)
                {
                    newrow["WORKLIST"] = dtJob.Rows[0]["MNGCODE"];
                    newrow["LISTNAME"] = dtJob.Rows[0]["LISTNAME"];
                    newrow["LISTNUM"] = dtJob.Rows[0]["LISTNUM"];
                    newrow["FIRSTDATE"] =dtJob.Rows[0]["FIRSTDATE"];
                    newrow["PERIOD"] = dtJob.Rows[0]["PERIOD"];
                    newrow["FILESCORE"] = dtJob.Rows[0]["FILESCORE"];
                    newrow["FILENAME"] = row ["FILECODE"];
                }
                else
                {
                    FrameManager.ShowWarning(Strmsg);
                    return false;
                }
                dt.Rows.Add(newrow);

                int rows = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });
                if (rows > 0)
                {
                    dt.AcceptChanges();
                    return true;
                }

                // A zero update count returns false without a warning.
                return false;
            }
            catch (Exception ex)
             {
                 FrameManager.ShowWarning("异常:" + ex.Message);
                 return false;
             }
         }
    }
}
