/*
 * Runs a spreadsheet form editor: it lays out the sheets of a template, fills them with one
 * record's stored cell values and signatures, and writes edited cells back by passing SQL text or
 * DataTables to the service methods GetDataTable, GetDataSet and Update. Compute and NewCompute
 * start a blank form from a template ID. OpenData instead resolves the template from a record ID,
 * loads signatures, then the template, then the first sheet's values. Further sheets are built
 * when their tab is clicked or they become active. Save runs FirstSave when no record ID exists
 * and SecondeSave otherwise. Every path shares cureentID, templetID, DtSign, DtSheetNames, xmlDoc
 * and _isSave, and raises the before/after compute or save events around its work.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using SheetDesign;
using System.Data;
using Cyroto.Common.Encoder;
using System.Text;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.BizUI;
using System.Collections.Specialized;
using Cyroto.Client;
using System.Xml;
using Cyroto.Client.BizUI.UIBase;
using System.Drawing;
using SheetDesign.Dialog;
using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;
using Hashtable = System.Collections.Hashtable;

namespace DataManager
{
	/// <summary>
	/// 表单编辑器的基类
	/// </summary>
	public class TempletBasic	:LayoutBase	,IReportCompute
	{
        public TempletBasic()
        {
        }

        #region 获取对外参数
        /// <summary>
        /// Category name shown as the display text of the PRJSORT row in the FirstSave dialog;
        /// FileSaveAsMethod overwrites it with the category of the record being copied.
        /// </summary>
        public string  PrjSortName
        {
            get
            {
                return _PrjSortName;
            }
            set
            {
                _PrjSortName = value;
            }
        }
        /// <summary>
        /// Category code stored as the value of the PRJSORT row in the FirstSave dialog; empty by
        /// default, so a first save without it offers no category.
        /// </summary>
        public string PrjSortCode
        {
            get
            {
                return _PrjSortCode;
            }
            set
            {
                _PrjSortCode = value;
            }
        }
        #endregion 

        #region 属性以及字段
        /// <summary>
        /// 当前模板ID
        /// </summary>
        protected string templetID;
        private string _PrjSortName="";
        private string _PrjSortCode="";
        private string _ActiveDataID;
        private string _DataID = "";
        /// <summary>
        /// When set, FirstSave uses this node's Text as the default DATANAME of the new record
        /// instead of the placeholder text.
        /// </summary>
        private TreeNode _FromNode;
        private TreeNode _ToNode;
        /// <summary>
        /// 当前模板的表单列表
        /// </summary>
        protected DataTable DtSheetNames;
        /// <summary>
        /// 当前单据的签名数据
        /// </summary>
        public DataTable DtSign;
        /// <summary>
        /// 函数计算的XML文档
        /// </summary>
        protected XmlDocument xmlDoc;
        /// <summary>
        /// 当然单据的ID
        /// </summary>
        protected string cureentID;		
        /// <summary>
        /// 当前主方法构件对象
        /// </summary>
        public CallServiceWrap callWrap = new CallServiceWrap();

        /// <summary>
        /// The template ID is the OFMODE key in every cell query, the ModeID of the save dialog and
        /// the PRJMODE of a new record, so it must be set before any load or save.
        /// </summary>
        public string TempletID
        {
            get { return templetID; }
            set { templetID = value; }
        }

        public override CellControl Cell
        {
            get { return base.Cell; }
            set { base.Cell = value; }
        }

        /// <summary>
        /// True means there are no unsaved edits: Save returns at once, and closing the form asks
        /// nothing. Cell_DataDirty sets it back to false on every edit.
        /// </summary>
        public bool IsSave
        {
            get { return _isSave; }
            set { _isSave = value; }
        }

        public virtual string ActiveSheetID
        {
            get
            {
                string sheetID = "";
                try
                {
                    sheetID = cellUtility.GetSheetTagItemContent(Cell.CellActiveSheet, 0, 0, "@SheetID");
                }
                catch
                {
                }
                return sheetID;
            }
        }

        /// <summary>
        /// Shares the cureentID field with CureentID and DataID, so setting it changes the record
        /// that every query and save uses. Unlike the CureentID setter, it accepts null or empty.
        /// </summary>
        public virtual string ActiveDataID
        {
            get { return cureentID; }
            set { cureentID = value; }
        }

        /// <summary>
        /// SortCode and SortName are aliases of PrjSortCode and PrjSortName and read and write the
        /// same fields.
        /// </summary>
        public virtual string SortCode
        {
            get { return PrjSortCode; }
            set { PrjSortCode = value; }
        }

        public virtual string SortName
        {
            get { return PrjSortName; }
            set { PrjSortName = value; }
        }

        public virtual TreeNode FromNode
        {
            get { return _FromNode; }
            set { _FromNode = value; }
        }

        public virtual TreeNode ToNode
        {
            get { return _ToNode; }
            set { _ToNode = value; }
        }

        private string _ModeText="";
        public string ModeText
        {
            get { return  _ModeText; }
            set { _ModeText = value;}
        }
        //获取当前请求调用对象是门户还是试验BO
        public CallServiceWrap.Kind CallServiceKind
        {
            // Passes straight through to the LoginKind of the shared callWrap instance, which
            // every callWrap.CallService call in this class uses.
            get { return callWrap.LoginKind; }
            set { callWrap.LoginKind = value; }
        }
        /// <summary>
        /// The setter rejects null or empty IDs with ArgumentNullException. Code inside the class
        /// assigns cureentID directly and bypasses this check.
        /// </summary>
        public string CureentID
        {
            get { return cureentID; }
            set
            {
                if (value == null || value.Length == 0)
                    throw new ArgumentNullException("ID为空");
                cureentID = value;
            }
        }
        /// <summary>
        /// A read-only alias of cureentID. SetCellToXYTbl uses it as the DATAID of the output rows.
        /// </summary>
        public string DataID
        {
            get { return cureentID; }
        }
        /// <summary>
        /// The same document is passed by ref to AddTemplet in LoadTemplet and to SetFormula on tab
        /// click, so replacing it here changes what those calls get.
        /// </summary>
        public XmlDocument XmlDoc
        {
            get { return xmlDoc; }
            set { xmlDoc = value; }
        }    
        #endregion 

        #region 计算与打开
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null stays null, and string concatenation then produces an empty
        /// literal such as OFDATA=''.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 当前用户是否可以修改指定表单
        /// </summary>
        public bool CanModifySheet(string SheetID, DataTable DtSheet)
        {
            // With no signature table or no signature rows, every sheet counts as editable.
            if (DtSheet == null || DtSheet.Rows.Count == 0)
                return true;
            // Picks only the signature rows that belong to the given sheet; other sheets'
            // signatures do not affect the result.
            DataRow[] rows = DtSheet.Select("OFSHEET='" + SheetID + "'");
            // A sheet without signatures gives -1, which any user level of -1 or more passes.
            int maxLevel = MaxSignLevel(rows);
            int userLevel = BizCommon.GetUserSignLevel(ClientLoginInfos.ClientLoginInfo.UserName);
            // The user may edit only if the highest signature level on the sheet does not exceed
            // their own level; e.g. signatures at levels 1 and 3 with user level 2 gives 3 <= 2,
            // so editing is refused.
            return maxLevel <= userLevel;
        }

        /// <summary>
        /// Returns the highest SIGNCLAS in the rows, or -1 for an empty array.
        /// </summary>
        private int MaxSignLevel(DataRow[] rows)
        {
            int maxLevel = -1;
            foreach (DataRow row in rows)
            {
                // int.Parse throws FormatException for a non-numeric or empty SIGNCLAS, and that
                // exception leaves this method.
                int level = int.Parse(row["SIGNCLAS"].ToString());
                if (level > maxLevel)
                {
                    maxLevel = level;
                }
            }
            return maxLevel;
        }

        /// <summary>
        /// The node's Tag must be a Selection; otherwise select is null and reading its ID throws.
        /// ClickNode is stored first because GetPrjSort reads it later.
        /// </summary>
        public virtual void Compute(TreeNode SelectedNode)
        {
            ClickNode = SelectedNode;
            Selection select = ClickNode.Tag as Selection;
            TempletID = select.ID;
            Compute(TempletID);
        }

        /// <summary>
        /// Shows the form before loading so BeforeCompute handlers already see a visible form. A
        /// handler that sets Handled stops the template from loading at all.
        /// </summary>
        public virtual void Compute(string TempletID)
        {
            this.TempletID = TempletID;
            this.Show();
            // The before-event's SheetID comes from whatever sheet is active before LoadTemplet
            // runs. The after-event reads it again once the new sheets are in place.
            ReportArgs beforeArgs = new ReportArgs();
            beforeArgs.TempleteID = TempletID;
            beforeArgs.SheetID = ActiveSheetID;
            OnBeforeCompute(Cell, Cell.CellActiveSheet, beforeArgs);
            // Styling hooks run after the template is loaded, because they work on the active
            // sheet that LoadTemplet creates.
            if (!beforeArgs.Handled)
            {
                LoadTemplet(TempletID);
                SetStyleBeforeCompute(Cell.CellActiveSheet);
                SetSpecialCells(Cell.CellActiveSheet);
                ReportArgs afterArgs = new ReportArgs();
                afterArgs.TempleteID = TempletID;
                afterArgs.SheetID = ActiveSheetID;
                OnAfterCompute(Cell, Cell.CellActiveSheet, afterArgs);
            }
        }

        /// <summary>
        /// Clears the record ID, signatures and saved flag so the next Save goes through FirstSave
        /// and creates a new record. Unlike Compute it neither shows the form nor raises the
        /// compute events.
        /// </summary>
        public virtual void NewCompute(string TempletID)
        {
            cureentID = null;
            DtSign = null;
            IsSave = false;
            LoadTemplet(TempletID);
        }

        /// <summary>
        /// SetStyleBeforeCompute and SetStyleBeforeOpen are empty hooks for subclasses: the first
        /// runs after a template is loaded for a new form, the second before stored values are
        /// written into a sheet.
        /// </summary>
        public virtual void SetStyleBeforeCompute(SheetView sheet)
        {
        }

        public virtual void SetStyleBeforeOpen(SheetView sheet)
        {
        }

        /// <summary>
        /// The order of steps matters: the record ID must be set before GetTempletID, which queries
        /// by it, and the signatures must be loaded before the template so LoadSignToSheet finds
        /// them when the cells are filled.
        /// </summary>
        public virtual void OpenData(string DataID)
        {
            ActiveDataID = DataID;
            cureentID = DataID;
            // An unknown record ID yields a null TempletID, which makes LoadTemplet show a message
            // and close the form.
            TempletID = GetTempletID();
            DtSign = GetSignData(cureentID);
            // GetSignData returns null only when the query throws, and the form then closes. An
            // empty result table opens the record normally.
            if (DtSign == null)
            {
                this.Close();
                return;
            }
            this.Show();
            LoadTemplet(TempletID);
            // Stops here after LoadTemplet has already closed the form for a missing template.
            if (string.IsNullOrEmpty(TempletID))
                return;
            if (!string.IsNullOrEmpty(cureentID))
            {
                // Fills sheet 0 using the ID of the active sheet. Other sheets get their data
                // later from Cell_SheetTabClick or Cell_ActiveSheetChanged.
                LoadDataToCell(Cell.Cell.Sheets[0], ActiveSheetID);
            }
            SetSpecialCells(Cell.CellActiveSheet);
        }

        public virtual void OpenDateToSheet(SheetView sheet, string SheetID)
        {
            SetStyleBeforeOpen(sheet);
            // The rows are keyed by record (OFDATA), template (OFMODE) and sheet (OFSHEET), the
            // same keys saveSheetCell writes with.
            string sql = "select CELLROW,CELLCOLUMN,CONTENT,BINARYFILE,CELLTYPE from BIZ_SYS_SHEETCELL where OFDATA='" + SqlValue(cureentID) +
                "' and OFMODE ='" + SqlValue(templetID) + "' and OFSHEET='" + SqlValue(SheetID) + "'";
            DataTable dt = (DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
            foreach (DataRow row in dt.Rows)
            {
                // These unboxing casts need CELLROW and CELLCOLUMN to come back as Int32; any
                // other numeric type throws InvalidCastException.
                int x = (int)row["CELLROW"];
                int y = (int)row["CELLCOLUMN"];
                // Rows of any other CELLTYPE are read but ignored here.
                if (row["CELLTYPE"].ToString() == "@DataZone")
                {
                    string formula = sheet.Cells[x, y].Formula;
                    bool hasFormula = formula != null && formula != "";
                    // An empty stored value leaves a formula cell untouched, so the cell keeps
                    // computing its own result.
                    if (hasFormula && row["CONTENT"].ToString() == "")
                        continue;
                    // A non-empty stored value clears the formula first, so the cell then holds
                    // the saved value instead of a computed one. For example, a saved "12.5" in a
                    // summing cell replaces the sum.
                    if (hasFormula)
                    {
                        sheet.Cells[x, y].Formula = "";
                    }
                    sheet.Cells[x, y].Value = row["CONTENT"];
                }
            }
            // Signatures are written after the data values, so a signature cell shows SIGNATORY
            // even if a data value was stored at the same position.
            LoadSignToSheet(sheet, SheetID);
            SetSpecialCells(sheet);
        }

        /// <summary>
        /// Writes each signature name into its stored row and column on the sheet whose ID matches.
        /// A null DtSign, as after NewCompute, writes nothing.
        /// </summary>
        public virtual void LoadSignToSheet(SheetView sheet, string SheetID)
        {
            if (DtSign == null) return;
            DataRow[] rows = DtSign.Select("OFSHEET='" + SheetID + "'");
            foreach (DataRow row in rows)
            {
                int x = (int)row["CELLROW"];
                int y = (int)row["CELLCOLUMN"];
                sheet.Cells[x, y].Value = row["SIGNATORY"];
            }
        }

        /// <summary>
        /// On any failure the error is shown and null is returned. OpenData then closes the form
        /// rather than treating the record as having no signatures.
        /// </summary>
        public virtual DataTable GetSignData(string DataID)
        {
            try
            {
                // Loads every signature of the record across all sheets at once; LoadSignToSheet
                // and CanModifySheet filter per sheet later.
                string sql = "select OFSHEET,SIGNCLAS,SIGNATORY,CELLROW,CELLCOLUMN from BIZ_CDR_DATASIGN where OFDATA ='" + SqlValue(DataID) + "'";
                return (DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
            }
            catch (Exception ex)
            {
                MessageBox.Show("出现未预料的错误：" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
        }

        /// <summary>
        /// An empty template ID shows a message, closes the form and returns without touching the
        /// sheets.
        /// </summary>
        public virtual void LoadTemplet(string TempletId)
        {
            if (string.IsNullOrEmpty(TempletId))
            {
                MessageBox.Show("找不到要使用的模板，可能模板已经删除。此窗口将关闭！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }
            // DataDirty, SelectionChanged, FormClosed and Disposed handlers are added on every
            // call, so each call adds one more subscription to them.
            Cell.DataDirty += new CellControl.DataDirtyHandler(Cell_DataDirty);
            Cell.Cell.SelectionChanged += new SelectionChangedEventHandler(Cell_SelectionChanged);
            // FormClosing, like SheetTabClick below, is removed before it is added, so repeated
            // loads keep exactly one subscription.
            this.FormClosing -= new FormClosingEventHandler(TempletBasic_FormClosing);
            this.FormClosing += new FormClosingEventHandler(TempletBasic_FormClosing);
            // Removes the old sheets so a second load replaces the template instead of appending
            // to it.
            Cell.Cell.Sheets.Clear();
            MultiTempletBasicForm mtbf = new MultiTempletBasicForm();
            // GetSheetNames fills DtSheetNames, whose row order Cell_ActiveSheetChanged later
            // matches by sheet index. When it returns false, no sheets are added and the tab-click
            // handler is not attached.
            if (mtbf.GetSheetNames(TempletId, out DtSheetNames))
            {
                mtbf.AddTemplet(Cell, DtSheetNames, TempletId, ref xmlDoc);
                Cell.Cell.SheetTabClick -= new SheetTabClickEventHandler(this.Cell_SheetTabClick);
                Cell.Cell.SheetTabClick += new SheetTabClickEventHandler(this.Cell_SheetTabClick);
            }
            // FormClosed later runs ClearObject, which disposes the sheets and controls.
            this.FormClosed += new FormClosedEventHandler(TempletBasic_FormClosed);
            this.Disposed += new EventHandler(TempletBasic_Disposed);
        }

        protected virtual void TempletBasic_Disposed(object sender, EventArgs e)
        {
            try
            {
                GC.ReRegisterForFinalize(sender);
                GC.Collect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releases the spreadsheet objects once the form has closed. Any exception from that
        /// cleanup is ignored.
        /// </summary>
        protected virtual void TempletBasic_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                ClearObject();
            }
            catch
            {
            }
        }

        public virtual SheetView GetSheet(string SheetID)
        {
            SheetView result = null;
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                try
                {
                    // Reading Content directly throws when the tag item is missing, which the
                    // catch turns into a skip.
                    string id = cellUtility.GetSheetTagItem(Cell.Cell.Sheets[i], 0, 0, "@SheetID").Content;
                    if (id == SheetID)
                    {
                        result = Cell.Cell.Sheets[i];
                        break;
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the record's PRJMODE as the template ID of the first row found.
        /// </summary>
        public virtual string GetTempletIDByDataID(string DataID)
        {
            string sql = "select PRJMODE from BIZ_CDR_PRJDATA where ID='" + SqlValue(DataID) + "'";
            DataTable dt = (DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
            // A null result or no matching record gives null, which OpenData passes on to
            // LoadTemplet.
            if (dt == null || dt.Rows.Count == 0)
                return null;
            return dt.Rows[0][0].ToString();
        }

        public virtual string GetSheetID(SheetView sheet)
        {
            string sheetID = "";
            try
            {
                sheetID = cellUtility.GetSheetTagItemContent(sheet, 0, 0, "@SheetID");
            }
            catch
            {
            }
            return sheetID;
        }

        /// <summary>
        /// Chooses the path by the record ID: none means a first save that creates the record,
        /// otherwise the existing cells are updated.
        /// </summary>
        public virtual void Save()
        {
            // Returns at once when nothing has changed since the last successful save.
            // FileSaveAsMethod clears the flag first to force a save.
            if (_isSave) return;
            if (string.IsNullOrEmpty(cureentID))
            {
                ReportArgs beforeArgs = new ReportArgs();
                beforeArgs.TempleteID = TempletID;
                beforeArgs.SheetID = ActiveSheetID;
                // On a first save DataID is still empty in the before-event. In the after-event it
                // holds the new record ID if one was created, because ActiveDataID reads
                // cureentID.
                beforeArgs.DataID = ActiveDataID;
                beforeArgs.EditTime = EditTimes.First;
                // Only on this first-save path can a handler cancel the save by setting Handled.
                OnBeforeSave(Cell, Cell.CellActiveSheet, beforeArgs);
                if (beforeArgs.Handled)
                    return;
                FirstSave();
                ReportArgs afterArgs = new ReportArgs();
                afterArgs.TempleteID = TempletID;
                afterArgs.SheetID = ActiveSheetID;
                afterArgs.DataID = ActiveDataID;
                afterArgs.EditTime = EditTimes.First;
                OnAfterSave(Cell, Cell.CellActiveSheet, afterArgs);
            }
            else
            {
                // On the update path Handled is never checked, so BeforeSave handlers cannot stop
                // the update.
                ReportArgs beforeArgs = new ReportArgs();
                beforeArgs.TempleteID = TempletID;
                beforeArgs.SheetID = ActiveSheetID;
                beforeArgs.DataID = ActiveDataID;
                beforeArgs.EditTime = EditTimes.Second;
                OnBeforeSave(Cell, Cell.CellActiveSheet, beforeArgs);
                // AfterSave is raised on both paths whether or not the save succeeded; _isSave
                // tells whether it did.
                SecondeSave();
                ReportArgs afterArgs = new ReportArgs();
                afterArgs.TempleteID = TempletID;
                afterArgs.SheetID = ActiveSheetID;
                afterArgs.DataID = ActiveDataID;
                afterArgs.EditTime = EditTimes.Second;
                OnAfterSave(Cell, Cell.CellActiveSheet, afterArgs);
            }
        }
        #endregion

        #region 自定义公共方法
        /// <summary>
        /// 新建试验
        /// </summary>
        public  virtual void ShowDialogEx(TreeNode clicknode)
        {
            // Both ShowDialogEx overloads only forward: a tree node starts a new form through
            // Compute, a record ID opens an existing record through OpenData.
            Compute(clicknode);
        }
        /// <summary>
        /// 通过ID显示试验表单
        /// </summary>
        public virtual void ShowDialogEx(string DataID)
        {
            OpenData(DataID);
        }

        /// <summary>
        /// 打开单据的整个流程
        /// </summary>
        public virtual void LoadDataToCell(SheetView sheet, string SheetID)
        {
            // Subclasses can override this step to change how a sheet is filled; by default it is
            // OpenDateToSheet.
            OpenDateToSheet(sheet, SheetID);
        }
        /// <summary>
        /// 获取当前数据的模板
        /// </summary>
        public virtual string GetTempletID()
        {
            // Depends on cureentID, so the record ID must be set before this is called.
            return GetTempletIDByDataID(cureentID);
        }
        /// <summary>
        /// 签名数据加载到单据
        /// </summary>
        public virtual void LoadSignToCell(SheetView sheet, string SheetID)
        {
            LoadSignToSheet(sheet, SheetID);
        }
        /// <summary>
        /// Builds a sheet on demand when its tab is clicked: it looks up the sheet's mode, adds the
        /// template content and formulas, then fills stored data if a record is open.
        /// </summary>
        public override void Cell_SheetTabClick(object sender, SheetTabClickEventArgs e)
        {
            // A sheet with more than one tag item is left as it is. Only sheets with at most one
            // tag item, such as the "@SheetID" tag alone, are built here.
            if (cellUtility.GetSheeTagItems(Cell.Cell.Sheets[e.SheetTabIndex]).Length > 1) return;
            string SheetID = GetSheetID(Cell.Cell.Sheets[e.SheetTabIndex]);
            string mode = "";
            // This lookup goes through the static agent rather than callWrap, and takes the mode
            // from the second column of the first row.
            string sqlcoment = "select ID,mode from  BIZ_CDR_PRJSHEET where ID = '" + SqlValue(SheetID) + "'";
            DataSet dtcoment = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                        new object[] { sqlcoment });
            // A missing sheet row shows a warning and stops; the sheet is left unbuilt.
            if (dtcoment.Tables[0].Rows.Count > 0)
            {
                mode = dtcoment.Tables[0].Rows[0][1].ToString();
            }
            else
            {
                MessageBox.Show("所需表单已经删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            MultiTempletBasicForm mtbf = new MultiTempletBasicForm();
            // The sheet must be built before SetFormula and OpenDateToSheet run, since both work
            // on its cells.
            mtbf.addSheetToTemplet(Cell, e.SheetTabIndex, SheetID, mode);
            // Formulas are set before the stored data is loaded, so saved values can replace
            // formula cells as OpenDateToSheet describes.
            mtbf.SetFormula(Cell.Cell.Sheets[e.SheetTabIndex], templetID, ref xmlDoc);
            // A new, unsaved form has no record ID, so only the template content is shown.
            if (!string.IsNullOrEmpty(cureentID))
            {
                OpenDateToSheet(Cell.Cell.Sheets[e.SheetTabIndex], SheetID);
            }
            SetSpecialCells(Cell.Cell.Sheets[e.SheetTabIndex]);

        }
        /// <summary>
        /// 加载UI
        /// </summary>
        public override void LoadUI()
        {
            // LoadDockBase must run first because it creates Cell, which the rest of the form
            // uses.
            this.Text = "新建试验";
            LoadDockBase();
            LoadMainMenu();
            LoadToolBar();
        }
        /// <summary>
        /// 加载工具栏
        /// </summary>
        public override void LoadToolBar()
        {
            // Adds the publish button to the base toolbar.
            base.LoadToolBar();
            btnPublic = new   ToolStripButton("发布",ImgResource.Sign);            
            btnPublic.ToolTipText = "发布";
            btnPublic.Click += new EventHandler(btnPublic_Click);
            // Insert at index 6 needs the base toolbar to hold at least six items; otherwise
            // ToolStripItemCollection.Insert throws ArgumentOutOfRangeException.
            this.MyToolStrip.Items.Insert(6, btnPublic);

        }
        protected  ToolStripButton btnPublic;
        /// <summary>
        /// Opens the publish dialog modally with the current spreadsheet data; any error shows as a
        /// warning instead of propagating.
        /// </summary>
        void btnPublic_Click(object sender, EventArgs e)
        {
            try
            {
                Cyroto.Client.Report.frmIsSue frmIsSue = new Cyroto.Client.Report.frmIsSue(Cell.CellData);
                frmIsSue.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected virtual void Cell_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The tag is looked up by the active cell's row and column index on the active sheet.
            string reExpress = cellUtility.GetSheetTagItemContent(Cell.Cell.ActiveSheet, Cell.Cell.ActiveSheet.ActiveCell.Row.Index,
                Cell.Cell.ActiveSheet.ActiveCell.Column.Index, "@RefExpression");
            if (!string.IsNullOrEmpty(reExpress))
            {
                RefCellType tc = new RefCellType();
                tc.RefExpression = reExpress;
                Cell.Cell.ActiveSheet.ActiveCell.CellType = tc;
            }
        }
        /// <summary>
        /// Any data change marks the form unsaved, so Save will run and closing the form will
        /// prompt.
        /// </summary>
        protected virtual void Cell_DataDirty()
        {
            _isSave = false;
        }
        /// <summary>
        /// 加载单据控件（包括菜单工具栏状态栏等）
        /// </summary>
        public override void LoadDockBase()
        {
            // Creates a new CellControl that fills panelCell and wires its tool-item and
            // sheet-change events through SetAttributeCell. Any failure shows the full exception
            // text.
            try
            {
                panelCell.Dock = DockStyle.Fill;
                Cell = new CellControl();
                Cell.Parent = this.panelCell;
                Cell.Dock = DockStyle.Fill;
                // Must run after Cell is assigned, because it subscribes to events on this new
                // control.
                SetAttributeCell();
                this.panelCell.BringToFront();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
        /// <summary>
        /// 工具栏分配新建按钮
        /// </summary>
        public override void ToolBarNewMethod()
        {
            NewCompute(TempletID);
        }
        /// <summary>
        /// 工具栏分配保存按钮
        /// </summary>
        public override void ToolBarSaveMethod()
        {
            Save();
        }
        /// <summary>
        /// 第一次保存，设置单据名称，所属项目程序等
        /// </summary>
        public virtual void FirstSave()
        {
            // Opens the record dialog for a new BIZ_CDR_PRJDATA row, then saves the sheet cells
            // and output values under the ID the dialog returns. If saving the cells fails, the
            // new master row is deleted again.
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.IsRunDialog = true;
            dlg.LabelWidth = 95;
            dlg.ColumnControlCount = 4;

            dlg.TableName = "BIZ_CDR_PRJDATA";
            dlg.ModeID = templetID;
            DataSet gridViewDs = BizCommon.GetGridViewSet(templetID);
            dlg.GridViewSet = gridViewDs;
            StringCollection cols = new StringCollection();
            // These columns are shown in the dialog; the hashtable below supplies values that are
            // saved without being shown.
            cols.AddRange(new string[] { "CODE", "DATANAME", "DELEGATEDATE", "PRJSORT", "TRYTYPE", });
            dlg.DisplayColumns = cols;
            bool _isNewRowCode = false;
            // Gets the next value for the CODE column, used to prefill the CODE field below.
            string curCode = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJDATA", "CODE", "", ref _isNewRowCode);
            Hashtable hashTb = new Hashtable();
            // Hidden values of the new row: a fresh GUID ID, the creating user, site and time,
            // SCSV 0, today's date, the template as PRJMODE and the role's sign level as USECLASS.
            hashTb.Add("ID", System.Guid.NewGuid().ToString());
            hashTb.Add("SCUS", ClientLoginInfos.ClientLoginInfo.UserName);
            hashTb.Add("SCST", BizCommon.GetLocalSite());
            hashTb.Add("SCTS", DateTime.Now);
            hashTb.Add("SCSV", 0);
            hashTb.Add("NEWDATE", DateTime.Now.ToShortDateString());
            hashTb.Add("PRJMODE", templetID);
            // USECLASS comes from the role's level, while CanModifySheet compares against the
            // user's own level.
            hashTb.Add("USECLASS", BizCommon.GetRoleSignLevel(ClientLoginInfos.ClientLoginInfo.UserRoleCode));
            dlg.NotDispColNameAndValue = hashTb;

            // Each row prefills one visible field: ColName selects the column, DislayText is what
            // the dialog shows and Value is what it stores.
            DataTable dtText = new DataTable();
            dtText.Columns.Add("ColName", System.Type.GetType("System.String"));
            dtText.Columns.Add("DislayText", System.Type.GetType("System.String"));
            dtText.Columns.Add("Value", System.Type.GetType("System.String"));
            // ItemArray order follows the columns: ColName "PRJSORT", display text PrjSortName,
            // value PrjSortCode.
            DataRow pRow = dtText.NewRow(); pRow.ItemArray = new string[] { "PRJSORT", this.PrjSortName,this.PrjSortCode };
            dtText.Rows.Add(pRow);
            pRow = dtText.NewRow();
            pRow["ColName"] = "CODE";
            pRow["DislayText"] = curCode;
            pRow["Value"] = curCode;

            dtText.Rows.Add(pRow);
            pRow = dtText.NewRow();
            pRow["ColName"] = "DATANAME";
            // With no source node, DATANAME is prefilled with a placeholder the user is expected
            // to overwrite.
            if (FromNode != null)
            {
                pRow["DislayText"] = FromNode.Text;
                pRow["Value"] = FromNode.Text;
            }
            else
            {
                pRow["DislayText"] = "请填写名称";
                pRow["Value"] = "请填写名称";
            }
            dtText.Rows.Add(pRow);

            // Nothing is saved unless the dialog closes with OK; otherwise cureentID and _isSave
            // stay as they were.
            if (dlg.ShowDialogEx(dtText) == DialogResult.OK)
            {
                // The dialog's saved row ID becomes the record ID that saveSheetCell and
                // SetCellToXYTbl key their rows on.
                cureentID = dlg.SaveOrderByID;

                // The output values are written before the sheet cells, and they are not removed
                // if saveSheetCell fails below.
                SetCellToXYTbl();

                if (!string.IsNullOrEmpty(cureentID))//执行成功
                {
                    // If the cells cannot be saved, the master row is deleted so no record is left
                    // without its cells.
                    if (!saveSheetCell())
                    {
                        //保存单据不成功，删除主表
                        int Count = Convert.ToInt16(callWrap.CallService("Cyroto.BO.SystemToolsBO.dll",
                            "DeleteData", new object[] { "delete from BIZ_CDR_PRJDATA where ID = '" + SqlValue(cureentID) + "'", "" }));
                        // Clearing the ID makes the next Save a first save again and leaves the
                        // form marked unsaved.
                        cureentID = null;
                    }
                }
                // The form is marked saved only when the record and its cells were saved.
                _isSave = !string.IsNullOrEmpty(cureentID);
            }
        }
        /// <summary>
        ///  第二次保存，保存单据的输入单元格的内容
        /// </summary>
        public virtual void SecondeSave()
        {
            // Without a record ID nothing is done and _isSave stays false.
            if (!string.IsNullOrEmpty(cureentID))
            {
                if (!saveSheetCell())
                {
                    MessageBox.Show("数据保存不成功，请您确定数据库是否正常连接！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    SetCellToXYTbl();
                    _isSave = true;
                }
            }
        }
        /// <summary>
        /// log表和swap表是否正确对应
        /// </summary>
        public virtual bool saveSheetCell()
        {
            // Loads all stored cells of the record and template into one table, merges every
            // sheet's tagged cells into it, and sends all inserts, updates and deletes in a single
            // Update call. Any exception makes it return false.
            TagerStruct curTager = new TagerStruct();
            try
            {
                bool DelExtraRow = false;
                // The table holds all sheets' rows, so the Select calls below filter by sheet,
                // row, column and type.
                string sql = "select * from BIZ_SYS_SHEETCELL where OFDATA='" + SqlValue(cureentID) + "' and OFMODE ='" + SqlValue(templetID) + "'";
                DataTable dt = (DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                foreach (SheetView sheet in Cell.Cell.Sheets)
                {
                    // The loop stops at the first sheet the user may not modify, so that sheet and
                    // every later one are skipped, while the sheets before it are still saved.
                    bool canModify = CanModifySheet(cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content, DtSign);
                    if (!canModify) break;
                    // Each tag item gives a cell position (X row, Y column) and a TypeFlag that
                    // selects one of the branches below.
                    TagerStruct[] tagers = cellUtility.GetSheeTagItems(sheet, "@DataZone");
                    foreach (TagerStruct tager in tagers)
                    {
                        curTager = tager;
                        if (tager.TypeFlag == "@DataZone")
                        {
                            // A cell is matched by sheet ID, row, column and type; the numbers are
                            // compared as quoted strings in the filter.
                            DataRow[] rows = dt.Select(" OFSHEET='" + cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content +
                                "' and CELLROW='" + tager.X + "' and CELLCOLUMN='" + tager.Y + "' and CELLTYPE ='@DataZone'");
                            // A cell with no stored row gets a new row with a fresh GUID. An empty
                            // cell is stored as DBNull rather than skipped.
                            if (rows.Length == 0)
                            {
                                DataRow newRow = dt.NewRow();
                                newRow["ID"] = System.Guid.NewGuid().ToString();
                                newRow["CELLROW"] = tager.X;
                                newRow["CELLCOLUMN"] = tager.Y;
                                // A null cell Value becomes DBNull so the column is written as a
                                // database NULL.
                                if (sheet.Cells[tager.X, tager.Y].Value != null)
                                {
                                    newRow["CONTENT"] = sheet.Cells[tager.X, tager.Y].Value;
                                }
                                else
                                {
                                    newRow["CONTENT"] = DBNull.Value;
                                }
                                newRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                                newRow["CELLTYPE"] = "@DataZone";
                                newRow["SCSV"] = 0;
                                newRow["OFSHEET"] = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                                newRow["OFMODE"] = templetID;
                                newRow["OFDATA"] = cureentID;
                                newRow["SCST"] = BizCommon.GetLocalSite();
                                dt.Rows.Add(newRow);
                            }
                            else //这时产生了数据库冗余
                            {
                                // Exactly one stored row: its content and user are updated in
                                // place.
                                if (rows.Length == 1)
                                {
                                    if (sheet.Cells[tager.X, tager.Y].Value != null)
                                    {
                                        rows[0]["CONTENT"] = sheet.Cells[tager.X, tager.Y].Value;
                                    }
                                    else
                                    {
                                        rows[0]["CONTENT"] = DBNull.Value;
                                    }
                                    rows[0]["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;

                                }
                                else
                                {
                                    // Several stored rows for one cell are all deleted, none kept,
                                    // and the user is asked to save again. For example, two rows
                                    // at (3,4) are both removed now, and the next save inserts one
                                    // new row.
                                    if (rows.Length > 1)
                                    {
                                        for (int i = rows.Length - 1; i > -1; i--)
                                        {
                                            DelExtraRow = true;
                                            rows[i].Delete();
                                        }
                                    }
                                }
                            }
                        }
                        else if (tager.TypeFlag == "@Image")
                        {
                            // Image cells are only checked for duplicates, and this match is not
                            // limited to the current sheet. Finding more than one throws, which
                            // makes the method return false.
                            DataRow[] rows = dt.Select("CELLROW='" + tager.X + "' and CELLCOLUMN='" + tager.Y + "' and CELLTYPE ='@Image'");
                            if (rows.Length > 1)
                                throw new Exception("数据库中产生数据冗余");
                        }
                        else if (tager.TypeFlag == "SubScript")
                        {
                            // For an existing single row, only a string cell value updates it: the
                            // Content text parsed from it goes to CONTENT and the raw string to
                            // CellStyle.
                            DataRow[] rows = dt.Select(" OFSHEET='" + cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content +
                                "' and CELLROW='" + tager.X + "' and CELLCOLUMN='" + tager.Y + "' and CELLTYPE ='@SubScript'");
                            if (rows.Length == 0)
                            {
                                DataRow newRow = dt.NewRow();
                                newRow["ID"] = System.Guid.NewGuid().ToString();
                                newRow["CELLROW"] = tager.X;
                                newRow["CELLCOLUMN"] = tager.Y;
                                if (sheet.Cells[tager.X, tager.Y].Value != null)
                                {
                                    newRow["CONTENT"] = sheet.Cells[tager.X, tager.Y].Value;
                                }
                                else
                                {
                                    newRow["CONTENT"] = DBNull.Value;
                                }
                                newRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                                newRow["CELLTYPE"] = "@DataZone";
                                newRow["SCSV"] = 0;
                                newRow["OFSHEET"] = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                                newRow["OFMODE"] = templetID;
                                newRow["OFDATA"] = cureentID;
                                newRow["SCST"] = BizCommon.GetLocalSite();
                                dt.Rows.Add(newRow);
                            }
                            else //这时产生了数据库冗余
                            {
                                if (rows.Length == 1)
                                {                                    
                                    // A value that is not a string leaves the stored row
                                    // unchanged.
                                    string styleString = sheet.Cells[tager.X, tager.Y].Value as string;
                                    if (styleString != null)
                                    {
                                        rows[0]["CONTENT"] = GetXMLContent(styleString);
                                        rows[0]["CellStyle"] = styleString;
                                        rows[0]["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                                    }
                                }
                                else
                                {
                                    if (rows.Length > 1)
                                        throw new Exception("数据库中产生数据冗余");
                                }
                            }
                        }
                    }
                }
                // The result must unbox to int. A non-zero count accepts the changes locally so
                // the table rows count as saved; zero reports failure.
                int result = (int)callWrap.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt });

                // The duplicate message is shown before the result is checked, so it appears even
                // when the Update reports zero rows.
                if (DelExtraRow)
                {
                    MessageBox.Show("产生数据冗余，已经删除，请重新保存！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // A failed update returns false without calling AcceptChanges.
                if (result != 0)
                {
                    dt.AcceptChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 给数据单据赋值：比如年度。年度度量值和它们之间的联系为XYSHEET
        /// </summary>
        public virtual void SetCellToXYTbl()
        {
            // Copies the cells that the grid view set marks as "@XYSHEET" into BIZ_CDR_OUTVIEWDATA
            // for the current record: one row per column name, created if missing, each carrying
            // the current cell value.
            string modeid = templetID;
            DataSet ds = BizCommon.GetGridViewSet(modeid);
            // Table 1 of the grid view set holds the column definitions; they are processed in
            // INDEX order.
            DataRow[] rows = ds.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");
            string sql = "select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS,SCUS,SCST from BIZ_CDR_OUTVIEWDATA  WHERE DATAID = '" + SqlValue(DataID) + "'";
            DataSet mydata = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                new object[] { sql });

            for (int i = 0; i < rows.Length; i++)
            {
                string col = rows[i]["COLLONGEXP"].ToString();
                string sheetID = rows[i]["SHEETID"].ToString();
                // X and Y are parsed with int.Parse, so a non-numeric value throws out of this
                // method to the caller.
                int x = int.Parse(rows[i]["X"].ToString());
                int y = int.Parse(rows[i]["Y"].ToString());

                // Rows are matched by COLNAME alone, so two definitions with the same COLLONGEXP
                // share one row and the later one in INDEX order leaves its value.
                DataRow[] dts = mydata.Tables[0].Select("COLNAME = '" + col + "'");
                if (dts.Length == 0)//没有这一年的数据
                {
                    DataRow dr = mydata.Tables[0].NewRow();
                    dr["ID"] = System.Guid.NewGuid().ToString();
                    dr["COLNAME"] = col;
                    dr["COLVALUE"] = DBNull.Value;
                    SheetView sheet = GetSheet(sheetID);
                    if (sheet != null)
                    {
                        // COLVALUE stays DBNull when the sheet is not found or the cell is empty.
                        object value = sheet.Cells[x, y].Value;
                        if (value != null)
                            dr["COLVALUE"] = value;
                    }
                    dr["DATAID"] = DataID;
                    dr["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                    dr["SCST"] = BizCommon.GetLocalSite();
                    dr["SCTS"] = DateTime.Now;
                    dr["OFMODE"] = modeid;
                    dr["OFSHEET"] = sheetID;
                    dr["CELLROW"] = x;
                    dr["CELLCOLUMN"] = y;
                    mydata.Tables[0].Rows.Add(dr);
                }
                else
                {
                    // An existing row is fully rewritten, including its location, user and time,
                    // whether or not the value changed.
                    DataRow dr = dts[0];
                    dr["COLVALUE"] = DBNull.Value;
                    SheetView sheet = GetSheet(sheetID);
                    if (sheet != null)
                    {
                        object value = sheet.Cells[x, y].Value;
                        if (value != null)
                            dr["COLVALUE"] = value;
                    }
                    dr["DATAID"] = DataID;
                    dr["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                    dr["SCST"] = BizCommon.GetLocalSite();
                    dr["SCTS"] = DateTime.Now;
                    dr["OFMODE"] = modeid;
                    dr["OFSHEET"] = sheetID;
                    dr["CELLROW"] = x;
                    dr["CELLCOLUMN"] = y;
                }
            }

            // The Update result is not checked, so a failure here does not stop the save that
            // called it.
            object resault = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update",
                new object[] { mydata });
        }
        /// <summary>
        /// 获取指定CELLSTYLE的文本
        /// </summary>
        /// <param name="strXml"></param>
        /// <returns></returns>
        private string GetXMLContent(string strXml)
        {
            // Parses a cell-style XML string and returns the text read from its Content element,
            // the later one winning when there are several, or null when there is none.
            string strText = null;
            byte[] btteArr = Encoding.UTF8.GetBytes(strXml);
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(btteArr))
            {
                using (XmlTextReader xtr = new XmlTextReader(ms))
                {
                    // A null resolver keeps the reader from fetching external entities or DTDs
                    // while parsing.
                    xtr.XmlResolver = null;
                    // Malformed XML throws XmlException, which saveSheetCell catches and turns
                    // into a failed save.
                    while (!xtr.EOF)
                    {
                        if (xtr.LocalName == "Content")
                        {
                            strText = xtr.ReadString();
                        }
                        xtr.Read();
                    }
                }
            }
            return strText;
        }
        /// <summary>
        /// 获取当前选择的项目
        /// </summary>
        public virtual void GetPrjSort(out string displayText,out string value)
        {
            // Both outputs start empty and change only when the clicked node is a "@TEMPLET" whose
            // parent is a "@PRJSORT" with a non-empty code. Then the parent's text and code are
            // returned.
            displayText = "";
            value = "";
            // With no clicked node, or a Tag that is not a Selection, both outputs stay empty.
            if (ClickNode != null)
            {
                TreeNode node = ClickNode;
                Selection select = node.Tag as Selection;
                if (select == null) return;
                if (select.TypeFlag == "@TOPNODE")
                {
                    MessageBox.Show("出现未知的错误，将关闭此窗体！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (select.TypeFlag == "@USERSITE")
                {
                    MessageBox.Show("出现未知的错误，将关闭此窗体！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (select.TypeFlag == "@PRJSORT")
                {
                    MessageBox.Show("出现未知的错误，将关闭此窗体！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Node types other than "@TEMPLET" leave the outputs empty; the three above also
                // show a message.
                if (select.TypeFlag == "@TEMPLET")
                {
                    node = node.Parent;
                    select = node.Tag as Selection;
                    if (select != null && select.TypeFlag == "@PRJSORT" && select.Code.Length > 0)
                    {
                        displayText = node.Text;
                        value = select.Code;
                    }
                }
            }
        }
        /// <summary>
        /// 获取当前的试验分类
        /// </summary>
        private void GetPrjSort(string cureentid, out string prjSortName, out string prjSortCode)
        {
            // Joins the record to its category to get the category name and code, so a Save As can
            // carry them into the new record's dialog.
            string sqlcoment = "select a.prjsort,a.code from biz_cds_prjsort a,biz_cdr_prjdata b where a.code = b.Prjsort and b.id = '" + SqlValue(cureentid) + "'";
            DataTable dtcoment = (DataTable)callWrap.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable",
                        new object[] { sqlcoment });

            // A failed lookup or a record without a matching category gives two empty strings.
            if (dtcoment == null || dtcoment.Rows.Count == 0)
            {
                prjSortName = "";
                prjSortCode = "";
                return;
            }
            prjSortName = dtcoment.Rows[0]["prjsort"].ToString();
            prjSortCode = dtcoment.Rows[0]["code"].ToString();
        }
        /// <summary>
        /// 重写另存为的方法 
        /// </summary>
        public override void FileSaveAsMethod()
        {
            // Saves a copy as a new record: it keeps the category, clears the record ID so Save
            // takes the first-save path, and restores the old ID if no new record was created.
            string originalID = cureentID;
            if (!string.IsNullOrEmpty(cureentID))
            {
                // The category goes into the fields that FirstSave shows in the PRJSORT row.
                GetPrjSort(cureentID, out  _PrjSortName, out _PrjSortCode);
                cureentID = null;
            }
            // Needed because Save returns at once while _isSave is true.
            _isSave = false;
            ToolBarSaveMethod();
            // An empty ID after the save means no new record, for example when the dialog was
            // cancelled, so the form returns to the original record. Otherwise it now points at
            // the copy, e.g. record A becomes new record B.
            if (string.IsNullOrEmpty(cureentID))
                cureentID = originalID;
            else
                _isSave = true;
        }
        /// <summary>
        /// Called once for each CellControl created in LoadDockBase.
        /// </summary>
        public override void SetAttributeCell()
        {
            Cell.ToolItemClicked += new CellControl.ToolItemClickHandler(Cell_ToolItemClicked);
            Cell.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);
        }

        /// <summary>
        /// Builds the newly active sheet from DtSheetNames if it has not been built yet, then fills
        /// its stored data when a record is open.
        /// </summary>
        private void Cell_ActiveSheetChanged(object sender, EventArgs e)
        {
            // Any tag item on the sheet means it was already built; only sheets without tags are
            // built here.
            if (cellUtility.GetSheeTagItems(Cell.Cell.ActiveSheet).Length > 0) return;
            int index = Cell.Cell.ActiveSheetIndex;
            if (index == -1)
                return;
            // Takes the sheet's ID from the DtSheetNames row at the same index, so that table's
            // row order must match the sheet order. An index past its rows throws
            // IndexOutOfRangeException.
            DataRow[] rowss = DtSheetNames.Select("ID ='" + DtSheetNames.Rows[Cell.Cell.ActiveSheetIndex]["ID"].ToString() + "'");
            if (rowss.Length == 0)
            {
                MessageBox.Show("坏了，错了！没有加载到正确的Sheet！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            MultiTempletBasicForm mtbf = new MultiTempletBasicForm();
            // Unlike the tab-click path, this path does not set formulas or apply special cells.
            mtbf.addSheetToTemplet(Cell, index, rowss[0]["ID"].ToString(), rowss[0]["MODE"].ToString());
            if (!string.IsNullOrEmpty(cureentID))
            {
                LoadDataToCell(Cell.Cell.ActiveSheet,rowss[0]["ID"].ToString() );
            }
        }

        /// <summary>
        /// Blocks removing or adding sheets, since a form's sheets come from its template; every
        /// other tool action goes on to the control.
        /// </summary>
        private void Cell_ToolItemClicked(object sender, CellControl.ToolItemEventAgers e)
        {
            if (e.Action == CellControl.ActionType.RemoveActiveSheet)
            {
                e.UserHandled = true;
                MessageBox.Show("模板不充许删除表单！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (e.Action == CellControl.ActionType.AddNewSheet)
            {
                e.UserHandled = true;
                MessageBox.Show("模板不充许添加空的表单！", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
        /// <summary>
        /// 关闭窗口时，判断是不是需要保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TempletBasic_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing without changes does not prompt. Yes saves and lets the close go ahead once
            // the save succeeds, No closes without saving, and Cancel keeps the form open.
            if (_isSave) return;
            DialogResult result = MessageBox.Show("是否保存对当前文档的修改？", this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
            if (result == DialogResult.Yes)
            {
                // A first save whose dialog is cancelled leaves _isSave false, so the close is
                // cancelled and the form stays open with its edits.
                ToolBarSaveMethod();
                if (!_isSave)
                    e.Cancel = true;
                return;
            }
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// 当界面关闭的时候，清除所有内存引用。
        /// </summary>
        //当Form关闭时清空对象所占资源
        private void ClearObject()
        {
            // Disposes the sheets, the spread control, the CellControl and then the form. Each
            // step has its own try, so a failure in one step does not stop the later ones.
            try
            {
                // Sheets are disposed from last to first, so removing sheets from the collection
                // would not shift the ones still to be disposed.
                for (int ii = Cell.Cell.Sheets.Count - 1; ii >= 0; ii--)
                {
                    try
                    {
                        Cell.Cell.Sheets[ii].Dispose();
                    }
                    catch
                    {
                    }
                }
                try
                {
                    Cell.Cell.Sheets.Clear();
                }
                catch
                {
                }

                try
                {
                    Cell.Cell.Dispose();
                    GC.ReRegisterForFinalize(Cell.Cell);
                }
                catch { }
                try
                {
                    Cell.Dispose();
                    GC.ReRegisterForFinalize(Cell);
                }
                catch { }
                try
                {
                    this.Dispose();
                    GC.ReRegisterForFinalize(this);
                    GC.Collect();
                }
                catch { }
                try
                {
                    GC.ReRegisterForFinalize(this);
                }
                catch { }

            }
            catch { }
        }

        private bool HasChanged(TagerStruct[] tagers)
        {
            try
            {
                foreach (TagerStruct tager in tagers)
                {
                    if (tager.TypeFlag == "@changed")
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                     , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        private void SetChangeTag(TagerStruct[] tagers, SheetView in_sheet)
        {
            try
            {
                if (!HasChanged(tagers))
                {
                    TagerStruct tagerNew = new TagerStruct(-1, -1, "@changed", "");
                    cellUtility.AddSheetTagItem(in_sheet, tagerNew);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Moves tag items after inserted rows or columns: each tag below in_Row gets a copy
        /// shifted down by in_RowCount, then each tag right of in_Col gets a copy shifted right by
        /// in_ColCount, and the sheet is marked changed.
        /// </summary>
        protected virtual bool Refresh_Tag(SheetView in_sheet, int in_Row, int in_Col, int in_RowCount, int in_ColCount)
        {
            try
            {
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(in_sheet);
                foreach (TagerStruct tager in tagers)
                {
                    // Only tags strictly below the insertion row move; e.g. inserting 2 rows at
                    // row 5 moves a tag at (7,3) to (9,3) and leaves one at (5,3).
                    if (tager.X > in_Row)
                    {
                        TagerStruct tagerNew = new TagerStruct(in_RowCount + tager.X, tager.Y, tager.TypeFlag, tager.Content);
                        cellUtility.AddSheetTagItem(in_sheet, tagerNew);
                        SetChangeTag(tagers, in_sheet);
                    }
                }
                // The tags are read again, so the column pass also sees the copies added by the
                // row pass.
                TagerStruct[] subcelltagers = cellUtility.GetSheeTagItems(in_sheet);
                foreach (TagerStruct subtager in subcelltagers)
                {
                    if (subtager.Y > in_Col)
                    {
                        TagerStruct tagerNew = new TagerStruct(subtager.X, in_ColCount + subtager.Y, subtager.TypeFlag, subtager.Content);
                        cellUtility.AddSheetTagItem(in_sheet, tagerNew);
                        SetChangeTag(subcelltagers, in_sheet);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        protected virtual bool SaveActiveSheet_RowCol_Change()
        {
            try
            {
                TagerStruct[] tagers = cellUtility.GetSheeTagItems(Cell.CellActiveSheet);
                // A sheet without the marker saves nothing and still returns true.
                if (HasChanged(tagers))
                {
                    object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable",
                        new object[] { "Select * from BIZ_CDR_OUTSGEETS where OGNSHEETID='" + SqlValue(ActiveSheetID) + "'" });
                    DataTable sheetDataView;
                    // A null query result falls back to the empty table structure, so the new row
                    // can still be added.
                    if (obj == null)
                    {
                        sheetDataView = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetTableStruct",
                            new object[] { "BIZ_CDR_OUTSGEETS" }) as DataTable;
                    }
                    else
                    {
                        sheetDataView = obj as DataTable;
                    }
                    // Only the first existing row is deleted; any further rows for the same sheet
                    // stay.
                    if (sheetDataView.Rows.Count > 0)
                        sheetDataView.Rows[0].Delete();
                    DataRow newRow = sheetDataView.NewRow();
                    newRow["OGNSHEETID"] = ActiveSheetID;
                    newRow["OGNDATAID"] = ActiveDataID;
                    newRow["NEWVIEW"] = Cell.CellData;
                    sheetDataView.Rows.Add(newRow);
                    // The table is read through the static agent but written back through
                    // callWrap.
                    callWrap.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { sheetDataView });
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message
                    , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
      
        #endregion
       
        #region IReportCompute 成员
        /// <summary>
        /// Each event is stored in the Component's Events list under its own key object, and the
        /// matching On method fetches the delegate by that key and calls it.
        /// </summary>
        private object AfterComputeObj = new object();
        /// <summary>
        /// 当前报表计算完成后运行
        /// </summary>
        public event Cyroto.Client.BizUIS.ReportAfterCompute AfterCompute
        {          
            add
            {
                Events.AddHandler(AfterComputeObj, value);
            }
            remove
            {
                Events.RemoveHandler(AfterComputeObj, value);
            }
        }

        /// <summary>
        /// OnAfterCompute, like the other three On methods, ignores exceptions from handlers. A
        /// throwing handler does not stop the compute or save, but the handlers after it in the
        /// chain are not called.
        /// </summary>
        public void OnAfterCompute(CellControl Cell, FarPoint.Win.Spread.SheetView Sheet
            , Cyroto.Client.BizUIS.ReportArgs args)
        {
            try
            {
                Cyroto.Client.BizUIS.ReportAfterCompute rac = (Cyroto.Client.BizUIS.ReportAfterCompute)
                  Events[AfterComputeObj];
                if (rac != null)
                {
                    // Handlers get the control, the sheet and the args that Compute filled.
                    rac(Cell, Sheet, args);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Key for the AfterSave delegate in Events.
        /// </summary>
        private object AfterSaveObj = new object();
        /// <summary>
        /// 当前报表保存后调用，这个事件要比保存事件会迟些。他隶属于报表保存出发接口
        /// </summary>
        public event Cyroto.Client.BizUIS.ReportAfterSave AfterSave
        {
            add
            {
                Events.AddHandler(AfterSaveObj, value);
            }
            remove
            {
                Events.RemoveHandler(AfterSaveObj, value);
            }
        }

        /// <summary>
        /// Raised after both first and later saves, whether or not the save succeeded.
        /// </summary>
        public void OnAfterSave(CellControl Cell, FarPoint.Win.Spread.SheetView Sheet
            , Cyroto.Client.BizUIS.ReportArgs args)
        {
            try
            {
                Cyroto.Client.BizUIS.ReportAfterSave ras = (Cyroto.Client.BizUIS.ReportAfterSave)
                  Events[AfterSaveObj];
                if (ras != null)
                {
                    ras(Cell, Sheet, args);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Key for the BeforeCompute delegate in Events.
        /// </summary>
        private object BeforeComputeObj = new object();
        /// <summary>
        /// 当前报表计算前发生
        /// </summary>
        public event Cyroto.Client.BizUIS.ReportBeforeCompute BeforeCompute
        {
            add
            {
                Events.AddHandler(BeforeComputeObj, value);
            }
            remove
            {
                Events.RemoveHandler(BeforeComputeObj, value);
            }
        }

        /// <summary>
        /// A handler can set args.Handled to make Compute skip loading the template.
        /// </summary>
        public void OnBeforeCompute(CellControl Cell, FarPoint.Win.Spread.SheetView Sheet
            , Cyroto.Client.BizUIS.ReportArgs args)
        {
            try
            {
                Cyroto.Client.BizUIS.ReportBeforeCompute rac = (Cyroto.Client.BizUIS.ReportBeforeCompute)
                  Events[BeforeComputeObj];
                if (rac != null)
                {
                    rac(Cell, Sheet, args);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Key for the BeforeSave delegate in Events.
        /// </summary>
        private object BeforeSaveObj = new object();
        /// <summary>
        /// 当前报表保存前发生，不做保存处理的时候，返回true；否则返回false
        /// </summary>
        public event Cyroto.Client.BizUIS.ReportBeforeSave BeforeSave
        {
            add
            {
                Events.AddHandler(BeforeSaveObj, value);
            }
            remove
            {
                Events.RemoveHandler(BeforeSaveObj, value);
            }
        }

        /// <summary>
        /// Save reads args.Handled afterwards, but only on the first-save path.
        /// </summary>
        public void OnBeforeSave(CellControl Cell, FarPoint.Win.Spread.SheetView Sheet
            , Cyroto.Client.BizUIS.ReportArgs args)
        {
            try
            {
                Cyroto.Client.BizUIS.ReportBeforeSave rbc = (Cyroto.Client.BizUIS.ReportBeforeSave)
                  Events[BeforeSaveObj];
                if (rbc != null)
                {
                    rbc(Cell, Sheet, args);
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// 获取样本依赖的使用依赖实例ID
        /// </summary>
        public string UseInstanceID
        {
            get { return _UseInstanceID; }
            set { _UseInstanceID = value; }
        }
        private string _UseInstanceID="";
    }
}
