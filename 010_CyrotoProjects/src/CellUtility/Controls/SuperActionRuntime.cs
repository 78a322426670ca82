/*
 * Runs a spreadsheet report template and fills it with query results, inside an editor form that
 * hosts a cell control and a toolbar. A NewRunReport overload first stores the report context
 * (template, project, department, conditions, time range) and opens a template. When the message
 * "@COMPUTE" is dispatched, RunReport wraps that context for the before-data and after-data
 * events, and between them SetSuperActionValue does the work. It reads the sheet's "@SuperAction"
 * tag, lets GetSuperSQL substitute the parameters, splices the extra condition into the WHERE
 * clause, fetches a table through GetSuperData, and has SetRows and SetValueToCell clear rows from
 * an earlier run, clone the template block and write the values. The Dirty flag is raised by a
 * compute and cleared by a successful save. GetRunTimeSQL separately turns the Selection tags of a
 * tree node and its ancestors into a condition string.
 */
namespace Cyroto.Projects.CellUtility.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using FarPoint.Win.Spread;
    using Cyroto.Client;
    using Cyroto.Client.BizUI;
    using Cyroto.Client.BizUI.CellDialogs.ElriRo;
    using Cyroto.Client.BizUIS;
    using Cyroto.Client.Resources;
    using Cyroto.Client.Target;
    using Cyroto.Common.ContextCache;
    using Cyroto.Common.Encoder;
    using Cyroto.Common.Split;
    using Cyroto.Interfaces;
    using Cyroto.Projects.RailwayCell;

    /// <summary>
    /// Keeps the report context between calls: NewRunReport or OpenReportData fills it, and
    /// RunReport reads it later, so any NewRunReport overload or OpenReportData must run before a
    /// compute.
    /// </summary>
    public class SuperActionRuntime : Cyroto.Projects.RailWay.DataEditor
    {
        /// <summary>
        /// Set to true after a compute gets past CanGetValue, and set back to false only when Save
        /// succeeds. VerifyClosing returns false while it is true.
        /// </summary>
        private bool Dirty = false;
        /// <summary>
        /// TreeTagers只需要在运行报表的时候赋值即可。
        /// 格式:TreeTagers = "CONF_V1_CONF_TREE1_CTCODE:CT_CODE;CONF_V1_CONF_TREE1_ProjectCode:PRJ_CODE;CONF_V1_CONF_TREE1_DepartmentCode:DEP_CODE";
        /// 格式:树节点的Tag标记;关系表中的表头信息
        /// </summary>
        private string _TreeTagers = "";

        /// <summary>
        /// 右侧树中如果是1（库表）的话就启用MstTagers的内容或者这里面的。。如果是2（站规）启用站规节点条件
        /// </summary>
        protected int _TreeNSTSeled = 0;

        /// <summary>
        /// 库中取得的条件
        /// </summary>
        protected string _MstTagers = "";

        /// <summary>
        /// 查询窗口中取得的额外限制条件
        /// </summary>
        private string _Condition = "";

        /// <summary>
        /// 没有时间要素的条件
        /// </summary>
        private string _NoTimeWhere = "";

        /// <summary>
        /// 开始时间
        /// </summary>
        private string strDateTimeB = string.Empty;
        /// <summary>
        /// 结束时间
        /// </summary>
        private string strDateTimeE = string.Empty;

        /// <summary>
        /// 非当班统计的时间是否需要跨班
        /// </summary>
        private string strTheEndTime = string.Empty;
        /// <summary>
        /// 检查的时候是哪个班次
        /// </summary>
        private List<string> CheckCondition = new List<string>();

        /// <summary>
        /// 一系列标志来左右统计方式
        /// </summary>
        private string FlagStatistic = string.Empty;
        #region 负责外观显示的代码 @overrides
        /// <summary>
        /// Puts a fill-docked panel in Panel_Main and brings it to the front so it covers the other
        /// children there. It then docks a new CellControl into it as _Cell and wires the DataDirty
        /// event to _Cell_DataDirty.
        /// </summary>
        protected override void LoadControl()
        {
            System.Windows.Forms.Panel p = new System.Windows.Forms.Panel();
            p.Dock = System.Windows.Forms.DockStyle.Fill;
            Panel_Main.Controls.Add(p);
            p.BringToFront();
            _Cell = new CellControl();
            p.Controls.Add(_Cell);
            _Cell.Dock = System.Windows.Forms.DockStyle.Fill;
            _Cell.DataDirty += new CellControl.DataDirtyHandler(_Cell_DataDirty);
        }

        protected override void LoadTool()
        {
            #region 输出报表
            System.Windows.Forms.ToolStripButton ItemCompute = new System.Windows.Forms.ToolStripButton();
            ItemCompute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            ItemCompute.Text = "输出报表";
            ItemCompute.ToolTipText = "输出报表";
            ItemCompute.Image = IcoResource.cell;
            ItemCompute.Tag = "@COMPUTE";
            ItemCompute.ImageTransparentColor = Color.White;
            // b_Click only disables this button, so a compute can't be clicked again until
            // SetComputeButtonEnable(true) runs, which each NewRunReport overload does first.
            ItemCompute.Click += new EventHandler(b_Click);
            ToolStrip_Main.Items.Add(ItemCompute);
            #endregion

            ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            #region 保存数据
            System.Windows.Forms.ToolStripButton ItemSave = new System.Windows.Forms.ToolStripButton();
            ItemSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            ItemSave.Text = "保存数据";
            ItemSave.ToolTipText = "保存数据";
            ItemSave.Image = IcoResource.save;
            ItemSave.Tag = "@SAVE";
            ItemSave.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(ItemSave);
            #endregion

            ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            #region 另存数据
            System.Windows.Forms.ToolStripButton ItemSaveAs = new System.Windows.Forms.ToolStripButton();
            ItemSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            ItemSaveAs.Text = "另存为";
            ItemSaveAs.ToolTipText = "另存为";
            ItemSaveAs.Image = IcoResource.SaveAs;
            ItemSaveAs.Tag = "@SAVEAS";
            ItemSaveAs.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(ItemSaveAs);
            #endregion

            ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            #region 确定
            System.Windows.Forms.ToolStripButton ItemOK = new System.Windows.Forms.ToolStripButton();
            ItemOK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            ItemOK.Text = "确定";
            ItemOK.ToolTipText = "确定";
            ItemOK.Image = IcoResource.Property;
            ItemOK.Tag = "@OK";
            ItemOK.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(ItemOK);
            #endregion

            #region 取消
            System.Windows.Forms.ToolStripButton ItemCancel = new System.Windows.Forms.ToolStripButton();
            ItemCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            ItemCancel.Text = "取消";
            ItemCancel.ToolTipText = "取消";
            ItemCancel.Image = IcoResource.del;
            ItemCancel.Tag = "@CANCEL";
            ItemCancel.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(ItemCancel);
            #endregion

            #region 进度条
            // Starts hidden. It is published in the shared cache so that other code can find and
            // show it during long work.
            ToolStripProgressBar _DeviceMacProgressBar = new ToolStripProgressBar();
            ToolStrip_Main.Items.Add(_DeviceMacProgressBar);
            _DeviceMacProgressBar.Width = 300;
            _DeviceMacProgressBar.Visible = false;
            string CacheKey = "RPTRUNTIMEMAINPROGRASSBAR";
            // Adds the key when it is missing and overwrites it otherwise, so loading the toolbar
            // again replaces the cached bar with the newest instance instead of calling Add on a
            // key that already exists.
            if (!Cache.CustomCache.ContainsKey(CacheKey))
            {
                Cache.CustomCache.Add(CacheKey, _DeviceMacProgressBar);
            }
            else
            {
                Cache.CustomCache[CacheKey] = _DeviceMacProgressBar;
            }
            #endregion

        }

        void b_Click(object sender, EventArgs e)
        {
            ToolStripItem ComputeTool = this.GetToolItem(ToolStrip_Main, "@COMPUTE");
            if (ComputeTool != null)
            {
                ComputeTool.Enabled = false;
            }
        }

        public void SetComputeButtonEnable(bool Enable)
        {
            ToolStripItem ComputeTool = this.GetToolItem(ToolStrip_Main, "@COMPUTE");
            if (ComputeTool != null)
            {
                ComputeTool.Enabled = Enable;
            }
        }

        protected override void LoadContextMenu()
        {

        }

        /// <summary>
        /// Passes the whole stored context and the cell control to SaveReportData. Dirty is cleared
        /// only when that call returns true, so after a failed save VerifyClosing still returns
        /// false.
        /// </summary>
        public override void Save()
        {
            bool cr = CellLoaderUtility.SaveReportData(UseInstanceID, TemplateID, Cell, DataID, ProjectCode, DepartmentCode, CTCode, PrjSortCode, UseInstanceText);
            if (cr)
            {
                Dirty = false;
            }
        }
        #endregion

        /// <summary>
        /// TreeTagers只需要在运行报表的时候赋值即可。
        /// 格式:TreeTagers = "CONF_V1_CONF_TREE1_CTCODE:CT_CODE;CONF_V1_CONF_TREE1_ProjectCode:PRJ_CODE;CONF_V1_CONF_TREE1_DepartmentCode:DEP_CODE";
        /// 格式:树节点的Tag标记;关系表中的表头信息
        /// </summary>
        protected virtual int TreeNSTSeled { get { return _TreeNSTSeled; } set { _TreeNSTSeled = value; } }
        /// <summary>
        /// Meant to hold conditions read from the database. It is not read anywhere in this class.
        /// </summary>
        protected virtual string MstTagers { get { return _MstTagers; } set { _MstTagers = value; } }
        public virtual string TreeTagers { get { return _TreeTagers; } set { _TreeTagers = value; } }

        /// <summary>
        /// Spelled as it stands. SetSuperActionValue receives this value from RunReport and ANDs it
        /// into the query's WHERE clause.
        /// </summary>
        public string Conditon { get { return _Condition; } set { _Condition = value; } }
        /// <summary>
        /// Within this class it is only stored and handed to the before-data and after-data event
        /// handlers through the "NoTimeWhere" item.
        /// </summary>
        public string NoTimeWhere { get { return _NoTimeWhere; } set { _NoTimeWhere = value; } }

        /// <summary>
        /// 打开以及生成内嵌于报表类型的接口
        /// </summary>
        /// <param name="UseInstanceID"></param>
        /// <param name="TempleteID"></param>
        /// <param name="DataID"></param>
        /// <param name="ProjectCode"></param>
        /// <param name="DepartmentCode"></param>
        /// <param name="CTCode"></param>
        /// <param name="PrjSortCode"></param>
        /// <param name="UseInstanceText"></param>
        public virtual void NewRunReport(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText, string Conditon)
        {
            // This shortest overload sets none of NoTimeWhere, the begin/end times, the end-time
            // flag, CheckCondition or FlagStatistic. Any values left by an earlier call stay and
            // are still passed on by RunReport.
            SetComputeButtonEnable(true);
            this.UseInstanceID = UseInstanceID;
            this.TemplateID = TempleteID;
            this.DataID = DataID;
            this.ProjectCode = ProjectCode;
            this.DepartmentCode = DepartmentCode;
            this.CTCode = CTCode;
            this.PrjSortCode = PrjSortCode;
            this.UseInstanceText = UseInstanceText;
            this.Conditon = Conditon;

            CellLoaderUtility.OpenTemplate(Cell, TemplateID, out SheetNames, false/*如果不打开而数据集,就不能进行选择更换操作*/);
        }

        /// <summary>
        /// 打开以及生成内嵌于报表类型的接口
        /// </summary>
        /// <param name="UseInstanceID"></param>
        /// <param name="TempleteID"></param>
        /// <param name="DataID"></param>
        /// <param name="ProjectCode"></param>
        /// <param name="DepartmentCode"></param>
        /// <param name="CTCode"></param>
        /// <param name="PrjSortCode"></param>
        /// <param name="UseInstanceText"></param>
        /// <param name="Conditon">传入的查询条件</param>
        /// <param name="NoTimeWhere">传入的不含时间统计节点标识的的条件</param>
        /// <param name="DateTimeB">开始时间</param>
        /// <param name="DateTimeE">结束时间</param>
        /// <param name="strTheendTime">非当班统计的结束时间</param>
        /// <param name="CheckCondition">查询窗口上选中班次的条件,用于特定模板的处理</param>
        /// <param name="FlagStatistic">特定模板对应的统计条件标识</param>
        public virtual void NewRunReport(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText, string Conditon, string NoTimeWhere, string DateTimeB, string DateTimeE,string strTheendTime,List<string> CheckCondition, string FlagStatistic)
        {
            SetComputeButtonEnable(true);
            this.UseInstanceID = UseInstanceID;
            this.TemplateID = TempleteID;
            this.DataID = DataID;
            this.ProjectCode = ProjectCode;
            this.DepartmentCode = DepartmentCode;
            this.CTCode = CTCode;
            this.PrjSortCode = PrjSortCode;
            this.UseInstanceText = UseInstanceText;
            this.Conditon = Conditon;
            this.NoTimeWhere = NoTimeWhere;
            this.strDateTimeB = DateTimeB;
            this.strDateTimeE = DateTimeE;
            this.strTheEndTime = strTheendTime;
            this.CheckCondition = CheckCondition;
            this.FlagStatistic = FlagStatistic;
            // Display names fall back to the raw codes when a lookup returns null.
            string MainTreeNodeString = ProjectCode;
            object projectName = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + SqlQuote(ProjectCode) + "'");
            if (projectName != null)
            { MainTreeNodeString = projectName.ToString(); }
            string MainTreeNodeString2 = CTCode;
            object ctName = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + SqlQuote(CTCode) + "'");
            if (ctName != null)
            { MainTreeNodeString2 = ctName.ToString(); }
            // Stores the two names joined with no separator under a shared cache key, adding or
            // overwriting. For example, a project name "A" and a CT name "B" are stored as "AB".
            if (!Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE_STRING"))
            {
                Cache.CustomCache.Add("ZLGLMAINTREENODE_STRING", (MainTreeNodeString + MainTreeNodeString2));
            }
            else
            {
                Cache.CustomCache["ZLGLMAINTREENODE_STRING"] = (MainTreeNodeString + MainTreeNodeString2);
            }
            CellLoaderUtility.OpenTemplate(Cell, TemplateID, out SheetNames, false/*如果不打开而数据集,就不能进行选择更换操作*/);
        }

        /// <summary>
        /// TemplateID is set from TempleteID, but the sheet layout is opened from TrueTemplateID.
        /// Save and the events therefore refer to TemplateID even though the displayed template can
        /// differ. CheckCondition and FlagStatistic keep their earlier values.
        /// </summary>
        public virtual void NewRunReport(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText, string Conditon, string NoTimeWhere, string DateTimeB, string DateTimeE, string TrueTemplateID, string TheEndTime)
        {
            SetComputeButtonEnable(true);
            this.UseInstanceID = UseInstanceID;
            this.TemplateID = TempleteID;
            this.DataID = DataID;
            this.ProjectCode = ProjectCode;
            this.DepartmentCode = DepartmentCode;
            this.CTCode = CTCode;
            this.PrjSortCode = PrjSortCode;
            this.UseInstanceText = UseInstanceText;
            this.Conditon = Conditon;
            this.NoTimeWhere = NoTimeWhere;
            this.strDateTimeB = DateTimeB;
            this.strDateTimeE = DateTimeE;
            this.strTheEndTime = TheEndTime;
            CellLoaderUtility.OpenTemplate(Cell, TrueTemplateID, out SheetNames, false/*如果不打开而数据集,就不能进行选择更换操作*/);
        }

        public override void Show()
        {
            base.Show();
            this.Text = "报表输出器";
        }

        /// <summary>
        /// Dispatches on TypeFlag. Unknown flags do nothing, and the flag itself is returned in
        /// every case.
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            switch (Message.TypeFlag)
            {
                case "@OK":
                    OK_Click();
                    break;
                case "@CANCEL":
                    Cancel_Click();
                    break;
                case "@NEW":
                    NewSheetData();
                    break;
                case "@COMPUTE":
                    RunReport();
                    break;
                case "@SAVE":
                    Save();
                    break;
                case "@SAVEAS":
                    SaveAs();
                    break;
            }
            return Message.TypeFlag;
        }

        /// <summary>
        /// 运行报表
        /// 打开模板->选择数据集
        /// </summary>
        protected virtual void RunReport()
        {
            try
            {
                // Each key here is the name a before-data or after-data handler uses to read the
                // matching context value. "SHEET" carries the active sheet so a handler can fill
                // it itself.
                ValueItemArgs e = new ValueItemArgs();
                e.ItemValues = new Dictionary<string, object>();
                e.ItemValues.Add("SHEET", Cell.CellActiveSheet);
                e.ItemValues.Add("UseInstanceID", UseInstanceID);
                e.ItemValues.Add("TemplateID", TemplateID);
                e.ItemValues.Add("DataID", DataID);
                e.ItemValues.Add("ProjectCode", ProjectCode);
                e.ItemValues.Add("DepartmentCode", DepartmentCode);
                e.ItemValues.Add("CTCode", CTCode);
                e.ItemValues.Add("PrjSortCode", PrjSortCode);
                e.ItemValues.Add("UseInstanceText", UseInstanceText);
                e.ItemValues.Add("Conditon", Conditon);
                e.ItemValues.Add("NoTimeWhere", NoTimeWhere);
                e.ItemValues.Add("DateTimeB", strDateTimeB);
                e.ItemValues.Add("DateTimeE", strDateTimeE);
                e.ItemValues.Add("TheEndTime", strTheEndTime);
                e.ItemValues.Add("CheckCondition", CheckCondition);
                e.ItemValues.Add("FlagStatistic", FlagStatistic);
                // A handler that sets Handled stops the run before any query runs, so it can
                // replace the built-in fill completely.
                OnBeforeNewData(TemplateID, e);
                if (e.Handled)
                {
                    return;
                }
                // This virtual check lets a subclass veto the fill. The version in this class
                // always allows it.
                bool _blGet = CanGetValue();
                if (!_blGet) return;
                // SetSuperActionValue catches and shows its own errors and returns quietly when
                // the sheet has no "@SuperAction" tag or the user cancels the parameter dialog.
                // Dirty is still set to true in those cases.
                SetSuperActionValue(Conditon);
                Dirty = true;
                OnAfterNewData(TemplateID, e);
                if (e.Handled)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Looks up the stored data record. When a row is found, UseInstanceID and TemplateID are
        /// taken from its SCPT and prjmode columns; otherwise the earlier values stay. The data is
        /// opened into the cell control in both cases.
        /// </summary>
        public virtual void OpenReportData(string DataID)
        {
            this.DataID = DataID;
            string Sql = "select ID,SCPT,prjmode from biz_cdr_prjdata where id = '" + SqlQuote(DataID) + "'";
            DataSet set = DACClient.GetDataSet(Sql);
            if (set != null && set.Tables[0].Rows.Count > 0)
            {
                this.UseInstanceID = set.Tables[0].Rows[0]["SCPT"].ToString();
                this.TemplateID = set.Tables[0].Rows[0]["prjmode"].ToString();
            }
            CellLoaderUtility.OpenReprotData(Cell, DataID);
        }

        /// <summary>
        /// 设置超级变更点
        /// 1.特定 sheet 配置有R请求的特殊动作.
        /// 2.获取sql.
        /// 3.处理变更条件
        /// 4.获取数据集
        /// 5.设置cell及style
        /// </summary>
        /// <param name="Condition">变更条件</param>
        public virtual void SetSuperActionValue(string Condition)
        {
            try
            {
                // The sheet is taken before ReRegeditMthd runs and is used for every later step,
                // while the tag row is read again from the active sheet.
                FarPoint.Win.Spread.SheetView sheet = Cell.CellActiveSheet;
                Cell.ReRegeditMthd(Cell);
                System.Data.DataRow row = cellUtility.GetSheetTagItem(Cell.CellActiveSheet, "@SuperAction");
                // A sheet without a "@SuperAction" tag item is left unchanged.
                if (row == null) return;
                string BeginCell = "";
                string RowCount = "";
                string Sql = GetSuperSQL(sheet, row, out BeginCell, out RowCount);
                if (string.IsNullOrEmpty(Sql)) return;//如果存在手工输入条件,并且手工输入cancel了,那么中断接下来的操作.
                string sqlLower = Sql.ToLower();
                // The keyword is searched for in a lowercased copy, and the index found is then
                // used to cut the original SQL. IndexOf takes the first occurrence anywhere in the
                // text.
                int myIndex = sqlLower.IndexOf(" where ");
                string sqlWhereBefore;
                string sqlWhereAfter;

                // The numbers 7 used below are the length of " where ", " group " and " order ".
                // For example, "select a from t where x=1" with Condition "y=2" becomes "select a
                // from t where (y=2) AND x=1". "select a from t group by a" becomes "select a from
                // t where (y=2) group by a". SQL with none of these keywords gets " where (y=2)"
                // appended.
                if (!string.IsNullOrEmpty(Condition))
                {
                    if (myIndex != -1)//存在where
                    {
                        sqlWhereBefore = Sql.Substring(0, myIndex);
                        sqlWhereAfter = Sql.Substring(myIndex + 7, Sql.Length - myIndex - 7);
                        Sql = sqlWhereBefore + " where (" + Condition + ") AND " + sqlWhereAfter;
                    }
                    else
                    {
                        myIndex = sqlLower.IndexOf(" group ");
                        if (myIndex != -1)
                        {
                            sqlWhereBefore = Sql.Substring(0, myIndex);
                            sqlWhereAfter = Sql.Substring(myIndex + 7, Sql.Length - myIndex - 7);
                            Sql = sqlWhereBefore + " where (" + Condition + ") group " + sqlWhereAfter;
                        }
                        else
                        {
                            myIndex = sqlLower.IndexOf(" order ");
                            if (myIndex != -1)
                            {
                                sqlWhereBefore = Sql.Substring(0, myIndex);
                                sqlWhereAfter = Sql.Substring(myIndex + 7, Sql.Length - myIndex - 7);
                                Sql = sqlWhereBefore + " where (" + Condition + ") order " + sqlWhereAfter;
                            }
                            else
                            {
                                Sql = Sql + " where (" + Condition + ")";
                            }
                        }
                    }
                    
                }
                // The order matters: SetRows must remove old generated rows and insert new ones
                // before SetValueToCell writes into them. SetRows also returns the begin column
                // and row that the writing uses.
                System.Data.DataTable dt = GetSuperData(Sql);
                int iBeginCol; int iBeginRow;
                SetRows(sheet, dt, BeginCell, RowCount, out iBeginCol, out iBeginRow);
                SetValueToCell(sheet, dt, iBeginRow, iBeginCol, RowCount);
            }
            catch (Exception e)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(e.Message);
            }
        }

        /// <summary>
        /// Data row i goes to sheet row i*RowCount+iBeginRow, and column j goes to j+iBeginCol.
        /// This includes the sequence column that GetSuperData appends, which lands right of the
        /// query's columns. For example, with begin row 5, RowCount 2 and three data rows, the
        /// values go to rows 5, 7 and 9.
        /// </summary>
        public virtual void SetValueToCell(FarPoint.Win.Spread.SheetView sheet, System.Data.DataTable dt, int iBeginRow, int iBeginCol, string sRowCount)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    sheet.Cells[i * Convert.ToInt32(sRowCount) + iBeginRow, j + iBeginCol].Value = dt.Rows[i][j];
                }

            }
            // Tags every row after the first block through the end of the last block, which is
            // rows 7 to 10 in the example above. The template block itself stays untagged, so the
            // next run deletes only the generated copies.
            for (int i = iBeginRow + Convert.ToInt32(sRowCount); i < dt.Rows.Count * Convert.ToInt32(sRowCount) + iBeginRow; i++)
            {
                sheet.Rows[i].Tag = "SuperValue";
            }
        }

        /// <summary>
        /// sBeginCell is a cell address resolved to column and row indexes before any rows are
        /// removed. The removed rows all lie after the template block, so these indexes stay valid.
        /// </summary>
        public virtual void SetRows(FarPoint.Win.Spread.SheetView sheet, System.Data.DataTable dt, string sBeginCell, string sRowCount, out int iBeginCol, out int iBeginRow)
        {
            iBeginCol = sheet.Cells[sBeginCell].Column.Index;
            iBeginRow = sheet.Cells[sBeginCell].Row.Index;

            //--删除SuperValue行:如果是刷新,请删除已经生成的内容
            for (int i = 0; i < sheet.Rows.Count; i++)
            {
                string s = Convert.ToString(sheet.Rows[i].Tag);
                // A while loop is needed because removing row i moves the next row up into index
                // i, so it must be checked again before i advances. The bounds check stops the
                // loop when the last row was removed.
                while (s == "SuperValue")
                {
                    sheet.Rows[i].Remove();
                    s = i < sheet.Rows.Count ? Convert.ToString(sheet.Rows[i].Tag) : "";
                }
            }
            // With no data, only the begin row is blanked across all columns. No rows are
            // inserted, and dt_Value and the begin fields keep their values from the previous run.
            if (dt == null)
            {
                for (int i = 0; i < sheet.ColumnCount; i++)
                {
                    sheet.Cells[iBeginRow, i].Value = "";
                }
            }
            else if (dt.Rows.Count < 1)
            {
                for (int i = 0; i < sheet.ColumnCount; i++)
                {
                    sheet.Cells[iBeginRow, i].Value = "";
                }
            }
            else//--需要生成很多行,那么否则都以为着模板高度错误
            {
                // Clones the template block that starts at the begin row once per extra data row.
                // For example, three rows with step 2 and begin row 5 insert four rows after row 6
                // and copy rows 5 and 6 into rows 7–8 and 9–10.
                IncreamentRow(iBeginRow, dt.Rows.Count - 1, Convert.ToInt32(sRowCount));

                // SetStyleBeforeCompute reads these fields instead of parameters, so they must be
                // assigned before it is called.
                dt_Value = dt;
                Begin_Col = iBeginCol;
                Begin_Row = iBeginRow;
                Row_Count = sRowCount;
                SetStyleBeforeCompute(sheet);
            }
        }

        /// <summary>
        /// Runs the SQL through the service agent, naming the assembly and the method. The result
        /// is cast with "as" and used at once. Then an int column is appended that numbers the rows
        /// from 1, so three rows get 1, 2 and 3.
        /// </summary>
        public virtual System.Data.DataTable GetSuperData(string sSql)
        {
            string BoName = "Cyroto.BO.LoginBO.dll";
            string MethodName = "GetDataTable";
            System.Data.DataTable dt = Cyroto.Services.Agent.CallService(BoName, MethodName, new object[] { sSql }) as System.Data.DataTable;

            dt.Columns.Add(new System.Data.DataColumn("C_A0001_A0001", typeof(int)));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int index = i + 1;
                dt.Rows[i]["C_A0001_A0001"] = index;
            }
            return dt;
        }

        public virtual string GetSuperSQL(FarPoint.Win.Spread.SheetView sheet, System.Data.DataRow Row, out string sBeginCell, out string sRowCount)
        {
            string sSql = Row["sSql"].ToString();
            sBeginCell = Row["BeginCell"].ToString();
            sRowCount = Row["RowCount"].ToString();
            byte[] Para = (byte[])Row["Para"];
            System.Data.DataTable dtPara = (System.Data.DataTable)Cyroto.Common.Encoder.Serialize.DeSerializeFromBytes(Para);
            // Parameters are processed in descending Index order so that "@12" is replaced before
            // "@1". Otherwise replacing "@1" first would also change the start of "@12" and leave
            // a stray "2".
            System.Data.DataRow[] rows = dtPara.Select("", "Index Desc");
            System.Data.DataTable dtTemp_2 = new DataTable("t");
            dtTemp_2.Rows.Clear();
            dtTemp_2.Columns.Clear();
            dtTemp_2.Columns.Add("Position");
            dtTemp_2.Columns.Add("Show");
            dtTemp_2.Columns.Add("Value");
            dtTemp_2.Columns.Add("SavePosition");
            dtTemp_2.Columns.Add("EnterType");
            for (int i = 0; i < rows.Length; i++)
            {
                string s = "";
                string sIndex = Convert.ToString(rows[i]["Index"]);
                switch (Convert.ToInt32(rows[i]["Type"]))
                {
                    case 0://单元格取值
                        // A parameter whose Value is empty has no cell address, so its placeholder
                        // is replaced with an empty string.
                        if (rows[i]["Value"] == DBNull.Value || rows[i]["Value"] == null || Convert.ToString(rows[i]["Value"]) == "")
                        {
                            //单元格为空,没有赋值那么s=""也就是空来替换@0,@1...
                        }
                        else
                        {
                            // Value is a cell address, and the text of that cell is inserted with
                            // its quotes doubled but without surrounding quotes. The SQL template
                            // must supply those quotes itself.
                            s = SqlQuote(sheet.Cells[rows[i]["Value"].ToString()].Text);
                        }
                        break;
                    case 1://手工输入值,具备类型
                        // Adds the surrounding single quotes itself, so the template writes this
                        // placeholder bare.
                        s = "'" + Convert.ToString(rows[i]["Value"]) + "'";
                        break;
                    case 2://动态字符串
                        // The value is inserted verbatim as SQL text.
                        s = Convert.ToString(rows[i]["Value"]);
                        break;
                    case 3://手工输入值,无类型
                        // The placeholder is "{i}", where i is the loop position and not the
                        // parameter Index. The braces keep "{1}" from matching inside "{10}" when
                        // the placeholders are replaced later. Each row records the prompt text,
                        // an optional cell to save the answer to, and the input type the dialog
                        // uses.
                        s = "{" + i.ToString() + "}";
                        System.Data.DataRow _row = dtTemp_2.NewRow();
                        _row["Position"] = s;
                        _row["Show"] = Convert.ToString(rows[i]["Value"]);
                        _row["SavePosition"] = Convert.ToString(rows[i]["SavePosition"]); ;
                        _row["EnterType"] = rows[i]["EnterType"];
                        dtTemp_2.Rows.Add(_row);
                        break;
                }
                sSql = sSql.Replace("@" + sIndex, s);
            }
            // The dialog is shown only when at least one Type 3 parameter exists, and it fills the
            // Value column of dtTemp_2 that is read below.
            if (dtTemp_2.Rows.Count > 0)
            {
                Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual frm = new frmSuperActionForManual(dtTemp_2);
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    foreach (DataRow myrow in dtTemp_2.Rows)
                    {
                        // Each answer has its quotes doubled before replacing its placeholder, and
                        // it is also written in raw form to the SavePosition cell when one is set.
                        sSql = sSql.Replace(myrow["Position"].ToString(), SqlQuote(myrow["Value"].ToString()));
                        if (!string.IsNullOrEmpty(Convert.ToString(myrow["SavePosition"]))) sheet.Cells[Convert.ToString(myrow["SavePosition"])].Value = Convert.ToString(myrow["Value"]);
                    }
                }
                else
                {
                    // Returning an empty string tells SetSuperActionValue to stop without
                    // querying.
                    return "";
                }

            }
            string strOtherCondition = "";//这是一个附属条件:当在条件窗口中选择的条件为"非当班"的时候需要用到.
            // Removes every "&othercondition" token regardless of case, because strOtherCondition
            // is always empty here.
            sSql = Regex.Replace(sSql, "&othercondition", strOtherCondition, RegexOptions.IgnoreCase);
            return sSql;
        }

        /// <summary>
        /// 增加行方法
        /// </summary>
        /// <param name="CopyRow">目标位置的前一行,例如目的地在0行,则Row为Index-1,即-1</param>
        /// <param name="count">数据行数</param>
        /// <param name="Step">数据区间</param>
        /// <returns></returns>
        public virtual bool IncreamentRow(int CopyRow, int count, int Step)
        {
            // CopyRow is the first row of the source block, and Step is its height. The method
            // inserts count*Step rows right after that block and copies the block into each
            // Step-sized slot, matching row height and back colour and setting the note indicator
            // colour to white. A count below 1 changes nothing and returns true. An exception is
            // shown as a warning and returns false.
            try
            {
                if (count < 1) return true;
                FarPoint.Win.Spread.SheetView sheet = Cell.CellActiveSheet;
                int CopyColumn = 0;
                int DestRow = 0;
                int DestColumn = 0;
                int intCopyRowCnt = Step;
                int intCopyColCnt = sheet.ColumnCount;

                int intNewRowCnt = count * intCopyRowCnt;
                // Grows the sheet if it is too short to hold the whole source block, so that the
                // insert position CopyRow+Step exists.
                if (sheet.RowCount < CopyRow + intCopyRowCnt)
                    sheet.RowCount = CopyRow + intCopyRowCnt;
                sheet.Rows.Add(CopyRow + intCopyRowCnt, intNewRowCnt);

                for (int CopyRowOffset = 0; CopyRowOffset < intNewRowCnt; CopyRowOffset += intCopyRowCnt)
                {
                    int intCurrRow = CopyRow + CopyRowOffset + intCopyRowCnt;
                    sheet.CopyRange(CopyRow, CopyColumn, intCurrRow, DestColumn, intCopyRowCnt, intCopyColCnt, false);
                    for (int i = 0; i < intCopyRowCnt; i++)
                    {
                        // 行高一致、背景色一致、批注的背景色一致
                        sheet.Rows[intCurrRow + i].Height = sheet.Rows[CopyRow + i].Height;
                        sheet.Rows[intCurrRow + i].NoteIndicatorColor = Color.White;
                        sheet.Rows[intCurrRow + i].BackColor = sheet.Rows[CopyRow + i].BackColor;
                    }
                }

            }
            catch (Exception e)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取当前节点到父节点直到树的开头
        /// </summary>
        /// <param name="Node"></param>
        public virtual void GetRunTimeSQLs(System.Windows.Forms.TreeNode Node, ref System.Collections.Hashtable hash)
        {
            // Walks from Node up through Parent, recording each Selection tag's Value under its
            // TypeFlag. When several nodes share a flag, the nearest one to Node wins, because
            // existing keys are never overwritten. The walk stops at the root or at the first node
            // whose Tag is null or whose exact type is not Selection. A null hash is replaced with
            // a new one.
            if (hash == null)
            {
                hash = new System.Collections.Hashtable();
            }
            System.Windows.Forms.TreeNode tn = Node;
            if (tn != null)
            {
                if (tn.Tag != null)
                {
                    if (tn.Tag.GetType() == typeof(Selection))
                    {
                        Selection srtflg = (Selection)tn.Tag;
                        if (!hash.Contains(srtflg.TypeFlag))
                        {
                            string Columnvalue = srtflg.Value;
                            hash.Add(srtflg.TypeFlag, Columnvalue);
                        }
                        GetRunTimeSQLs(tn.Parent, ref hash);
                    }
                }
            }
        }

        /// <summary>
        /// 根据条件符合表与节点中取得的标识生成运行时查询条件 另外如果SQL中没有标识,窗口右侧树的左边勾不起作用,只更改过滤器条件
        /// </summary>
        /// <returns></returns>
        public virtual string GetRunTimeSQL(System.Windows.Forms.TreeNode NowNode, string TreeTagers)
        {
            string sResult = "";
            // An empty string or "0" turns the filter off, and the method then returns an empty
            // string.
            if (TreeTagers != "" && TreeTagers != "0")
            {
                System.Data.DataTable dt = new System.Data.DataTable("TT");
                dt.Columns.Add("TREETAGER", typeof(string));
                dt.Columns.Add("TABLETAGER", typeof(string));
                dt.Columns.Add("SYMBOL", typeof(string));
                string[] TreeTaggerArr = Spliter.SplitString(TreeTagers, ";");
                for (int i = 0; i < TreeTaggerArr.Length; i++)
                {
                    System.Data.DataRow dr = dt.NewRow();
                    // Each ';'-separated entry needs at least a tree tag and a column part
                    // separated by ':'. An optional third part sets the operator, and "like" is
                    // the default.
                    string[] arrstr = Spliter.SplitString(TreeTaggerArr[i], ":");
                    dr["TREETAGER"] = arrstr[0];
                    dr["TABLETAGER"] = arrstr[1];
                    if (arrstr.Length >= 3)
                    {
                        dr["SYMBOL"] = arrstr[2];
                    }
                    else
                    {
                        dr["SYMBOL"] = "like";
                    }
                    dt.Rows.Add(dr);
                }
                dt.AcceptChanges();
                System.Collections.Hashtable hash = new System.Collections.Hashtable();
                this.GetRunTimeSQLs(NowNode, ref hash);
                for (int i = 0; i < hash.Count; i++)
                {
                    // The keys and values of a Hashtable enumerate in the same order, so index i
                    // pairs a tag with its value. Tags with no entry in the configuration are
                    // skipped.
                    ArrayList keys = new System.Collections.ArrayList(hash.Keys);
                    ArrayList values = new System.Collections.ArrayList(hash.Values);
                    string TreeTagger = keys[i].ToString();
                    string ColumnValue = values[i].ToString();
                    System.Data.DataRow[] arrdr = dt.Select("TREETAGER = '" + TreeTagger + "'");
                    if (arrdr.Length > 0)
                    {
                        string symbol = arrdr[0]["SYMBOL"].ToString().ToLower().Trim();
                        string TableTagger = arrdr[0]["TABLETAGER"].ToString();
                        if (symbol == "like")
                        {
                            // For example, entry "A:COL" with node value "X" gives "COL like
                            // 'X%'", and entry "A:COL:=" gives "COL = 'X'". Values have their
                            // quotes doubled.
                            sResult += TableTagger + " " + symbol + " '" + SqlQuote(ColumnValue) + "%'";
                        }
                        else
                        {
                            sResult += TableTagger + " " + symbol + " '" + SqlQuote(ColumnValue) + "'";
                        }
                        sResult += " AND ";
                    }
                }
            }
            sResult = sResult.Trim();
            // TrimEnd removes any trailing 'A', 'N' and 'D' characters, not the word "AND" as a
            // whole. "COL like 'X%' AND" becomes "COL like 'X%' " and stops at the closing quote,
            // leaving a trailing space.
            sResult = sResult.TrimEnd("AND".ToCharArray());
            return sResult;
        }

        /// <summary>
        /// 获取树的运行时查询条件
        /// </summary>
        /// <param name="NowNode"></param>
        /// <param name="TreeTagers"></param>
        /// <returns></returns>
        protected string GetRunTimeSQL(System.Windows.Forms.TreeNode NowNode, string TreeTagers,out string TaggerXml)
        {
            // Builds the same condition as the other overload and also records each matched tag as
            // a TAGERITEM element. Only the value is XML-escaped; the tag, column and operator are
            // inserted as they are. TaggerXml stays empty when the filter is off and is
            // "<TAGGERS></TAGGERS>" when nothing matches.
            TaggerXml = "";
            string sResult = "";
            if (TreeTagers != "" && TreeTagers != "0")
            {
                System.Data.DataTable dt = new System.Data.DataTable("TT");
                dt.Columns.Add("TREETAGER", typeof(string));
                dt.Columns.Add("TABLETAGER", typeof(string));
                dt.Columns.Add("SYMBOL", typeof(string));
                string[] TreeTaggerArr = Spliter.SplitString(TreeTagers, ";");
                for (int i = 0; i < TreeTaggerArr.Length; i++)
                {
                    System.Data.DataRow dr = dt.NewRow();
                    string[] arrstr = Spliter.SplitString(TreeTaggerArr[i], ":");
                    dr["TREETAGER"] = arrstr[0];
                    dr["TABLETAGER"] = arrstr[1];
                    if (arrstr.Length >= 3)
                    {
                        dr["SYMBOL"] = arrstr[2];
                    }
                    else
                    {
                        dr["SYMBOL"] = "like";
                    }
                    dt.Rows.Add(dr);
                }
                dt.AcceptChanges();
                System.Collections.Hashtable hash = new System.Collections.Hashtable();
                this.GetRunTimeSQLs(NowNode, ref hash);
                TaggerXml = "<TAGGERS>";
                for (int i = 0; i < hash.Count; i++)
                {
                    ArrayList keys = new System.Collections.ArrayList(hash.Keys);
                    ArrayList values = new System.Collections.ArrayList(hash.Values);
                    string TreeTagger = keys[i].ToString();
                    string ColumnValue = values[i].ToString();
                    System.Data.DataRow[] arrdr = dt.Select("TREETAGER = '" + TreeTagger + "'");
                    if (arrdr.Length > 0)
                    {
                        string symbol = arrdr[0]["SYMBOL"].ToString().ToLower().Trim();
                        string TableTagger = arrdr[0]["TABLETAGER"].ToString();
                        if (symbol == "like")
                        {
                            sResult += TableTagger + " " + symbol + " '" + SqlQuote(ColumnValue) + "%'";
                        }
                        else
                        {
                            sResult += TableTagger + " " + symbol + " '" + SqlQuote(ColumnValue) + "'";
                        }
                        sResult += " AND ";
                        TaggerXml += "<TAGERITEM>";
                        TaggerXml += "<TAGER>" + TreeTagger + "</TAGER>";
                        TaggerXml += "<COLEXP>" + TableTagger + "</COLEXP>";
                        TaggerXml += "<VALUE>" + System.Security.SecurityElement.Escape(ColumnValue) + "</VALUE>";
                        TaggerXml += "<SYM>" + symbol + "</SYM>";
                        TaggerXml += "</TAGERITEM>";
                    }
                }
                TaggerXml += "</TAGGERS>";
            }
            sResult = sResult.Trim();
            sResult = sResult.TrimEnd("AND".ToCharArray());
            return sResult;
        }

        /// <summary>
        /// 判断。
        /// 即有选中树又有超级模板 需要进行弹出询问.
        /// 另外需要进行判断是批量处理还是手动处理(用户选择)
        /// </summary>
        /// <returns></returns>
        public virtual bool CanGetValue()
        {
            // Always returns true here. A subclass can override it to ask the user or to stop the
            // fill.
            try
            {
                return true;
            }
            catch (Exception e)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(e.Message);
                return false;
            }
        }


        /// <summary>
        /// These hold the last filled table and its placement. SetRows assigns them only when data
        /// was returned, and SetStyleBeforeCompute reads them.
        /// </summary>
        System.Data.DataTable dt_Value;
        int Begin_Col;
        int Begin_Row;
        string Row_Count;

        /// <summary>
        /// 为template 设置关键.以及效应样式,比如数据区域
        /// </summary>
        /// <param name="sheet"></param>
        public virtual void SetStyleBeforeCompute(FarPoint.Win.Spread.SheetView sheet)
        {
                // Adds a "@DataZone" tag item at each filled cell, using the same row and column
                // mapping as SetValueToCell. For example, with begin row 5, RowCount 2 and begin
                // column 1, data cell (1,0) is tagged at row 7, column 1.
                for (int i = 0; i < dt_Value.Rows.Count; i++)
                {
                    for (int j = 0; j < dt_Value.Columns.Count; j++)
                    {
                        cellUtility.AddSheetTagItem(sheet, new TagerStruct(i * Convert.ToInt32(Row_Count) + Begin_Row, j + Begin_Col, "@DataZone", ""));
                    }

                }

                
            
        }

        /// <summary>
        /// 为template 设置关键.以及效应样式,比如数据区域
        /// </summary>
        /// <param name="sheet"></param>
        public virtual void SetStyleBeforeOpen(FarPoint.Win.Spread.SheetView sheet)
        {
        }

        /// <summary>
        /// Returns false while a computed report is unsaved, and true otherwise.
        /// </summary>
        public override bool VerifyClosing()
        {
            if (Dirty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 将字符串中的单引号转义,用于拼接SQL字符串常量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlQuote(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL string literal,
            // so "O'Neil" becomes "O''Neil". A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
