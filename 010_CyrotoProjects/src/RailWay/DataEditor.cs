/*
 * Hosts a spreadsheet control in the tool panel and builds a toolbar and a context menu. Their
 * item tags match the cases in InvokeMessage, which routes them to the editing actions. Records
 * are opened, cleared, saved and copied against the database through CellLoaderUtility, always in
 * the same order: store the record's keys, refresh a shared cache entry with the project and
 * section names, lock charts, open the template only if it differs from the one loaded, fill or
 * clear the data, read special cells, reapply saved cell formats, then unlock charts. Cells tagged
 * "@SAVEFORMAT" can be highlighted, and their font and alignment are written as XML against the
 * usage instance, which OpenFormat reads back on every open. Batch printing opens and prints each
 * id in DataIDS in turn.
 */
using FarPoint.Win.Spread;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.Resources;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Projects.RailwayCell;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 数据编辑器
    /// </summary>
    public partial class DataEditor : TempateDesignControl
    {
        #region 公共属性

        /// <summary>
        /// Backing fields for the record keys; they start empty and are filled by NewSheetData or
        /// OpenSheetData before Save or OpenFormat reads them.
        /// </summary>
        private string _UseInstanceID = "";
        private string _DataID = "";
        private string _PrjSortCode = "";
        private string _UseInstanceText = "";
        /// <summary>
        /// Created in LoadTool; its Click is handled directly rather than routed through
        /// InvokeMessage, and it is enabled only by the DataIDS setter or the Load handler.
        /// </summary>
        public ToolStripButton MulPrintButton;
        /// <summary>
        /// Original back colors of the cells ViewFormat painted, keyed by cell, so NotViewFormat
        /// can put them back; null until ViewFormat or SAVEFORMATTOFILE first assigns it.
        /// </summary>
        private Dictionary<Cell, System.Drawing.Color> colors;
        private bool _Highlighted;
        private bool _OpenSucceeded;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用实例ID
        /// </summary>
        public virtual string UseInstanceID
        {
            get
            {
                return this._UseInstanceID;
            }
            set
            {
                this._UseInstanceID = value;
            }
        }

        /// <summary>
        /// 数据ID
        /// </summary>
        public virtual string DataID
        {
            get
            {
                return this._DataID;
            }
            set
            {
                this._DataID = value;
            }
        }

        /// <summary>
        /// 工程分类代号
        /// </summary>
        public virtual string PrjSortCode
        {
            get
            {
                return this._PrjSortCode;
            }
            set
            {
                this._PrjSortCode = value;
            }
        }

        /// <summary>
        /// 使用实例名称
        /// </summary>
        public virtual string UseInstanceText
        {
            get
            {
                return this._UseInstanceText;
            }
            set
            {
                this._UseInstanceText = value;
            }
        }


        /// <summary>
        /// Record ids that MulPrintButton_Click opens and prints one after another.
        /// </summary>
        private string[] _DataIDS;

        public string[] DataIDS
        {
            get
            {
                return this._DataIDS;
            }
            set
            {
                this._DataIDS = value; 
                // Only enables the button: a null or single-id list leaves its current state as it
                // is, so two ids enable it and a later one-id list does not turn it off.
                if (value != null && value.Length>1)
                {
                    MulPrintButton.Enabled = true;
                }
            }
        }


        #endregion

        /// <summary>
        /// Subscribes to Disposed and Load here so that cleanup and the button check run without
        /// any outside caller.
        /// </summary>
        public DataEditor()
        {
            try
            {
                InitializeComponent();
                this.Disposed += new System.EventHandler(DataEditor_Disposed);
                this.Load += new EventHandler(DataEditor_Load);
            }
            catch { }
        }

        /// <summary>
        /// Reapplies the rule from the DataIDS setter when the control loads, so a list of two or
        /// more ids assigned before loading still enables batch printing.
        /// </summary>
        void DataEditor_Load(object sender, EventArgs e)
        {
            if (DataIDS != null && DataIDS.Length>1)
            {
                MulPrintButton.Enabled = true;
            }
        }

        /// <summary>
        /// Tears down in a fixed order: the shared cache entry, the charts, every sheet, the spread
        /// control, and then its container. Each step has its own try, so one failure does not stop
        /// the steps after it, and a collection is forced both at the end and in finally.
        /// </summary>
        void DataEditor_Disposed(object sender, EventArgs e)
        {
            try
            {
                //移除特殊图形进度条
                string cellKey = "RPTRUNTIMEMAINPROGRASSBAR";
                if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(cellKey))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Remove(cellKey);
                }
                //释放图表控件
                try
                {
                    CellLoaderUtility.DisposeChart(this.Cell);
                }
                catch { }
                //释放工作表
                try
                {
                    // Sheets are disposed one by one before the control that owns them.
                    for (int i = 0; i < this.Cell.Cell.Sheets.Count; i++)
                    {
                        this.Cell.Cell.Sheets[i].Dispose();
                    }
                }
                catch { }
                //释放Cell控件
                try
                {
                    this.Cell.Cell.Dispose();
                }
                catch { }
                //释放容器控件
                try
                {
                    this.Cell.Dispose();
                }
                catch { }

                //自动回收内存
                GC.Collect();
            }
            catch { }
            finally
            {
                try
                {
                    GC.Collect();
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a fill-docked panel to Panel_Main and brings it to the front so it covers the other
        /// children. The new CellControl is stored in _Cell and docked inside that panel, and its
        /// DataDirty event is hooked here.
        /// </summary>
        protected override void LoadControl()
        {
            Panel p = new Panel();
            p.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_Main.Controls.Add(p);
            p.BringToFront();
            _Cell = new CellControl();
            p.Controls.Add(_Cell);
            _Cell.Dock = DockStyle.Fill;
            _Cell.DataDirty += new CellControl.DataDirtyHandler(_Cell_DataDirty);
            //------加入手动请求表格焦点的选择事件------
            this.Cell.Cell.SheetTabClick += new SheetTabClickEventHandler(Cell_SheetTabClick);
        }

        void Cell_SheetTabClick(object sender, SheetTabClickEventArgs e)
        {
        }

        /// <summary>
        /// Each button's Tag is the flag string that InvokeMessage switches on, so a new button
        /// needs a matching case there.
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton tn = null;

            tn = new ToolStripButton();
            tn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tn.Text = "新建";
            tn.ToolTipText = "新建";
            tn.Image = IcoResource.New;
            tn.Tag = "@NEW";
            tn.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(tn);

            tn = new ToolStripButton();
            tn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tn.Text = "保存数据";
            tn.ToolTipText = "保存数据";
            tn.Image = IcoResource.save;
            tn.Tag = "@SAVE";
            tn.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(tn);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tn = new ToolStripButton();
            tn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tn.Text = "另存为";
            tn.ToolTipText = "另存为";
            tn.Image = IcoResource.SaveAs;
            tn.Tag = "@SAVEAS";
            tn.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(tn);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tn = new ToolStripButton();
            tn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tn.Text = "确定";
            tn.ToolTipText = "确定";
            tn.Image = IcoResource.Property;
            tn.Tag = "@OK";
            tn.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(tn);

            tn = new ToolStripButton();
            tn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tn.Text = "取消";
            tn.ToolTipText = "取消";
            tn.Image = IcoResource.del;
            tn.Tag = "@CANCEL";
            tn.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(tn);

            //加入批量处理按钮
            MulPrintButton = new ToolStripButton();
            // Starts disabled. The DataIDS setter or the Load handler turns it on once more than
            // one id is present.
            MulPrintButton.Enabled = false;
            MulPrintButton.Text = "批量打印";
            MulPrintButton.ToolTipText = "打印多份当前表单的数据";
            MulPrintButton.Image = IcoResource.System_Windows_Forms_MultiplexPanel;
            MulPrintButton.Click += new EventHandler(MulPrintButton_Click);
            this.ToolStrip_Main.Items.Add(MulPrintButton);
        }

        /// <summary>
        /// Each non-empty id is opened into the editor and then printed, in list order; empty ids
        /// and ids that fail to open are skipped. When the loop ends, the last printed record is the
        /// one left loaded, with its keys in DataID and the other properties.
        /// </summary>
        void MulPrintButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < DataIDS.Length; i++)
            {
                string id = DataIDS[i];
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                else
                {
                    //打开数据
                    OpenSheetData(id);
                    if (!_OpenSucceeded) continue;
                    //打印数据
                    Cell.Print();
                }
            }
        }
        
        /// <summary>
        /// Builds the context menu. One submenu tags and untags the selection for format saving, a
        /// second shows or hides the highlight on tagged cells, and a separate item writes the
        /// formats of all tagged cells. Tags map to InvokeMessage cases, as in LoadTool.
        /// </summary>
        protected override void LoadContextMenu()
        {
            ToolStripMenuItem mi;
            mi = new ToolStripMenuItem();
            mi.Text = "显示公式";
            mi.Tag = "@RESETFML";
            mi.Image = IcoResource.cell;
            this.ContextMenuStrip_Main.Items.Add(mi);
            this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem mi2;
            mi2 = new ToolStripMenuItem();
            mi2.Text = "格式保存取消";

            mi = new ToolStripMenuItem();
            mi.Text = "格式需要保存";
            mi.Tag = "@SAVEFORMAT";
            mi.Image = IcoResource.SaveOut;
            mi2.DropDownItems.Add(mi);

            mi = new ToolStripMenuItem();
            mi.Text = "格式不需要保存";
            mi.Tag = "@NOTSAVEFORMAT";
            mi.Image = IcoResource.del;
            mi2.DropDownItems.Add(mi);

            this.ContextMenuStrip_Main.Items.Add(mi2);

            mi2 = new ToolStripMenuItem();
            mi2.Text = "查看需要保存格式";

            mi = new ToolStripMenuItem();
            mi.Text = "显示需要保存格式的单元格";
            mi.Tag = "@VIEWFORMAT";
            mi.Image = IcoResource.select;
            mi2.DropDownItems.Add(mi);

            mi = new ToolStripMenuItem();
            mi.Text = "取消显示需要保存格式的单元格";
            mi.Tag = "@NOTVIEWFORMAT";
            mi.Image = IcoResource.selectall;
            mi2.DropDownItems.Add(mi);

            this.ContextMenuStrip_Main.Items.Add(mi2);

            this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

            mi = new ToolStripMenuItem();
            mi.Text = "保存格式";
            mi.Tag = "@SAVEFORMATTOFILE";
            mi.Image = IcoResource.selectall;
            this.ContextMenuStrip_Main.Items.Add(mi);

            // Attached to the spread control itself so a right-click on the grid opens this menu.
            this.Cell.Cell.ContextMenuStrip = this.ContextMenuStrip_Main;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example a'b becomes a''b; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 新建数据
        /// </summary>
        public virtual void NewSheetData()
        {
            // Gives the editor a fresh GUID as DataID, so the next Save writes a new record
            // instead of the one just shown. Answering No to the prompt clears the sheet data; any
            // other answer keeps the current values as a starting point. The work is bracketed by
            // NotInitFinished and InitFinished on the control.
            CellLoaderUtility.NotInitFinished(this.Cell);

            this.DataID = Guid.NewGuid().ToString();

            //询问是否删除数据
            DialogResult result = this.ShowAskMessage("是否保留现有的数据，这样重复的数据就不需要重新录入了？");
            if (result == DialogResult.No)
            {
                CellLoaderUtility.ClearSheetData(this.Cell.Cell.Sheets);
            }

            CellLoaderUtility.InitFinished(this.Cell);
        }

        /// <summary>
        /// 新建数据
        /// </summary>
        /// <param name="UseInstanceID"></param>
        /// <param name="TempleteID"></param>
        /// <param name="DataID"></param>
        /// <param name="ProjectCode"></param>
        /// <param name="DepartmentCode"></param>
        /// <param name="CTCode"></param>
        /// <param name="PrjSortCode"></param>
        /// <param name="UseInstanceText"></param>
        public virtual void NewSheetData(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode,
            string CTCode, string PrjSortCode, string UseInstanceText)
        {
            // Stores every key passed in before any lookup, because the lookups, OpenFormat and a
            // later Save all read these properties.
            try
            {
                this.UseInstanceID = UseInstanceID;
                this.DataID = DataID;
                this.ProjectCode = ProjectCode;
                this.DepartmentCode = DepartmentCode;
                this.CTCode = CTCode;
                this.PrjSortCode = PrjSortCode;
                this.UseInstanceText = UseInstanceText;

                string name = ProjectCode;
                // Looks up the project's display name; if no row is found, the raw project code is
                // used.
                object o = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + EscapeSql(ProjectCode) + "'");
                if (o != null) name = o.ToString();

                string bs = CTCode;
                // Likewise looks up the section name for CTCode, falling back to the code itself.
                o = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + EscapeSql(CTCode) + "'");
                if (o != null) bs = o.ToString();

                // The shared cache entry is overwritten if present and added if not, holding
                // project name plus section name, for example "P1" and "S2" give "P1S2".
                if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE_STRING"))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache["ZLGLMAINTREENODE_STRING"] = name + bs;
                }
                else
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add("ZLGLMAINTREENODE_STRING", name + bs);
                }

                //----关键锁死图形，不然莫名其妙打开了图形造成文件名不相同!----
                CellLoaderUtility.LockChart(this.Cell);

                #region 打开样表
                // Opening the template is the costly path, so it runs only when the requested
                // template differs from the one already loaded. Otherwise the loaded sheets are
                // cleared, and the formula string from the template row is applied again to every
                // sheet.
                if (this.TemplateID != TempleteID)
                {
                    ToolTipUtility.ShowTip("正在打开样表，请稍候...");
                    CellLoaderUtility.OpenTemplate(this.Cell, TempleteID, out this.SheetNames, false);
                    // TemplateID is updated only after the template has opened, so a failed open
                    // leaves the previous id in place.
                    this.TemplateID = TempleteID;
                }
                else
                {
                    ToolTipUtility.ShowTip("正在清理数据，请稍候...");
                    CellLoaderUtility.ClearSheetData(this.Cell.Cell.Sheets);
                    //重写设置公式
                    string sql = "select ID,SHEETID,CROSHSFML from BIZ_CDR_PRJMODE where ID='" + EscapeSql(this.TemplateID) + "'";
                    DataTable dt = DACClient.GetDataTable(sql);
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        MessageBoxs.ShowWarningMessage("改表单没有公式！");
                        CellLoaderUtility.UnLockChart(this.Cell);
                        ToolTipUtility.CloseTip();
                        return;
                    }
                    //获取当前工作表
                    string modeID = dt.Rows[0]["SHEETID"].ToString();
                    string formulaString = dt.Rows[0]["CROSHSFML"].ToString();
                    for (int i = 0; i < this.Cell.Cell.Sheets.Count; i++)
                    {
                        //设置当前工作表公式
                        CellLoaderUtility.SetFormula(this.Cell.Cell.Sheets[i], formulaString);
                    }
                }
                if (DEBUG.DebugMode) DEBUG.Log("准备打开特殊单元格888");
                // Special cells are read on every sheet after the template is opened or cleared,
                // so they are set up again on a fresh or emptied layout.
                for (int i = 0; i < this.Cell.Cell.Sheets.Count; i++)
                {
                    CellLoaderUtility.ReadSpecialCells(this.Cell.Cell.Sheets[i]);
                }
                if (DEBUG.DebugMode) DEBUG.Log("已经打开特殊单元格889");
                // OpenFormat looks up saved formats by UseInstanceID, so it must run after that
                // property is set above and after the sheets exist.
                OpenFormat();
                CellLoaderUtility.UnLockChart(this.Cell);
                ToolTipUtility.CloseTip();
                #endregion
            }
            catch (Exception ex)
            {
                CellLoaderUtility.UnLockChart(this.Cell);
                ToolTipUtility.CloseTip();
                this.ShowWarningMessage(ex.Message);
            }
        }

        /// <summary>
        /// 打开数据
        /// </summary>
        /// <param name="DataID"></param>
        public virtual void OpenSheetData(string DataID)
        {
            // Reads the record row first and takes all editor keys from it: project, department,
            // section, usage instance, template and project sort. If no row is found it warns and
            // returns before showing any tip or locking charts.
            try
            {
                _OpenSucceeded = false;
                #region 获取基本数据
                string sql = "select ID,DATANAME,PRJSORT,PRJMODE,SCPT,OFPRJITEM,OFDEP,CTNUM FROM BIZ_CDR_PRJDATA WHERE ID ='" + EscapeSql(DataID) + "'";
                DataTable dt = DACClient.GetDataTable(sql);
                if (dt.Rows.Count == 0)
                {
                    this.ShowWarningMessage("数据已经以外删除,无法打开!");
                    return;
                }
                ToolTipUtility.ShowTip("正在获取数据，请稍候...");
                DataRow dr = dt.Rows[0];
                // The record's usage instance must still exist. Its MODE value becomes
                // UseInstanceText; if the row is missing, the tip is closed and the method returns
                // before any key is changed or charts are locked.
                sql = @"select BIZ_CDR_PRJMODEUSE.MODE from BIZ_CDR_PRJMODEUSE where id = '" + EscapeSql(dr["SCPT"].ToString()) + "'";
                object mode = DACClient.ExcuteScalar(sql);
                if (mode == null)
                {
                    ToolTipUtility.CloseTip();
                    this.ShowWarningMessage("相关数据已经以外删除,无法打开!");
                    return;
                }
                this.DataID = DataID;
                this.ProjectCode = dr["OFPRJITEM"].ToString();
                this.DepartmentCode = dr["OFDEP"].ToString();
                this.CTCode = dr["CTNUM"].ToString();
                this.UseInstanceID = dr["SCPT"].ToString();
                string templekey = dr["PRJMODE"].ToString();
                this.PrjSortCode = dr["PRJSORT"].ToString();

                // Same name lookups and cache update as in NewSheetData, here based on the keys
                // read from the record.
                string name = ProjectCode;
                object o = DACClient.ExcuteScalar("select prjname from BIZ_CDR_PRJITEM where code = '" + EscapeSql(ProjectCode) + "'");
                if (o != null) name = o.ToString();

                string bs = CTCode;
                o = DACClient.ExcuteScalar("select CTCTENGN from BIZ_MSP_SUBSCT where code = '" + EscapeSql(CTCode) + "'");
                if (o != null) bs = o.ToString();

                if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE_STRING"))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache["ZLGLMAINTREENODE_STRING"] = name + bs;
                }
                else
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add("ZLGLMAINTREENODE_STRING", name + bs);
                }

                CellLoaderUtility.LockChart(this.Cell);
                UseInstanceText = mode.ToString();
                #endregion

                #region 打开模板
                if (DEBUG.DebugMode) DEBUG.Log("准备打开模板001");
                // The template is reopened only when the record uses a different one; otherwise
                // the data is loaded onto the sheets already open.
                if (TemplateID != templekey)
                {
                    ToolTipUtility.ShowTip("正在打开模板样表，请稍候...");
                    CellLoaderUtility.OpenTemplate(this.Cell, templekey, out this.SheetNames, false);
                    TemplateID = templekey;
                }
                if (DEBUG.DebugMode) DEBUG.Log("已经打开模板002");
                #endregion

                #region 打开数据
                if (DEBUG.DebugMode) DEBUG.Log("准备打开数据003");
                ToolTipUtility.ShowTip("正在打开数据，请稍候...");
                // Data goes in after the template and before special cells and formats, so those
                // later steps act on the loaded values.
                CellLoaderUtility.OpenDateToSheet(this.Cell.Cell.Sheets, DataID);
                if (DEBUG.DebugMode) DEBUG.Log("已经打开数据004");
                if (DEBUG.DebugMode) DEBUG.Log("准备打开特殊单元格888");
                ToolTipUtility.ShowTip("正在加载特殊单元格，请稍候...");
                for (int i = 0; i < this.Cell.Cell.Sheets.Count; i++)
                {
                    CellLoaderUtility.ReadSpecialCells(this.Cell.Cell.Sheets[i]);
                }
                if (DEBUG.DebugMode) DEBUG.Log("已经打开特殊单元格889");
                #endregion

                #region 设置样式
                if (DEBUG.DebugMode) DEBUG.Log("准备打开格式005");
                ToolTipUtility.ShowTip("正在设置特殊样式，请稍候...");
                // Saved formats are applied after the data so they are not overwritten by the data
                // load.
                OpenFormat();
                CellLoaderUtility.UnLockChart(this.Cell);
                if (DEBUG.DebugMode) DEBUG.Log("已经打开格式006");
                #endregion

                #region 刷新单元格
                if (DEBUG.DebugMode) DEBUG.Log("准备刷新单元格007");
                ToolTipUtility.ShowTip("正在刷新表格，请稍候...");
                // RefreshCell runs after formats are applied, followed by a repaint of the
                // control.
                CellLoaderUtility.RefreshCell(this.Cell);
                if (DEBUG.DebugMode) DEBUG.Log("已经刷新单元格008");
                #endregion
                this.Cell.Refresh();
                ToolTipUtility.CloseTip();
                _OpenSucceeded = true;
            }
            catch (Exception ex)
            {
                CellLoaderUtility.UnLockChart(this.Cell);
                ToolTipUtility.CloseTip();
                this.ShowWarningMessage(ex.Message);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public override void Save()
        {
            // Hands every key together with all sheets to SaveSheetData; DataID decides which
            // record is written.
            bool Result = CellLoaderUtility.SaveSheetData(this.UseInstanceID, this.TemplateID, this.Cell.Cell.Sheets, this.DataID,
                                                            this.ProjectCode, this.DepartmentCode, this.CTCode, this.PrjSortCode, this.UseInstanceText);
            // The dirty flag is cleared only when the save succeeds.
            if (Result)
            {
                //保存成功
                this._IsDirty = false;
            }
            else
            {
                //保存失败
            }
        }

        /// <summary>
        /// 另存为
        /// </summary>
        public virtual void SaveAs()
        {
            // Changing DataID before saving writes a copy under a new GUID and leaves the stored
            // record untouched; from then on the editor points at the copy.
            this.DataID = Guid.NewGuid().ToString();
            this.Save();
        }

        /// <summary>
        /// 打开表格控件
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.Text = "数据编辑器";
        }

        /// <summary>
        /// 调用消息函数
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // Maps each toolbar and menu tag to its action. Unknown flags do nothing, and the flag
            // is always returned unchanged.
            switch (Message.TypeFlag)
            {
                case "@OK":
                    this.OK_Click();
                    break;
                case "@CANCEL":
                    this.Cancel_Click();
                    break;
                case "@NEW":
                    this.NewSheetData();
                    break;
                case "@SAVE":
                    this.Save();
                    break;
                case "@SAVEAS":
                    this.SaveAs();
                    break;
                case "@RESETFML":
                    this.ReSetFml();
                    break;
                case "@SAVEFORMAT":
                    this.SaveFormat();
                    break;
                case "@NOTSAVEFORMAT":
                    this.NotSaveFormat();
                    break;
                case "@VIEWFORMAT":
                    this.ViewFormat();
                    break;
                case "@NOTVIEWFORMAT":
                    this.NotViewFormat();
                    break;
                case "@SAVEFORMATTOFILE":
                    this.SAVEFORMATTOFILE();
                    break;
            }
            return Message.TypeFlag;
        }

        #region 格式保存

        /// <summary>
        /// GetSelection fills the start row x, start column y, row count rc and column count cc.
        /// For example, a selection starting at row 2, column 3 that spans two rows and two columns
        /// tags (2,3), (2,4), (3,3) and (3,4). Only the active sheet is marked.
        /// </summary>
        void SaveFormat()
        {
            SheetView sv = this.Cell.CellActiveSheet;
            int x = 0, y = 0, rc = 0, cc = 0;
            this.Cell.GetSelection(out x, out y, out rc, out cc);
            for (int i = x; i < x + rc; i++)
            {
                for (int j = y; j < y + cc; j++)
                {
                    cellUtility.AddSheetTagItem(sv, i, j, "@SAVEFORMAT", "1");
                }
            }
        }

        /// <summary>
        /// Same selection walk as SaveFormat, removing the tag from each cell of the active sheet.
        /// </summary>
        void NotSaveFormat()
        {
            SheetView sv = this.Cell.CellActiveSheet;
            int x = 0, y = 0, rc = 0, cc = 0;
            this.Cell.GetSelection(out x, out y, out rc, out cc);
            for (int i = x; i < x + rc; i++)
            {
                for (int j = y; j < y + cc; j++)
                {
                    cellUtility.RemoveSheetTagItem(sv, i, j, "@SAVEFORMAT");
                }
            }
        }

        /// <summary>
        /// Puts back the colors captured by the last ViewFormat. The keys are copied to an array
        /// before the loop so the dictionary is only read while colors are assigned. The dictionary
        /// is kept, so calling this twice restores the same colors again.
        /// </summary>
        void NotViewFormat()
        {
            if (colors == null) return;
            SheetView sv = this.Cell.CellActiveSheet;
            CellLoaderUtility.NotInitFinished(sv);
            Cell[] keys = new Cell[colors.Keys.Count];
            colors.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i].BackColor = colors[keys[i]];
            }
            _Highlighted = false;
            CellLoaderUtility.InitFinished(sv);
        }

        /// <summary>
        /// For every tagged cell on the active sheet, records its current back color in a new
        /// dictionary before painting it light blue, which lets NotViewFormat undo the highlight. A
        /// previous snapshot is replaced.
        /// </summary>
        void ViewFormat()
        {
            if (_Highlighted) NotViewFormat();
            SheetView sv = this.Cell.CellActiveSheet;
            CellLoaderUtility.NotInitFinished(sv);
            TagerStruct[] tags = cellUtility.GetSheeTagItems(sv, "@SAVEFORMAT");
            colors = new Dictionary<Cell, System.Drawing.Color>();
            for (int i = 0; i < tags.Length; i++)
            {
                TagerStruct tag = tags[i];
                int x = tag.X;
                int y = tag.Y;
                colors.Add(sv.Cells[x, y], sv.Cells[x, y].BackColor);
                sv.Cells[x, y].BackColor = System.Drawing.Color.LightBlue;
            }
            _Highlighted = true;
            CellLoaderUtility.InitFinished(sv);
        }
        #endregion

        #region 格式保存
        /// <summary>
        /// 获取基本格式结构
        /// </summary>
        /// <returns></returns>
        public DataSet GetFormatStruct()
        {
            // Defines the one-table shape that SAVEFORMATTOFILE fills and OpenFormat reads.
            // DeSerialize keeps only data that fits columns already defined, so adding a stored
            // field means adding its column here.
            DataSet ds = new DataSet("CELLFORMAT");
            DataTable dt = new DataTable("CELLS");
            dt.Columns.Add(new DataColumn("MODEID", typeof(string)));
            dt.Columns.Add(new DataColumn("INSID", typeof(string)));
            dt.Columns.Add(new DataColumn("SHEETID", typeof(string)));
            dt.Columns.Add(new DataColumn("X", typeof(int)));
            dt.Columns.Add(new DataColumn("Y", typeof(int)));
            dt.Columns.Add(new DataColumn("FONTNAME", typeof(string)));
            dt.Columns.Add(new DataColumn("FONTSIZE", typeof(float)));
            dt.Columns.Add(new DataColumn("FONTSTYLE", typeof(int)));
            dt.Columns.Add(new DataColumn("H", typeof(int)));
            dt.Columns.Add(new DataColumn("V", typeof(int)));
            dt.Columns.Add(new DataColumn("CELLTYPE", typeof(string)));
            dt.Columns.Add(new DataColumn("C1", typeof(string)));
            dt.Columns.Add(new DataColumn("C2", typeof(string)));
            dt.Columns.Add(new DataColumn("C3", typeof(string)));
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string Serialize(DataSet d)
        {
            // Writes the DataSet as XML without an inline schema, then turns the UTF-8 bytes into
            // a string; any failure gives an empty string.
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                d.WriteXml(ms, XmlWriteMode.IgnoreSchema);
                byte[] data = ms.ToArray();
                ms.Close();
                return System.Text.Encoding.UTF8.GetString(data);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static DataSet DeSerialize(DataSet d, string xml)
        {
            // Reads XML into the given DataSet and ignores any inline schema, so rows only fill
            // the columns that already exist. Returns that same DataSet, or null on failure.
            try
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(xml);
                System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
                d.ReadXml(ms, XmlReadMode.IgnoreSchema);
                ms.Close();
                return d;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Collects a row for every tagged cell on every sheet, covering font name, size, style and
        /// both alignments stored as ints. All rows are saved as one XML text in the TREETAGERS
        /// field of the usage instance row, and that text replaces whatever was stored before.
        /// </summary>
        void SAVEFORMATTOFILE()
        {
            DataSet ds = GetFormatStruct();
            for (int i = 0; i < this.Cell.Cell.Sheets.Count; i++)
            {
                SheetView sv = this.Cell.Cell.Sheets[i];
                // The sheet id is read from the tag at cell (0,0). Sheets without one are skipped,
                // because OpenFormat finds sheets by that id.
                string sheetid = cellUtility.GetSheetTagItem(sv, 0, 0, "@SheetID").Content;
                if (string.IsNullOrEmpty(sheetid))
                {
                    continue;
                }
                TagerStruct[] tags = cellUtility.GetSheeTagItems(sv, "@SAVEFORMAT");
                if (colors == null) colors = new Dictionary<Cell, System.Drawing.Color>();
                for (int j = 0; j < tags.Length; j++)
                {
                    #region 获取数据
                    TagerStruct tag = tags[j];
                    int x = tag.X;
                    int y = tag.Y;
                    // Cells whose Font is null are left out, so reopening leaves them with
                    // whatever font they then have.
                    if (sv.Cells[x, y].Font == null)
                    {
                        continue;
                    }
                    System.Drawing.Font f = sv.Cells[x, y].Font;
                    string fontname = f.Name;
                    string fontsize = f.Size.ToString();
                    // FontStyle is a flags enum stored as its int, for example Bold (1) plus
                    // Italic (2) is saved as 3.
                    string fontstyle = ((int)f.Style).ToString();
                    #endregion

                    #region 保存数据
                    DataRow dr = ds.Tables[0].NewRow();
                    dr["MODEID"] = TemplateID;
                    dr["INSID"] = UseInstanceID;
                    dr["SHEETID"] = sheetid;
                    dr["X"] = x;
                    dr["Y"] = y;
                    dr["FONTNAME"] = fontname;
                    dr["FONTSIZE"] = fontsize;
                    dr["FONTSTYLE"] = fontstyle;
                    dr["H"] = (int)sv.Cells[x, y].HorizontalAlignment;
                    dr["V"] = (int)sv.Cells[x, y].VerticalAlignment;
                    ds.Tables[0].Rows.Add(dr);
                    #endregion

                }
            }
            ds.AcceptChanges();
            string savedata = Serialize(ds);
            int r = Cyroto.Client.BizUIS.Classes.DataUtility.SaveTextData("BIZ_CDR_PRJMODEUSE", "ID", this.UseInstanceID, "TREETAGERS", savedata, 10240);
            // A result of -1 is the only value treated as a failed save.
            if (r == -1)
            {
                MessageBoxs.ShowWarningMessage("保存失败！");
            }
            else
            {
                MessageBoxs.ShowInfoMessage("保存成功！");
            }
        }



        /// <summary>
        /// Reverses SAVEFORMATTOFILE. It returns at once when the usage instance has no stored text
        /// or the text is empty; otherwise each row finds its sheet by SHEETID and sets a new Font
        /// and both alignments on cell (X,Y). For example, FONTSTYLE 3 casts back to Bold plus
        /// Italic.
        /// </summary>
        void OpenFormat()
        {
            if (!Cyroto.Client.BizUIS.Classes.DataUtility.HaveTxtFile("BIZ_CDR_PRJMODEUSE", "TREETAGERS", UseInstanceID)) return;
            string result = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("BIZ_CDR_PRJMODEUSE", "ID", this.UseInstanceID, "TREETAGERS", 10240);
            if (string.IsNullOrEmpty(result))
            {
                return;
            }
            DataSet ds = GetFormatStruct();
            ds = DeSerialize(ds, result);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = ds.Tables[0].Rows[i];
                string sheetid = dr["SHEETID"].ToString();
                int x = int.Parse(dr["X"].ToString());
                int y = int.Parse(dr["Y"].ToString());
                string fontname = dr["FONTNAME"].ToString();
                float fontsize = float.Parse(dr["FONTSIZE"].ToString());
                int fontstyle = int.Parse(dr["FONTSTYLE"].ToString());
                int h = int.Parse(dr["H"].ToString());
                int v = int.Parse(dr["V"].ToString());
                SheetView sv = CellLoaderUtility.GetSheet(Cell.Cell.Sheets, sheetid);
                // A new Font object is built for each stored row.
                System.Drawing.Font f = new System.Drawing.Font(fontname, fontsize, (System.Drawing.FontStyle)fontstyle);
                sv.Cells[x, y].Font = f;
                sv.Cells[x, y].HorizontalAlignment = (CellHorizontalAlignment)h;
                sv.Cells[x, y].VerticalAlignment = (CellVerticalAlignment)v;

            }
        }


        /// <summary>
        /// Reapplies the template's formula string to the active sheet only, unlike NewSheetData,
        /// which sets it on every sheet.
        /// </summary>
        private void ReSetFml()
        {
            CellLoaderUtility.LockChart(this.Cell);
            //重写设置公式
            string sql = "select ID,SHEETID,CROSHSFML from BIZ_CDR_PRJMODE where ID='" + EscapeSql(this.TemplateID) + "'";
            DataTable dt = DACClient.GetDataTable(sql);
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBoxs.ShowWarningMessage("改表单没有公式！");
                CellLoaderUtility.UnLockChart(this.Cell);
                return;
            }
            //获取当前工作表
            string modeID = dt.Rows[0]["SHEETID"].ToString();
            string formulaString = dt.Rows[0]["CROSHSFML"].ToString();
            CellLoaderUtility.SetFormula(this.Cell.Cell.ActiveSheet, formulaString);
            CellLoaderUtility.UnLockChart(this.Cell);
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// Disposes designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: font-based scaling and a default size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DataEditor";
            this.Size = new System.Drawing.Size(521, 306);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
