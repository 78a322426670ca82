/*
 * A work-list tree on the left loads project work lists, and double-clicking a list node queries
 * BIZ_PRJ_FILES into the grid on the right. Toolbar buttons built in LoadTool carry Tag strings,
 * and BTN_Click or InvokeMessage pass them to ExcuteCommand, which dispatches to the workflow
 * actions. Each record moves through STATENOW values: compiling sets "待审核", auditing sets "待审批" or
 * "审核未通过", approving sets "待报送" or "审批未通过", and reporting sets "完成" or "待审批"; a successful "完成"
 * report also inserts a BIZ_PRJ_EXAMINE row. The grid event handlers cache the focused row in
 * currentRow, and the audit, approve, report and standard actions read it. The alert buttons fill
 * up to eight Notify popups from count queries and stack them upward; clicking a popup re-binds
 * the grid with a matching filter.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using Cyroto.Bases;
using Cyroto.Interfaces;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Runtime.InteropServices;
using Cyroto.Services;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS;
using TreeListEdit = Cyroto.Client.BizUI.TreeListEdit;

namespace FileManage
{
    ///窗体
    public class FileManage2 : ControlStandard
    {
        #region 私有变量
        //当前选中记录的ID
        private string currentID;
        /// <summary>
        /// Row cached by Grid_View_DataSourceChanged and Grid_View_SelectionChanged. It stays null
        /// until a row is focused, and audit_Click, exam_Click, report_Click and standard_Click
        /// return at once while it is null.
        /// </summary>
        private DataRow currentRow;

        /// <summary>
        /// Tree node that ShowAdd and treeView1_NodeMouseDoubleClick read the work-list Selection
        /// from.
        /// </summary>
        private TreeNode ClickedNode;
        /// <summary>
        /// Together with bAlertExam, this selects which query groups MakeNotify runs.
        /// fileAlert_Click sets the pair to true/false and examAlert_Click sets it to false/true.
        /// Both start true, so a MakeNotify run before either button is pressed runs both groups.
        /// </summary>
        private bool bAlertFile = true;
        private bool bAlertExam = true;
        /// <summary>
        /// Height in pixels given to each popup, and the step by which the next popup's bottom is
        /// moved up.
        /// </summary>
        private int NotifyHeight = 80;
        /// <summary>
        /// Bottom position handed to the next Notify created. MakeNotify resets it to 0, and 0
        /// marks that no popup has been placed yet in this run.
        /// </summary>
        private int NotifyBottom = 0;

        //稍后提示窗体数组
        private Notify[] Notifys = new Notify[8];
        #endregion

        #region 公共方法
        //构造函数
        public FileManage2()
        {
            // Must run first, because treeView1 and gridControl1 are created here and the
            // following lines use them.
            InitializeComponent();
            // Fills treeView1 with the work-list tree; the grid stays empty until a list node is
            // double-clicked.
            InitleftTree();
            //列表数据源发生变化，需要重新显示列头说明列。
            this.gridControl1.Grid_View.DataSourceChanged +=
                new EventHandler(Grid_View_DataSourceChanged);
            // Keeps currentRow in step with the row the user clicks; the DataSourceChanged handler
            // above covers rows focused by a rebind.
            this.gridControl1.Grid_View.SelectionChanged +=
                new SelectionChangedEventHandler(Grid_View_SelectionChanged);
        }
        #endregion
        #region 抽象和虚拟方法的实现
        /// <summary>
        /// 加载工具栏按钮
        /// </summary>
        protected override void LoadTool()
        {
            // Each Tag string must match a case in ExcuteCommand exactly, because clicks and
            // messages are routed by that string alone.
            this.add = new ToolStripButton(TreeListEdit.TreeMainFormResources.New);
            this.add.ToolTipText = "文件编制";
            this.add.Text = "文件编制";
            this.add.Tag = "@add";
            this.ToolStrip_Main.Items.Add(this.add);


            // Audit, approve and report buttons advance the selected record's STATENOW; the
            // visibility of audit and exam (and add above) also gates MakeNotify's query groups.
            this.audit = new ToolStripButton(TreeListEdit.TreeMainFormResources.SaveLayout);
            this.audit.ToolTipText = "文件审核";
            this.audit.Text = "文件审核";
            this.audit.Tag = "@audit";
            this.ToolStrip_Main.Items.Add(this.audit);

            this.exam = new ToolStripButton(TreeListEdit.TreeMainFormResources.SaveLayout);
            this.exam.ToolTipText = "文件审批";
            this.exam.Text = "文件审批";
            this.exam.Tag = "@axam";
            this.ToolStrip_Main.Items.Add(this.exam);

            this.report = new ToolStripButton(TreeListEdit.TreeMainFormResources.SaveLayout);
            this.report.ToolTipText = "文件报送";
            this.report.Text = "文件报送";
            this.report.Tag = "@report";
            this.ToolStrip_Main.Items.Add(this.report);


            // Separates the workflow buttons from the maintenance, query and alert buttons.
            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            this.update = new ToolStripButton(TreeListEdit.TreeMainFormResources.Update);
            this.update.ToolTipText = "维护";
            this.update.Text = "维护";
            this.update.Tag = "@update";
            this.ToolStrip_Main.Items.Add(this.update);

            // The delete button is created and added here without storing it in a field; its
            // "@delete" Tag still routes it to DeleteData.
            ToolStripButton btn_Delete = new ToolStripButton(TreeListEdit.TreeMainFormResources.Delete);
            btn_Delete.ToolTipText = "删除";
            btn_Delete.Text = "删除";
            btn_Delete.Tag = "@delete";
            this.ToolStrip_Main.Items.Add(btn_Delete);

            this.select = new ToolStripButton(TreeListEdit.TreeMainFormResources.Select);
            this.select.ToolTipText = "数据查询";
            this.select.Text = "数据查询";
            this.select.Tag = "@select";
            this.ToolStrip_Main.Items.Add(this.select);


            // The two alert buttons clear any open popups and rerun MakeNotify with only one query
            // group enabled.
            this.fileAlert = new ToolStripButton(TreeListEdit.TreeMainFormResources.ConfigColumns);
            this.fileAlert.ToolTipText = "文件提示";
            this.fileAlert.Text = "文件提示";
            this.fileAlert.Tag = "@fileAlert";
            this.ToolStrip_Main.Items.Add(this.fileAlert);

            this.examAlert = new ToolStripButton(TreeListEdit.TreeMainFormResources.ConfigColumns);
            this.examAlert.ToolTipText = "考评提示";
            this.examAlert.Text = "考评提示";
            this.examAlert.Tag = "@examAlert";
            this.ToolStrip_Main.Items.Add(this.examAlert);

            this.standard = new ToolStripButton(TreeListEdit.TreeMainFormResources.Select);
            this.standard.ToolTipText = "依据标准";
            this.standard.Text = "依据标准";
            this.standard.Tag = "@standard";
            this.ToolStrip_Main.Items.Add(this.standard);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            // Exports every row of the current grid view to an .xls file as display text.
            this.export = new ToolStripButton(TreeListEdit.TreeMainFormResources.ExpandToExcell);
            this.export.ToolTipText = "导出到Excel";
            this.export.Text = "导出到Excel";
            this.export.Tag = "@Export";
            this.ToolStrip_Main.Items.Add(this.export);


            this.close = new ToolStripButton(TreeListEdit.TreeMainFormResources.Close);
            this.close.ToolTipText = "关闭窗体";
            this.close.Text = "关闭窗体";
            this.close.Tag = "@Close";
            this.ToolStrip_Main.Items.Add(this.close);
        }

        /// <summary>
        /// 消息方法
        /// </summary>
        /// <param name="Message">消息对象</param>
        /// <returns>消息的处理结果</returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // A message without a TypeFlag is ignored. Any other TypeFlag is treated as a toolbar
            // Tag such as "@add", and a flag that matches no case in ExcuteCommand does nothing.
            // The result is null in every case.
            if (string.IsNullOrEmpty(Message.TypeFlag))
            {
                return null;
            }
            this.ExcuteCommand(Message.TypeFlag);
            return null;
        }
        #endregion

        #region 业务方法
        //增加
        protected virtual void ShowAdd()
        {
            // Two blocks run in turn. The first creates a new record under the selected tree node.
            // The second re-edits the cached grid row when the grid has focus.
            ClickedNode = treeView1.SelectedNode;
            if (ClickedNode != null)
            {

                Selection clickedSelection = this.ClickedNode.Tag as Selection;
                // These early returns leave the whole method, so the re-edit block below is also
                // skipped whenever a node is selected but is not a "@LST" work-list node.
                if (clickedSelection == null)
                    return;

                // Only work-list nodes can own files; project or contract nodes are rejected here.
                if (clickedSelection.TypeFlag != "@LST")
                    return;

                // Dialog for a new BIZ_PRJ_FILES row; DisplayColumns below lists the fields it
                // shows.
                DlgSave dlgsave = new DlgSave();
                dlgsave.Text = "文件编制";
                dlgsave.TableName = "BIZ_PRJ_FILES";

                StringCollection sc = new StringCollection();

                sc.AddRange(new string[] 
                { 
                             "WORKLIST",        
                             "OFPRJ",
                             "FILECODE",       
                             "FILENUM",       
                             "FILENAME", "RELATEFILE", 
                             "ORGANIZEDEP","ORGANIZER", "KEYWORD","CONTENT",
                             "OTHER",
                             "SETDATE"
                });
                dlgsave.DisplayColumns  = sc;
                // STATENOW is not shown in the dialog but is given the fixed value "待审核", so every
                // newly compiled file enters the audit queue.
                Hashtable h = new Hashtable();  
                h.Add("STATENOW", "待审核");
                dlgsave.NotDispColNameAndValue = h;
                // Default-value table. Each row holds the column name, the text shown to the user
                // and the stored value.
                DataTable table = new DataTable();
                table.Columns.Add("ColName", typeof(string));
                table.Columns.Add("DislayText", typeof(string));
                table.Columns.Add("Value", typeof(string));
                DataRow dr = table.NewRow();
                // The next FILECODE is requested twice, once for the displayed text and once for
                // the value, so this costs two service calls.
                dr.ItemArray = new object[] { "FILECODE", this.GetNextCode(""), this.GetNextCode("") };
                table.Rows.Add(dr);
                DataRow dr3 = table.NewRow();
                // WORKLIST shows the node's description but stores its Code, which the tree
                // double-click filter later matches by prefix.
                dr3.ItemArray = new object[] { "WORKLIST", clickedSelection.Description, clickedSelection.Code };
                table.Rows.Add(dr3);

                DataRow dr4 = table.NewRow();
                // Project name and code are taken from ClickedNode with the "@PRJ" flag, and the
                // contract from the "@PCT" flag below. OFCONT is not in the display list, so it is
                // only passed as a default.
                dr4.ItemArray = new object[] { "OFPRJ", BizCommon.GetNodeText(ClickedNode, "@PRJ"), Cyroto.Client.BizCommon.GetNodeCode(ClickedNode, "@PRJ") };
                table.Rows.Add(dr4);
                DataRow dr5 = table.NewRow();
                dr5.ItemArray = new object[] { "OFCONT", BizCommon.GetNodeText(ClickedNode, "@PCT"), Cyroto.Client.BizCommon.GetNodeCode(ClickedNode, "@PCT") };
                table.Rows.Add(dr5);

                dlgsave.DefaultVelueModify = false;
                dlgsave.ColumnControlCount = 7;

                dlgsave.FileVisible = false;

                dlgsave.IsRunDialog = true;
                // On OK, the double-click handler is replayed with a synthetic left click on the
                // same node, so the grid reloads the list including the new record.
                if (dlgsave.ShowDialogEx(table) == DialogResult.OK)
                {
                    TreeNodeMouseClickEventArgs p = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);
                    treeView1_NodeMouseDoubleClick(this.treeView1, p); 
                }
            }
            // The re-edit block needs both a cached row and grid focus. It reuses the same display
            // list but marks only sc2's columns as editable in the call below.
            if (currentRow != null && this.gridControl1.Focused)
            {
                    DlgSave dlgsave = new DlgSave();
                    dlgsave.Text = "文件再编制";
                    dlgsave.TableName = "BIZ_PRJ_FILES";
                    StringCollection sc = new StringCollection();

                    sc.AddRange(new string[] 
                {       
                             "WORKLIST",   
                             "OFPRJ",
                             "FILECODE",       
                             "FILENUM",       
                             "FILENAME", "RELATEFILE", 
                             "ORGANIZEDEP","ORGANIZER", "KEYWORD","CONTENT",
                             "OTHER",
                             "SETDATE"
                });
                    dlgsave.DisplayColumns = sc;

                    // Editable subset passed with the row. WORKLIST, OFPRJ and FILECODE are left
                    // out, so a re-edit cannot move a file to another list or change its code.
                    StringCollection sc2 = new StringCollection();
                    sc2.AddRange(new string[] 
                { 
                          
                             "FILENUM",       
                             "FILENAME", "RELATEFILE", 
                             "ORGANIZEDEP","ORGANIZER", "KEYWORD","CONTENT",
                             "OTHER",
                             "SETDATE"
                });

                    dlgsave.DefaultVelueModify = false;
                    dlgsave.ColumnControlCount = 7;

                    dlgsave.FileVisible = false;

                    dlgsave.IsRunDialog = true;
                    // The row state and old STATENOW are captured before the row is forced back to
                    // "待审核", so that a cancel can undo the change.
                    DataRowState oldRowState = currentRow.RowState;
                    object oldState = currentRow["STATENOW"];
                    currentRow["STATENOW"] = "待审核";
                    // On OK the row stays modified in the grid's DataTable; this method sends
                    // nothing to the service itself.
                    if (dlgsave.ShowDialogEx(currentRow, sc2) == DialogResult.OK) 
                    {
                    }
                    else
                    {
                        currentRow["STATENOW"] = oldState;
                        // A row that had no pending changes before is fully rejected, so
                        // GetChanges will not pick up the edits from the cancelled dialog. A row
                        // that already had changes keeps them and only gets its old STATENOW back.
                        if (oldRowState == DataRowState.Unchanged)
                            currentRow.RejectChanges();
                    }
            }
        }


        /// <summary>
        /// Asks the service for the FILECODE that follows Code in BIZ_PRJ_FILES. ShowAdd passes an
        /// empty code, and the leaf flag returned by reference is discarded.
        /// </summary>
        private string GetNextCode(string Code)
        {
            bool isLeaf = false;
            return Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRJ_FILES", "FILECODE", Code, ref isLeaf);
        }


        /// <summary>
        /// Replaces each grid column caption with the description stored for BIZ_PRJ_FILES. The
        /// DataTable column at the grid column's AbsoluteIndex supplies the key, and a Caption that
        /// was never set equals the column name. The table name is fixed, even when BindGrid loaded
        /// another table.
        /// </summary>
        protected virtual void BindColCaption()
        {
            DataTable dt = this.gridControl1.Grid_Control.DataSource as DataTable;
            // Returns without changes when the grid is bound to something other than a DataTable,
            // or to nothing.
            if (dt == null)
                return;
            string AliasTableName = "BIZ_PRJ_FILES";
            for (int i = 0; i < gridControl1.Grid_View.Columns.Count; i++)
            {
                int colIndex = gridControl1.Grid_View.Columns[i].AbsoluteIndex;
                string colenname = dt.Columns[colIndex].Caption;
                string CaptionDesc = Cyroto.Client.BizCommon.GetColDesc(AliasTableName, colenname);
                this.gridControl1.Grid_View.Columns[i].Caption = CaptionDesc;
            }
        }
        /// <summary>
        /// 审核
        /// </summary>
        protected virtual void audit_Click()
        {
            // Audits the cached row. On OK it sets STATENOW from the dialog's IFASSESSOR flag and
            // saves the status.
            if (currentRow == null)
                return;

            DlgSave dlgsave = new DlgSave();
            dlgsave.Text = "文件审核";
            dlgsave.TableName = "BIZ_PRJ_FILES";
            StringCollection sc = new StringCollection();

            sc.AddRange(new string[] 
                { 
                             "WORKLIST",        
                             "OFPRJ",
                             "FILENUM",       
                             "FILENAME", 
                             "ASSESSORDEP","ASSESSOR","ASSESSORDATE",
                             "IFASSESSOR",
                             "ASSESSORS",
                });
            dlgsave.DisplayColumns = sc;

            dlgsave.DefaultVelueModify = false;
            dlgsave.ColumnControlCount = 5;
            dlgsave.IsRunDialog = true;
            // The dialog receives the record's work list.
            dlgsave.WorkList = currentRow["WORKLIST"].ToString();

            // Only the audit fields are editable; the identifying fields are shown read-only.
            StringCollection sc2 = new StringCollection();
            sc2.AddRange(new string[] 
                { 
                             "ASSESSORDEP","ASSESSOR","ASSESSORDATE",
                             "IFASSESSOR","ASSESSORS"
                });

            if (dlgsave.ShowDialogEx(currentRow, sc2) == DialogResult.OK)
            {
                // The dialog must contain a control named "editorIFASSESSOR", searched
                // recursively, or indexing [0] throws.
                Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editor = (Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor)dlgsave.Controls.Find("editorIFASSESSOR", true)[0];
                // true gives "待审批", which passes the file on to approval; false gives "审核未通过",
                // which MakeNotify reports to compilers. A value that is not a bool, such as null,
                // leaves STATENOW unchanged.
                if (editor.Value is bool)
                    currentRow["STATENOW"] = (bool)editor.Value ? "待审批" : "审核未通过";

                // SaveDataWithErrMsg sends only the ID and STATENOW of changed rows.
                SaveDataWithErrMsg("发生未知的错误，审核未成功！");
            }
        }
        /// <summary>
        /// Sends the status of every changed grid row and returns true on success or when there is
        /// nothing to send. It returns false after a warning when the service updates no rows or
        /// throws.
        /// </summary>
        public bool SaveDataWithErrMsg(string Strmsg)
        {
            try    // 避免数据库报错
            {
                // CloseEditor and UpdateCurrentRow push an unfinished cell edit into its DataRow
                // first; without them GetChanges would miss the last edit.
                this.gridControl1.Grid_View.CloseEditor();
                this.gridControl1.Grid_View.UpdateCurrentRow();
                DataTable dtTemp = this.gridControl1.Grid_Control.DataSource as DataTable;

                if (dtTemp == null)
                    return true;


                // GetChanges returns null when nothing is modified, which counts as success.
                DataTable dtToSave = dtTemp.GetChanges();//仅仅变化了的数据
                if (dtToSave == null)
                    return true;

                DataTable dt = dtToSave.Copy();
                // The loop runs backwards because RemoveAt shifts later indexes. With columns ID,
                // NAME, STATENOW, i=2 is kept, i=1 removes NAME and i=0 keeps ID.
                for (int i = dt.Columns.Count - 1; i >= 0; i--)
                {
                    // The comparison ignores case, so "Id" or "StateNow" are also kept.
                    if (dt.Columns[i].ColumnName.ToUpper() != "ID" && dt.Columns[i].ColumnName.ToUpper() != "STATENOW")
                    {
                        dt.Columns.RemoveAt(i);
                    }
                }

                // The service must return a boxed int, or the cast throws and ends in the catch
                // below.
                int rows = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update",
                    new object[] { 
					    dt
				    }
                );

                if (rows > 0)
                {
                    // AcceptChanges marks every pending change in the bound table as saved,
                    // including columns that were stripped from the copy before sending.
                    dtTemp.AcceptChanges();
                    return true;
                }
                else
                {
                    FrameManager.ShowWarning(Strmsg);
                    return false;
                }
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning("异常:" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 审批
        /// </summary>
        protected virtual void exam_Click()
        {
            // Approves the cached row, following the same steps as audit_Click with the approval
            // fields and the IFAPPROVED flag.
            if (currentRow == null)
                return;

            DlgSave dlgsave = new DlgSave();
            dlgsave.Text = "文件审批";
            dlgsave.TableName = "BIZ_PRJ_FILES";
            StringCollection sc = new StringCollection();

            sc.AddRange(new string[] 
                { 
                    "WORKLIST",         "OFPRJ",
                    "FILENUM",          "FILENAME", 
                    "APPROVEDEP",       "APPROVED",     "APPROVEDDATE",
                    "IFAPPROVED" ,       "APPROVEDS"
                });
            dlgsave.DisplayColumns = sc;

            dlgsave.DefaultVelueModify = false;
            dlgsave.ColumnControlCount = 5;
            dlgsave.IsRunDialog = true;
            // The dialog receives the record's work list.
            dlgsave.WorkList = currentRow["WORKLIST"].ToString();


            StringCollection sc2 = new StringCollection();
            sc2.AddRange(new string[] 
                { 
                        "APPROVEDEP","APPROVED","APPROVEDDATE",
                        "IFAPPROVED","APPROVEDS"
                });

            if (dlgsave.ShowDialogEx(currentRow, sc2) == DialogResult.OK)
            {
                // The dialog must contain a control named "editorIFAPPROVED", or indexing [0]
                // throws.
                Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editor = (Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor)dlgsave.Controls.Find("editorIFAPPROVED", true)[0];
                // true moves the file to "待报送", ready for reporting; false gives "审批未通过", which
                // MakeNotify reports to auditors.
                if (editor.Value is bool)
                    currentRow["STATENOW"] = (bool)editor.Value ? "待报送" : "审批未通过";
                // Only ID and STATENOW are sent; the shown message is reused from auditing.
                SaveDataWithErrMsg("发生未知的错误，审核未成功！");
            }
        }
        /// <summary>
        /// 报送
        /// </summary>
         protected virtual void report_Click()
         {  if (currentRow == null)
                return;

            // Reports the cached row. When IFDEPOSIT is true and the status save succeeds, an
            // evaluation record is also created.
            DlgSave dlgsave = new DlgSave();
            dlgsave.Text = "文件报送";
            dlgsave.TableName = "BIZ_PRJ_FILES";
            StringCollection sc = new StringCollection();

            sc.AddRange(new string[] 
                { 
                          "WORKLIST",        "OFPRJ",
                            "FILENUM",       "FILENAME", 
                             "DEPOSITDEP",       "DEPOSIT",       "SENDDATE",
                             "IFDEPOSIT" 
                });
            dlgsave.DisplayColumns = sc;

            dlgsave.DefaultVelueModify = false;
            dlgsave.ColumnControlCount = 5;
            dlgsave.IsRunDialog = true;
            // The dialog receives the record's work list.
            dlgsave.WorkList = currentRow["WORKLIST"].ToString();

            StringCollection sc2 = new StringCollection();
            sc2.AddRange(new string[] 
                {  "DEPOSITDEP",
                    "DEPOSIT","SENDDATE",
                     "IFDEPOSIT"
                });

            if (dlgsave.ShowDialogEx(currentRow, sc2) == DialogResult.OK)
            {
                // The dialog must contain a control named "editorIFDEPOSIT", or indexing [0]
                // throws.
                Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editor = (Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor)dlgsave.Controls.Find("editorIFDEPOSIT", true)[0];
                // true marks the file "完成"; false sends it back to "待审批" rather than to a failure
                // state.
                if (editor.Value is bool)
                    currentRow["STATENOW"] = (bool)editor.Value ? "完成" : "待审批";
                // The status save is always attempted first. The evaluation record is written only
                // when that save succeeds and the flag is a bool true.
                if (SaveDataWithErrMsg("发生未知的错误，审核未成功！") && editor.Value is bool && (bool)editor.Value)
                {
                    if (SaveDataToExaming(currentRow, "发生未知的错误，未能把文件提交到考评表！"))
                    {
                    }
                
                }
            }
         }

         /// <summary>
         /// Creates one BIZ_PRJ_EXAMINE row from the work-management row of the file's work list
         /// and returns whether the service inserted it.
         /// </summary>
         public bool SaveDataToExaming(DataRow row, string Strmsg)
         {
             try
             {
                 // The lookup key is read from currentRow while FILECODE is read from row, so
                 // callers pass currentRow, as report_Click does. Single quotes are doubled for
                 // the SQL literal, so O'K becomes O''K.
                 string sql = "select * from BIZ_PRJ_WORKMANAG where MNGCODE ='" + currentRow["WORKLIST"].ToString().Replace("'", "''") +
                     "'";
                 DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]
                 {sql});
                 // Fetches an empty table with BIZ_PRJ_EXAMINE's columns, so the new row has the
                 // right schema for Update.
                 DataTable NewTb = (DataTable)Cyroto.Services.Agent.CallService
                                    ("Cyroto.BO.LoginBO.dll", "GetTableStruct", new object[] { "BIZ_PRJ_EXAMINE" });
                 DataRow newdr = NewTb.NewRow();
                 
                 // Each evaluation record gets a fresh GUID string as its ID, so reporting the
                 // same file twice creates two records.
                 string id = Guid.NewGuid().ToString();
                 newdr["ID"] = id;

                 // With no matching MNGCODE, a warning is shown and nothing is inserted.
                 if (dt != null && dt.Rows.Count > 0)
                 {
                     newdr["WORKLIST"] = dt.Rows[0]["MNGCODE"];
                     newdr["LISTNAME"] = dt.Rows[0]["LISTNAME"];
                     newdr["LISTNUM"] = dt.Rows[0]["LISTNUM"];
                     newdr["FIRSTDATE"] = dt.Rows[0]["FIRSTDATE"];
                     newdr["PERIOD"] = dt.Rows[0]["PERIOD"];
                     newdr["FILESCORE"] = dt.Rows[0]["FILESCORE"];
                     // The file's FILECODE goes into FILENAME. The failed-evaluation query in
                     // MakeNotify and the filter in notify_ContentClick match
                     // BIZ_PRJ_FILES.FILECODE against this column.
                     newdr["FILENAME"] = row["FILECODE"];

                 }
                 else
                 {
                     FrameManager.ShowWarning(Strmsg);
                     return false;
                 }
                 NewTb.Rows.Add(newdr);

                 int rows = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "Update",
                    new object[] { 
					    NewTb
				    }
                );

                 // A zero-row update returns false without a warning, unlike the missing-list case
                 // above.
                 if (rows > 0)
                 {
                     NewTb.AcceptChanges();
                     return true;
                 }
                 else              
                     return false;
             }
             catch (Exception ex)
             {
                 FrameManager.ShowWarning("异常:" + ex.Message);
                 return false;
             }
         }
         /// <summary>
         /// 维护
         /// </summary>
         protected virtual void Updata()
         {
             // Opens FrmInsertOrUpdate for the first selected row. Nothing happens when no row is
             // selected.
             if (this.gridControl1.Grid_View.GetSelectedRows() == null || this.gridControl1.Grid_View.GetSelectedRows().Length == 0)
                 return;

             int RowIndex=this.gridControl1.Grid_View.GetSelectedRows()[0];
             // The ID cell of the first selected row is read by view row handle; a DBNull cell
             // turns into "" here.
             string ID = (this.gridControl1.Grid_View.GetRowCellValue(RowIndex, this.gridControl1.Grid_View.Columns["ID"])).ToString();
             // An empty ID skips the form.
             if (ID.Length > 0)
             {

                 FrmInsertOrUpdate formAdd = new FrmInsertOrUpdate();
                 formAdd.TableName = "BIZ_PRJ_FILES";
                 int[] rowindexs = this.gridControl1.Grid_View.GetSelectedRows();
                 if (rowindexs == null || rowindexs.Length == 0)
                 {
                     FrameManager.ShowWarning("没有选中要修改的数据行!");
                     return;
                 }
                 if (ID != null )
                 {
                     formAdd.UpdateBy = ID;
                     // Modal. The grid is not reloaded here after the form closes.
                     formAdd.ShowDialog();
                    
                 }
             }
         }
         /// <summary>
         /// 删除
         /// </summary>
        protected virtual void DeleteData()
        {

            // Asks for confirmation, then deletes every selected row and saves.
            if (this.gridControl1.Grid_View.GetSelectedRows() == null || this.gridControl1.Grid_View.GetSelectedRows().Length == 0)
                return;
            if (FrameManager.ShowQuestion("提示", "确定要删除选中的这些行数据么", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                this.DeleteGridRow(this.gridControl1.Grid_View.GetSelectedRows());
            }
        }
        public virtual void DeleteGridRow(int[] rowIndexs)
        {
            if (rowIndexs == null)
                return;
            // The array is cloned so the caller's array is not reordered by the sort.
            int[] sortedIndexs = (int[])rowIndexs.Clone();
            Array.Sort(sortedIndexs);
            // Rows are deleted from the highest handle down, so earlier deletions do not shift
            // handles still waiting. Example: [2,5,3] sorts to [2,3,5] and deletes 5, 3, then 2;
            // deleting 2 first would turn row 5 into row 4.
            for (int i = sortedIndexs.Length - 1; i >= 0; i--)
            {
                this.gridControl1.Grid_View.DeleteRow(sortedIndexs[i]);
            }
            // The deletions are sent at once. An empty array still reaches SaveUpdate, which
            // returns 0 because nothing changed.
            SaveUpdate();
        }
        /// <summary>
        /// 保存并自动更新
        /// </summary>
        public int SaveUpdate()
        {
            // Saves all pending grid changes and returns the row count reported by the service. It
            // returns 0 when the grid has no DataTable, nothing changed, or an exception was
            // shown.
            try
            {
                // Pushes any unfinished cell edit into the DataTable before collecting changes.
                this.gridControl1.Grid_View.CloseEditor();
                this.gridControl1.Grid_View.UpdateCurrentRow();
                DataTable dtable = this.gridControl1.Grid_Control.DataSource as DataTable;
                if (dtable == null)
                    return 0;

                DataTable dtableTemp = dtable.GetChanges();//仅仅变化了的数据
                if (dtableTemp == null)
                    return 0;

                // Binary columns (display type PICTURE or BIGBINARY) are taken out of the normal
                // update and written afterwards in chunks.
                List<TreeListEdit.RowProValue> bigDataValues = new List<TreeListEdit.RowProValue>();
                foreach (DataColumn dc in dtableTemp.Columns)
                {
                    //是否图片列
                    string dispType = Cyroto.Client.BizCommon.GetColDispType("BIZ_PRJ_FILES", dc.ColumnName).ToUpper();
                    if (dispType == "PICTURE" || dispType == "BIGBINARY")
                    {
                        foreach (DataRow dr in dtableTemp.Rows)
                        {
                            // Deleted rows are skipped, because reading a field of a deleted
                            // DataRow throws; their deletion is still sent by UpdateData.
                            if (dr.RowState == DataRowState.Deleted)
                            {
                                continue;
                            }
                            else
                            {
                                TreeListEdit.RowProValue dtp = new TreeListEdit.RowProValue(dc.ColumnName, dispType, dr[dc.ColumnName]
                            , "ID", dr["ID"].ToString());
                                bigDataValues.Add(dtp);
                            }
                        }
                    }
                }
                // Columns are removed only after the scan, because removing from Columns while it
                // is being enumerated would break the loop. A column listed once per row is
                // removed only once, thanks to the Contains check.
                foreach (TreeListEdit.RowProValue dtp in bigDataValues)
                {
                    if (dtableTemp.Columns.Contains(dtp.ColumnName))
                        dtableTemp.Columns.Remove(dtp.ColumnName);
                }

                string TableDesc = Cyroto.Client.BizCommon.GetTableDesc("BIZ_PRJ_FILES");
                // The table description is passed along with the changes; the result is converted
                // to int whatever numeric type comes back.
                int retRows = Convert.ToInt32(Agent.CallService("Cyroto.BO.SystemToolsBO.dll", "UpdateData", new object[] { dtableTemp, TableDesc }));
                // Blobs are written after UpdateData, so that new rows already exist when
                // SaveDataToBlobColumn locates them by ID.
                SaveBigDataValue(bigDataValues, 10240);
                // Runs only after both steps, so a failure in either leaves the changes pending
                // and the exception is shown.
                dtable.AcceptChanges();
                return retRows;
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning("异常:" + ex.Message);
            }
            return 0;
        }
        /// <summary>
        /// 保存大数据
        /// </summary>
        /// <param name="bigDataValues"></param>
        /// <param name="block"></param>
        private void SaveBigDataValue(List<TreeListEdit.RowProValue> bigDataValues, int block)
        {
            // Writes each collected value that is a byte array into its blob column in blocks of
            // the given size, showing progress. Values that are not byte arrays, such as null, are
            // skipped.
            foreach (var dtp in bigDataValues)
            {
                byte[] temp = dtp.DataValue as byte[];
                long count = temp != null ? temp.LongLength : 0;
                // Number of full blocks. Example: 25000 bytes with block 10240 gives 2 full
                // blocks, written at offsets 0 and 10240, and a last block of 4520 bytes at offset
                // 20480.
                int remain = (int)(count / block);
                if (temp != null)
                {
                    // The progress dialog is modeless. The finally below closes it even when a
                    // service call throws, and the exception then reaches SaveUpdate's catch.
                    TreeListEdit.Dialogs.ProgressDialog dlg = new TreeListEdit.Dialogs.ProgressDialog();
                    dlg.progressBar.Maximum = (int)count;
                    dlg.progressBar.Step = (int)block;
                    dlg.Show();
                    try
                    {
                    int pos = 0;
                    // The blob is read sequentially from a MemoryStream, so each Read continues
                    // where the previous one stopped.
                    using (MemoryStream ms = new MemoryStream(temp))
                    {
                        for (int i = 0; i < remain; i++)
                        {
                            byte[] block1 = new byte[block];
                            ms.Read(block1, 0, block);
                            // Arguments are table, locating column, locating value, target column,
                            // write offset and the block bytes.
                            int len = (int)Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn",
                                new object[]{
                                              "BIZ_PRJ_FILES" //表名
                                            ,dtp.IDColumnName  //用于定位的列名
                                            ,dtp.IDValue //定位的值
                                            ,dtp.ColumnName //需要更新的大数据列名称
                                            ,pos //开始写入的位置
                                            ,block1
                                }
                                                            );
                            // pos tracks the write offset and also drives the progress bar up to
                            // its Maximum of count.
                            pos += block;
                            dlg.progressBar.Value = pos;

                        }

                        // The cast binds to count before %, so last is the leftover byte count; it
                        // is 0 when the length is an exact multiple of block, and no partial call
                        // is made then.
                        int last = (int)count % block;
                        if (last > 0)
                        {
                            byte[] block2 = new byte[last];
                            ms.Read(block2, 0, last);
                            int len = (int)Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn",
                                new object[]{
                                              "BIZ_PRJ_FILES"  //表名
                                            ,dtp.IDColumnName  //用于定位的列名
                                            ,dtp.IDValue //定位的值
                                            ,dtp.ColumnName //需要更新的大数据列名称
                                            ,pos //开始写入的位置
                                            ,block2
                                }
                                                            );

                            // After this step pos equals count, filling the progress bar.
                            pos += last;
                            dlg.progressBar.Value = pos;


                        }
                    }
                    }
                    finally
                    {
                        dlg.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 搜索数据
        /// </summary>
        protected virtual void select_Click()
        {
            // The query dialog builds a condition for BIZ_PRJ_FILES. On OK it is prefixed with "
            // where " and the grid is rebound with it.
            TreeListEdit.SelectDialog selectdlg = new TreeListEdit.SelectDialog("BIZ_PRJ_FILES");
            selectdlg.ShowDialog();
            if (selectdlg.DialogResult == DialogResult.OK)
            {
                string sql = " where " + selectdlg.ConditonStr;
                this.BindGrid("BIZ_PRJ_FILES", sql);
            }
        }

        /// <summary>
        ///文件提示
        /// </summary>
        protected virtual void fileAlert_Click()
        {
            // Shows only the file-workflow alerts. Earlier popups are closed before the new set is
            // built.
            bAlertFile = true;
            bAlertExam = false;
            ClearNotifys();
            RunSTA();
        }

        /// <summary>
        /// 运行状态任务集，显示通知对象。
        /// </summary>
        public void RunSTA()
        {
            // MakeNotify must run before PopNotify, because PopNotify only shows what is already
            // stored in Notifys.
            this.MakeNotify();
            this.PopNotify();
        }
        /// <summary>
        /// 生成通知对象
        /// </summary>
        public void MakeNotify()
        {
            // Runs count queries and stores one Notify per non-zero result in fixed slots. Slot 0
            // holds lists due soon, 1 audit failures, 2 pending audits, 3 approval failures, 4
            // pending approvals, 5 pending reports, 6 overdue lists and 7 failed evaluations.
            // Slots with a zero count keep their old entry, which ClearNotifys sets to null before
            // each button-driven run.
            string Ssql;
            DataTable dt;
            Notify notify;
            Exception e1;
            string clcs;
            string cwjs;
            // Each run starts stacking again from the first position.
            this.NotifyBottom = 0;
            if (bAlertFile)
            {
                // Each group runs only while its toolbar button is visible.
                if (add.Visible)
                {
                    //编制超期
                    try
                    {
                        // Counts work lists whose deadline, FIRSTDATE plus PERIOD times ALLFINISH
                        // days, is still ahead but no more than AHEADOF days away. Example: PERIOD
                        // 30 and ALLFINISH 2 put the deadline 60 days after FIRSTDATE; with
                        // AHEADOF 5 the list is counted during the last 5 days before that.
                        Ssql = "select count(MNGCODE) from BIZ_PRJ_WORKMANAG " +
                                " where 0 < FIRSTDATE + PERIOD * ALLFINISH " +
                                " - getdate() and FIRSTDATE + PERIOD * ALLFINISH " +
                                " - getdate() <= AHEADOF";
                        dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                        // The scalar count comes back as the first cell of the first row.
                        if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                        {
                            notify = new Notify();
                            notify.OriginWidht = 250;
                            notify.OriginHeight = this.NotifyHeight;
                            notify.OrginBottom = NotifyBottom;
                            notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                            notify.Text = "文件编制";
                            notify.ContentText = "您当前的待编制清单为：" + dt.Rows[0][0].ToString() + "份";
                            notify.Tag = "待编制";
                            Notifys[0] = notify;
                            // The first popup placed moves NotifyBottom to its own Top minus
                            // NotifyHeight minus 34, and each later one moves it up by
                            // NotifyHeight. Example: if the first popup's Top reads 500, the next
                            // popup gets 386 and the one after that 306.
                            if (this.NotifyBottom == 0)
                                this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                            else
                                this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors in these two queries are caught and kept only in locals, so that
                        // popup is just skipped. The queries further down have no try, and their
                        // exceptions leave MakeNotify and RunSTA.
                        e1 = e;
                        clcs = e1.ToString();
                    }

                    //审核未通过
                    try
                    {
                        // Files sent back by auditors, shown to users who can compile.
                        Ssql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='审核未通过'";
                        dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                        if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                        {
                            notify = new Notify();
                            notify.OriginWidht = 250;
                            notify.OriginHeight = this.NotifyHeight;
                            notify.OrginBottom = NotifyBottom;
                            notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                            notify.Text = "文件编制";
                            notify.ContentText = "您当前审核未通过的清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                            notify.Tag = "审核未通过";
                            Notifys[1] = notify;
                            if (this.NotifyBottom == 0)
                                this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                            else
                                this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                        }
                    }
                    catch (Exception e)
                    {
                        e1 = e;
                        cwjs = e1.ToString();
                    }
                }
                // Auditor group: files waiting for audit and files sent back by approvers.
                if (audit.Visible)
                {
                    //待审核
                    Ssql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待审核'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = this.NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        notify.Text = "文件审核";
                        notify.ContentText = "您当前的待审核清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        notify.Tag = "待审核";
                        Notifys[2] = notify;
                        if (this.NotifyBottom == 0)
                            this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                        else
                            this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                    }
                    //审批未通过
                    Ssql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='审批未通过'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = this.NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        notify.Text = "文件审核";
                        notify.ContentText = "您当前审批未通过清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        notify.Tag = "审批未通过";
                        Notifys[3] = notify;
                        if (this.NotifyBottom == 0)
                            this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                        else
                            this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                    }
                }
                // Approver group: files waiting for approval and files approved but not yet
                // reported.
                if (exam.Visible)
                {
                    //待审批
                    Ssql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待审批'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = this.NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        notify.Text = "文件审批";
                        notify.ContentText = "您当前的待审批清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        notify.Tag = "待审批";
                        Notifys[4] = notify;
                        if (this.NotifyBottom == 0)
                            this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                        else
                            this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                    }

                    Ssql = "select count(id) from BIZ_PRJ_FILES where STATENOW ='待报送'";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = this.NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        notify.Text = "文件审批";
                        notify.ContentText = "您当前待报送清单文件数量为：" + dt.Rows[0][0].ToString() + "份";
                        notify.Tag = "待报送";
                        Notifys[5] = notify;
                        if (this.NotifyBottom == 0)
                            this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                        else
                            this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                    }
                }
            }
            // The evaluation alerts also depend on the approval button being visible.
            if (bAlertExam)
            {
                if (exam.Visible)
                {
                    // Counts lists past their deadline whose elapsed whole periods exceed
                    // ALLFINISH plus LATENUM. Example: 100 days after FIRSTDATE with PERIOD 30
                    // gives 3; with ALLFINISH 1 and LATENUM 1 the result is 1, so the list counts.
                    Ssql = "select count(MNGCODE) from BIZ_PRJ_WORKMANAG " +
                            " where FIRSTDATE + PERIOD * ALLFINISH " +
                            " - getdate() < 0 and " +
                            "cast((getdate() - FirstDate) as int)/PERIOD " +
                            "-ALLFINISH-LATENUM > 0";
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                    if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = this.NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        notify.Text = "考评提示";
                        notify.ContentText = "您当前逾期未报的清单数量为：" + dt.Rows[0][0].ToString() + "份";
                        notify.Tag = "逾期未报";
                        Notifys[6] = notify;
                        if (this.NotifyBottom == 0)
                            this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                        else
                            this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                    }

                    // Lists file codes that never got an isaccess of 1 or null. The result is
                    // grouped by filename and isaccess, so the count is dt.Rows.Count and a code
                    // with isaccess values 0 and 2 counts twice.
                    Ssql = "select filename,isaccess from BIZ_PRJ_EXAMINE group by filename,isaccess having filename not in " +
                            "( select distinct filename from BIZ_PRJ_EXAMINE where isaccess=1 or isaccess is null)"; 
                    dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Ssql });
                    if (dt.Rows.Count > 0)
                    {
                        notify = new Notify();
                        notify.OriginWidht = 250;
                        notify.OriginHeight = this.NotifyHeight;
                        notify.OrginBottom = NotifyBottom;
                        notify.ContentRectangle = new Rectangle(0, 10, 240, 50);
                        notify.Text = "考评提示";
                        notify.ContentText = "您当前考评不合格的清单文件数量为：" + dt.Rows.Count + "份";
                        notify.Tag = "考评不合格";
                        Notifys[7] = notify;
                        if (this.NotifyBottom == 0)
                            this.NotifyBottom = notify.Top - this.NotifyHeight - 34;
                        else
                            this.NotifyBottom = this.NotifyBottom - this.NotifyHeight;
                    }
                }
            }
        }
        /// <summary>
        /// 在窗口内激活
        /// </summary>
        public void PopNotify()
        {
            // Shows every stored popup that is still open. Null slots and disposed popups are
            // skipped.
            foreach (Notify notify in Notifys)
            {
                if (notify != null)
                {
                    if (!notify.IsDisposed)
                    {
                        // Removing before adding keeps exactly one subscription when the same
                        // Notify is shown again.
                        notify.ContentClick -= new EventHandler(this.notify_ContentClick);
                        notify.ContentClick += new EventHandler(this.notify_ContentClick);
                        notify.Show(500, 10000, 500);
                    }
                }
            }
        }
        /// <summary>
        /// 内容栏 单击事件
        /// </summary>
        /// <param name="sender">原事件的发件人参数</param>
        /// <param name="e">包含原事件数据的  System.EventArgs</param>
        private void notify_ContentClick(object sender, EventArgs e)
        {
            // The popup's Tag, fixed in MakeNotify, selects what a click opens: a form for "待编制"
            // and "逾期未报", and otherwise a grid filter on BIZ_PRJ_FILES.
            Notify notify = sender as Notify;
            string tag = notify.Tag as string;
            if (tag == "待编制")
            {
                FrmEdit edit = new FrmEdit();
                edit.Show();
            }
            else if (tag == "逾期未报")
            {
                FrmOutDate OutDate = new FrmOutDate();
                OutDate.Show();
            }
            else 
            {
                string sql;
                if (tag == "待审核")
                {
                    sql = " where STATENOW = '待审核'";
                    this.BindGrid("BIZ_PRJ_FILES", sql);
                }
                else if (tag == "考评不合格")
                {
                    // Shows files whose FILECODE appears among the failed-evaluation filenames.
                    // The inner query matches the file set of MakeNotify's slot 7 query.
                    sql = " where BIZ_PRJ_FILES.FILECODE in (select filename from BIZ_PRJ_EXAMINE group by filename having filename not in "+
                                "( select distinct filename from BIZ_PRJ_EXAMINE where isaccess=1 or isaccess is null))";
                    this.BindGrid("BIZ_PRJ_FILES", sql);
                
                }
                else
                {
                    // The remaining tags ("审核未通过", "审批未通过", "待审批", "待报送") equal STATENOW values,
                    // so the tag itself is the filter.
                    sql = " where STATENOW ='" + tag + "'";
                    this.BindGrid("BIZ_PRJ_FILES", sql);
                }

            }
        }

        /// <summary>
        /// 考评提示
        /// </summary>
        protected virtual void examAlert_Click()
        {
            // Shows only the evaluation alerts. Earlier popups are closed before the new set is
            // built.
            bAlertFile = false;
            bAlertExam = true;
            ClearNotifys();
            RunSTA();
        }

        /// <summary>
        /// Closes live popups and nulls every slot, so a new MakeNotify run starts from an empty
        /// array.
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
        /// 依据标准
        /// </summary>
        protected virtual void standard_Click()
        {
            // The standard file is looked up from the cached row's work list.
            if (currentRow == null)
                return;
            OpenStandard();
        }

        /// <summary>
        /// 打开依据标准文件
        /// </summary>
        public virtual void OpenStandard()
        {
            // Fetches the stored standard document for the row's work list and opens it.
            // Word-compatible extensions open in an embedded Word form, and other files open with
            // the associated program. Any exception is shown in full.
            string FileExtension = null;
            byte[] filedata = null;
            try
            {
                byte[] bytFileData = GetStandardFileData(currentRow["WORKLIST"].ToString());

                // An empty array means the list has no standard file; the user is told and nothing
                // opens.
                if (bytFileData.Length == 0)
                {
                    MessageBox.Show("  当前清单不存在“依据标准”文件！", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Splits the stored bytes into file content and extension, both returned by
                // reference.
                WinWordBase.WordUtility.unWrapFileData(bytFileData, ref filedata, ref FileExtension);
                // The temporary file is named after the row ID plus the unwrapped extension, so
                // each record gets its own file.
                string _filePath = WinWordBase.WordUtility.WriteFileToTem(filedata, currentRow["ID"].ToString() + FileExtension);
                if (WinWordBase.WordUtility.CanOpenInWord(FileExtension))
                {
                    WinWordBase.WordBaseForm frm = new WinWordBase.WordBaseForm();
                    frm.Text = "依据标准";
                    frm.Show();
                    frm.LoadDocument(_filePath);
                    
                }
                else
                {
                    // Opens the file with the program registered for its extension.
                    System.Diagnostics.Process.Start(_filePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("出现未处理的错误：" + ex.ToString());
            }
        }

        /// <summary>
        /// 获取依据标准文件数据
        /// </summary>
        /// <param name="workcode">工作清单编码</param>
        /// <returns></returns>
        public virtual byte[] GetStandardFileData(string workcode)
        {
            // Returns the standard document bytes for a work-list code, or an empty array when the
            // code is empty, nothing matches or the column is DBNull.
            if (string.IsNullOrEmpty(workcode))
                return new byte[0];
            else
            {
                try
                {
                    // The work list's MNGCODE gives its LISTCODE, the work structure gives the
                    // STANDARD code, and that code selects Expression from BIZ_DOC_CLGTDOC. Quotes
                    // in the code are doubled.
                    string strSql = "select Expression from BIZ_DOC_CLGTDOC where code =(select a.STANDARD from BIZ_PRJ_WORKSTRUST a "
                                     + " right join BIZ_PRJ_WORKMANAG b on b.LISTCODE =a.LISTCODE where b.MNGCODE='"+workcode.Replace("'", "''")+"')";
                    DataTable dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]
                    { strSql });
                    if (dt.Rows.Count >0)
                    {
                        // The DBNull check comes first, so a missing document becomes an empty
                        // array instead of a failed cast.
                        if (dt.Rows[0]["Expression"] == DBNull.Value)
                            return new byte[0];
                        else
                        return dt.Rows[0]["EXPRESSION"] as byte[];
                    }
                    else
                        return new byte[0];
                }
                catch { throw;}

            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        protected virtual void export_Click()
        {
            // An empty file name means the user cancelled the dialog, and no export happens.
            string filename = ShowSaveFileDialog("", "Microsoft Excel|*.xls");
            if (filename != "")
                ExportTo(new IS.VELVETO.WinUI.DataExport.ExportXlsProvider(filename), this.gridControl1.Grid_View);
        }

        /// <summary>
        /// Default file name "导出". The method returns the chosen path, or "" when the dialog is not
        /// confirmed.
        /// </summary>
        protected string ShowSaveFileDialog(string title, string filter)
        {
            System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
            string filename = "导出";
            saveDialog.Title = "导出到 " + title;
            saveDialog.FileName = filename;
            saveDialog.Filter = filter;
            if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                return saveDialog.FileName;
            else
                return "";
        }
        /// <summary>
        /// A wait cursor is shown during export and the previous cursor is restored afterwards. All
        /// rows are exported, as the text the cells display.
        /// </summary>
        protected void ExportTo(IS.VELVETO.WinUI.DataExport.IExportProvider provider, IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view)
        {
            Cursor stateCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Cyroto.Client.BizUI.TreeListEdit.MyGridViewExportLink link = new TreeListEdit.MyGridViewExportLink(view, provider);
            link.ExportAll = true;
            link.ExportCellsAsDisplayText = true;
            link.ExportTo(true);
            System.Windows.Forms.Cursor.Current = stateCursor;
        }


        //关闭
        protected virtual void close_Click()
        {
            // After confirmation the control is disposed rather than hidden.
            if (FrameManager.ShowQuestion("提示", "确定要关闭本窗口么？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// TopNodeText must be set before LoadTrees, which builds the "PRJFILETREE" tree into
        /// treeView1.
        /// </summary>
        protected void InitleftTree()
        {
            Cyroto.Client.BizUIS.BizUIS bds = new BizUIS();
            bds.TopNodeText = "示例咨询公司项目部";
            bds.LoadTrees(this.treeView1, "PRJFILETREE");
        }
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
            Cyroto.Client.Selection clickedSelection = this.ClickedNode.Tag as Cyroto.Client.Selection;
            if (clickedSelection == null)
                return;

            string code = clickedSelection.Code;
            if (clickedSelection.TypeFlag != "@LST")
                return;

            if (code == null || code.Length <= 0)
                return;
            // Prefix match with doubled quotes, so code 0102 also matches WORKLIST 010203 and
            // child lists are included.
            string sql = " where WORKLIST like '" + code.Replace("'", "''") + "%'";

            BindGrid("BIZ_PRJ_FILES", sql);
        }
        /// <summary>
        /// Rebinds the grid to rows from the named table filtered by sql. An empty table name means
        /// sql is a complete statement.
        /// </summary>
        private void BindGrid(string tablename, string sql)
        {

            // Old columns are cleared so the view rebuilds its columns from the new DataTable.
            this.gridControl1.Grid_View.Columns.Clear();

            DataTable dt = null;
            if (tablename != "")
                dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] 
                              { "select * from " + tablename + " " + sql });
            else
                dt = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
            // Setting the data source raises DataSourceChanged, which refreshes currentRow before
            // the captions are set.
            this.gridControl1.Grid_Control.DataSource = dt;
            BindColCaption();
        }

        //数据列表
        private void Grid_View_DataSourceChanged(object sender, EventArgs e)
        {
            // Caches the focused row after a rebind. When no row is focused, currentRow keeps its
            // previous value, and errors such as a missing ID column are swallowed.
            try
            {
                int index = this.gridControl1.Grid_View.FocusedRowHandle;
                if (index > -1)
                {
                    this.currentRow = this.gridControl1.Grid_View.GetDataRow(index);
                    this.currentID = this.currentRow["ID"].ToString();
                }
            }
            catch
            { }
        }
        //选中发生变化事件
        private void Grid_View_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Updates currentRow only when the mouse is over a grid row at the moment of the
            // change; other selection changes leave it as it was.
            try
            {
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo ghi =
                    gridControl1.Grid_View.CalcHitInfo(this.gridControl1.PointToClient(System.Windows.Forms.Control.MousePosition));
                if (!ghi.InRow)
                    return;
                int index = this.gridControl1.Grid_View.FocusedRowHandle;
                if (index > -1)
                {
                    this.currentRow = this.gridControl1.Grid_View.GetDataRow(index);
                    this.currentID = this.currentRow["ID"].ToString();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Button_CLick事件 加载toolstrip集合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void BTN_Click(object sender, EventArgs e)
        {
            // Routes a toolbar click by the item's Tag; an item without a Tag is ignored.
            ToolStripItem CommandItem = sender as ToolStripItem;
            object tager = CommandItem.Tag;
            if (tager == null)
                return;
            string Tager = tager.ToString();
            this.ExcuteCommand(Tager);
        }

        /// <summary>
        /// Tags are matched exactly and case-sensitively; an unknown tag does nothing.
        /// </summary>
        private void ExcuteCommand(string Tager)
        {
            switch (Tager)
            {
                case "@add":
                    this.ShowAdd();
                    break;

                case "@audit":
                    this.audit_Click();
                    break;

                // "@axam" is the Tag LoadTool gives the approval button.
                case "@axam":
                    this.exam_Click();
                    break;

                case "@report":
                    this.report_Click();
                    break;

                case "@update":
                    this.Updata();
                    break;

                case "@delete":
                    this.DeleteData();
                    break;

                case "@select":
                    this.select_Click();
                    break;

                case "@fileAlert":
                    this.fileAlert_Click();
                    break;

                case "@examAlert":
                    this.examAlert_Click();
                    break;

                case "@standard":
                    this.standard_Click();
                    break;

                case "@Export":
                    this.export_Click();
                    break;

                case "@Close":
                    this.close_Click();
                    break;
            }
        }
        #endregion


        #region 设计器产生代码
        /// <summary>
        /// Buttons created in LoadTool. The Visible state of add, audit and exam also decides which
        /// query groups MakeNotify runs.
        /// </summary>
        protected System.Windows.Forms.ToolStripButton add;
        protected System.Windows.Forms.ToolStripButton audit;
        protected System.Windows.Forms.ToolStripButton exam;
        protected System.Windows.Forms.ToolStripButton report;
        protected System.Windows.Forms.ToolStripButton update;
        protected System.Windows.Forms.ToolStripButton delete;
        protected System.Windows.Forms.ToolStripButton saveData;

        protected System.Windows.Forms.ToolStripButton loadall;

        protected System.Windows.Forms.ToolStripButton select;
        protected System.Windows.Forms.ToolStripButton fileAlert;
        protected System.Windows.Forms.ToolStripButton examAlert;
        protected System.Windows.Forms.ToolStripButton standard;
        protected System.Windows.Forms.ToolStripButton export;
        protected System.Windows.Forms.ToolStripButton close;

        /// <summary>
        /// Container that Dispose releases when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private TreeView treeView1;
        private GroupBox groupBox2;
        /// <summary>
        /// Grid whose bound DataTable is read by every save, delete and caption routine in this
        /// class.
        /// </summary>
        private Cyroto.Client.BizUIS.Controls.GridControl gridControl1;
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.gridControl1 = new Cyroto.Client.BizUIS.Controls.GridControl();
            this.Panel_Main.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
           
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.splitContainer1);
            this.Panel_Main.Size = new System.Drawing.Size(609, 413);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(609, 413);
            this.splitContainer1.SplitterDistance = 149;
            this.splitContainer1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(149, 413);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "项目列表";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridControl1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(456, 413);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "数据列表";
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(3, 17);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(143, 393);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // gridControl1
            // 
            this.gridControl1.AutoSave = true;
            this.gridControl1.CardID = "";
            this.gridControl1.CellCardID = "";
            this.gridControl1.CellListID = "";
            this.gridControl1.CustomControlAuth = false;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.GridData = null;
            this.gridControl1.InputTager = "";
            this.gridControl1.Location = new System.Drawing.Point(3, 17);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.NotBindEditor = false;
            this.gridControl1.NowEditState = Cyroto.Client.EditState.Browse;
            this.gridControl1.ReadOnlyMode = false;
            this.gridControl1.RelationCol = "";
            this.gridControl1.SelectOrder = "";
            this.gridControl1.Size = new System.Drawing.Size(450, 393);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.TableName = "";
            this.gridControl1.TreeName = "";
            this.gridControl1.ViewID = "";
            // 
            // FileManage1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FileManage1";
            this.Size = new System.Drawing.Size(609, 462);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
