/*
 * Builds a data-management screen. LoadUI creates the left, middle and right panels, fills them
 * with the project tree, the record grid and the template and form trees, then docks the two side
 * panels through DockManager. A grid double-click becomes an "@OPENDATA" message that
 * InvokeMessage passes to Excute, and OpenData reads the record's mode to pick the ordinary or the
 * super viewer. ExportData rereads every record that matches allWhere and order, turns reference,
 * boolean and date codes into display text, and reapplies the grid's sort. It then shows the
 * result in a SheetControl with measured column widths and internal columns hidden. Tree loading
 * wires up drag-and-drop, a permission check before each node refresh, and handlers that index
 * form and template nodes by their Selection ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using Cyroto.Bases;
using Cyroto.Bases.ControlBases;
using Cyroto.Bases.ClassBases;
using Cyroto.Interfaces;

using Cyroto.Client;
using Cyroto.Client.Resources;
using Cyroto.Client.BizUIS;

using ContextCache = Cyroto.Common.ContextCache;

using IS.VELVETO.WinUI.DataExpress;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.Docking;

using FarPoint.Win.Spread;

namespace Cyroto.Projects.RailWay
{
    public partial class DataManager : ControlStandard
    {
        #region 变量
        protected ContextMenuStrip LeftConMenu = new ContextMenuStrip();
        protected ContextMenuStrip RightTemplateConMenu = new ContextMenuStrip();
        protected ContextMenuStrip SheetConMenu = new ContextMenuStrip();
        protected ContextMenuStrip MiddleConMenu = new ContextMenuStrip();
        /// <summary>
        /// Left project tree. LoadAuthTree fills it from the cache with permission filtering, and
        /// LoadControl docks it to fill LeftPanel.
        /// </summary>
        protected TreeView MainListTree = new TreeView();
        /// <summary>
        /// Shown on the first tab of the right panel, "模板列表". Its nodes are indexed in ModuleTree
        /// as TemplateTreeClass adds them.
        /// </summary>
        protected TreeView TemplateTree = new TreeView();
        /// <summary>
        /// Shown on the second tab of the right panel, "表单列表". Its nodes are indexed in
        /// SheetDicTree as SheetTreeClass adds them.
        /// </summary>
        protected TreeView SheetTree = new TreeView();
        /// <summary>
        /// Supplies the ItemDrag, DragEnter and DragDrop handlers that LoadTree attaches to
        /// MainListTree.
        /// </summary>
        protected ExcuteInvoke inv = new ExcuteInvoke();
        protected string CopyDataID = "";
        protected string CopiedGridDataID = "";//复制了插入数据的过程时间保存ID               

        /// <summary>
        /// Maps the Selection ID of each template-tree node to that node. A later node with the
        /// same ID replaces the earlier one, and Remove events never take entries out.
        /// </summary>
        public Dictionary<string, TreeNode> ModuleTree = new Dictionary<string, TreeNode>();
        /// <summary>
        /// Maps the Selection ID of each form-tree node to that node, with the same
        /// replace-on-duplicate rule as ModuleTree.
        /// </summary>
        public Dictionary<string, TreeNode> SheetDicTree = new Dictionary<string, TreeNode>();

        private int iPage = 0;
        private int nPage = 0;

        private ToolStripMenuItem CopyUseCaseItem = new ToolStripMenuItem("复制实例");
        private ToolStripMenuItem PasteUseCaseItem = new ToolStripMenuItem("粘贴实例");

        private string CopiedUseCaseID = "";
        #endregion

        public DataManager()
        {

            InitializeComponent();

            Load += new EventHandler(DataManager_Load);
        }

        private void DataManager_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Loaded lazily: the first read calls BizCommon.GetGridViewSet and keeps the result in
        /// _GridViewSet. Setting it to null makes the next read fetch again.
        /// </summary>
        protected virtual DataSet GridViewSet
        {
            get
            {
                if (_GridViewSet == null)
                {
                    _GridViewSet = BizCommon.GetGridViewSet();
                }
                return _GridViewSet;
            }
            set
            {
                _GridViewSet = value;
            }
        }
        public override object InvokeMessage(CyrotoMessage Message)
        {
            Excute(Message.TypeFlag);
            return Message.TypeFlag;
        }
        protected virtual void ExportData()
        {
            ToolStripProgressBar ProBar;
            // The progress bar is shared through the context cache under "IDE_MAINPROGRESSBAR".
            // Each stage below moves it forward, and it is reset to 0 once the export finishes or
            // fails.
            ProBar = (ToolStripProgressBar)(ContextCache.Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar);
            try
            {
                ProBar.Maximum = 100;
                // Snapshot of the grid's columns: field name, caption, visible position, sort
                // position and sort direction. It later sets the column order and the sort of the
                // export.
                DataTable dtSchema = new DataTable();
                dtSchema.Columns.Add(new DataColumn("COLNAME", typeof(string)));
                dtSchema.Columns.Add(new DataColumn("DESC", typeof(string)));
                dtSchema.Columns.Add(new DataColumn("INDEX", typeof(int)));
                dtSchema.Columns.Add(new DataColumn("SORTINDEX", typeof(int)));
                dtSchema.Columns.Add(new DataColumn("SORTORDER", typeof(string)));
                Boolean blnAuth = false;
                for (int i = 0; i < gridView1.Columns.Count; i++)
                {
                    DataRow drSchma = dtSchema.NewRow();
                    drSchma["COLNAME"] = gridView1.Columns[i].FieldName;
                    drSchma["DESC"] = gridView1.Columns[i].Caption;
                    drSchma["INDEX"] = gridView1.Columns[i].VisibleIndex;
                    drSchma["SORTINDEX"] = gridView1.Columns[i].SortIndex;
                    drSchma["SORTORDER"] = gridView1.Columns[i].SortOrder;
                    dtSchema.Rows.Add(drSchma);
                }
                ProBar.Value = 10;
                // Uses allWhere and the screen-wide order rather than where. The "@FIELD" token is
                // passed unchanged to OpenAllDataNotBind.
                string sql = "select @FIELD from BIZ_CDR_PRJDATA where " + allWhere  + " " + order;
                DataSet ds = OpenAllDataNotBind(sql);
                DataTable dt = ds.Tables[0];
                ProBar.Value = 40;
                DataTable dtExport = new DataTable();
                // Export columns are created in ascending visible-index order. All are typed
                // string so display text can replace stored codes in the same cell.
                DataRow[] drs = dtSchema.Select("", "INDEX");
                for (int i = 0; i < drs.Length; i++)
                {
                    DataColumn dc = new DataColumn(drs[i]["COLNAME"].ToString(), typeof(string));
                    dc.Caption = drs[i]["DESC"].ToString();
                    dtExport.Columns.Add(dc);
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dtExport.NewRow();
                    DataRow drData = dt.Rows[i];
                    for (int j = 0; j < dtExport.Columns.Count; j++)
                    {
                        string strColName = dtExport.Columns[j].ColumnName;
                        // A grid column that the query did not return stays empty in the export.
                        if (!dt.Columns.Contains(strColName))
                        {
                            continue;
                        }
                        string Value = drData[strColName].ToString();
                        // The raw value is written first, so it stays in the cell if a lookup
                        // below throws or the display type needs no conversion.
                        dr[strColName] = Value;
                        try
                        {
                            string TableName = dt.TableName;
                            string sKeyColumnName = strColName;
                            // Two cache keys are built here. For table T, column C and value 5,
                            // sKey is "T_C_5", used for looked-up text, and sKeyRef is "T_C_REF",
                            // used for the column's reference type.
                            string sKey = TableName + "_" + sKeyColumnName + "_" + Value;
                            string sKeyRef = TableName + "_" + sKeyColumnName + "_REF";
                            string sKeyDispType = BizCommon.GetColDispType(TableName, sKeyColumnName);
                            #region 特殊城市显示
                            // Every display type other than PICTURE, BOOL and DATE is treated as
                            // possibly reference-coded. PICTURE columns keep their raw text.
                            if (sKeyDispType != "PICTURE" && sKeyDispType != "BOOL" && sKeyDispType != "DATE")
                            {
                                // The reference type is worked out once per table and column and
                                // kept in the shared cache, so later rows and later exports skip
                                // the lookup.
                                if (!ContextCache.Cache.CustomCache.ContainsKey(sKeyRef))
                                {
                                    BizCommon.RefType RefTypeObj = BizCommon.GetRefType(TableName, sKeyColumnName);
                                    ContextCache.Cache.CustomCache.Add(sKeyRef, RefTypeObj);
                                }
                                BizCommon.RefType refType = (BizCommon.RefType)ContextCache.Cache.CustomCache[sKeyRef];
                                if (refType != BizCommon.RefType.None_Ref)
                                {
                                    // Cached text under sKey is used when present. Otherwise
                                    // GetTextFromValue converts the stored value, and its result
                                    // is not added to the cache here.
                                    if (!ContextCache.Cache.CustomCache.ContainsKey(sKey))
                                    {
                                        string sText = BizCommon.GetTextFromValue(TableName, sKeyColumnName, Value);
                                        dr[sKeyColumnName] = sText;
                                    }
                                    else
                                    {
                                        string sText = ContextCache.Cache.CustomCache[sKey].ToString();
                                        dr[sKeyColumnName] = sText;
                                    }
                                }
                            #endregion
                            }
                            else if (sKeyDispType == "BOOL")
                            {
                                // Only the exact text "1" shows as 是. Anything else, including an
                                // empty value or "0", shows as 否.
                                if (Value.ToString() == "1")
                                {
                                    dr[sKeyColumnName] = "是";
                                }
                                else
                                {
                                    dr[sKeyColumnName] = "否";
                                }
                            }
                            else if (sKeyDispType == "DATE")
                            {
                                try
                                {
                                    // An empty date becomes DBNull. A value that does not parse is
                                    // swallowed by the inner catch and keeps its raw text.
                                    // ToShortDateString formats with the current culture.
                                    if (!String.IsNullOrEmpty(Value))
                                    {
                                        dr[strColName] = DateTime.Parse(Value).ToShortDateString();

                                    }
                                    else
                                    {
                                        dr[strColName] = DBNull.Value;
                                    }
                                   
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    dtExport.Rows.Add(dr);
                }
                ProBar.Value = 50;
                #region 排序
                //修改排序
                DataTable dtExportSort = null;
                // Sorted columns are the schema rows whose SORTINDEX is not -1. Only the first row
                // returned, which follows the grid's column collection order, decides the export
                // order.
                DataRow[] drsSort = dtSchema.Select("SORTINDEX <> -1");
                if (drsSort.Length == 0)
                {
                    dtExportSort = dtExport;
                }
                else
                {
                    string strOrder = "";

                    string ColName = drsSort[0]["COLNAME"].ToString();
                    string SortOrder = drsSort[0]["SORTORDER"].ToString();
                    // Example: a grid column DATANAME sorted descending gives "DATANAME DESC". If
                    // the direction matches neither value, strOrder stays empty and Select keeps
                    // the rows in load order.
                    if (SortOrder.ToLower() == ColumnSortOrder.Ascending.ToString().ToLower())
                    {
                        strOrder = ColName + " ASC";
                    }
                    else if (SortOrder.ToLower() == ColumnSortOrder.Descending.ToString().ToLower())
                    {
                        strOrder = ColName + " DESC";
                    }
                    // The sort runs on string columns, so values compare as text. For example,
                    // "10" comes before "9" in ascending order.
                    DataRow[] drsExportSort = dtExport.Select("", strOrder);
                    // Clone copies only the columns. ImportRow then adds the rows in sorted order,
                    // so the sheet is bound to a table whose row order is the export order.
                    dtExportSort = dtExport.Clone();
                    for (int i = 0; i < drsExportSort.Length; i++)
                    {
                        dtExportSort.ImportRow(drsExportSort[i]);
                    }
                }
                #endregion
                ProBar.Value = 60;
                SheetControl ctl = new SheetControl();
                // Attached before BindData so ctl_DataBinding runs while rows are bound and can
                // colour them.
                ctl.DataBinding += new DataBindingHandler(ctl_DataBinding);
                ProBar.Value = 80;
                ctl.BindData(dtExportSort);
                ProBar.Value = 90;
                // Each width is the caption's measured width in 宋体 10pt plus 16 pixels of padding.
                // A caption that measures 60 gives a column 76 wide.
                for (int i = 0; i < dtExportSort.Columns.Count; i++)
                {
                    string strCaption = dtExportSort.Columns[i].Caption;
                    float strWidth;
                    using (Graphics g = ctl.Cell.CreateGraphics())
                    using (System.Drawing.Font f = new System.Drawing.Font("宋体", 10.0000F))
                    {
                        strWidth = ComputeOneWidth(strCaption, g, f);//计算后相应设置
                    }
                    strWidth = strWidth + 16;
                    ctl.Cell.CellActiveSheet.Columns[i].Width = strWidth;
                }
                ProBar.Value = 90;
                // ID, DELEGATEDATE, PRJMODE, NEWDATE and SCPT stay in the bound data but are
                // hidden in the sheet. FindColumn returns -1 when a column is absent, and that
                // column is skipped.
                int index = ctl.FindColumn("ID");
                if (index != -1)
                {
                    ctl.Cell.CellActiveSheet.Columns[index].Visible = false;
                }
                index = ctl.FindColumn("DELEGATEDATE");
                if (index != -1)
                {
                    ctl.Cell.CellActiveSheet.Columns[index].Visible = false;
                }
                //验收资料列单独导出
                if (gridView1.Columns.ColumnByFieldName("PRJSORT") != null)
                {
                }
                index = ctl.FindColumn("PRJMODE");
                if (index != -1)
                {
                    ctl.Cell.CellActiveSheet.Columns[index].Visible = false;
                }
                index = ctl.FindColumn("NEWDATE");
                if (index != -1)
                {
                    ctl.Cell.CellActiveSheet.Columns[index].Visible = false;
                }
                index = ctl.FindColumn("SCPT");
                if (index != -1)
                {
                    ctl.Cell.CellActiveSheet.Columns[index].Visible = false;
                }
                ProBar.Value = 100;
                // Centres every cell of the used range, both horizontally and vertically, before
                // the sheet is shown.
                ctl.Cell.CellActiveSheet.Cells[0, 0, ctl.Cell.CellActiveSheet.RowCount - 1, ctl.Cell.CellActiveSheet.ColumnCount - 1].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                ctl.Cell.CellActiveSheet.Cells[0, 0, ctl.Cell.CellActiveSheet.RowCount - 1, ctl.Cell.CellActiveSheet.ColumnCount - 1].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
                 ctl.Show();
                if (blnAuth)
                    {
                        for (int i = 1; i < 13; i++)
                        {
                            ctl.Cell.CellActiveSheet.Columns[i].Visible = false;
                        }
                    }
            }
            catch (Exception eEx)
            {
                MessageBoxs.ShowWarningMessage(eEx.Message);
            }

            // Runs after the try block whether the export succeeded or an exception was reported.
            ProBar.Value = 0;
        }
        #region 判断工程模块是否显示 true 普通用户 false 工程质量管理人员
        /// <summary>
        /// Returns true only when a record with this ID exists and its PRJMODE is one of the listed
        /// mode IDs. A null ID is treated as empty, single quotes are doubled, and a null table or
        /// any exception gives false.
        /// </summary>
        private Boolean PrjModeId(string PrjdataId)
        {
            try
            {
                string sql = "SELECT  id   FROM   BIZ_CDR_PRJDATA where id = '" + (PrjdataId ?? "").Replace("'", "''") + "'and (  prjmode = '3ce24a14-d9ab-4535-94db-3869ff89313e' or prjmode = '64b3b18b-b7c9-489e-b376-8fc0dfc444de'  or prjmode = '72d8b1c3-950b-43bf-9a69-02e44d84e21e'  or prjmode = 'ff97e4d6-02f1-4a89-b7c6-698651f0cf9a'  or prjmode = '5098b439-ee3b-4ef3-a452-0e039f458353'  or prjmode = '28e7f274-0d3d-439c-ba8a-4d33bbc46486'  or prjmode = '5bcfea34-48d6-45b7-ba75-d54313ad66f8'  or prjmode = '6c569398-1ae4-4b95-a534-c9a8e5f41144' )";
                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
                if (dt == null) return false;
                if (dt.Rows.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// Rows whose ISCORRECT text is not exactly 是 get a red background, including empty values.
        /// The exported table needs an ISCORRECT column, since the row indexer is read without a
        /// check.
        /// </summary>
        private void ctl_DataBinding(object sender, BindArgs e)
        {
            SheetView Sheet = e.Sheet;
            DataRow dr = e.r;
            string IsCorrect = dr["ISCORRECT"].ToString();
            if (IsCorrect != "是")
            {
                Sheet.Rows[e.RowIndex].BackColor = Color.Red;
            }
        }

        /// <summary>
        /// Spaces are replaced by "A" before measuring, so each space is counted as the width of a
        /// letter. The result is in the units of the given Graphics.
        /// </summary>
        private float ComputeOneWidth(string str, Graphics g, Font f)
        {
            str = str.Replace(" ", "A");
            SizeF v = g.MeasureString(str, f);
            return v.Width;

        }
        /// <summary>
        /// Clears the grid's data source so no records show. It does nothing when the grid is
        /// already unbound.
        /// </summary>
        protected virtual void SetNoAuth()
        {
            if (gridControl1.DataSource != null)
            {
                gridControl1.DataSource = null;
            }
        }
        /// <summary>
        /// The base UI loads first. LoadControl must run before docking because it creates
        /// LeftPanel, RightPanel and MiddlePanel. Each docking step has its own try, so a failure
        /// on one side does not stop the other.
        /// </summary>
        protected override void LoadUI()
        {
            base.LoadUI();
            LoadControl();
            ImageList ico = new ImageList();
            ico.ImageSize = new Size(16, 16);
            ico.TransparentColor = Color.White;
            ico.ColorDepth = ColorDepth.Depth24Bit;
            ico.Images.Add(IcoResource.Tools);
            try
            {
                string RIGHTMAINPANELNAME = BizCommon.GetAppValue("@RIGHTMAINPANELNAME");
                // When the app setting is empty, the panel falls back to the default title 表单模板.
                // The left panel below does the same with 工程列表.
                if (RIGHTMAINPANELNAME == "")
                {
                    RIGHTMAINPANELNAME = "表单模板";
                }
                Content RMainContent = DockManager.Contents.Add(RightPanel, RIGHTMAINPANELNAME,
                ico, 0);
                WindowContent RMainWindowContent = DockManager.AddContentWithState(RMainContent,
                    State.DockRight);
                RMainContent.CloseButton = false;
                DockManager.BringAutoHideIntoView(RMainContent);
            }
            catch
            {
            }
            try
            {
                string LEFTMAINPANELNAME = BizCommon.GetAppValue("@LEFTMAINPANELNAME");
                if (LEFTMAINPANELNAME == "")
                {
                    LEFTMAINPANELNAME = "工程列表";
                }
                Content LeftMainContent = DockManager.Contents.Add(LeftPanel, LEFTMAINPANELNAME,
                ico, 0);
                WindowContent LeftMainWindowContent = DockManager.AddContentWithState(LeftMainContent,
                    State.DockLeft);
                LeftMainContent.CloseButton = false;
                // The docked left panel takes its size from LeftPanel, which LoadControl set to
                // 250 wide.
                LeftMainContent.DisplaySize = LeftPanel.Size;
                DockManager.BringAutoHideIntoView(LeftMainContent);
                DockManager.ShowAllContents();
            }
            catch
            {
            }
            try
            {
                // Fill docking is set again and the panel brought to front after the side panels
                // dock, so the grid panel takes whatever space is left.
                MiddlePanel.Dock = DockStyle.Fill;
                MiddlePanel.BringToFront();

            }
            catch
            {
            }

        }

        #region 加载空间 控件
        /// <summary>
        /// Windows Forms lays out docked controls from the back of the z-order to the front.
        /// BringToFront on each splitter places it against the panel added just before it, and
        /// BringToFront on the fill panel lets it take the remaining space last.
        /// </summary>
        private void LoadControl()
        {
            /*---创建左面板---*/
            LeftPanel = new Panel();
            LeftPanel.Dock = DockStyle.Left;
            LeftPanel.Width = 250;
            Panel_Main.Controls.Add(LeftPanel);
            //创建分割
            Splitter spl = new Splitter();
            spl.Dock = DockStyle.Left;
            Panel_Main.Controls.Add(spl);
            spl.BringToFront();

            /*---创建右面板---*/
            RightPanel = new Panel();
            RightPanel.Dock = DockStyle.Right;
            Panel_Main.Controls.Add(RightPanel);
            //创建分割
            spl = new Splitter();
            spl.Dock = DockStyle.Right;
            Panel_Main.Controls.Add(spl);
            spl.BringToFront();
            /*---创建中间面板---*/
            MiddlePanel = new Panel();
            MiddlePanel.Dock = DockStyle.Fill;
            Panel_Main.Controls.Add(MiddlePanel);
            MiddlePanel.BringToFront();
            /*--------------------创建表单数据空间--------------------*/
            #region  创建表单数据表格
            gridControl1 = new GridControl();
            gridView1 = new GridView();
            gridControl1.EmbeddedNavigator.Buttons.Append.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.Edit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.Remove.Visible = false;
            gridControl1.EmbeddedNavigator.Name = "";
            gridControl1.Location = new System.Drawing.Point(0, 0);
            gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size(548, 379);
            gridControl1.TabIndex = 0;
            gridControl1.Text = "gridControl1";
            gridControl1.Dock = DockStyle.Fill;
            gridControl1.UseEmbeddedNavigator = true;
            gridControl1.DoubleClick += new EventHandler(gridControl1_DoubleClick);
            // 
            // gridView1
            // 
            gridView1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
            gridView1.Name = "gridView1";
            // Allows several rows to be selected at once. OpenData still uses only the focused
            // row.
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsView.ShowFooter = true;
            gridView1.PaintStyleName = "WindowsXP";
            gridView1.RowHeight = 25;
            gridView1.UserColumnFilter = null;
            #endregion
            /*--------------------创建工程列表树形菜单--------------------*/
            MainListTree.Dock = DockStyle.Fill;
            LeftPanel.Controls.Add(MainListTree);
            /*--------------------创建模板选择--------------------*/
            TabControl tabRight = new TabControl();
            tabRight.Dock = DockStyle.Fill;
            tabRight.TabPages.Add("模板列表");
            tabRight.TabPages.Add("表单列表");
           
            TemplateTree.Dock = DockStyle.Fill;
            SheetTree.Dock = DockStyle.Fill;
            tabRight.TabPages[0].Controls.Add(TemplateTree);
            tabRight.TabPages[1].Controls.Add(SheetTree);
            RightPanel.Controls.Add(tabRight);
            MiddlePanel.Controls.Add(gridControl1);
            //加载工程资源表和表单模板的列表
            LoadTree();
        }
        #endregion
        protected virtual void gridControl1_DoubleClick(object sender, EventArgs e)
        {
            CyrotoMessage Message;
            Message = new CyrotoMessage();
            Message.TypeFlag = "@OPENDATA";
            this.InvokeMessage(Message);
        }
        protected virtual void OpenData()
        {
            try
            {
                //鼠标在行上面进行打开  但是鼠标在空白处得到是最近打开的行
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo Hit = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
                // Uses the current mouse position: a click outside the rows area, on the group
                // panel, a group column or the column header opens nothing.
                if (!Hit.IsValid || Hit.InGroupPanel || Hit.InGroupColumn || Hit.InColumnPanel) return;

                int RowIndex = gridView1.FocusedRowHandle;
                // A focused row handle of -1 or lower opens nothing.
                if (RowIndex > -1)
                {
                    string strID = gridView1.GetDataRow(RowIndex)["ID"].ToString();
                    // The record is read again by ID, with quotes doubled, so a row deleted since
                    // the grid loaded gives a warning instead of opening.
                    string sql = "select ID,DATANAME,PRJSORT,PRJMODE,SCPT,OFPRJITEM,OFDEP,CTNUM FROM BIZ_CDR_PRJDATA WHERE ID ='" + strID.Replace("'", "''") + "'";
                    DataTable dt = DACClient.GetDataTable(sql);
                    if (dt.Rows.Count == 0)
                    {
                        ShowWarningMessage("数据已经以外删除,无法打开!");
                        return; 
                    }
                    //SCPT这个字段用来标示是否增加了附件
                    DataRow drPrjData = dt.Rows[0];
                    string PrjModeid = drPrjData["PRJMODE"].ToString();
                    string scpt = drPrjData["SCPT"].ToString();

                    string sqlPrjMode = " select VIEWDLL, VIEWCLASS,VIEWTYPE from BIZ_CDR_PRJMODE where ID = '" + PrjModeid.Replace("'", "''") + "'";
                    dt = Cyroto.Services.Agent.CallService("CYROTO.BO.BoBase.dll", "GetDataTable", sqlPrjMode) as DataTable;
                    if (dt.Rows.Count == 0)
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("相关数据已经意外删除，无法打开表格！");
                        return;
                    }
                    string VIEWTYPE = dt.Rows[0]["VIEWTYPE"].ToString();
                    // The choice of viewer: the ordinary viewer opens only when VIEWTYPE is not
                    // "1" and no binary CONTENT is stored. For example, VIEWTYPE "0" with no
                    // content opens OpenData, while VIEWTYPE "0" with stored content, or any
                    // record with VIEWTYPE "1", opens OpenSuperData.
                    bool blnexist = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("BIZ_CDR_PRJDATA", "CONTENT", strID);

                    if (VIEWTYPE != "1" && !blnexist)
                    {
                        Cyroto.Projects.RailwayCell.CellLoaderUtility.OpenData(strID);
                    }
                    else
                    {
                        Cyroto.Projects.RailwayCell.CellLoaderUtility.OpenSuperData(strID);
                    }

                }
            }
            catch (Exception eEx)
            {
                MessageBoxs.ShowWarningMessage(eEx.Message);
            }
        }

        protected override void LoadMenu()
        {
            base.LoadMenu();
            LoadMainMenu();
        }
        /// <summary>
        /// UpdateModel and UpdateFormula run before any tree loads. The form and template handlers
        /// are subscribed before GetSheetTree and GetRightTree, so nodes added during loading are
        /// indexed. Any exception is shown as a warning.
        /// </summary>
        public virtual void LoadTree()
        {
            try
            {
                UpdateModel();
                UpdateFormula();
                MainListTree.ImageList = null;
                BizUIS biz = new BizUIS();
                LeftBizLoadTree = biz;
                biz.IsFilterNode = true;
                LoadAuthTree(biz);
                TemplateTree.AllowDrop = true;
                MainListTree.AllowDrop = true;
                gridControl1.ContextMenuStrip = MiddleConMenu;
                this.Disposed += frmMain_Disposed;
                //MainListTree拖放 
                MainListTree.ItemDrag += new ItemDragEventHandler(inv.TreeView_ItemDrags);
                MainListTree.DragEnter += new DragEventHandler(inv.TreeView_DragEnters);
                MainListTree.DragDrop += new DragEventHandler(inv.TreeView_DragDrops);
                // Two DragEnter and two DragDrop handlers from inv are attached, and they run in
                // the order they are subscribed.
                MainListTree.DragEnter += new DragEventHandler(inv.TreeView_DragEnter);
                MainListTree.DragDrop += new DragEventHandler(inv.TreeView_DragDrop);
                MainListTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
                SheetTreeClass sheetTreeClass = new SheetTreeClass();
                sheetTreeClass.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(Sheet_TreeNodesAddedRemoved);
                sheetTreeClass.GetSheetTree(SheetTree);
                TemplateTreeClass Template = new TemplateTreeClass();
                Template.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(Module_TreeNodesAddedRemoved);
                Template.GetRightTree(TemplateTree);
                MainListTree.HideSelection = false;
                SheetTree.HideSelection = false;
                TemplateTree.HideSelection = false;
            }
            catch (Exception eEx)
            {
                MessageBoxs.ShowWarningMessage(eEx.Message);
               
            }
        }

        /// <summary>
        /// Runs Search on a new thread, which selects and expands MainListTree through SelectNodes.
        /// </summary>
        private void AddNodes()
        {
            System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(Search));
            th.Start();
        }
        public void UpdateTreeView(TreeView Tree)
        {
            SelectNodes(Tree);
        }
        private void Search()
        {
            if (MainListTree.InvokeRequired)
            {
                MainListTree.Invoke(new MethodInvoker(Search));
                return;
            }
            UpdateTreeView(MainListTree);
        }
        private void SelectNodes(TreeView Tree)
        {
            try
            {
                // Selects nodes down to level 2, then expands the whole tree. Exceptions are
                // ignored.
                LoadNodes(Tree, 2);
                Tree.ExpandAll();
            }
            catch
            {
            }
        }
        private void LoadNodes(TreeView Tree, int p)
        {
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                LoadNodes(Tree.Nodes[i], p);
            }
        }
        /// <summary>
        /// Pre-order walk in which each node at Level p or less becomes SelectedNode in turn, so
        /// the last node visited stays selected. With p = 2, levels 0 to 2 are visited and the walk
        /// does not go into level 3.
        /// </summary>
        private void LoadNodes(TreeNode Node, int p)
        {
            if (Node.Level <= p)
            {
                Node.TreeView.SelectedNode = Node;
                for (int i = 0; i < Node.Nodes.Count; i++)
                {
                    LoadNodes(Node.Nodes[i], p);
                }
            }
        }
        private void biz_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
        }
        protected void Sheet_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            // Remove events are ignored. For other events, each node's Tag must be a Selection,
            // because s.ID is read without a null check.
            if (NodesArgs != null && NodesArgs.NodesAddedRemovedType != BizUIS.TreeNodesAddedRemovedType.Remove)
            {
                Selection s;
                foreach (TreeNode node in NodesArgs.Nodes.Values)
                {
                    s = node.Tag as Selection;
                    if (!SheetDicTree.ContainsKey(s.ID))
                    {
                        SheetDicTree.Add(s.ID, node);
                    }
                    else
                    {
                        SheetDicTree[s.ID] = node;
                    }
                }
            }
        }
        protected void Module_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {

            // Works the same way as Sheet_TreeNodesAddedRemoved but fills ModuleTree from
            // template-tree nodes.
            if (NodesArgs != null && NodesArgs.NodesAddedRemovedType != BizUIS.TreeNodesAddedRemovedType.Remove)
            {
                Selection s;
                foreach (TreeNode node in NodesArgs.Nodes.Values)
                {
                    s = node.Tag as Selection;
                    if (!ModuleTree.ContainsKey(s.ID))
                    {
                        ModuleTree.Add(s.ID, node);
                    }
                    else
                    {
                        ModuleTree[s.ID] = node;
                    }
                }
            }
        }

        private bool ContainKey(TreeNode Node, string Key)
        {
            return false;
        }

        #region 资源树加权限
        private void LoadAuthTree(BizUIS biz)
        {

            // Loads the project tree from the cache under "ZLGL" with the root caption 资源列表.
            biz.LoadTreeFromCache(MainListTree, "ZLGL", "资源列表", true);
            // The handler is removed before it is added, so repeated calls leave only one
            // subscription of it on biz.
            biz.BeforeNodesFresh -= new NodesFreshHandler(biz_BeforeNodesFresh);
            biz.BeforeNodesFresh +=new NodesFreshHandler(biz_BeforeNodesFresh);
        }
        /// <summary>
        /// 加载前进行刷新权限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void biz_BeforeNodesFresh(object sender, NodeRefresh e)
        {
            // Sets e.Handled only when the current user has no ZLGL permission on the node. For
            // permitted nodes the event is left unchanged.
            bool haveAuth = Auths.Runtime.AuthCommonRuntime.NodeHaveAuth("ZLGL", e.Node);
            if (!haveAuth)
            {
                e.Handled = true;
            }
        }       
        #endregion
        protected void frmMain_Disposed(object sender, EventArgs e)
        {

            try
            {
                try
                {
                    // Re-registers the disposed sender for finalization and then forces a full
                    // collection. Errors from either call are ignored.
                    GC.ReRegisterForFinalize(sender);
                }
                catch
                {
                }
                GC.Collect();
            }
            catch
            {
            }
        }
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this.Dispose();
                try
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
                catch
                {
                }
                GC.Collect();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Attaches menus to four areas in order: the project tree, the grid, the template tree and
        /// the form tree.
        /// </summary>
        protected override void LoadContextMenu()
        {
            /*--------------------添加表单左侧资菜单--------------------*/
            SetLeftMainTreeContextMenu(MainListTree);
            /*--------------------添加表单中间菜单--------------------*/
            SetMiddleContextMenu();
            /*--------------------添加模板树选择的菜单--------------------*/
            SetRightTemplateTreeContextMenu(TemplateTree);
            /*--------------------添加表单树选择的菜单--------------------*/
            SetSheetTreeContextMenu(SheetTree);
            //四处右键菜单的项单击时都作为命令发给 InvokeMessage
            LoadEvents(MainListTree);
            LoadEvents(gridControl1);
            LoadEvents(TemplateTree);
            LoadEvents(SheetTree);
        }
        #region 实例复制
        private TreeNode Tnode = new TreeNode();
        private int NumPertime = 20;     //每页显示记录数
        private int CurrentPageIndex = 0; //当前页编号

        private string CurrentUseModeID = "";
        #endregion
        /// <summary>
        /// Appended after allWhere in ExportData: records sort by DATANAME descending, then by SCTS
        /// descending.
        /// </summary>
        private string order = " ORDER BY DATANAME DESC,SCTS DESC ";
        private int AllPageCount = 0;
        private string UseModeID = "";
        private string where = "";
        /// <summary>
        /// Inserted as-is after "where" in the export SQL, so it must hold a complete SQL condition
        /// before ExportData runs.
        /// </summary>
        private string allWhere = "";
        private bool bln_SelectData = false;
        private bool bln_SelectPersonnel = false;
        private bool blnLaboratory = false;
        private bool blnInstrument = false;
        private bool blnMix = false;
        private bool blnMixingStation = false;
        private bool blnSelectWeekReport = false;
        private bool blnSelectMonthReport = false;
        private string FlagStatistic = String.Empty;
        private int w = 0;
        private ToolStripLabel Tool_Label = new ToolStripLabel();
        private ToolStripButton Tool_First = new ToolStripButton();
        private ToolStripButton Tool_Last = new ToolStripButton();
        private ToolStripButton Tool_Next = new ToolStripButton();
        private ToolStripButton Tool_Preview = new ToolStripButton();
        private ToolStripLabel Tool_GotopageInfo = new ToolStripLabel();
        private ToolStripComboBox Tool_GotoPage = new ToolStripComboBox();
        private ToolStripButton Goto = new ToolStripButton();
        #region 表单复制
        protected string CopiedSheetID = "";
        protected string CopiedSheetDesc = "";
        protected string CopiedTemplateID = "";
        protected string CopiedTemplateDesc = "";
        #endregion
    }
}
