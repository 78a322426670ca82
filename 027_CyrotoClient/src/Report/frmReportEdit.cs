/*
 * Hosts a spreadsheet report in a panel that changes its behaviour with OpenType: design mode
 * edits cell bindings, conditions and formulas, view mode fills the sheet from a selected tree
 * node, and the data, publish and interface modes show reduced menus and toolbars. Create reads
 * the report's tree settings from SYS_RPT and builds the menus. The Load handler then attaches the
 * grid and loads the stored workbook. Tree and button events write a SQL condition into a shared
 * cache keyed by the grid's GUID, then recalculate the sheet and fill its cells. At runtime each
 * sheet's Tag holds a SheetTag object; around every save or publish the tags are swapped for
 * compressed XML bytes so the workbook blob carries them, and are then put back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

using Cyroto.Bases;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.BizCommon;

using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.CellDialogs.ElriRo;
using Cyroto.Client.BizUI.TreeListEdit;

namespace Cyroto.Client.Report
{
    /// <summary>
    /// A panel that designs and runs one report whose grid is ctlCell. Most handlers are virtual,
    /// so a subclass can change a single step without rewiring events.
    /// </summary>
    public partial class frmReportEdit : ControlStandard
    {

        public frmReportEdit()
        {
            InitializeComponent();
            InitMenu();
            InitToolBar();
        }

        /// <summary>
        /// Create runs after OpenID and OpenType are set, because it reads the SYS_RPT row for that
        /// ID and chooses menu visibility from the mode. The workbook itself is loaded later, by
        /// the Load handler.
        /// </summary>
        public frmReportEdit(string in_ID, int in_OpenType)
        {
            InitializeComponent();
            OpenID = in_ID;
            OpenType = in_OpenType;
            Create();
        }

        #region 常数
        /// <summary>
        /// Open modes compared against OpenType: 0 design, 1 view, 2 data, 3 interface, 4 publish.
        /// The next three values choose the fill routine in GetValueForInterface from ReportType;
        /// they are a separate numbering and overlap the mode values.
        /// </summary>
        protected const int iEidt = 0;
        protected const int iView = 1;
        protected const int iData = 2;
        protected const int iIsSue = 4;
        protected const int iForInterface = 3;
        protected const int iCard = 0;
        protected const int iDetail = 1;
        protected const int iFlux = 2;
        protected const string rptTable = "SYS_RPT";
        protected const string rptDataTable = "BIZ_OTH_MODEDATA";
        protected const int rptImageIndex = 1;

        /// <summary>
        /// Selects which fill routine GetValueForInterface runs in interface mode. A value outside
        /// 0 to 2 fills nothing.
        /// </summary>
        public int ReportType = 0;
        protected string OpenID = "";
        protected int OpenType = 0;

        #endregion 常数
        #region 数据

        /// <summary>
        /// Inputs for interface mode. The caller must assign them before the panel loads, because
        /// the Load handler passes them to ShowCellCard, ShowCellList or ShowCell as soon as
        /// OpenType is the interface mode.
        /// </summary>
        public DataSet CardDataSet;
        public DataSet DetailDataSet;
        public DataSet TitleDataSet;
        public DataSet FluxDetailDataSet;
        public DataSet EndDataset;

        /// <summary>
        /// The raw workbook bytes from the last LoadData. CopySheet rebuilds extra sheets from
        /// these bytes, so grouping a sheet into copies only works after a report has been loaded.
        /// </summary>
        private byte[] b_CellData;

        #endregion 数据
        #region 控件属性

        /// <summary>
        /// The spreadsheet control that every handler works on. Its GUID is also the key of the two
        /// cache entries that carry the runtime condition and the tagger XML.
        /// </summary>
        public rptCellControl ctlCell = new rptCellControl();

        /// <summary>
        /// When this value is 1, a tree node whose TypeFlag appears in MstTagers must be selected
        /// before output is allowed; any other value lifts that requirement. Create sets it to 0
        /// when the database column is null or empty.
        /// </summary>
        protected int _TreeNSTSeled = 0;
        /// <summary>
        /// A semicolon-separated list of node TypeFlags that are accepted for output, read from
        /// SYS_RPT.MstTagers.
        /// </summary>
        protected string _MstTagers = "";
        /// <summary>
        /// The tree name passed to the tree loader. Create overwrites this default with
        /// SYS_RPT.TREENAME.
        /// </summary>
        private string _TreeName = "MAN"; 
        /// <summary>
        /// Maps tree node types to SQL columns in the form TypeFlag:column or
        /// TypeFlag:column:operator, with entries separated by semicolons. An empty value or "0"
        /// turns off the generic condition builder.
        /// </summary>
        private string _TreeTagers = "";


        #region shtTag

        /// <summary>
        /// Casts the active sheet's Tag, so it throws while that Tag holds compressed bytes instead
        /// of a SheetTag. Any code that reads it must run after the tags have been restored.
        /// </summary>
        public virtual Cyroto.Client.BizUI.SheetTag shtTag
        {
            get
            {
                Cyroto.Client.BizUI.SheetTag st = (Cyroto.Client.BizUI.SheetTag)ctlCell.CellActiveSheet.Tag;

                // Removing the handler before adding it means repeated reads never stack duplicate
                // subscriptions. Each SheetTag object therefore has the grouping handler attached
                // exactly once.
                st.BeforeSetSuperValue -= shtTag_BeforeSetSuperValue;
                st.BeforeSetSuperValue += shtTag_BeforeSetSuperValue;

                return st;
            }
            set
            {
                ctlCell.CellActiveSheet.Tag = value;
            }
        }

        #endregion
        #region TreeNSTSeled

        /// <summary>
        /// A virtual wrapper over _TreeNSTSeled, so a subclass can supply the node-selection rule
        /// from elsewhere.
        /// </summary>
        protected virtual int TreeNSTSeled
        {
            get
            {
                return _TreeNSTSeled;
            }
            set
            {
                _TreeNSTSeled = value;
            }
        }

        #endregion
        #region MstTagers

        /// <summary>
        /// A virtual wrapper over _MstTagers. Both CrectClicked and CanGetValue read the list
        /// through this property.
        /// </summary>
        protected virtual string MstTagers
        {
            get
            {
                return _MstTagers;
            }
            set
            {
                _MstTagers = value;
            }
        }

        #endregion
        #region TreeName

        /// <summary>
        /// A virtual wrapper over _TreeName. LoadControl uses it to choose which tree to fill.
        /// </summary>
        public virtual string TreeName
        {
            get
            {
                return _TreeName;
            }
            set
            {
                _TreeName = value;
            }
        }

        #endregion
        #region TreeTagers

        /// <summary>
        /// A virtual wrapper over _TreeTagers. The node double-click handler reads it to decide
        /// between the generic condition builder and the fixed per-type conditions.
        /// </summary>
        public virtual string TreeTagers
        {
            get
            {
                return _TreeTagers;
            }
            set
            {
                _TreeTagers = value;
            }
        }
        #endregion 控件属性
        #endregion 控件属性

        #region 菜单
        /// <summary>
        /// Items for a host menu bar. InitMenu wires their handlers and arranges them into the
        /// File, Edit, Window and Help drop-downs.
        /// </summary>
        protected ToolStripMenuItem mnuFile = new ToolStripMenuItem("文件");
        protected ToolStripMenuItem mnuEdit = new ToolStripMenuItem("编辑");
        protected ToolStripMenuItem mnuWindow = new ToolStripMenuItem("窗口");
        protected ToolStripMenuItem mnuHelp = new ToolStripMenuItem("帮助");

        protected ToolStripMenuItem mnuAction = new ToolStripMenuItem("定义动作");
        protected ToolStripMenuItem mnuFormula = new ToolStripMenuItem("定义表内公式");
        protected ToolStripMenuItem mnuClearCellDefine = new ToolStripMenuItem("清除单元格定义");
        protected ToolStripMenuItem mnuClearSheetDefine = new ToolStripMenuItem("清除表所有定义");
        protected ToolStripMenuItem mnuSetGlobCondition = new ToolStripMenuItem("定义全局条件");
        protected ToolStripMenuItem mnuDelGlobCondition = new ToolStripMenuItem("删除全局条件");

        protected ToolStripMenuItem mnuSort = new ToolStripMenuItem("排序");
        protected ToolStripMenuItem mnuSortAsc = new ToolStripMenuItem("顺序");
        protected ToolStripMenuItem mnuSortDesc = new ToolStripMenuItem("降序");
        protected ToolStripMenuItem mnuSortNormal = new ToolStripMenuItem("恢复默认");

        protected ToolStripMenuItem mnuSetCondition = new ToolStripMenuItem("定义条件");
        protected ToolStripMenuItem mnuDelCondition = new ToolStripMenuItem("删除条件");

        protected ToolStripMenuItem mnuSave = new ToolStripMenuItem("保存");
        protected ToolStripMenuItem mnuSaveAs = new ToolStripMenuItem("另存为");
        protected ToolStripMenuItem mnuClose = new ToolStripMenuItem("关闭");

        protected ToolStripMenuItem mnuSaveWindow = new ToolStripMenuItem("保存窗口布局");
        protected ToolStripMenuItem mnuRefreshWindow = new ToolStripMenuItem("刷新窗口布局");

        protected ToolStripMenuItem mnuHelpContent = new ToolStripMenuItem("帮助目录");
        protected ToolStripMenuItem mnuAbout = new ToolStripMenuItem("关于");

        protected ToolStripMenuItem mnuSuperAction = new ToolStripMenuItem("超级动作");

        /// <summary>
        /// Toolbar counterparts of the menu items. InitToolBar binds them to the same handlers and
        /// assigns images by index from imageList1.
        /// </summary>
        protected ToolStripButton tAction = new ToolStripButton("定义动作");
        protected ToolStripButton tFormula = new ToolStripButton("定义表内公式");
        protected ToolStripButton tClearCellDefine = new ToolStripButton("清除单元格定义");
        protected ToolStripButton tClearSheetDefine = new ToolStripButton("清除表所有定义");
        protected ToolStripButton tSetGlobCondition = new ToolStripButton("定义全局条件");
        protected ToolStripButton tDelGlobCondition = new ToolStripButton("删除全局条件");

        protected ToolStripDropDownButton tSort = new ToolStripDropDownButton("排序");
        protected ToolStripButton tSortAsc = new ToolStripButton("顺序");
        protected ToolStripButton tSortDesc = new ToolStripButton("降序");
        protected ToolStripButton tSortNormal = new ToolStripButton("恢复默认");

        protected ToolStripButton tSetCondition = new ToolStripButton("定义条件");
        protected ToolStripButton tDelCondition = new ToolStripButton("删除条件");

        protected ToolStripButton tSave = new ToolStripButton("保存");
        protected ToolStripButton tSaveAs = new ToolStripButton("另存为");
        protected ToolStripButton tIsSue = new ToolStripButton("发布");

        protected ToolStripButton tSuperAction = new ToolStripButton("超级动作");
        #endregion

        public override object InvokeMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            string s_ID = Message.ID;

            // Sets OpenType to 0 before calling Create, so opening through a message always uses
            // the design-mode menus.
            if (Message.TypeFlag == "@OPEN")
            {
                OpenID = s_ID;
                OpenType = 0;
                this.Create();
                this.LoadData(s_ID);
            }

            // Saving uses the stored OpenID, not the message ID, so it always writes the report
            // that is currently open.
            if (Message.TypeFlag == "@SAVE")
            {
                List<SheetTag> Tags = new List<SheetTag>();
                try
                {
                    s_ID = OpenID;

                    SheetTag st = null;

                    // Every sheet Tag is replaced with compressed XML of its SheetTag. This lets
                    // ctlCell.CellData serialize the definitions together with the cells; the
                    // objects are kept in Tags so they can be put back afterwards.
                    foreach (FarPoint.Win.Spread.SheetView sv in ctlCell.Cell.Sheets)
                    {
                        st = (SheetTag)sv.Tag;
                        Tags.Add(st);
                        // CheckRelation runs on each tag before it is serialized, so the saved XML
                        // reflects whatever that call adjusts.
                        st.CheckRelation();
                        XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                        MemoryStream ms = new MemoryStream();
                        serializer.Serialize(ms, st);
                        byte[] StByte = ms.ToArray();
                        ms.Close();
                        // The XML bytes are compressed before they are stored in the Tag. LoadData
                        // and AddSheet reverse this with DeCompressBytes followed by XML
                        // deserialization.
                        byte[] tem = Compression.CompressBytes(StByte);
                        sv.Tag = tem;
                    }

                    // CellData is read while the tags are still bytes. If the restore on the next
                    // line ran before this call, the saved workbook would carry unserialized
                    // objects instead of the definitions.
                    int i_Result = DataUtility.SaveBinaryData(rptTable, "ID", s_ID, "EXPRESSION", ctlCell.CellData, 10240);
                    // Puts the live SheetTag objects back, by sheet index, so editing can continue
                    // after the save.
                    SetSheetTag(Tags);

                    // Only when the binary save reports 1 does the code look up the row. If no row
                    // has this ID, it inserts one that contains just the ID, and a failed insert
                    // stops the method before the completion message, as a failed binary save does.
                    if (i_Result == 1)
                    {
                        string sql = "Select * from "+ rptTable+ " where ID='" + SqlText(s_ID) + "'";
                        DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql) as DataSet;

                        if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                        {
                            sql = "Insert Into SYS_RPT (ID) Values ('" + SqlText(s_ID) + "')";
                            object tem = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                            // ExcuteCommand's result is cast to int, and any value other than 1
                            // counts as a failed write.
                            if ((int)tem != 1)
                            {
                                MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return null;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return null;
                    }

                    MessageBox.Show("保存完毕", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    SetSheetTag(Tags);
                }
            }

            return null;
        }

        /// <summary>
        /// The order matters here: the grid is docked and its events hooked, then the active sheet
        /// receives a fresh SheetTag, then the tree is set up, and only then is the stored workbook
        /// loaded over it.
        /// </summary>
        protected virtual void frmReportEdit_Load(object sender, EventArgs e)
        {
            ctlCell.Parent = panel2;
            ctlCell.Dock = DockStyle.Fill;
            ctlCell.ContextMenuStrip = contextMenuStrip1;
            ctlCell.Cell.MouseDown += Cell_MouseDown;
            ctlCell.Cell.SelectionChanged += Cell_SelectionChanged;

            // Gives the empty starting sheet a SheetTag, so handlers that read shtTag work even
            // before any report data is loaded.
            shtTag = new SheetTag(ctlCell.CellActiveSheet);

            LoadControl();

            panel3.Dock = DockStyle.Fill;
            panel3.BringToFront();

            // Loading runs only when an ID was supplied. In interface mode the data sets are
            // pushed into the sheet straight afterwards, with no tree selection involved.
            if (!string.IsNullOrEmpty(OpenID)) LoadData(OpenID);
            if (OpenType == iForInterface)
            {              
                GetValueForInterface();
            }
        }

        /// <summary>
        /// Removes both cache entries keyed by the grid's GUID, so the condition and tagger XML of
        /// a closed report do not stay in the shared cache.
        /// </summary>
        public void frmReportEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID))
            {
                Cyroto.Common.ContextCache.Cache.CustomCache.Remove(ctlCell.GUID);
            }

            if (Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID+"_TAGGER"))
            {
                Cyroto.Common.ContextCache.Cache.CustomCache.Remove(ctlCell.GUID+"_TAGGER");
            }
        }

        #region 事件
        /// <summary>
        /// A right-click on a single cell moves the active cell to the cell under the pointer, and
        /// then calls the selection handler directly so the menus match that cell before the
        /// context menu opens.
        /// </summary>
        protected virtual void Cell_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click while several cells are selected leaves the selection unchanged.
                if (ctlCell.SelectionRange.ColumnCount == 1 & ctlCell.SelectionRange.RowCount == 1)
                {
                    try
                    {
                        // Looks up the cell at the pointer position. If that cell lies in a merged
                        // span, the span's top-left cell becomes active, because the span stores
                        // its definition at its anchor.
                        FarPoint.Win.Spread.Model.CellRange r = ctlCell.Cell.GetRootWorkbook().GetCellFromPixel(e.X, e.Y);
                        FarPoint.Win.Spread.Model.CellRange r2 =
                            ctlCell.CellActiveSheet.Models.Span.Find(r.Row, r.Column);

                        // Find returns null when the cell is not part of a span, so the clicked
                        // cell itself is used.
                        if (r2 == null)
                        {
                            ctlCell.CellActiveSheet.SetActiveCell(r.Row, r.Column);
                            Cell_SelectionChanged(sender, new FarPoint.Win.Spread.SelectionChangedEventArgs(ctlCell.Cell.GetRootWorkbook(), r));
                        }
                        else
                        {
                            ctlCell.CellActiveSheet.SetActiveCell(r2.Row, r2.Column);
                            Cell_SelectionChanged(sender, new FarPoint.Win.Spread.SelectionChangedEventArgs(ctlCell.Cell.GetRootWorkbook(), r2));
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Refreshes which menu items are shown for the current report part, keeps an open field
        /// dialog in step with the newly active cell, and in the data and publish modes applies a
        /// cell condition automatically.
        /// </summary>
        protected virtual void Cell_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            // In design mode, the condition items are shown only while the Sum part is current,
            // and the sort items only while the Detail part is current.
            if (OpenType == iEidt)
            {
                if (shtTag.CurrentItem != shtTag.Sum)
                {
                    ItemACondition.Visible = false;
                    ItemDelACondition.Visible = false;
                    toolStripSeparator4.Visible = false;
                    tSetCondition.Visible = false;
                    tDelCondition.Visible = false;
                    mnuSetCondition.Visible = false;
                    mnuDelCondition.Visible = false;
                }
                else
                {
                    ItemACondition.Visible = true;
                    ItemDelACondition.Visible = true;
                    toolStripSeparator4.Visible = true;
                    tSetCondition.Visible = true;
                    tDelCondition.Visible = true;
                    mnuSetCondition.Visible = true;
                    mnuDelCondition.Visible = true;
                }

                if (shtTag.CurrentItem != shtTag.Detail)
                {
                    ItemSort.Visible = false;
                    mnuSort.Visible = false;
                    tSort.Visible = false;
                }
                else
                {
                    ItemSort.Visible = true;
                    mnuSort.Visible = true;
                    tSort.Visible = true;
                }
            }

            // Runs in every mode. FieldSelectChange does nothing unless the field dialog is open.
            FieldSelectChange();
            // Passing null event args makes ItemACondition_Click send true as its second argument,
            // whereas a menu click sends false.
            if (OpenType == iData | OpenType == iIsSue)
            {
                ItemACondition_Click(ItemACondition, null);
            }
        }

        ///<summary>
        ///在contextMenuStrip1要显示时，检查权限
        ///</summary>
        protected virtual void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sets visibility per mode each time the menu opens. Design mode hides the quick sort
            // items, while the view, interface, data and publish modes hide every editing,
            // condition and save item.
            if (OpenType == iEidt)
            {
                ItemAsc.Visible = false;
                ItemDesc.Visible = false;
                ItemNormal.Visible = false;

                if (shtTag.CurrentItem != shtTag.Sum)
                {
                    ItemACondition.Visible = false;
                    ItemDelACondition.Visible = false;
                }
                else
                {
                    ItemACondition.Visible = true;
                    ItemDelACondition.Visible = true;
                }
            }
            else if ((OpenType == iView | OpenType == iForInterface) )
            {
                ItemAction.Visible = false;
                ItemSuperAction.Visible = false;
                ItemFormula.Visible = false;
                ItemClearCell.Visible = false;
                ItemClearAll.Visible = false;
                ItemCondition.Visible = false;
                ItemDelCondition.Visible = false;
                ItemACondition.Visible = false;
                ItemDelACondition.Visible = false;
                toolStripSeparator1.Visible = false;
                toolStripSeparator2.Visible = false;
                toolStripSeparator3.Visible = false;
                ItemSaveAs.Visible = false;
                ItemSave.Visible = false;
            }
            else if (OpenType == iData | OpenType == iIsSue)
            {
                ItemAction.Visible = false;
                ItemSuperAction.Visible = false;
                ItemFormula.Visible = false;
                ItemClearCell.Visible = false;
                ItemClearAll.Visible = false;
                ItemCondition.Visible = false;
                ItemDelCondition.Visible = false;
                ItemACondition.Visible = false;
                ItemDelACondition.Visible = false;
                toolStripSeparator1.Visible = false;
                toolStripSeparator2.Visible = false;
                toolStripSeparator3.Visible = false;
                ItemSaveAs.Visible = false;
                ItemSaveAs.Visible = false;
                ItemSort.Visible = false;
                ItemSave.Visible = false;
            }
        }

        /// <summary>
        /// A diagnostic window that binds the current part's condition, column, relation and table
        /// collections to grids and shows the SQL text generated for it.
        /// </summary>
        protected virtual void 调试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cyroto.Client.Report.frmDebug fd = new Cyroto.Client.Report.frmDebug();
            fd.dCellCondition.DataSource = this.shtTag.CurrentItem.CellCondition;
            fd.dColCondition.DataSource = this.shtTag.CurrentItem.ColCondition;
            fd.dColumnCollection.DataSource = this.shtTag.CurrentItem.ColumnCollection;
            fd.dRelationCollection.DataSource = this.shtTag.CurrentItem.RelationCollection;
            fd.dRowCondition.DataSource = this.shtTag.CurrentItem.RowCondition;
            fd.dTableCollection.DataSource = this.shtTag.CurrentItem.TableCollection;
            fd.sqlTxt.Text = this.shtTag.CurrentItem.SQLForDebug();
            fd.Show();
        }

        /// <summary>
        /// Shows the current part's row length in a message box.
        /// </summary>
        protected virtual void 调试2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(shtTag.CurrentItem.GetRowLength().ToString());
        }

        /// <summary>
        /// Runs when the field dialog confirms a choice. It writes the chosen table, column and
        /// calculation type into every cell of the current selection.
        /// </summary>
        protected virtual void dia_AfterOK(object sender, AfterOKEventArgs e)
        {
            try
            {
                if (shtTag != null)
                {
                    Cyroto.Client.BizUI.CellDialogs.ElriRo.frmFieldSelect dia = (Cyroto.Client.BizUI.CellDialogs.ElriRo.frmFieldSelect)sender;

                    // A cell in the Sum part must have a calculation type. An empty CalType stops
                    // the write before any cell is changed.
                    if (shtTag.CurrentItem == shtTag.Sum && Convert.ToString(dia.CalType) == "")
                    {
                        MessageBox.Show("统计项目必须选择合计方式", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Walks the selection rectangle. For example, Row 2 with RowCount 2 and Column
                    // 1 with ColumnCount 3 visits rows 2 to 3 and columns 1 to 3, which is six
                    // cells.
                    for (int rr = ctlCell.SelectionRange.Row; rr < ctlCell.SelectionRange.RowCount + ctlCell.SelectionRange.Row; rr++)
                    {
                        for (int cc = ctlCell.SelectionRange.Column; cc < ctlCell.SelectionRange.ColumnCount + ctlCell.SelectionRange.Column; cc++)
                        {
                            // The definition key joins the column label and the row label, so
                            // column B in row 3 gives "B3". ColModify and ClearAction both look
                            // definitions up by this key.
                            string str =
                                ctlCell.CellActiveSheet.Cells[rr, cc].Column.Label +
                                ctlCell.CellActiveSheet.Cells[rr, cc].Row.Label;

                            shtTag.CurrentItem.ColModify(str, dia.TblName, dia.TblDesc, dia.ColName, dia.ColDesc, dia.CalType);

                            ctlCell.CellActiveSheet.Cells[rr, cc].NoteIndicatorColor = Color.Red;
                            ctlCell.CellActiveSheet.Cells[rr, cc].Note = dia.ColDesc;
                            // When a calculation description is present, the cell's display text
                            // is cleared and the cell is shaded silver, which marks it as a
                            // computed cell.
                            if (!string.IsNullOrEmpty(dia.CalTypeDesc))
                            {
                                ctlCell.CellActiveSheet.Cells[rr, cc].Text = "";
                                ctlCell.CellActiveSheet.Cells[rr, cc].BackColor = Color.Silver;
                            }
                        }
                    }
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        ///<summary>
        ///定义动作菜单
        ///</summary>
        protected virtual void ItemAction_Click(object sender, EventArgs e)
        {
            // Only one field dialog exists at a time. A second click while it is open does
            // nothing; the dialog is first filled from the active cell, then shown as a topmost
            // modeless window.
            if (FieldSelectDlg == null)
            {
                FieldSelectDlg = new frmFieldSelect();
                FieldSelectChange();

                FieldSelectDlg.TopMost = true;
                FieldSelectDlg.AfterOK += dia_AfterOK;
                FieldSelectDlg.FormClosed += this.FieldSelectDlg_FormClosed;
                FieldSelectDlg.Show();
            }
        }

        /// <summary>
        /// Holds the open field dialog. FieldSelectChange uses it to follow the active cell, and it
        /// is cleared when the dialog closes.
        /// </summary>
        frmFieldSelect FieldSelectDlg = null;

        /// <summary>
        /// Clearing the reference lets the next ItemAction_Click create a new dialog and stops
        /// FieldSelectChange from writing to a closed form.
        /// </summary>
        private void FieldSelectDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            FieldSelectDlg = null;
        }

        ///<summary>
        ///表内公式菜单
        ///</summary>
        protected virtual void ItemFormula_Click(object sender, EventArgs e)
        {
            ctlCell.CellFormular();
        }

        /// <summary>
        /// Sort direction codes passed to Sort: 1 for ascending, -1 for descending and 0 to restore
        /// the default order.
        /// </summary>
        protected virtual void ItemAsc_Click_1(object sender, EventArgs e)
        {
            Sort(1);
        }

        protected virtual void ItemDesc_Click_1(object sender, EventArgs e)
        {
            Sort(-1);
        }

        protected virtual void ItemNormal_Click(object sender, EventArgs e)
        {
            Sort(0);
        }

        ///<summary>
        ///排序设置菜单
        ///</summary>
        protected virtual void ItemSort_Click(object sender, EventArgs e)
        {
            // The dialog's result replaces the current part's ORDER BY setting only when the user
            // confirms with OK.
            frmOrderBySet orderBySet = new frmOrderBySet();
            orderBySet.ShowDialog();
            if (orderBySet.DialogResult == DialogResult.OK)
            {
                shtTag.CurrentItem.OrderByCondition = orderBySet.Result;
            }
        }

        protected virtual void ItemCondition_Click(object sender, EventArgs e)
        {
            SetWholeCondition(true);
        }

        protected virtual void ItemDelCondition_Click(object sender, EventArgs e)
        {
            SetWholeCondition(false);
        }

        /// <summary>
        /// Removes the definition from each selected cell using the same column-plus-row key as
        /// dia_AfterOK, and resets each cleared cell's text, note colour and note.
        /// </summary>
        protected virtual void ItemClearCell_Click(object sender, EventArgs e)
        {
            try
            {
                for (int rr = ctlCell.SelectionRange.Row; rr < ctlCell.SelectionRange.RowCount + ctlCell.SelectionRange.Row; rr++)
                {
                    for (int cc = ctlCell.SelectionRange.Column; cc < ctlCell.SelectionRange.ColumnCount + ctlCell.SelectionRange.Column; cc++)
                    {
                        string str =
                            ctlCell.CellActiveSheet.Cells[rr, cc].Column.Label +
                            ctlCell.CellActiveSheet.Cells[rr, cc].Row.Label;

                        // A failure on one cell shows a message and the loop carries on with the
                        // remaining cells.
                        if (!shtTag.CurrentItem.ClearAction(str)) MessageBox.Show("Error", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        else
                        {
                            ctlCell.CellActiveSheet.Cells[rr, cc].Text = "";
                            ctlCell.CellActiveSheet.Cells[rr, cc].NoteIndicatorColor = Color.White;
                            ctlCell.CellActiveSheet.Cells[rr, cc].Note = shtTag.CurrentItem.HitTxt;
                        }
                    }
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // The completion message is shown after the loop whether or not an exception was
            // caught.
            MessageBox.Show("完毕", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        protected virtual void ItemClearAll_Click(object sender, EventArgs e)
        {
            // The message appears only when ClearAllAction returns true.
            if (shtTag.ClearAllAction()) MessageBox.Show("完毕", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Attaches a condition to whatever is selected: a whole row, a whole column, or a single
        /// cell keyed like "B3". A multi-cell block that is not a full row or column gets nothing.
        /// </summary>
        protected virtual void ItemACondition_Click(object sender, EventArgs e)
        {
            int iRow, iColmn, iRowCount, iColCount;
            bool IsRow, IsColumn, _IsNewRC;
            ctlCell.GetSelection(out iRow, out iColmn, out iRowCount, out iColCount, out IsRow, out IsColumn, out _IsNewRC);

            bool cnt = false;
            // A null EventArgs marks an automatic call from Cell_SelectionChanged, and the flag
            // passed below carries that fact on.
            if (e == null) cnt = true;

            // Only the row or column at SelectionCells is used, even when several whole rows or
            // columns are selected.
            if (IsRow)
            {
                int CurrentRow = ctlCell.SelectionCells.Row.Index;
                shtTag.CurrentItem.SetRowCondition(CurrentRow, cnt);
            }
            else if (IsColumn)
            {
                int CurrentColumn = ctlCell.SelectionCells.Column.Index;
                shtTag.CurrentItem.SetColCondition(CurrentColumn, cnt);
            }
            else
            {
                // Only a single cell is given a cell condition. A larger block that is neither a
                // full row nor a full column is ignored.
                if (iRowCount == 1 & iColCount == 1)
                {
                    string CurrentCell = ctlCell.SelectionCells.Column.Label + ctlCell.SelectionCells.Row.Label;
                    shtTag.CurrentItem.SetCellCondition(CurrentCell, cnt);
                }
            }
        }

        /// <summary>
        /// Unlike ItemACondition_Click, this removes conditions from every row or column in the
        /// selection. For example, iRow 4 with iRowCount 3 clears rows 4, 5 and 6.
        /// </summary>
        protected virtual void ItemDelACondition_Click(object sender, EventArgs e)
        {
            int iRow, iColmn, iRowCount, iColCount;
            bool IsRow, IsColumn, _IsNewRC;
            ctlCell.GetSelection(out iRow, out iColmn, out iRowCount, out iColCount, out IsRow, out IsColumn, out _IsNewRC);

            // Uses the selection start and count from GetSelection rather than the single
            // SelectionCells position.
            if (IsRow)
            {
                for (int i = iRow; i < iRow + iRowCount; i++)
                {
                    shtTag.CurrentItem.DelRowCondition(i);
                }
            }
            else if (IsColumn)
            {
                for (int i = iColmn; i < iColmn + iColCount; i++)
                {
                    shtTag.CurrentItem.DelColCondition(i);
                }
            }
            else
            {
                if (iRowCount == 1 & iColCount == 1)
                {
                    string CurrentCell = ctlCell.SelectionCells.Column.Label + ctlCell.SelectionCells.Row.Label;
                    shtTag.CurrentItem.DelCellCondition(CurrentCell);
                }
            }
        }

        ///<summary>
        ///保存菜单
        ///</summary>
        protected virtual void ItemSave_Click(object sender, EventArgs e)
        {
            // Interface mode never saves, and view mode saves through Save As, which stores the
            // filled data rather than the template.
            if (OpenType == iForInterface) return;

            // In view mode the filled sheet is written through ItemSaveAs_Click's data path; every
            // other mode saves the template by sending itself an @SAVE message.
            if (OpenType == iView)
            {
                ItemSaveAs_Click(sender, e);
            }
            else
            {
                Cyroto.Interfaces.CyrotoMessage message = new Cyroto.Interfaces.CyrotoMessage();
                message.TypeFlag = "@SAVE";
                InvokeMessage(message);
            }
        }

        /// <summary>
        /// Publishes the whole workbook. It freezes every formula into its current value and
        /// serializes the sheet definitions, hands the workbook bytes to the publish dialog, and
        /// then restores the tags and formulas so the design view is unchanged.
        /// </summary>
        private void tIsSue_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataTable> Fromulas = new List<DataTable>();
                List<SheetTag> Tags = new List<SheetTag>();

                for (int c = 0; c < ctlCell.Cell.Sheets.Count; c++)
                {
                    // The progress bar is reset for each sheet, and its maximum is that sheet's
                    // cell count, for example 50 rows by 10 columns gives 500 steps.
                    clsProgress.MaxValue = ctlCell.Cell.Sheets[c].RowCount * ctlCell.Cell.Sheets[c].ColumnCount;
                    clsProgress.value = 0;
                    DataTable dtFomula = new DataTable();
                    dtFomula.Columns.Add("Row");
                    dtFomula.Columns.Add("Col");
                    dtFomula.Columns.Add("Formula");


                    for (int r = 0; r < ctlCell.Cell.Sheets[c].RowCount; r++)
                    {
                        for (int cn = 0; cn < ctlCell.Cell.Sheets[c].ColumnCount; cn++)
                        {
                            FarPoint.Win.Spread.Cell cell = ctlCell.Cell.Sheets[c].Cells[r, cn];
                            // Each formula is recorded with its position, and then the cell keeps
                            // only its computed value. The published copy therefore holds static
                            // values, while the table lets the formulas be put back later.
                            if (!string.IsNullOrEmpty(cell.Formula))
                            {
                                object tValue = cell.Value;
                                DataRow dr = dtFomula.NewRow();
                                dr["Row"] = r;
                                dr["Col"] = cn;
                                dr["Formula"] = cell.Formula;
                                dtFomula.Rows.Add(dr);
                                // The value is read before the formula is cleared and written back
                                // afterwards, so clearing the formula does not lose the displayed
                                // result.
                                cell.Formula = "";
                                cell.Value = tValue;
                            }

                            clsProgress.value += 1;
                        }
                    }

                    Fromulas.Add(dtFomula);

                    // Automatic calculation is switched off on each sheet and is not switched back
                    // on in this method.
                    ctlCell.Cell.Sheets[c].AutoCalculation = false;
                    SheetTag st = (SheetTag)ctlCell.Cell.Sheets[c].Tag;
                    Tags.Add(st);
                    XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                    MemoryStream ms = new MemoryStream();
                    serializer.Serialize(ms, st);
                    byte[] StByte = ms.ToArray();
                    byte[] tem = Compression.CompressBytes(StByte);
                    ctlCell.Cell.Sheets[c].Tag = tem;
                }

                // The dialog receives CellData while every Tag holds compressed bytes, so the
                // definitions travel inside the published workbook.
                frmIsSue isSue = new frmIsSue(ctlCell.CellData);
                isSue.ShowDialog();

                // Tags and formula tables were collected in sheet order, so the same index puts
                // each one back on the sheet it came from.
                int shtIndex = 0;
                foreach (SheetTag sv in Tags)
                {
                    ctlCell.Cell.Sheets[shtIndex].Tag = sv;
                    shtIndex++;
                }
                shtIndex = 0;
                // Restores each recorded formula on its own sheet, with the progress bar counting
                // rows of the formula table.
                foreach (DataTable dtFomula in Fromulas)
                {
                    clsProgress.MaxValue = dtFomula.Rows.Count;
                    clsProgress.value = 0;
                    foreach (DataRow dr in dtFomula.Rows)
                    {
                        ctlCell.Cell.Sheets[shtIndex].Cells[Convert.ToInt32(dr["Row"]), Convert.ToInt32(dr["Col"])]
                            .Formula = Convert.ToString(dr["Formula"]);
                        clsProgress.value += 1;
                    }
                    shtIndex++;
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        ///<summary>
        ///另存为菜单
        ///</summary>
        protected virtual void ItemSaveAs_Click(object sender, EventArgs e)
        {
            // This is the active-sheet version of the publish steps: in view mode the formulas
            // become values and the tag is serialized before the data-save dialog opens. In other
            // modes it copies the template to a new SYS_RPT row.
            if (OpenType == iForInterface) return;

            // Only the active sheet is handled, and its SheetTag object is kept in st so it can be
            // handed to the dialog and restored afterwards.
            if (OpenType == iView)
            {
                clsProgress.MaxValue = ctlCell.CellActiveSheet.RowCount * ctlCell.CellActiveSheet.ColumnCount;
                clsProgress.value = 0;
                DataTable dtFomula = new DataTable();
                dtFomula.Columns.Add("Row");
                dtFomula.Columns.Add("Col");
                dtFomula.Columns.Add("Formula");


                for (int r = 0; r < ctlCell.CellActiveSheet.RowCount; r++)
                {
                    for (int c = 0; c < ctlCell.CellActiveSheet.ColumnCount; c++)
                    {
                        FarPoint.Win.Spread.Cell cell = ctlCell.CellActiveSheet.Cells[r, c];
                        if (!string.IsNullOrEmpty(cell.Formula))
                        {
                            object tValue = cell.Value;
                            DataRow dr = dtFomula.NewRow();
                            dr["Row"] = r;
                            dr["Col"] = c;
                            dr["Formula"] = cell.Formula;
                            dtFomula.Rows.Add(dr);
                            cell.Formula = "";
                            cell.Value = tValue;
                        }

                        clsProgress.value += 1;
                    }
                }

                ctlCell.CellActiveSheet.AutoCalculation = false;
                // Reads the live SheetTag through shtTag before its Tag is replaced with bytes.
                // After the replacement, reading shtTag would fail the cast.
                SheetTag st = shtTag;
                XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                MemoryStream ms = new MemoryStream();
                serializer.Serialize(ms, st);
                byte[] StByte = ms.ToArray();
                byte[] tem = Compression.CompressBytes(StByte);
                ctlCell.CellActiveSheet.Tag = tem;

                // The dialog receives the sheet, the report ID, the workbook bytes with the
                // serialized tag, and the live tag object.
                frmSaveDataAs fsd =
                   new Cyroto.Client.Report.frmSaveDataAs(ctlCell.CellActiveSheet, OpenID, ctlCell.CellData, st);
                fsd.ShowDialog();

                // Restores the object tag first, then the formulas. The dialog has already taken
                // its own copy of CellData.
                ctlCell.CellActiveSheet.Tag = st;

                clsProgress.MaxValue = dtFomula.Rows.Count;
                clsProgress.value = 0;

                foreach (DataRow dr in dtFomula.Rows)
                {
                    ctlCell.CellActiveSheet.Cells[Convert.ToInt32(dr["Row"]), Convert.ToInt32(dr["Col"])]
                        .Formula = Convert.ToString(dr["Formula"]);
                    clsProgress.value += 1;
                }
            }
            else
            {
                // Copies the current template under a new GUID, with a new code and the names and
                // type code entered in the dialog. The layout and settings columns are copied by
                // an INSERT ... SELECT from the row of the current sheet's ID.
                frmSaveAs fsa = new frmSaveAs();
                fsa.ShowDialog();

                if (fsa.DialogResult == DialogResult.OK)
                {
                    string Codeing = fsa.Code;
                    string TCodeing = fsa.TypeCode;
                    string Result = fsa.Result;
                    // The new row's ID is a fresh GUID, so the copy never takes the ID of an
                    // existing report.
                    string CNew = Guid.NewGuid().ToString();
                    string Code = "";
                    bool succeed = true;
                    // Gets the next value of SYS_RPT.Code. If that fails, the copy is abandoned
                    // before any SQL runs.
                    Code = BizCommon.GetCodeColNextCode(rptTable, "Code", Code, ref succeed);

                    if (succeed)
                    {
                        MessageBox.Show("取编码错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Every value entered by the user goes through SqlText, so a name such as
                    // O'Neil is stored as O''Neil inside the SQL string and reaches the database
                    // as typed.
                    string sql = "Insert Into SYS_RPT (ID,CODE,RPTCODE,DESCRIPTION,TYPECODE,EXPRESSION,SCTS,SCUS,SCDF,SCPT,SCAP,SCST,SCWT,SCER,SCDL,SCCT,SCSV,TREENAME) Select '" + CNew + "'," +
                        "'" + SqlText(Code) + "'," +
                        "'" + SqlText(Codeing) + "'," +
                        "'" + SqlText(Result) + "'," +
                        "'" + SqlText(TCodeing) + "'," +
                        " Expression,SCTS,SCUS,SCDF,SCPT,SCAP,SCST,SCWT,SCER,SCDL,SCCT,SCSV,TreeName from SYS_RPT where ID='" + SqlText(shtTag.ID) + "'";
                    object tem = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);

                    // Any result other than 1 counts as a failed insert. On success no message
                    // is shown.
                    if ((int)tem != 1)
                    {
                        MessageBox.Show("写数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // 本地模式下表样在 longdata 中，不在 Expression 列里，随新记录复制一份
                    DataUtility.CopyFile(@"\longdata\" + rptTable + "_EXPRESSION_" + shtTag.ID + ".dat", @"\longdata\" + rptTable + "_EXPRESSION_" + CNew + ".dat");
                }
            }
        }
        #endregion 事件

        #region 控件
        /// <summary>
        /// The part buttons switch which section of the sheet definition is current and visible:
        /// table header, table footer, page header, page footer, Sum and Detail.
        /// </summary>
        protected virtual void btnTableHeader_Click(object sender, EventArgs e)
        {
            shtTag.SetItemVisible(shtTag.TableHeader);
        }

        protected virtual void btnTableFooter_Click(object sender, EventArgs e)
        {
            shtTag.SetItemVisible(shtTag.TableFooter);
        }

        protected virtual void btnPageHeader_Click(object sender, EventArgs e)
        {
            shtTag.SetItemVisible(shtTag.PageHeader);
        }

        protected virtual void btnPageFooter_Click(object sender, EventArgs e)
        {
            shtTag.SetItemVisible(shtTag.PageFooter);
        }

        protected virtual void btnColHeader_Click(object sender, EventArgs e)
        {
            // The button captioned as the statistics section selects the Sum part; this is the
            // part whose cells require a calculation type in dia_AfterOK.
            shtTag.SetItemVisible(shtTag.Sum);
        }

        protected virtual void btnDetail_Click(object sender, EventArgs e)
        {
            shtTag.SetItemVisible(shtTag.Detail);
        }

        ///<summary>
        ///定义表关系按钮
        ///</summary>
        protected virtual void tbtnRelation_Click(object sender, EventArgs e)
        {
            // Opens the table-relation editor for the current part.
            shtTag.CurrentItem.SetRelation();
        }
        #endregion 控件

        /// <summary>
        /// Fills the sheet with the sheet definition's own runtime condition rather than one built
        /// from the tree. The condition goes into the cache under the grid's GUID before the
        /// recalculation and the cell fill.
        /// </summary>
        protected virtual void tbtnCondition_Click(object sender, EventArgs e)
        {
            bool r = CanGetValue();
            if (!r) return;

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Called with no argument here, while the tree handler passes explicit WHERE
            // fragments. AddCondition is read after this call.
            shtTag.SetRunTimeCondition();

            // Both cache entries are created with empty values if they are missing, so the writes
            // below always have a key to update.
            if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID))
            {
                Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID, "");
            }

            if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID + "_TAGGER"))
            {
                Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID + "_TAGGER", "");
            }

            // Stored before RecalculateAll, so the recalculation and SetCellValue run with this
            // condition already in the cache.
            Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = shtTag.AddCondition;
            ctlCell.CellActiveSheet.RecalculateAll();
            shtTag.SetCellValue();

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Record navigation applies only to the card-style parts. Detail and Sum show many rows at
        /// once, so First, Next, Prev and Last do nothing while they are current.
        /// </summary>
        protected virtual void tbtnFirst_Click(object sender, EventArgs e)
        {
            if (shtTag.CurrentItem == shtTag.Detail) return;
            if (shtTag.CurrentItem == shtTag.Sum) return;
            shtTag.CurrentItem.First();
        }

        protected virtual void tbtnNext_Click(object sender, EventArgs e)
        {
            if (shtTag.CurrentItem == shtTag.Detail) return;
            if (shtTag.CurrentItem == shtTag.Sum) return;
            shtTag.CurrentItem.Next();
        }

        protected virtual void tbtnPrev_Click(object sender, EventArgs e)
        {
            if (shtTag.CurrentItem == shtTag.Detail) return;
            if (shtTag.CurrentItem == shtTag.Sum) return;
            shtTag.CurrentItem.Prev();
        }

        protected virtual void tbtnLast_Click(object sender, EventArgs e)
        {
            if (shtTag.CurrentItem == shtTag.Detail) return;
            if (shtTag.CurrentItem == shtTag.Sum) return;
            shtTag.CurrentItem.Last();
        }

        /// <summary>
        /// The output button. It checks the tree selection, then fills either through GetValue,
        /// when no node is selected and none is required, or by running the double-click handler
        /// for the selected node.
        /// </summary>
        protected virtual void tbtnGetValue_Click(object sender, EventArgs e)
        {
            // When TreeNSTSeled is 1, the selected node must carry a Selection tag whose TypeFlag
            // is one of MstTagers; otherwise the user is told to select a proper node.
            bool IsClicked = CrectClicked();
            if (!IsClicked)
            {
                MessageBox.Show("请在左边正确地选中节点并双击输出！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            bool r = CanGetValue();
            if (!r) return;

            // With no node selected, output without a node is allowed only when TreeNSTSeled is
            // not 1.
            if (tvMain.SelectedNode == null)
            {
                if (TreeNSTSeled == 1)
                {
                    MessageBox.Show("必须选中树节点才能输出！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                GetValue();
            }
            else
            {
                // The double-click handler is called with a null sender, which is the only way its
                // @DEP branch runs, because a real double-click passes the tree as sender.
                tvMain_NodeMouseDoubleClick(null, new TreeNodeMouseClickEventArgs(tvMain.SelectedNode, MouseButtons.Left, 2, 1, 1));
            }
           
        }


        protected bool CrectClicked()
        {
            bool result = true;
            if (TreeNSTSeled == 1)
            {
                if (tvMain.SelectedNode == null || tvMain.SelectedNode.Tag == null)
                {
                    return false;
                }
                if (tvMain.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection))
                {
                    return false;
                }
                Cyroto.Client.Selection selectTag = (Cyroto.Client.Selection)tvMain.SelectedNode.Tag;
                string cellTagger = selectTag.TypeFlag;
                // Splits MstTagers on semicolons; the matching index from CheckInStrList is not
                // used.
                string[] arrTags = Cyroto.Common.Split.Spliter.SplitString(MstTagers, ";");
                int v1 = 0;
                bool bCheck = CheckInStrList(arrTags, cellTagger, out v1);
                if (!bCheck)
                {
                    result = false;
                }
            }
            return result;
        }

        ///  <summary>
        ///  判断子符串是否在字符串数组中
        ///  </summary>
        public static bool CheckInStrList(string[] List, string Value, out int Index)
        {
            // Returns false with Index -1 when nothing matches. The scan stops at the first equal
            // element, so with duplicates the lowest index wins.
            Index = -1;
            bool IsIn = false;
            for (int i = 0; i < List.Length; i++)
            {
                if (List[i] == Value)
                {
                    IsIn = true;
                    Index = i;
                    break;
                }
            }

            return IsIn;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal, and turns
            // null into an empty string. For example, it's becomes it''s.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// When TreeNSTSeled is 1, output needs a selected node whose TypeFlag occurs in MstTagers.
        /// An empty MstTagers always refuses, and any exception, such as a tag that is not a
        /// Selection, is reported and refuses as well.
        /// </summary>
        protected bool CanGetValue()
        {
            try
            {
                // Any TreeNSTSeled value other than 1 allows output without looking at the tree.
                if (TreeNSTSeled != 1) return true;
                if (tvMain.SelectedNode == null) return false;

                Selection s = (Selection)tvMain.SelectedNode.Tag;
                if (string.IsNullOrEmpty(MstTagers)) return false;
                // This is a substring test on the whole MstTagers string rather than an exact
                // match on its entries.
                if (MstTagers.IndexOf(s.TypeFlag) < 0) return false;
                return true;
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

        }

        /// <summary>
        /// Walks from the node up through its ancestors and collects each Selection node's TypeFlag
        /// and Value into hash. The walk stops at the first node with no tag or with a tag of
        /// another type.
        /// </summary>
        public virtual void GetRunTimeSQLs(TreeNode Node, ref Hashtable hash)
        {
            if (hash == null)
            {
                hash = new Hashtable();
            }

            TreeNode tempNode = Node;

            if (tempNode != null)
            {
                if (tempNode.Tag != null)
                {
                    if (tempNode.Tag.GetType() == typeof(Selection))
                    {
                        Selection tempTag = (Selection)tempNode.Tag;

                        // The deepest node is visited first, so when an ancestor has the same
                        // TypeFlag, the selected node's own value is kept.
                        if (!hash.Contains(tempTag.TypeFlag))
                        {
                            string tempValue = tempTag.Value;
                            hash.Add(tempTag.TypeFlag, tempValue);
                        }

                        // Recurses on the parent; the root's Parent is null, which ends the walk.
                        GetRunTimeSQLs(tempNode.Parent, ref hash);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a WHERE fragment from the selected node and its ancestors, using the TreeTagers
        /// map to turn each node type into a column test.
        /// </summary>
        protected string GetRunTimeSQL(TreeNode NowNode, string TreeTagers)
        {
            string RetSql = "";
            // An empty map or "0" produces an empty condition.
            if (TreeTagers != "" && TreeTagers != "0")
            {
                DataTable dtRemark = new DataTable("TT");
                dtRemark.Columns.Add("TREETAGER", typeof(System.String));
                dtRemark.Columns.Add("TABLETAGER", typeof(System.String));
                dtRemark.Columns.Add("SYMBOL", typeof(System.String));

                // Each entry needs at least TypeFlag:column; an entry without a colon makes entryParts[1]
                // throw. For example, "@DEP:BIZ_PSN_BASEINFO.OFDEP;@MAN:BIZ_PSN_BASEINFO.Code:="
                // gives two rows, the first with the default operator like.
                string[] entries = Cyroto.Common.Split.Spliter.SplitString(TreeTagers, ";");

                for (int i = 0; i < entries.Length; i++)
                {
                    DataRow dr = dtRemark.NewRow();
                    string[] entryParts = Cyroto.Common.Split.Spliter.SplitString(entries[i], ":");
                    dr["TREETAGER"] = entryParts[0];
                    dr["TABLETAGER"] = entryParts[1];

                    // A third part sets the comparison operator, for example "=". Without one, the
                    // operator is like, and the value is then matched as a prefix.
                    if (entryParts.Length >= 3)
                    {
                        dr["SYMBOL"] = entryParts[2];
                    }
                    else
                    {
                        dr["SYMBOL"] = "like";
                    }
                    dtRemark.Rows.Add(dr);
                }
                dtRemark.AcceptChanges();

                Hashtable hash = new Hashtable();
                GetRunTimeSQLs(NowNode, ref hash);

                // Keys and Values of the same Hashtable enumerate in the same order, so index i
                // pairs each TypeFlag with its own value. The lists are rebuilt on every pass, and
                // the order of the clauses follows the Hashtable's order, not the tree's.
                for (int i = 0; i < hash.Count; i++)
                {
                    ArrayList arrKeyList = new ArrayList(hash.Keys);
                    ArrayList arrValueList = new ArrayList(hash.Values);

                    string tempKey = arrKeyList[i].ToString();
                    string tempValue = arrValueList[i].ToString();

                    // Only node types listed in TreeTagers produce a clause; other ancestors are
                    // skipped.
                    DataRow[] drs = dtRemark.Select("TREETAGER = '" + tempKey + "'");
                    if (drs.Length > 0)
                    {
                        string symbol = drs[0]["SYMBOL"].ToString().ToLower().Trim();
                        string tablerTag = drs[0]["TABLETAGER"].ToString();


                        // A like test appends %, so the department value 01 gives
                        // "BIZ_PSN_BASEINFO.OFDEP like '01%'" and matches every code that starts
                        // with 01.
                        if (symbol == "like")
                        {
                            RetSql += tablerTag + " " + symbol + " " + "'" + SqlText(tempValue) + "%'";
                        }
                        else
                        {
                            RetSql += tablerTag + " " + symbol + " " + "'" + SqlText(tempValue) + "'";
                        }
                        RetSql += " AND ";
                    }
                }

            }

            // Every clause is followed by " AND ". Trim removes the last space, and TrimEnd then
            // strips trailing A, N and D characters, so "X like '01%' AND " ends as "X like '01%'
            // ". The closing quote stops the stripping.
            RetSql = RetSql.Trim();
            // TrimEnd treats "AND" as a set of characters, not as a word.
            RetSql = RetSql.TrimEnd("AND".ToCharArray());
            return RetSql;
        }

        /// <summary>
        /// Builds the same fragment as the protected overload and also returns the applied mappings
        /// as XML: one TAGERITEM with TAGER, COLEXP, VALUE and SYM for each clause, wrapped in
        /// TAGGERS. TaggerXml stays empty when the map is empty or "0".
        /// </summary>
        public string GetRunTimeSQL(TreeNode NowNode, string TreeTagers, out string TaggerXml)
        {
            TaggerXml = "";

            string RetSql = "";
            if (TreeTagers != "" && TreeTagers != "0")
            {
                DataTable dtRemark = new DataTable("TT");
                dtRemark.Columns.Add("TREETAGER", typeof(System.String));
                dtRemark.Columns.Add("TABLETAGER", typeof(System.String));
                dtRemark.Columns.Add("SYMBOL", typeof(System.String));

                string[] entries = Cyroto.Common.Split.Spliter.SplitString(TreeTagers, ";");

                for (int i = 0; i < entries.Length; i++)
                {
                    DataRow dr = dtRemark.NewRow();
                    string[] entryParts = Cyroto.Common.Split.Spliter.SplitString(entries[i], ":");
                    dr["TREETAGER"] = entryParts[0];
                    dr["TABLETAGER"] = entryParts[1];

                    if (entryParts.Length >= 3)
                    {
                        dr["SYMBOL"] = entryParts[2];
                    }
                    else
                    {
                        dr["SYMBOL"] = "like";
                    }
                    dtRemark.Rows.Add(dr);
                }
                dtRemark.AcceptChanges();

                Hashtable hash = new Hashtable();
                GetRunTimeSQLs(NowNode, ref hash);

                // The XML root is written whenever a map exists, so a node chain with no mapped
                // types still yields "<TAGGERS></TAGGERS>".
                TaggerXml = "<TAGGERS>";
                for (int i = 0; i < hash.Count; i++)
                {
                    ArrayList arrKeyList = new ArrayList(hash.Keys);
                    ArrayList arrValueList = new ArrayList(hash.Values);

                    string tempKey = arrKeyList[i].ToString();
                    string tempValue = arrValueList[i].ToString();

                    DataRow[] drs = dtRemark.Select("TREETAGER = '" + tempKey + "'");
                    if (drs.Length > 0)
                    {
                        string symbol = drs[0]["SYMBOL"].ToString().ToLower().Trim();
                        string tablerTag = drs[0]["TABLETAGER"].ToString();


                        if (symbol == "like")
                        {
                            RetSql += tablerTag + " " + symbol + " " + "'" + SqlText(tempValue) + "%'";
                        }
                        else
                        {
                            RetSql += tablerTag + " " + symbol + " " + "'" + SqlText(tempValue) + "'";
                        }
                        RetSql += " AND ";


                        // Each item describes one clause of the SQL that is being built, in the
                        // same order.
                        TaggerXml += "<TAGERITEM>";
                        TaggerXml += "<TAGER>" + tempKey + "</TAGER>";
                        TaggerXml += "<COLEXP>" + tablerTag + "</COLEXP>";
                        TaggerXml += "<VALUE>" + arrValueList[i] + "</VALUE>";
                        TaggerXml += "<SYM>" + symbol + "</SYM>";
                        TaggerXml += "</TAGERITEM>";
                    }
                }
                TaggerXml += "</TAGGERS>";
            }

            RetSql = RetSql.Trim();
            RetSql = RetSql.TrimEnd("AND".ToCharArray());
            return RetSql;
        }

        /// <summary>
        /// In the view, data, publish and interface modes, moves the part toolbar into the grid control
        /// and fills the tree, either whole or starting from the report's TreeTopCode.
        /// </summary>
        protected virtual void LoadControl()
        {
            // Design mode skips this; the view mode of the runners fills the tree whose selected
            // node the output button computes on.
            if (OpenType == iView | OpenType == iData | OpenType == iIsSue | OpenType == iForInterface)
            {
                ctlCell.Controls.Add(toolStrip3);
                toolStrip3.Dock = DockStyle.Top;
                toolStrip3.SendToBack();

                // A null TreeTopCode comes back as an empty string through IsNull, and an empty
                // value selects the full tree.
                object menuObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                    "select IsNull(TreeTopCode,'') TreeTopCode from SYS_RPT where ID = '" + SqlText(OpenID) + "'");
                string acTopCode = "";
                if (menuObj != null)
                {
                    DataSet menuSet = (DataSet)menuObj;
                    if (menuSet.Tables[0].Rows.Count > 0)
                    {
                        acTopCode = Convert.ToString(menuSet.Tables[0].Rows[0]["TreeTopCode"]);
                    }
                }

                BizUIS.BizUIS ct = new BizUIS.BizUIS();

                // LoadTreesByTopCode limits the tree to the branch under acTopCode.
                if (acTopCode == "")
                {
                    ct.LoadTrees(tvMain, TreeName);
                }
                else
                {
                    ct.LoadTreesByTopCode(tvMain, TreeName, acTopCode);
                }
                

                tvMain.NodeMouseDoubleClick += tvMain_NodeMouseDoubleClick;
                // 树所在的面板停靠在左边，如报表库的树
                AddDockControl(panel1, "工具", DockStyle.Left);
            }
        }

        /// <summary>
        /// Fills the sheet for the chosen tree node, and acts only in view mode. A configured
        /// TreeTagers map is used when present; otherwise a fixed condition is chosen by the node's
        /// TypeFlag.
        /// </summary>
        protected virtual void tvMain_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Any other mode ignores the double-click entirely, including the call made from the
            // output button.
            if (OpenType != iView) return;
            if (!CrectClicked())
            {
                MessageBox.Show("请在左边正确地选中节点并双击输出！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            bool r = CanGetValue();
            if (!r) return;

            TreeNode TsRoot = e.Node;
            Selection sl = (Selection)TsRoot.Tag;

            if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID))
            {
                Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID, "");
            }

            if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID + "_TAGGER"))
            {
                Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID + "_TAGGER", "");
            }

            string TgStr = "";
            // Both the SQL and the tagger XML are built before the branch, but they are used only
            // when TreeTagers is set.
            string SQL = GetRunTimeSQL(e.Node, TreeTagers, out TgStr);
            string runTimeCondition = "";

            // The generic path stores the built SQL under the GUID and the XML under GUID_TAGGER
            // before recalculating, so the sheet is filled with the node's mapped condition.
            if (TreeTagers != "" && TreeTagers != "0")
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                this.shtTag.SetRunTimeCondition(runTimeCondition);
                Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = SQL;
                Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID+"_TAGGER"] = TgStr;
                ctlCell.CellActiveSheet.RecalculateAll();
                shtTag.SetCellValue();

                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                // Without a map, each known node type has its own condition. For example, a person
                // node with value " 001 " becomes "BIZ_PSN_BASEINFO.Code = '001'" after Trim, and
                // the resulting AddCondition is what goes into the cache.
                if (sl.TypeFlag == "@MAN")
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // SetRunTimeCondition receives the fragment, and AddCondition is read
                    // afterwards, so the cache holds whatever the sheet definition builds from it.
                    shtTag.SetRunTimeCondition("BIZ_PSN_BASEINFO.Code = '" + SqlText(sl.Value.Trim()) + "'");
                    string tempG = shtTag.AddCondition;

                    Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = tempG;
                    ctlCell.CellActiveSheet.RecalculateAll();
                    shtTag.SetCellValue();

                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                else if ((sl.TypeFlag == "@DEP") & (sender == null))
                {
                    // Department nodes use a prefix match, so value 01 covers every department
                    // code starting with 01. This branch needs a null sender, so it runs only from
                    // the output button and never from an actual double-click.
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    shtTag.SetRunTimeCondition("BIZ_PSN_BASEINFO.OFDEP like '" + SqlText(sl.Value.Trim()) + "%'");
                    string tempG = shtTag.AddCondition;

                    Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = tempG;
                    ctlCell.CellActiveSheet.RecalculateAll();
                    shtTag.SetCellValue();

                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                else if (sl.TypeFlag == "@SUBSCTTREE")
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    shtTag.SetRunTimeCondition("BIZ_MSP_SUBSCT.Code = '" + SqlText(sl.Value.Trim()) + "'");
                    string tempG = shtTag.AddCondition;

                    Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = tempG;
                    ctlCell.CellActiveSheet.RecalculateAll();
                    shtTag.SetCellValue();

                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                else if (sl.TypeFlag == "@LISTMNG")
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    shtTag.SetRunTimeCondition("BIZ_CDR_LISTMNG.Code = '" + SqlText(sl.Value.Trim()) + "'");
                    string tempG = shtTag.AddCondition;

                    Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = tempG;
                    ctlCell.CellActiveSheet.RecalculateAll();
                    shtTag.SetCellValue();

                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    // For other node types, the sheet's existing AddCondition is cached, and no
                    // recalculation or fill happens.
                    string tempG = sl.Value;
                    tempG = shtTag.AddCondition;
                    Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = tempG;
                }
            }
        }

        /// <summary>
        /// Wires menu handlers and builds the drop-down structure, then hides items by OpenType. It
        /// runs from the parameterless constructor and again from Create when the open message
        /// comes, so each handler is removed before it is added and fires once.
        /// </summary>
        protected virtual void InitMenu()
        {
            mnuAction.Click -= ItemAction_Click;
            mnuAction.Click += ItemAction_Click;
            mnuFormula.Click -= ItemFormula_Click;
            mnuFormula.Click += ItemFormula_Click;
            mnuClearCellDefine.Click -= ItemClearCell_Click;
            mnuClearCellDefine.Click += ItemClearCell_Click;
            mnuClearSheetDefine.Click -= ItemClearAll_Click;
            mnuClearSheetDefine.Click += ItemClearAll_Click;
            mnuSetGlobCondition.Click -= ItemCondition_Click;
            mnuSetGlobCondition.Click += ItemCondition_Click;
            mnuDelGlobCondition.Click -= ItemDelCondition_Click;
            mnuDelGlobCondition.Click += ItemDelCondition_Click;

            // Clicking the sort item itself opens the ORDER BY dialog only when OpenType is 0 at
            // the time this runs.
            mnuSort.Click -= ItemSort_Click;
            if (OpenType == iEidt) mnuSort.Click += ItemSort_Click;
            mnuSort.DropDownItems.Add(mnuSortAsc);
            mnuSort.DropDownItems.Add(mnuSortDesc);
            mnuSort.DropDownItems.Add(mnuSortNormal);


            mnuSortAsc.Click -= ItemAsc_Click_1;
            mnuSortAsc.Click += ItemAsc_Click_1;
            mnuSortDesc.Click -= ItemDesc_Click_1;
            mnuSortDesc.Click += ItemDesc_Click_1;
            mnuSortNormal.Click -= ItemNormal_Click;
            mnuSortNormal.Click += ItemNormal_Click;

            mnuSetCondition.Click -= ItemACondition_Click;
            mnuSetCondition.Click += ItemACondition_Click;
            mnuDelCondition.Click -= ItemDelACondition_Click;
            mnuDelCondition.Click += ItemDelACondition_Click;

            // Removing the handler before adding it guards against a double subscription if
            // InitMenu runs more than once on the same items.
            mnuSave.Click -= ItemSave_Click;
            mnuSave.Click += ItemSave_Click;

            mnuSuperAction.Click -= tSuperAction_Click;
            mnuSuperAction.Click += tSuperAction_Click;


            mnuSaveAs.Click -= ItemSaveAs_Click;
            mnuSaveAs.Click += ItemSaveAs_Click;
            mnuClose.Click -= mnuClose_Click;
            mnuClose.Click += mnuClose_Click;

            mnuEdit.DropDownItems.Add(mnuAction);
            mnuEdit.DropDownItems.Add(mnuSuperAction);
            mnuEdit.DropDownItems.Add(mnuFormula);
            mnuEdit.DropDownItems.Add(new ToolStripSeparator());
            mnuEdit.DropDownItems.Add(mnuClearCellDefine);
            mnuEdit.DropDownItems.Add(mnuClearSheetDefine);
            mnuEdit.DropDownItems.Add(new ToolStripSeparator());
            mnuEdit.DropDownItems.Add(mnuSetGlobCondition);
            mnuEdit.DropDownItems.Add(mnuDelGlobCondition);
            mnuEdit.DropDownItems.Add(mnuSort);
            mnuEdit.DropDownItems.Add(mnuSetCondition);
            mnuEdit.DropDownItems.Add(mnuDelCondition);

            mnuFile.DropDownItems.Add(mnuSave);
            mnuFile.DropDownItems.Add(mnuSaveAs);
            mnuFile.DropDownItems.Add(new ToolStripSeparator());
            mnuFile.DropDownItems.Add(mnuClose);

            mnuWindow.DropDownItems.Add(mnuSaveWindow);
            mnuWindow.DropDownItems.Add(mnuRefreshWindow);

            mnuHelp.DropDownItems.Add(mnuHelpContent);
            mnuHelp.DropDownItems.Add(mnuAbout);

            // The single-item condition entries start hidden in every mode; Cell_SelectionChanged
            // shows them while the Sum part is current.
            mnuSetCondition.Visible = false;
            mnuDelCondition.Visible = false;
            if (OpenType == iEidt) 
            { mnuSortAsc.Visible = false; 
              mnuSortDesc.Visible = false;
             mnuSortNormal.Visible = false; }
            else if ((OpenType == iView | OpenType == iForInterface))
            {
                mnuAction.Visible = false;
                mnuFormula.Visible = false;
                mnuClearCellDefine.Visible = false;
                mnuClearSheetDefine.Visible = false;
                mnuSetGlobCondition.Visible = false;
                mnuDelGlobCondition.Visible = false;
                mnuSetCondition.Visible = false;
                mnuDelCondition.Visible = false;
                mnuSaveAs.Visible = false;
                mnuSuperAction.Visible = false;
                // After the editing items are hidden, the separators, whose text is empty, are
                // hidden too, so view mode shows no stray divider lines.
                foreach (ToolStripItem tsi in mnuEdit.DropDownItems)
                {
                    if (tsi.Text.Trim() == "") tsi.Visible = false;
                }
            }
        }

        /// <summary>
        /// Closing only hides the panel; nothing is disposed and no cache entry is removed here.
        /// </summary>
        protected virtual void mnuClose_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// The toolbar version of InitMenu. It wires the same handlers, fills the sort drop-down,
        /// assigns images by index and hides buttons by mode; any failure is shown as a message.
        /// </summary>
        protected virtual void InitToolBar()
        {
            try
            {
                tAction.Click -= ItemAction_Click;
                tAction.Click += ItemAction_Click;
                tFormula.Click -= ItemFormula_Click;
                tFormula.Click += ItemFormula_Click;
                tClearCellDefine.Click -= ItemClearCell_Click;
                tClearCellDefine.Click += ItemClearCell_Click;
                tClearSheetDefine.Click -= ItemClearAll_Click;
                tClearSheetDefine.Click += ItemClearAll_Click;
                tSetGlobCondition.Click -= ItemCondition_Click;
                tSetGlobCondition.Click += ItemCondition_Click;
                tDelGlobCondition.Click -= ItemDelCondition_Click;
                tDelGlobCondition.Click += ItemDelCondition_Click;

                // As in the menu, the sort dropdown's own click opens the ORDER BY dialog only
                // when OpenType is 0.
                tSort.Click -= ItemSort_Click;
                if (OpenType == iEidt) tSort.Click += ItemSort_Click;
                tSuperAction.Click -= tSuperAction_Click;
                tSuperAction.Click += tSuperAction_Click;

                tSortAsc.Click -= ItemAsc_Click_1;
                tSortAsc.Click += ItemAsc_Click_1;
                tSortDesc.Click -= ItemDesc_Click_1;
                tSortDesc.Click += ItemDesc_Click_1;
                tSortNormal.Click -= ItemNormal_Click;
                tSortNormal.Click += ItemNormal_Click;
                tSort.DropDownItems.Add(tSortAsc);
                tSort.DropDownItems.Add(tSortDesc);
                tSort.DropDownItems.Add(tSortNormal);

                // Gives every sort sub-button the first image and image-plus-text display; the
                // lines further down then replace the image of each of the three.
                foreach (ToolStripItem tsi in tSort.DropDownItems)
                {
                    tsi.Image = imageList1.Images[0];
                    tsi.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    tsi.ToolTipText = tsi.Text;
                }
                tIsSue.Click -= tIsSue_Click;
                tIsSue.Click += tIsSue_Click;

                tSetCondition.Click -= ItemACondition_Click;
                tSetCondition.Click += ItemACondition_Click;
                tDelCondition.Click -= ItemDelACondition_Click;
                tDelCondition.Click += ItemDelACondition_Click;

                tSave.Click -= ItemSave_Click;
                tSave.Click += ItemSave_Click;

                tSaveAs.Click -= ItemSaveAs_Click;
                tSaveAs.Click += ItemSaveAs_Click;

                // Images are taken by position in imageList1, so reordering that list changes the
                // icon on each button.
                tIsSue.Image = imageList1.Images[1];
                tSave.Image = imageList1.Images[4];
                tSort.Image = imageList1.Images[11];
                tSaveAs.Image = imageList1.Images[15];

                tAction.Image = imageList1.Images[16];
                tFormula.Image = imageList1.Images[17];
                tClearCellDefine.Image = imageList1.Images[18];
                tClearSheetDefine.Image = imageList1.Images[19];
                tSetGlobCondition.Image = imageList1.Images[20];
                tDelGlobCondition.Image = imageList1.Images[21];
                tSetCondition.Image = imageList1.Images[22];
                tDelCondition.Image = imageList1.Images[23];
                tSortDesc.Image = imageList1.Images[24];
                tSortAsc.Image = imageList1.Images[25];
                tSortNormal.Image = imageList1.Images[26];
                tSetCondition.Visible = false;
                tDelCondition.Visible = false;

                if (OpenType == iEidt) 
                {
                    tSortAsc.Visible = false;
                    tSortDesc.Visible = false;
                    tSortNormal.Visible = false;
                }
                else if ((OpenType == iView | OpenType == iForInterface))
                {
                    tAction.Visible = false;
                    tFormula.Visible = false;
                    tClearCellDefine.Visible = false;
                    tClearSheetDefine.Visible = false;
                    tSetGlobCondition.Visible = false;
                    tDelGlobCondition.Visible = false;
                    tSetCondition.Visible = false;
                    tDelCondition.Visible = false;
                    tSaveAs.Visible = false;
                    tSuperAction.Visible = false;
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message);
            }
        }

        /// <summary>
        /// Opens the super-action editor of the current part; a null current part is skipped, and
        /// errors are shown as a message.
        /// </summary>
        private void tSuperAction_Click(object sender, EventArgs e)
        {
            try
            {
                if (shtTag.CurrentItem != null) shtTag.CurrentItem.SetSuperAction();
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 读取报表设置并按打开方式设置菜单和工具栏
        /// </summary>
        protected void Create()
        {
            // Loads the report's tree settings, makes sure both cache entries exist, builds the
            // menus and toolbar, and then applies the visibility rules for the current OpenType.
            try
            {
                // Reads only the four tree settings here; the workbook itself is read later by
                // LoadData.
                object menuObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                    "select TREENAME,TREETAGERS,TreeNSTSeled,MstTagers from SYS_RPT where ID = '" + SqlText(OpenID) + "'");

                // Creating both cache entries early means later code can assign them by key
                // without checking again.
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID, "");
                }

                if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID + "_TAGGER"))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID + "_TAGGER", "");
                }

                if (menuObj != null)
                {
                    DataSet menuSet = (DataSet)menuObj;
                    if (menuSet.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = menuSet.Tables[0].Rows[0];
                        TreeName = dr["TREENAME"].ToString();
                        TreeTagers = dr["TREETAGERS"].ToString();

                        // A DBNull or empty TreeNSTSeled counts as 0, so no tree node is required;
                        // any other value is converted to an int and throws if it is not numeric.
                        if (dr["TreeNSTSeled"] == DBNull.Value)
                        {
                            TreeNSTSeled = 0;
                        }
                        else if (string.IsNullOrEmpty(dr["TreeNSTSeled"].ToString()))
                        {
                            TreeNSTSeled = 0;
                        }
                        else
                        {
                            TreeNSTSeled = Convert.ToInt32(dr["TreeNSTSeled"]);
                        }

                        MstTagers = Convert.ToString(dr["MstTagers"]);
                    }
                }

                // The menus are wired after the settings are read, because the menu and toolbar
                // wiring checks OpenType.
                InitMenu();
                InitToolBar();

                // View mode hides the section and relation design buttons and shows the output,
                // conditional output and record navigation buttons.
                if (OpenType == iView)
                {
                    btnPageHeader.Visible = false;
                    btnTableHeader.Visible = false;
                    btnTableFooter.Visible = false;
                    btnPageFooter.Visible = false;
                    btnDetail.Visible = false;
                    btnColHeader.Visible = false;
                    tbtnRelation.Visible = false;
                    tbtnGetValue.Visible = true;
                    tbtnCondition.Visible = true;
                    tbtnFirst.Visible = true;
                    tbtnPrev.Visible = true;
                    tbtnNext.Visible = true;
                    tbtnLast.Visible = true;
                }

                // The data and publish modes hide the part toolbar and every editing, saving and
                // publishing control.
                if (OpenType == iData | OpenType == iIsSue)
                {
                    toolStrip3.Visible = false;
                    mnuEdit.Visible = false;
                    mnuSaveAs.Visible = false;
                    mnuSave.Visible = false;
                    mnuSuperAction.Visible = false;
                    tSaveAs.Visible = false;
                    tAction.Visible = false;
                    tFormula.Visible = false;
                    tClearCellDefine.Visible = false;
                    tClearSheetDefine.Visible = false;
                    tSetCondition.Visible = false;
                    tSetGlobCondition.Visible = false;
                    tSort.Visible = false;
                    tDelCondition.Visible = false;
                    tDelGlobCondition.Visible = false;
                    tSave.Visible = false;
                    tIsSue.Visible = false;
                }

                // Interface mode hides design, save and output controls and keeps only record
                // navigation, because its data comes from the preset data sets.
                if (OpenType == iForInterface)
                {
                    btnPageHeader.Visible = false;
                    btnTableHeader.Visible = false;
                    btnTableFooter.Visible = false;
                    btnPageFooter.Visible = false;
                    btnDetail.Visible = false;
                    btnColHeader.Visible = false;
                    tbtnRelation.Visible = false;
                    mnuSaveAs.Visible = false;
                    mnuSuperAction.Visible = false;
                    mnuSave.Visible = false;
                    tSaveAs.Visible = false;
                    tSave.Visible = false;
                    tIsSue.Visible = false;
                    tbtnGetValue.Visible = false;
                    tbtnCondition.Visible = false;
                    tbtnFirst.Visible = true;
                    tbtnPrev.Visible = true;
                    tbtnNext.Visible = true;
                    tbtnLast.Visible = true;
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 复制表
        /// </summary>
        protected virtual void CopySheet()
        {
            // Adds a copy of the loaded report's first sheet to the grid. A second control is
            // built from b_CellData, its tag is deserialized into a new SheetTag bound to that
            // sheet, and the sheet is moved into ctlCell.
            try
            {
                rptCellControl c = new rptCellControl();
                // Uses the bytes kept by LoadData, so each copy starts from the stored template
                // and not from the current state of the screen.
                c.CellData = b_CellData;

                FarPoint.Win.Spread.SheetView sv = c.Cell.Sheets[0];
                Byte[] bTag = sv.Tag as Byte[];
                Byte[] bTag1 = Compression.DeCompressBytes(bTag);
                MemoryStream ms = new MemoryStream(bTag1);
                ms.Position = 0;
                XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                SheetTag st =
                    (SheetTag)serializer.Deserialize(ms);
                st.sheetRpt = sv;
                st.ID = this.shtTag.ID;
                sv.Tag = st;

                // The new SheetTag takes the current sheet's ID, so all copies belong to the same
                // report.
                ctlCell.Cell.Sheets.Add(c.Cell.Sheets[0]);

            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        ///<summary>
        ///排序菜单
        ///</summary>
        protected virtual void Sort(int sort)
        {
            // Passes the direction code to the current part; a null part is skipped.
            try
            {
                if (shtTag.CurrentItem != null) shtTag.CurrentItem.Order(sort);
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Adds or removes the whole-sheet condition depending on bAdd, and any failure is shown as
        /// a message.
        /// </summary>
        protected virtual void SetWholeCondition(bool bAdd)
        {
            try
            {
                if (shtTag != null)
                {
                    if (bAdd) shtTag.SetWholeCondition(); else shtTag.DelWholeCondition();
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Joins the details of the exception with those of one level of inner exception, separated
        /// by a marker line; deeper inner exceptions are not included.
        /// </summary>
        protected string DumpException(Exception ex)
        {
            string ret;
            ret = WriteExceptionInfo(ex);//输出报错信息;
            if (null != ex.InnerException)//如果深一层则保存深一层错误信息.
            {
                ret = ret + "\nInnerException\n";
                ret = ret + WriteExceptionInfo(ex.InnerException);
                ex = ex.InnerException;
            }
            return ret;
        }

        /// <summary>
        /// Joins message, type name, source, stack trace and failing method name, one per line.
        /// </summary>
        protected string WriteExceptionInfo(Exception ex)
        {

            string str = ex.Message + "\n" + ex.GetType().FullName + "\n" + ex.Source
                + "\n" + ex.StackTrace + "\n" + ex.TargetSite.Name;

            return str;
        }


        /// <summary>
        /// 载入表日期时，进行的整理，
        /// 主要是将判断某条件导致改变了单元格的值而添加的批注和颜色清掉，
        /// 待载入表日期结束时，再决定是否添加。
        /// </summary>
        protected virtual void AfterLoadData()
        {
            // In view and interface modes, clears every note and resets every background to white
            // on all sheets, so marks left by earlier condition results do not carry into the new
            // fill.
            if (OpenType == iView | OpenType == iForInterface)
            {
                for (int c = 0; c < ctlCell.Cell.Sheets.Count; c++)
                {
                    FarPoint.Win.Spread.SheetView Sv = ctlCell.Cell.Sheets[c];
                    for (int rr = 0; rr < Sv.RowCount; rr++)
                    {
                        for (int cc = 0; cc < Sv.ColumnCount; cc++)
                        {
                            Sv.Cells[rr, cc].Note = "";
                            Sv.Cells[rr, cc].BackColor = Color.White;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 将各表的标签还原为对应的SheetTag
        /// </summary>
        protected virtual void SetSheetTag(List<SheetTag> in_Tag)
        {
            // Puts SheetTag objects back on the sheets by position. If there are fewer tags than
            // sheets, the index throws and the error is shown, leaving the rest as they were.
            try
            {
                int i = 0;
                foreach (FarPoint.Win.Spread.SheetView Sv in ctlCell.Cell.Sheets)
                {
                    // The list must be in the same order as ctlCell.Cell.Sheets; both save paths
                    // build it in that order.
                    Sv.Tag = in_Tag[i];
                    i++;
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        ///<summary>
        ///保存数据
        ///</summary>
        protected virtual bool SaveData()
        {
            // Another way to save: it updates SYS_RPT through a fetched DataSet instead of the
            // binary helper, and requires the row to already exist.
            List<SheetTag> Tags = new List<SheetTag>();

            try
            {
               SheetTag s_Tag = null;

                // The same tag-to-bytes swap as the @SAVE path, so the workbook carries its
                // definitions.
                foreach (FarPoint.Win.Spread.SheetView sv in ctlCell.Cell.Sheets)
                {
                    s_Tag = (SheetTag)sv.Tag;
                    Tags.Add(s_Tag);
                    s_Tag.CheckRelation();
                    XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                    MemoryStream ms = new MemoryStream();
                    serializer.Serialize(ms, s_Tag);
                    byte[] StByte = ms.ToArray();
                    ms.Close();
                    byte[] tem = Compression.CompressBytes(StByte);
                    sv.Tag = tem;
                }

                // The row is found by the first sheet's ID; with no sheets, Tags[0] throws and the
                // catch restores the tags.
                string sql = "Select * from SYS_RPT where ID='" + SqlText(Tags[0].ID) + "'";
                DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql) as DataSet;

                if (ds == null)
                {
                    MessageBox.Show("Error1", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    SetSheetTag(Tags);
                    return false;
                }
                if (ds.Tables.Count < 1)
                {
                    MessageBox.Show("Error2", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    SetSheetTag(Tags);
                    return false;
                }
                if (ds.Tables[0].Rows.Count < 1)
                {
                    MessageBox.Show("Error3", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    SetSheetTag(Tags);
                    return false;
                }

                // Copies CellData into the row while the tags are still bytes, then restores the
                // objects before the service call.
                ds.Tables[0].Rows[0]["Expression"] = ctlCell.CellData;
                SetSheetTag(Tags);

                // Any result other than 1 counts as a failed update.
                object upd = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", ds);

                if ((int)upd != 1)
                {
                    MessageBox.Show("Error4", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

            }
            catch (Exception se)
            {
                MessageBox.Show(DumpException(se), "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                SetSheetTag(Tags);
                return false;
            }

            return true;
        }

        ///<summary>
        ///载入新的表
        ///</summary>
        public virtual bool AddSheet(string ID)
        {
            // Appends a sheet stored in BIZ_OTH_MODEDATA to the grid, naming it from the row's
            // DataName and binding its deserialized SheetTag to the given ID.
            try
            {
                rptCellControl c = new rptCellControl();

                // The ID is escaped with SqlText before being placed in the query.
                string s = "Select * from BIZ_OTH_MODEDATA where ID='" + SqlText(ID) + "'";
                DataTable dt =
                    Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", s) as DataTable;
                if (dt == null)
                {
                    MessageBox.Show("取数据错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                if (dt.Rows.Count < 1)
                {
                    MessageBox.Show("无此数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                try
                {
                    byte[] Expression = (byte[])dt.Rows[0]["Expression"];

                    // A blob shorter than 5 bytes counts as having no layout: the temporary
                    // control is reset and the current sheet's tag takes the ID, with nothing
                    // appended.
                    if (Expression.Length < 5)
                    {
                        c.New();
                        shtTag.ID = ID;
                        return true;
                    }

                    c.CellData = (byte[])dt.Rows[0]["Expression"];
                }
                catch
                {
                }

                // If the inner block failed, the temporary control keeps its own default sheet,
                // and a Tag that is not bytes makes the following steps throw into the outer
                // catch.
                FarPoint.Win.Spread.SheetView sv = c.Cell.Sheets[0];
                Byte[] bTag = sv.Tag as Byte[];
                Byte[] bTag1 = Cyroto.Common.Encoder.Compression.DeCompressBytes(bTag);
                MemoryStream ms = new MemoryStream(bTag1);
                ms.Position = 0;
                XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                SheetTag st =
                    (SheetTag)serializer.Deserialize(ms);
                st.sheetRpt = sv;
                st.ID = ID;
                sv.Tag = st;
                AfterLoadData();
                c.Refresh();
                ctlCell.Cell.Sheets.Add(c.Cell.Sheets[0]);

                // The sheet name is set after the sheet has been added to the main grid.
                c.Cell.Sheets[0].SheetName = dt.Rows[0]["DataName"].ToString();
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        ///<summary>
        ///读取表
        ///</summary>
        protected virtual bool LoadData(string ID)
        {
            // The progress bar has a fixed maximum of 500 and advances on its own while the blob
            // is fetched.
            clsProgress.MaxValue = 500;
            clsProgress.value = 0;

            try
            {
                clsProgress.AutoIncreatement();

                // The same 10240 argument is passed to DataUtility.SaveBinaryData when saving, so
                // loading and saving use matching settings.
                byte[] Expression = DataUtility.GetBinaryData(rptTable, "ID", ID, "EXPRESSION", 10240);

                // 还没有存过表样的新报表没有表样数据，按空报表处理
                if (Expression == null)
                {
                    Expression = new byte[0];
                }

                try
                {
                    b_CellData = Expression;

                    // As in AddSheet, fewer than 5 bytes means an empty report: the grid is reset
                    // and the tag only takes the ID.
                    if (b_CellData.Length < 5)
                    {
                        ctlCell.New();
                        shtTag.ID = ID;
                        clsProgress.Quit();
                        return true;
                    }

                    ctlCell.CellData = b_CellData;
                }
                catch
                {
                }

                // Every sheet saved with its compressed tag bytes gets its SheetTag object back,
                // bound to its sheet and to this ID, in every mode.
                foreach (FarPoint.Win.Spread.SheetView sv in ctlCell.Cell.Sheets)
                {
                    Byte[] bTag = sv.Tag as Byte[];
                    if (bTag != null)
                    {
                        Expression = Cyroto.Common.Encoder.Compression.DeCompressBytes(bTag);
                        MemoryStream ms = new MemoryStream(Expression);
                        ms.Position = 0;
                        XmlSerializer serializer = new XmlSerializer(typeof(SheetTag));
                        SheetTag st =
                            (SheetTag)serializer.Deserialize(ms);
                        st.sheetRpt = sv;
                        st.ID = ID;
                        sv.Tag = st;
                    }
                }
                // AfterLoadData acts only in the view and interface modes, where it clears old
                // notes and colours.
                AfterLoadData();
                ctlCell.Refresh();
            }
            catch (Exception se)
            {
                MessageBox.Show(DumpException(se), "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                clsProgress.Quit();
                return false;
            }

            clsProgress.Quit();
            return true;
        }

        protected virtual bool GetValueForInterface()
        {
            try
            {
                // Chooses the fill routine from ReportType and passes the matching preset data
                // sets; a value other than 0, 1 or 2 does nothing and still returns true.
                switch (ReportType)
                {
                    case (iCard):
                        ShowCellCard(CardDataSet);
                        break;
                    case (iDetail):
                        ShowCellList(DetailDataSet);
                        break;
                    case (iFlux):
                        ShowCell(TitleDataSet, FluxDetailDataSet, EndDataset);
                        break;
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        ///<summary>
        ///读取输出数据
        ///</summary>
        protected virtual bool GetValue()
        {
            try
            {
                // The plain output path: the sheet's own AddCondition goes into the cache, then
                // the sheet is recalculated and filled, the same steps that tbtnCondition_Click
                // takes after its extra condition setup.
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID, "");
                }

                if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(ctlCell.GUID + "_TAGGER"))
                {
                    Cyroto.Common.ContextCache.Cache.CustomCache.Add(ctlCell.GUID + "_TAGGER", "");
                }

                // Written before RecalculateAll, so the recalculation and SetCellValue see the
                // current condition.
                Cyroto.Common.ContextCache.Cache.CustomCache[ctlCell.GUID] = shtTag.AddCondition;
                ctlCell.CellActiveSheet.RecalculateAll();
                shtTag.SetCellValue();
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        private void shtTag_BeforeSetSuperValue(object sender, ref AlarmEventArgs e)
        {
            try
            {
                // Grouping needs exactly one source table and one sheet; otherwise it shows an
                // error and leaves the arguments unchanged.
                if (e.Tables.Count != 1 | e.Sheets.Count != 1)
                {
                    MessageBox.Show("逻辑错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (string.IsNullOrEmpty(e.GroupFieldName))
                {
                    MessageBox.Show("分组字段没有设置", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                DataTable dtOriginalTable = e.Tables[0];
                // Sorting first makes the distinct list ascending. For example, group values B, A,
                // B give the list A, B, and with it two sheets named A and B.
                DataRow[] drs = dtOriginalTable.Select("", e.GroupFieldName + " asc");
                List<object> strs = new List<object>();
                foreach (DataRow dr in drs)
                {
                    if (!strs.Contains(dr[e.GroupFieldName].ToString()))
                    {
                        strs.Add(dr[e.GroupFieldName].ToString());
                    }
                }

                // The arguments are emptied so they can be refilled with one table and one sheet
                // per group.
                e.Tables.Clear();
                e.Sheets.Clear();

                // Cuts the workbook back to a single sheet before copying, so the sheet count
                // always ends up equal to the number of groups.
                ctlCell.Cell.Sheets.Count = 1;
                // Runs one time fewer than the number of groups, because the first group reuses
                // the remaining sheet; with no rows, nothing is copied and no tables are added.
                for (int i = 0; i < strs.Count - 1; i++)
                {
                    CopySheet();
                }

                // Sheet i and table i are added in the same order, so each sheet gets the rows of
                // its own group.
                for (int i = 0; i < strs.Count; i++)
                {
                    object groupValue = strs[i];

                    DataTable dtResult = dtOriginalTable.Clone();

                    // Selects the rows whose group field equals the current value, comparing it as
                    // text inside quotes.
                    DataRow[] drsTem = dtOriginalTable.Select(e.GroupFieldName + "='" + groupValue.ToString() + "'");
                    foreach (DataRow dr in drsTem)
                    {
                        DataRow newDr = dtResult.NewRow();
                        // Copies the values by column caption into a clone of the source table, so
                        // each result table keeps the original schema.
                        foreach (DataColumn dc in dtResult.Columns)
                        {
                            newDr[dc.Caption] = dr[dc.Caption];
                        }
                        dtResult.Rows.Add(newDr);
                    }

                    // Each sheet is named after its group value.
                    ctlCell.Cell.Sheets[i].SheetName = groupValue.ToString();

                    e.Tables.Add(dtResult);

                    e.Sheets.Add(ctlCell.Cell.Sheets[i]);
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// While the field dialog is open, loads it with the definition stored for the active cell,
        /// so the dialog follows the cursor; a cell with no definition leaves the dialog's fields
        /// as they were.
        /// </summary>
        protected virtual void FieldSelectChange()
        {
            if (FieldSelectDlg != null)
            {
                // Get takes the column index first and the row index second.
                DataRow dr = shtTag.CurrentItem.Get(ctlCell.CellActiveSheet.ActiveColumnIndex, ctlCell.CellActiveSheet.ActiveRowIndex);
                if (dr != null)
                {
                    FieldSelectDlg.TblName = dr["TableName"].ToString();
                    FieldSelectDlg.TblDesc = dr["TableDesc"].ToString();
                    FieldSelectDlg.ColDesc = dr["ColDesc"].ToString();
                    FieldSelectDlg.ColName = dr["ColName"].ToString();
                    FieldSelectDlg.CalType = dr["CalType"].ToString();
                }
            }
        }

        /// <summary>
        /// 操作对象的设置
        /// </summary>
        protected virtual void ShowCell(DataSet TitleData, DataSet DetailData, DataSet EndData)
        {
            // Fills the flow-style report: the page header from TitleData, the detail from
            // DetailData and the page footer from EndData, skipping each part that is not visible.
            try
            {
                if (shtTag.PageHeader.Visible == true)
                {
                    shtTag.PageHeader.SetDataTable(TitleData);
                    shtTag.PageHeader.SetCellValueForInterFace();
                }

                // After the detail is filled, RefreshFromRow runs so the rows of the detail
                // section are updated.
                if (shtTag.Detail.Visible == true)
                {
                    shtTag.Detail.SetDataTable(DetailData);
                    shtTag.Detail.SetCellValueForInterFace();
                    // This runs only when the detail part is visible.
                    shtTag.RefreshFromRow();

                }

                if (shtTag.PageFooter.Visible == true)
                {
                    shtTag.PageFooter.SetDataTable(EndData);
                    shtTag.PageFooter.SetCellValueForInterFace();
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 操作对象的设置
        /// </summary>
        protected virtual void ShowCellCard(DataSet ValueData)
        {
            // Fills the card-style report: the same data set goes to every visible header and
            // footer part, and always to the Normal part whether or not it is visible.
            try
            {
                if (shtTag.TableFooter.Visible == true)
                {
                    shtTag.TableFooter.SetDataTable(ValueData);
                    shtTag.TableFooter.SetCellValueForInterFace();
                }

                if (shtTag.TableHeader.Visible == true)
                {
                    shtTag.TableHeader.SetDataTable(ValueData);
                    shtTag.TableHeader.SetCellValueForInterFace();
                }

                if (shtTag.PageHeader.Visible == true)
                {
                    shtTag.PageHeader.SetDataTable(ValueData);
                    shtTag.PageHeader.SetCellValueForInterFace();
                }

                if (shtTag.PageFooter.Visible == true)
                {
                    shtTag.PageFooter.SetDataTable(ValueData);
                    shtTag.PageFooter.SetCellValueForInterFace();
                }
                // The Normal part is filled without a visibility check, unlike the parts above.
                shtTag.Normal.SetDataTable(ValueData);
                shtTag.Normal.SetCellValueForInterFace();
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 操作对象的设置
        /// </summary>
        protected virtual void ShowCellList(DataSet ValueData)
        {
            // Fills the list-style report: only the detail part is filled, and only when it is
            // visible, with RefreshFromRow applied afterwards.
            try
            {
                if (shtTag.Detail.Visible == true)
                {
                    shtTag.Detail.SetDataTable(ValueData);
                    shtTag.Detail.SetCellValueForInterFace();
                    shtTag.RefreshFromRow();
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container on an explicit dispose and then lets the base class
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportEdit));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvMain = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ItemAction = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSuperAction = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemFormula = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemClearCell = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemCondition = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemDelCondition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemSort = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemAsc = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemACondition = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemDelACondition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.调试ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.调试2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnTableHeader = new System.Windows.Forms.ToolStripButton();
            this.btnTableFooter = new System.Windows.Forms.ToolStripButton();
            this.btnPageHeader = new System.Windows.Forms.ToolStripButton();
            this.btnPageFooter = new System.Windows.Forms.ToolStripButton();
            this.btnColHeader = new System.Windows.Forms.ToolStripButton();
            this.btnDetail = new System.Windows.Forms.ToolStripButton();
            this.tbtnRelation = new System.Windows.Forms.ToolStripButton();
            this.tbtnGetValue = new System.Windows.Forms.ToolStripButton();
            this.tbtnCondition = new System.Windows.Forms.ToolStripButton();
            this.tbtnFirst = new System.Windows.Forms.ToolStripButton();
            this.tbtnNext = new System.Windows.Forms.ToolStripButton();
            this.tbtnPrev = new System.Windows.Forms.ToolStripButton();
            this.tbtnLast = new System.Windows.Forms.ToolStripButton();
            this.Panel_Main.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel3);
            this.Panel_Main.Controls.Add(this.panel1);
            this.Panel_Main.Size = new System.Drawing.Size(1180, 680);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvMain);
            this.panel1.Location = new System.Drawing.Point(16, 85);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(297, 430);
            this.panel1.TabIndex = 13;
            // 
            // tvMain
            // 
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMain.FullRowSelect = true;
            this.tvMain.HideSelection = false;
            this.tvMain.Location = new System.Drawing.Point(0, 0);
            this.tvMain.Margin = new System.Windows.Forms.Padding(4);
            this.tvMain.Name = "tvMain";
            this.tvMain.Size = new System.Drawing.Size(297, 430);
            this.tvMain.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemAction,
            this.ItemSuperAction,
            this.ItemFormula,
            this.toolStripSeparator1,
            this.ItemClearCell,
            this.ItemClearAll,
            this.toolStripSeparator2,
            this.ItemCondition,
            this.ItemDelCondition,
            this.toolStripSeparator3,
            this.ItemSort,
            this.ItemACondition,
            this.ItemDelACondition,
            this.toolStripSeparator4,
            this.ItemSave,
            this.调试ToolStripMenuItem,
            this.ItemSaveAs,
            this.调试2ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(180, 358);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // ItemAction
            // 
            this.ItemAction.Name = "ItemAction";
            this.ItemAction.Size = new System.Drawing.Size(179, 22);
            this.ItemAction.Text = "定义动作";
            this.ItemAction.Click += new System.EventHandler(this.ItemAction_Click);
            // 
            // ItemSuperAction
            // 
            this.ItemSuperAction.Name = "ItemSuperAction";
            this.ItemSuperAction.Size = new System.Drawing.Size(179, 22);
            this.ItemSuperAction.Text = "超级动作";
            this.ItemSuperAction.Click += new System.EventHandler(this.tSuperAction_Click);
            // 
            // ItemFormula
            // 
            this.ItemFormula.Name = "ItemFormula";
            this.ItemFormula.Size = new System.Drawing.Size(179, 22);
            this.ItemFormula.Text = "定义表内公式";
            this.ItemFormula.Click += new System.EventHandler(this.ItemFormula_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // ItemClearCell
            // 
            this.ItemClearCell.Name = "ItemClearCell";
            this.ItemClearCell.Size = new System.Drawing.Size(179, 22);
            this.ItemClearCell.Text = "清除单元格定义";
            this.ItemClearCell.Click += new System.EventHandler(this.ItemClearCell_Click);
            // 
            // ItemClearAll
            // 
            this.ItemClearAll.Name = "ItemClearAll";
            this.ItemClearAll.Size = new System.Drawing.Size(179, 22);
            this.ItemClearAll.Text = "清除表所有定义";
            this.ItemClearAll.Click += new System.EventHandler(this.ItemClearAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // ItemCondition
            // 
            this.ItemCondition.Name = "ItemCondition";
            this.ItemCondition.Size = new System.Drawing.Size(179, 22);
            this.ItemCondition.Text = "定义全局条件";
            this.ItemCondition.Click += new System.EventHandler(this.ItemCondition_Click);
            // 
            // ItemDelCondition
            // 
            this.ItemDelCondition.Name = "ItemDelCondition";
            this.ItemDelCondition.Size = new System.Drawing.Size(179, 22);
            this.ItemDelCondition.Text = "删除全局条件";
            this.ItemDelCondition.Click += new System.EventHandler(this.ItemDelCondition_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(176, 6);
            // 
            // ItemSort
            // 
            this.ItemSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemAsc,
            this.ItemDesc,
            this.ItemNormal});
            this.ItemSort.Name = "ItemSort";
            this.ItemSort.Size = new System.Drawing.Size(179, 22);
            this.ItemSort.Text = "排序";
            this.ItemSort.Click += new System.EventHandler(this.ItemSort_Click);
            // 
            // ItemAsc
            // 
            this.ItemAsc.Name = "ItemAsc";
            this.ItemAsc.Size = new System.Drawing.Size(152, 22);
            this.ItemAsc.Text = "升序";
            this.ItemAsc.Click += new System.EventHandler(this.ItemAsc_Click_1);
            // 
            // ItemDesc
            // 
            this.ItemDesc.Name = "ItemDesc";
            this.ItemDesc.Size = new System.Drawing.Size(152, 22);
            this.ItemDesc.Text = "降序";
            this.ItemDesc.Click += new System.EventHandler(this.ItemDesc_Click_1);
            // 
            // ItemNormal
            // 
            this.ItemNormal.Name = "ItemNormal";
            this.ItemNormal.Size = new System.Drawing.Size(152, 22);
            this.ItemNormal.Text = "恢复默认";
            this.ItemNormal.Click += new System.EventHandler(this.ItemNormal_Click);
            // 
            // ItemACondition
            // 
            this.ItemACondition.Name = "ItemACondition";
            this.ItemACondition.Size = new System.Drawing.Size(179, 22);
            this.ItemACondition.Text = "定义条件";
            this.ItemACondition.Visible = false;
            this.ItemACondition.Click += new System.EventHandler(this.ItemACondition_Click);
            // 
            // ItemDelACondition
            // 
            this.ItemDelACondition.Name = "ItemDelACondition";
            this.ItemDelACondition.Size = new System.Drawing.Size(179, 22);
            this.ItemDelACondition.Text = "删除条件";
            this.ItemDelACondition.Visible = false;
            this.ItemDelACondition.Click += new System.EventHandler(this.ItemDelACondition_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(176, 6);
            // 
            // ItemSave
            // 
            this.ItemSave.Name = "ItemSave";
            this.ItemSave.Size = new System.Drawing.Size(179, 22);
            this.ItemSave.Text = "保存";
            this.ItemSave.Click += new System.EventHandler(this.ItemSave_Click);
            // 
            // 调试ToolStripMenuItem
            // 
            this.调试ToolStripMenuItem.Name = "调试ToolStripMenuItem";
            this.调试ToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.调试ToolStripMenuItem.Text = "调试";
            this.调试ToolStripMenuItem.Click += new System.EventHandler(this.调试ToolStripMenuItem_Click);
            // 
            // ItemSaveAs
            // 
            this.ItemSaveAs.Name = "ItemSaveAs";
            this.ItemSaveAs.Size = new System.Drawing.Size(179, 22);
            this.ItemSaveAs.Text = "另存为";
            this.ItemSaveAs.Click += new System.EventHandler(this.ItemSaveAs_Click);
            // 
            // 调试2ToolStripMenuItem
            // 
            this.调试2ToolStripMenuItem.Name = "调试2ToolStripMenuItem";
            this.调试2ToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.调试2ToolStripMenuItem.Text = "调试2";
            this.调试2ToolStripMenuItem.Click += new System.EventHandler(this.调试2ToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "RjjaTM7F_Udv9_uvLc_zdC4_wD8wRH8sTa8L.bmp");
            this.imageList1.Images.SetKeyName(1, "APPTL.ICO");
            this.imageList1.Images.SetKeyName(2, "OOFL.ICO");
            this.imageList1.Images.SetKeyName(3, "Dimension.ico");
            this.imageList1.Images.SetKeyName(4, "AFOvVm4B_T1Mh_IOcA_sYmn_P1CkmU2oOFHW.bmp");
            this.imageList1.Images.SetKeyName(5, "H7yIqXHe_QcDT_MnSB_U1KD_HQWK7XEBm3Tr.bmp");
            this.imageList1.Images.SetKeyName(6, "L4mnrLjA_NI5h_Jllj_Lr9x_zqwIOrWWfEpX.bmp");
            this.imageList1.Images.SetKeyName(7, "KNMobmC5_i9xS_kVuu_DhOp_J3Xp7OIng3vw.bmp");
            this.imageList1.Images.SetKeyName(8, "LGgsu1EP_VAhp_hp1D_BwRp_3aIXbqaUoPBw.bmp");
            this.imageList1.Images.SetKeyName(9, "LXKYreDi_jlCn_5klH_An3g_dIdxoIF7swq6.bmp");
            this.imageList1.Images.SetKeyName(10, "TYqVpxpi_yYiL_iZud_YyJk_NWLouYOQcZaN.bmp");
            this.imageList1.Images.SetKeyName(11, "ZaZyvGq7_cf6i_xnOl_tTpM_XoitUZW1luvv.bmp");
            this.imageList1.Images.SetKeyName(12, "FGTau2hV_rkLa_sEHu_pnar_NJdL3cIHDkQw.bmp");
            this.imageList1.Images.SetKeyName(13, "GCqvQKxG_5gv5_YSKk_54DK_v8VSrAL36zLu.bmp");
            this.imageList1.Images.SetKeyName(14, "MFMmgJGK_m9Wk_AWxD_1kl1_yjdJAbajvb63.bmp");
            this.imageList1.Images.SetKeyName(15, "G9ff3KmF_VcAU_qUru_aK3Z_vo6KBYqMuFDy.bmp");
            this.imageList1.Images.SetKeyName(16, "Uk42cmjO_vwN1_Pokp_PTCI_8AA5JmZKybI7.bmp");
            this.imageList1.Images.SetKeyName(17, "fml.bmp");
            this.imageList1.Images.SetKeyName(18, "B6VEnZOh_G8F7_G91E_lpq9_4ZOKRR4Unhyj.bmp");
            this.imageList1.Images.SetKeyName(19, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imageList1.Images.SetKeyName(20, "CzCDwOpz_4pVA_gMJf_ymIO_6VYF4CYTO4Dl.bmp");
            this.imageList1.Images.SetKeyName(21, "Iebs3qZS_aoLz_BOm6_aUpk_UdOxXl2sxk7E.bmp");
            this.imageList1.Images.SetKeyName(22, "LW8THXYA_nZKc_QcH5_CzW4_Nwzl5cGgsADj.bmp");
            this.imageList1.Images.SetKeyName(23, "NNMp6nco_fEV3_BJQ8_pAYZ_HlY2ggxCDcCn.bmp");
            this.imageList1.Images.SetKeyName(24, "SDzqKdCo_zqio_3gM6_Ym4u_4sOmMcMTJ2BY.bmp");
            this.imageList1.Images.SetKeyName(25, "SjRkOKT2_zQjt_ybqd_l26z_NO4i1jh849K5.bmp");
            this.imageList1.Images.SetKeyName(26, "Te92p8mr_rZ5z_HJ7c_fyui_IjnDtcnunSiy.bmp");
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.toolStrip3);
            this.panel3.Location = new System.Drawing.Point(335, 85);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(829, 354);
            this.panel3.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 25);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(829, 329);
            this.panel2.TabIndex = 3;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnTableHeader,
            this.btnTableFooter,
            this.btnPageHeader,
            this.btnPageFooter,
            this.btnColHeader,
            this.btnDetail,
            this.tbtnRelation,
            this.tbtnGetValue,
            this.tbtnCondition,
            this.tbtnFirst,
            this.tbtnNext,
            this.tbtnPrev,
            this.tbtnLast});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(829, 25);
            this.toolStrip3.TabIndex = 10;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // btnTableHeader
            // 
            this.btnTableHeader.Image = global::Cyroto.Client.Report.Properties.Resources.AZ7Ra56T_rE83_zqSB_GVIV_r8PnnDTDlN4A;
            this.btnTableHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTableHeader.Name = "btnTableHeader";
            this.btnTableHeader.Size = new System.Drawing.Size(57, 22);
            this.btnTableHeader.Text = "表头";
            this.btnTableHeader.Click += new System.EventHandler(this.btnTableHeader_Click);
            // 
            // btnTableFooter
            // 
            this.btnTableFooter.Image = ((System.Drawing.Image)(resources.GetObject("btnTableFooter.Image")));
            this.btnTableFooter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTableFooter.Name = "btnTableFooter";
            this.btnTableFooter.Size = new System.Drawing.Size(57, 22);
            this.btnTableFooter.Text = "表尾";
            this.btnTableFooter.Click += new System.EventHandler(this.btnTableFooter_Click);
            // 
            // btnPageHeader
            // 
            this.btnPageHeader.Image = ((System.Drawing.Image)(resources.GetObject("btnPageHeader.Image")));
            this.btnPageHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPageHeader.Name = "btnPageHeader";
            this.btnPageHeader.Size = new System.Drawing.Size(57, 22);
            this.btnPageHeader.Text = "页头";
            this.btnPageHeader.Click += new System.EventHandler(this.btnPageHeader_Click);
            // 
            // btnPageFooter
            // 
            this.btnPageFooter.Image = ((System.Drawing.Image)(resources.GetObject("btnPageFooter.Image")));
            this.btnPageFooter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPageFooter.Name = "btnPageFooter";
            this.btnPageFooter.Size = new System.Drawing.Size(57, 22);
            this.btnPageFooter.Text = "页尾";
            this.btnPageFooter.Click += new System.EventHandler(this.btnPageFooter_Click);
            // 
            // btnColHeader
            // 
            this.btnColHeader.Image = ((System.Drawing.Image)(resources.GetObject("btnColHeader.Image")));
            this.btnColHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColHeader.Name = "btnColHeader";
            this.btnColHeader.Size = new System.Drawing.Size(57, 22);
            this.btnColHeader.Text = "统计";
            this.btnColHeader.Click += new System.EventHandler(this.btnColHeader_Click);
            // 
            // btnDetail
            // 
            this.btnDetail.Image = ((System.Drawing.Image)(resources.GetObject("btnDetail.Image")));
            this.btnDetail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(57, 22);
            this.btnDetail.Text = "明细";
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // tbtnRelation
            // 
            this.tbtnRelation.Image = ((System.Drawing.Image)(resources.GetObject("tbtnRelation.Image")));
            this.tbtnRelation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnRelation.Name = "tbtnRelation";
            this.tbtnRelation.Size = new System.Drawing.Size(102, 22);
            this.tbtnRelation.Text = "设置表关系";
            this.tbtnRelation.Click += new System.EventHandler(this.tbtnRelation_Click);
            // 
            // tbtnGetValue
            // 
            this.tbtnGetValue.Image = ((System.Drawing.Image)(resources.GetObject("tbtnGetValue.Image")));
            this.tbtnGetValue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnGetValue.Name = "tbtnGetValue";
            this.tbtnGetValue.Size = new System.Drawing.Size(57, 22);
            this.tbtnGetValue.Text = "输出";
            this.tbtnGetValue.Visible = false;
            this.tbtnGetValue.Click += new System.EventHandler(this.tbtnGetValue_Click);
            // 
            // tbtnCondition
            // 
            this.tbtnCondition.Image = ((System.Drawing.Image)(resources.GetObject("tbtnCondition.Image")));
            this.tbtnCondition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnCondition.Name = "tbtnCondition";
            this.tbtnCondition.Size = new System.Drawing.Size(87, 22);
            this.tbtnCondition.Text = "条件输出";
            this.tbtnCondition.Visible = false;
            this.tbtnCondition.Click += new System.EventHandler(this.tbtnCondition_Click);
            // 
            // tbtnFirst
            // 
            this.tbtnFirst.Image = ((System.Drawing.Image)(resources.GetObject("tbtnFirst.Image")));
            this.tbtnFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnFirst.Name = "tbtnFirst";
            this.tbtnFirst.Size = new System.Drawing.Size(57, 22);
            this.tbtnFirst.Text = "最前";
            this.tbtnFirst.Visible = false;
            this.tbtnFirst.Click += new System.EventHandler(this.tbtnFirst_Click);
            // 
            // tbtnNext
            // 
            this.tbtnNext.Image = ((System.Drawing.Image)(resources.GetObject("tbtnNext.Image")));
            this.tbtnNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnNext.Name = "tbtnNext";
            this.tbtnNext.Size = new System.Drawing.Size(72, 22);
            this.tbtnNext.Text = "下一条";
            this.tbtnNext.Visible = false;
            this.tbtnNext.Click += new System.EventHandler(this.tbtnNext_Click);
            // 
            // tbtnPrev
            // 
            this.tbtnPrev.Image = ((System.Drawing.Image)(resources.GetObject("tbtnPrev.Image")));
            this.tbtnPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnPrev.Name = "tbtnPrev";
            this.tbtnPrev.Size = new System.Drawing.Size(72, 22);
            this.tbtnPrev.Text = "上一条";
            this.tbtnPrev.Visible = false;
            this.tbtnPrev.Click += new System.EventHandler(this.tbtnPrev_Click);
            // 
            // tbtnLast
            // 
            this.tbtnLast.Image = ((System.Drawing.Image)(resources.GetObject("tbtnLast.Image")));
            this.tbtnLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnLast.Name = "tbtnLast";
            this.tbtnLast.Size = new System.Drawing.Size(57, 22);
            this.tbtnLast.Text = "最后";
            this.tbtnLast.Visible = false;
            this.tbtnLast.Click += new System.EventHandler(this.tbtnLast_Click);
            // 
            // frmReportEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "frmReportEdit";
            this.Size = new System.Drawing.Size(1180, 729);
            this.Load += new System.EventHandler(this.frmReportEdit_Load);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        #region 控件
        protected Panel panel1;
        /// <summary>
        /// The tree of people, departments and lists. Each node's Tag is expected to be a Selection
        /// whose TypeFlag and Value drive the conditions built above.
        /// </summary>
        protected TreeView tvMain;
        protected ContextMenuStrip contextMenuStrip1;
        protected ToolStripMenuItem ItemAction;
        protected ToolStripMenuItem ItemFormula;
        protected ToolStripSeparator toolStripSeparator1;
        protected ToolStripMenuItem ItemClearCell;
        protected ToolStripMenuItem ItemClearAll;
        protected ToolStripSeparator toolStripSeparator2;
        protected ToolStripMenuItem ItemCondition;
        protected ToolStripMenuItem ItemDelCondition;
        protected ToolStripSeparator toolStripSeparator3;
        protected ToolStripMenuItem ItemSort;
        protected ToolStripMenuItem ItemAsc;
        protected ToolStripMenuItem ItemDesc;
        protected ToolStripMenuItem ItemNormal;
        protected ToolStripMenuItem ItemACondition;
        protected ToolStripMenuItem ItemDelACondition;
        protected ToolStripSeparator toolStripSeparator4;
        protected ToolStripMenuItem ItemSave;
        private ToolStripMenuItem 调试ToolStripMenuItem;
        protected ToolStripMenuItem ItemSaveAs;
        protected ImageList imageList1;
        protected Panel panel3;
        protected Panel panel2;
        /// <summary>
        /// The toolbar with the section, relation, output and navigation buttons. LoadControl moves
        /// it into the grid control in the data, publish and interface modes.
        /// </summary>
        protected ToolStrip toolStrip3;
        protected ToolStripButton btnTableHeader;
        protected ToolStripButton btnTableFooter;
        protected ToolStripButton btnPageHeader;
        protected ToolStripButton btnPageFooter;
        protected ToolStripButton btnColHeader;
        protected ToolStripButton btnDetail;
        protected ToolStripButton tbtnRelation;
        protected ToolStripButton tbtnGetValue;
        protected ToolStripButton tbtnCondition;
        protected ToolStripButton tbtnFirst;
        protected ToolStripButton tbtnNext;
        protected ToolStripButton tbtnPrev;
        protected ToolStripButton tbtnLast;
        private ToolStripMenuItem 调试2ToolStripMenuItem;
        private ToolStripMenuItem ItemSuperAction;
        #endregion
    }
}
