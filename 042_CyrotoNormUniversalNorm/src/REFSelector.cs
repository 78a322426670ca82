/*
 * Lists the rows of one database table in a grid, ten at a time, and hands back the rows the user
 * selects. OpenSheets picks the table: it stores the name and binds an empty result so the grid
 * gets its columns. On Load the control fetches the ordered list of all row IDs into IDSet and
 * shows the first page. Paging buttons and query commands arrive as tagged messages in
 * InvokeMessage, which either moves CurrentPageIndex or replaces IDSet with a filtered ID list.
 * Each page method cuts one slice out of IDSet and passes it to OpenAllData to fetch the full
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Client;
using Cyroto.Client.Resources;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Linq;


namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Builds on ControlStandard, whose ToolStrip_Main, MenuStrip_Main, ContextMenuStrip_Main and
    /// Panel_Main this class fills. The base hooks LoadUI, LoadTool and LoadContextMenu are
    /// overridden to add the grid and the tagged buttons.
    /// </summary>
    public class REFSelector : ControlStandard
    {
        /// <summary>
        /// Column options applied to every column in OpenAllData and BindData, but not in the
        /// two-argument LoadData.
        /// </summary>
        private const IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions CustomColumnOptions = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)553;

        private bool IsQueryMode = false;
        /// <summary>
        /// Column names GetCols selects from. GetCols appends ID, SYSTEM_DEFAULT_NORM_CODE and SCPT
        /// to this same list object when they are missing, so after one call the list already holds
        /// them.
        /// </summary>
        private List<string> _FromCols = null;
        /// <summary>
        /// Shows "current/total" page text, written only by SetPageNum.
        /// </summary>
        ToolStripLabel Tool_Label = new ToolStripLabel();
        ToolStripButton Tool_First = new ToolStripButton();
        ToolStripButton Tool_Last = new ToolStripButton();
        ToolStripButton Tool_Next = new ToolStripButton();
        ToolStripButton Tool_Preview = new ToolStripButton();
        //新分页时加入的新变量  
        private DataSet IDSet = null;
        /// <summary>
        /// Page size, and also the batch size OpenAllData uses to split its ID list into separate
        /// queries.
        /// </summary>
        private int NumPertime = 10;
        /// <summary>
        /// Zero-based page index into IDSet. Page n covers IDSet rows n*NumPertime up to but not
        /// including (n+1)*NumPertime.
        /// </summary>
        private int CurrentPageIndex = 0;
        private string _tableName = "";
        /// <summary>
        /// Grid control bound to the loaded DataTable, with GridView_Cell as its main view; both
        /// are created in InitializeComponent.
        /// </summary>
        public GridControl Cell;
        public IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView GridView_Cell;

        public REFSelector()
        {
            Load += REFSelector_Load;

        }
        /// <summary>
        /// GridView_Cell exists only after InitializeComponent runs, so the draw handler and the
        /// context menu are attached after that call.
        /// </summary>
        protected override void LoadUI()
        {
            InitializeComponent();
            GridView_Cell.CustomDrawCell += GridView_Cell_CustomDrawCell;

            this.Cell.ContextMenuStrip = this.ContextMenuStrip_Main;
        }

        protected override void LoadContextMenu()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("查询");
            item.Tag = "@SELECT";
            item.Image = IcoResource.select;
            this.ContextMenuStrip_Main.Items.Add(item);
        }

        /// <summary>
        /// Forwards the grid's draw event to Cell_CustomDrawCell, which swaps raw values for
        /// display text.
        /// </summary>
        private void GridView_Cell_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            Cell_CustomDrawCell(sender, e);
        }
        /// <summary>
        /// Creates the grid and its view and docks the grid to fill Panel_Main. MultiSelect is
        /// turned on so ReturnValue can hand back several rows.
        /// </summary>
        private void InitializeComponent()
        {
            Cell = new GridControl();
            GridView_Cell = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            Panel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.Cell).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.GridView_Cell).BeginInit();
            SuspendLayout();
            // 
            // Panel_Main
            // 
            Panel_Main.Controls.Add(Cell);
            Cell.Dock = DockStyle.Fill;
            // 
            // Cell.EmbeddedNavigator
            // 
            this.Cell.EmbeddedNavigator.Name = "";
            this.Cell.Location = new System.Drawing.Point(0, 0);
            this.Cell.MainView = this.GridView_Cell;
            this.Cell.Name = "Cell";
            this.Cell.Size = new System.Drawing.Size(588, 348);
            this.Cell.TabIndex = 4;
            this.Cell.Text = "gridControl1";
            // 
            // GridView_Cell
            // 
            this.GridView_Cell.Name = "GridView_Cell";
            this.GridView_Cell.OptionsSelection.InvertSelection = true;
            this.GridView_Cell.OptionsSelection.MultiSelect = true;
            this.GridView_Cell.OptionsView.ColumnAutoWidth = false;
            this.GridView_Cell.OptionsView.ShowDetailButtons = false;
            this.GridView_Cell.OptionsView.ShowFilterPanel = false;
            this.GridView_Cell.OptionsView.ShowGroupPanel = false;
            this.GridView_Cell.RowHeight = 24;
            this.GridView_Cell.UserColumnFilter = null;
            // 
            // REFSelector
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoSize = true;
            this.Name = "REFSelector";
            this.Controls.SetChildIndex(Panel_Main, 0);
            Panel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.Cell).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.GridView_Cell).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Clears query mode before the base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            IsQueryMode = false;
            base.Dispose(disposing);
        }
        

        /// <summary>
        /// GetIDSet uses TableName, which only OpenSheets sets. If OpenSheets was not called before
        /// Load, IDSet stays null and LoadData returns at once, leaving the grid as it is.
        /// </summary>
        private void REFSelector_Load(object sender, System.EventArgs e)
        {
            MenuStrip_Main.Visible = false;

            //加载数据使用的函数
            GetIDSet(TableName);
            // Shows page 1 of the freshly loaded ID list.
            LoadData();
            // Passes false for query mode, since IDSet now holds every ID of the table.
            this.SetToolItemEnable("@SHOWALL", true, false);
        }

        public List<string> FromCols
        {
            get
            {
                return _FromCols;
            }
            set
            {
                _FromCols = value;
            }
        }

        protected override void LoadTool()
        {
            ToolStripButton item = null;

            //最初页
            Tool_First = new ToolStripButton();
            Tool_First.Tag = "@FIRSTPAGE";
            Tool_First.Text = "第一页";
            Tool_First.ToolTipText = "读取第一页数据";
            Tool_First.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            Tool_First.Image = IcoResource.First;
            Tool_First.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_First);

            //上页
            Tool_Preview = new ToolStripButton();
            Tool_Preview.Tag = "@PREVIEWPAGE";
            Tool_Preview.Text = "上一页";
            Tool_Preview.ToolTipText = "读取上一页数据";
            Tool_Preview.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            Tool_Preview.Image = IcoResource.Undo;
            Tool_Preview.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_Preview);

            //下页
            Tool_Next.Tag = "@NEXTPAGE";
            Tool_Next.Text = "下一页";
            Tool_Next.ToolTipText = "读取下一页数据";
            Tool_Next.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            Tool_Next.Image = IcoResource.Redo;
            Tool_Next.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_Next);

            //最末页
            Tool_Last = new ToolStripButton();
            Tool_Last.Tag = "@LASTPAGE";
            Tool_Last.Text = "最末页";
            Tool_Last.ToolTipText = "读取最末页数据";
            Tool_Last.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            Tool_Last.Image = IcoResource.Last;
            Tool_Last.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(Tool_Last);

            // The label takes no tag and only shows the text SetPageNum writes.
            Tool_Label.AutoSize = true;
            this.ToolStrip_Main.Items.Add(Tool_Label);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            //查询          
            item = new ToolStripButton("查询");
            item.Tag = "@SELECT";
            item.Image = IcoResource.select;
            item.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(item);

            //筛选列
            item = new ToolStripButton("筛选列");
            item.Tag = "@SETCOLUMN";
            item.Image = IcoResource.select;
            item.ImageTransparentColor = Color.White;
            this.ToolStrip_Main.Items.Add(item);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            //全部
            item = new ToolStripButton("显示查询结果");
            item.Tag = "@SHOWALL";
            item.Image = IcoResource.Undo;
            item.ImageTransparentColor = Color.White;
            item.BackColor = Color.LightSteelBlue;
            this.ToolStrip_Main.Items.Add(item);

        }

        /// <summary>
        /// Accepts every message without checking it.
        /// </summary>
        public override bool AuthMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            return true;
        }

        public override object InvokeMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            ExcuteActionArgs args = new ExcuteActionArgs();
            args.CurrentGuid = this.GUID;
            args.Sender = this;
            args.TypeFalg = Message.TypeFlag;
            // Any listener that sets args.Handled suppresses both the command and the after-event.
            this.OnBeforeExcute(this, args);
            if (args.Handled)
            {
                return null;
            }

            // Each flag is tested with its own if, and every flag matches at most one branch.
            if (Message.TypeFlag == "@SETCOLUMN")
            {
                SetColumns f = new SetColumns(this.GridView_Cell);
                f.ShowDialog();
            }

            // The dialog returns a condition as SQL text. An OK with an empty condition changes
            // nothing.
            if (Message.TypeFlag == "@SELECT")
            {
                NewFilterForm NF = new NewFilterForm();
                NF.TableName = TableName;
                NF.StartPosition = FormStartPosition.CenterScreen;
                NF.ISDialog = true;
                DialogResult dr = NF.ShowDialog();
                if (dr != DialogResult.OK)
                {
                    return null;
                }
                // With a condition, the grid is first reset to an empty result with the full
                // dictionary column list. IDSet is then replaced with only the matching IDs in
                // SYSTEM_DEFAULT_NORM_CODE order, and LoadData shows page 1 of that set.
                if (!string.IsNullOrEmpty(NF.SQL))
                {
                    IsQueryMode = true;
                    SetToolItemEnable("@SHOWALL", true, IsQueryMode);

                    // Collects every COLNAME row the cached dictionary lists for this table,
                    // duplicates included, as the new FromCols.
                    DataRow[] drs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TableName='" + TableName + "'");
                    List<string> lst = new List<string>();
                    if (drs != null)
                    {
                        for (int i = 0; i < drs.Length; i++)
                        {
                            lst.Add(drs[i]["COLNAME"].ToString());
                        }

                    }
                    this.FromCols = lst;
                    // Binds an empty result so the grid's columns match the new FromCols before
                    // any rows arrive.
                    OpenSheets(TableName);
                    // NF.SQL is placed verbatim after WHERE.
                    IDSet = DACClient.GetDataSet("select ID from " + TableName + " WHERE " + NF.SQL + " order by SYSTEM_DEFAULT_NORM_CODE");
                    LoadData();
                }
            }
            // Leaves query mode and goes back to all IDs of the table. The steps match @SELECT,
            // except that GetIDSet reloads the unfiltered ID list.
            if (Message.TypeFlag == "@SHOWALL")
            {
                IsQueryMode = false;
                SetToolItemEnable("@SHOWALL", true, IsQueryMode);
                DataRow[] drs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TableName='" + TableName + "'");
                List<string> lst = new List<string>();
                if (drs != null)
                {
                    for (int i = 0; i < drs.Length; i++)
                    {
                        lst.Add(drs[i]["COLNAME"].ToString());
                    }

                }
                this.FromCols = lst;
                OpenSheets(TableName);
                GetIDSet(TableName);
                LoadData();
            }
            if (Message.TypeFlag == "@LASTPAGE")
            {
                this.LastPage();
            }
            if (Message.TypeFlag == "@FIRSTPAGE")
            {
                this.FirstPage();
            }
            if (Message.TypeFlag == "@PREVIEWPAGE")
            {
                this.PreviewPage();
            }
            if (Message.TypeFlag == "@NEXTPAGE")
            {
                this.NextPage();
            }
            // A fresh args object goes to the after-event, so a Handled flag set by a
            // before-handler does not carry over.
            args = new ExcuteActionArgs();
            args.CurrentGuid = this.GUID;
            args.Sender = this;
            args.TypeFalg = Message.TypeFlag;
            this.OnAfterExcute(this, args);
            return null;
        }
        /// <summary>
        /// Jumps to the last page. Example with 25 IDs and NumPertime 10: pages = (25+9)/10 = 3, so
        /// CurrentPageIndex becomes 2 and the slice is rows 20 to 24. Preview is enabled because 20
        /// ≥ 10, and Next is disabled because 30 ≥ 25.
        /// </summary>
        protected virtual void LastPage()
        {
            if (IDSet == null) return;
            // Ceiling division gives the page count. With zero IDs it is 0, and the clamp keeps
            // the index at 0.
            int i = (IDSet.Tables[0].Rows.Count + NumPertime - 1) / NumPertime;
            if (i < 1) i = 1;
            CurrentPageIndex = i - 1;
            int MinIndex = (CurrentPageIndex) * NumPertime;
            int MaxIndex = (CurrentPageIndex) * NumPertime + NumPertime;
            // Preview is enabled only when the slice does not start on page 0.
            if (MinIndex < NumPertime)
            {
                this.Tool_Preview.Enabled = false;
            }
            else
            {
                this.Tool_Preview.Enabled = true;
            }
            // Next is enabled only when IDs remain past the end of this slice.
            if (MaxIndex < IDSet.Tables[0].Rows.Count)
            {
                this.Tool_Next.Enabled = true;
            }
            else
            {
                this.Tool_Next.Enabled = false;
            }
            List<string> ids = new List<string>();
            // Stops at the end of IDSet, so the last page may hold fewer than NumPertime IDs.
            for (int j = MinIndex; j < MaxIndex; j++)
            {
                if (j < IDSet.Tables[0].Rows.Count)
                {
                    string id = IDSet.Tables[0].Rows[j]["ID"].ToString();
                    ids.Add(id);
                }
                else
                {
                    break;
                }
            }
            OpenAllData(ids);
            SetPageNum();
            // First and Last simply follow the state of Preview and Next.
            Tool_First.Enabled = Tool_Preview.Enabled;
            Tool_Last.Enabled = Tool_Next.Enabled;
        }


        /// <summary>
        /// Resets to page 0 and runs the same slicing, button and label steps as LastPage. Preview
        /// and First always end up disabled here.
        /// </summary>
        protected virtual void FirstPage()
        {
            if (IDSet == null) return;
            CurrentPageIndex = 0;
            int MinIndex = (CurrentPageIndex) * NumPertime;
            int MaxIndex = (CurrentPageIndex) * NumPertime + NumPertime;
            if (MinIndex < NumPertime)
            {
                this.Tool_Preview.Enabled = false;
            }
            else
            {
                this.Tool_Preview.Enabled = true;
            }
            if (MaxIndex < IDSet.Tables[0].Rows.Count)
            {
                this.Tool_Next.Enabled = true;
            }
            else
            {
                this.Tool_Next.Enabled = false;
            }
            List<string> ids = new List<string>();
            for (int j = MinIndex; j < MaxIndex; j++)
            {
                if (j < IDSet.Tables[0].Rows.Count)
                {
                    string id = IDSet.Tables[0].Rows[j]["ID"].ToString();
                    ids.Add(id);
                }
                else
                {
                    break;
                }
            }
            OpenAllData(ids);
            SetPageNum();
            Tool_First.Enabled = Tool_Preview.Enabled;
            Tool_Last.Enabled = Tool_Next.Enabled;
        }

        /// <summary>
        /// Steps back one page and runs the same slicing steps. The index is decremented with no
        /// lower bound, so it relies on the Preview button being disabled on page 0.
        /// </summary>
        protected virtual void PreviewPage()
        {
            if (IDSet == null) return;

            CurrentPageIndex--; 
            int MinIndex = (CurrentPageIndex) * NumPertime;
            int MaxIndex = (CurrentPageIndex) * NumPertime + NumPertime;
            if (MinIndex < NumPertime)
            {
                this.Tool_Preview.Enabled = false;
            }
            else
            {
                this.Tool_Preview.Enabled = true;
            }
            if (MaxIndex < IDSet.Tables[0].Rows.Count)
            {
                this.Tool_Next.Enabled = true;
            }
            else
            {
                this.Tool_Next.Enabled = false;
            }
            List<string> ids = new List<string>();
            for (int j = MinIndex; j < MaxIndex; j++)
            {
                if (j < IDSet.Tables[0].Rows.Count)
                {
                    string id = IDSet.Tables[0].Rows[j]["ID"].ToString();
                    ids.Add(id);
                }
                else
                {
                    break;
                }
            }
            OpenAllData(ids);
            SetPageNum();
            Tool_First.Enabled = Tool_Preview.Enabled;
            Tool_Last.Enabled = Tool_Next.Enabled;
        }

        /// <summary>
        /// Steps forward one page with the same slicing steps. It relies on Next being disabled
        /// when no IDs remain past the current slice.
        /// </summary>
        protected virtual void NextPage()
        {
           if(IDSet==null) return;
           CurrentPageIndex++;
            int MinIndex = (CurrentPageIndex) * NumPertime;
            int MaxIndex = (CurrentPageIndex) * NumPertime + NumPertime;
            if (MinIndex < NumPertime)
            {
                this.Tool_Preview.Enabled = false;
            }
            else
            {
                this.Tool_Preview.Enabled = true;
            }
            if (MaxIndex < IDSet.Tables[0].Rows.Count)
            {
                this.Tool_Next.Enabled = true;
            }
            else
            {
                this.Tool_Next.Enabled = false;
            }
            List<string> ids = new List<string>();
            for (int j = MinIndex; j < MaxIndex; j++)
            {
                if (j < IDSet.Tables[0].Rows.Count)
                {
                    string id = IDSet.Tables[0].Rows[j]["ID"].ToString();
                    ids.Add(id);
                }
                else
                {
                    break;
                }
            }
            OpenAllData(ids);
            SetPageNum();
            Tool_First.Enabled = Tool_Preview.Enabled;
            Tool_Last.Enabled = Tool_Next.Enabled;

        }

        /// <summary>
        /// Writes "current/total" to the label. Example: 25 IDs on page index 1 gives "2/3". With
        /// zero IDs the total is clamped to 1, giving "1/1".
        /// </summary>
        protected virtual void SetPageNum()
        {
            if (IDSet == null)
            {
                Tool_Label.Text = "";
            }
            else
            {
                int i = (IDSet.Tables[0].Rows.Count + NumPertime - 1) / NumPertime;
                if (i < 1) i = 1;
                int j = CurrentPageIndex + 1;
                Tool_Label.Text = j.ToString() + "/" + i.ToString();
            }
        }
        /// <summary>
        /// Stores the table name used by every later query. It then binds a result that cannot
        /// match any row ("1&lt;&gt;1"), so the grid gets captioned columns without data. Any
        /// exception thrown while doing so is discarded.
        /// </summary>
        public void OpenSheets(string TableName)
        {
            try
            {
                this._tableName = TableName;
                LoadData(TableName, "1<>1");
            }
            catch
            {

            }
        }
        /// <summary>
        /// Returns the selected grid rows as a DataRow array, or null when nothing is selected.
        /// Assigning a value has no effect.
        /// </summary>
        public override object ReturnValue
        {
            get
            {
                if (GridView_Cell.SelectedRowsCount > 0)
                {
                    int[] rows = GridView_Cell.GetSelectedRows();
                    DataRow[] drs = new DataRow[rows.Length];
                    for (int i = 0; i < rows.Length; i++)
                    {
                        drs[i] = GridView_Cell.GetDataRow(rows[i]);
                    }
                    return drs;
                }
                return null;
            }
            set
            {

            }
        }

        /// <summary>
        /// ID of the focused row as text. It is an empty string when no row has focus or the
        /// focused handle maps to no data row.
        /// </summary>
        public string DataID
        {
            get
            {
                string id = "";
                if (GridView_Cell.FocusedRowHandle < 0)
                {
                    return id;
                }
                DataRow dr = this.GridView_Cell.GetDataRow(this.GridView_Cell.FocusedRowHandle);
                if (dr == null)
                {
                    return id;
                }
                id = dr["ID"].ToString();
                return id;
            }
        }

        public string TableName
        {
            get { return _tableName; }
        }

        /// <summary>
        /// Returns a comma-separated column list, such as "A,B,ID,SYSTEM_DEFAULT_NORM_CODE,SCPT"
        /// when FromCols is [A,B]. The TableName parameter is used only when FromCols is null or
        /// empty. In that case the list is read from the cached dictionary, upper-cased, trimmed
        /// and freed of duplicates.
        /// </summary>
        public string GetCols(string TableName)
        {
            // This is the FromCols list itself, not a copy, so the additions below also change
            // FromCols.
            List<string> cols = FromCols;
            if (cols == null || cols.Count == 0)
            {
                cols = new List<string>();
                DataRow[] drs = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "'");
                for (int i = 0; i < drs.Length; i++)
                {
                    string col = drs[i]["COLNAME"].ToString().ToUpper().Trim();
                    if (cols.Contains(col))
                    {
                        continue;
                    }
                    cols.Add(col);
                }
            }

            // ID, SYSTEM_DEFAULT_NORM_CODE and SCPT are appended only when missing. When all three
            // are appended they are the last three columns, which the loaders below hide by giving
            // them zero width.
            if (!cols.Contains("ID"))
            {
                cols.Add("ID");
            }
            if (!cols.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                cols.Add("SYSTEM_DEFAULT_NORM_CODE");
            }
            if (!cols.Contains("SCPT"))
            {
                cols.Add("SCPT");
            }
            string[] newCols = cols.ToArray();
            string col1 = "";
            for (int i = 0; i < newCols.Length; i++)
            {
                col1 = col1 + newCols[i] + ",";
            }
            // Drops the trailing comma left by the loop.
            col1 = col1.TrimEnd(",".ToCharArray());
            return col1;
        }

        /// <summary>
        /// Loads every ID of the table in SYSTEM_DEFAULT_NORM_CODE order into IDSet. With no table
        /// name it returns and leaves IDSet unchanged.
        /// </summary>
        private void GetIDSet(string TableName)
        {
            string tab = TableName;
            if (string.IsNullOrEmpty(tab))
            {
                return;
            }
            string cols = GetCols(tab);
            string sql = "select ID from " + tab + " order by SYSTEM_DEFAULT_NORM_CODE";
            // IDSet.Tables[0] must have an ID column, because every page method reads
            // Rows[j]["ID"].
            IDSet = DACClient.GetDataSet(sql);
        }

        private void LoadData()
        {
            if (IDSet == null) return;
            List<string> ids = new List<string>();
            CurrentPageIndex = 0;
            int MinIndex = (CurrentPageIndex) * NumPertime;
            int MaxIndex = (CurrentPageIndex) * NumPertime + NumPertime;
            for (int j = MinIndex; j < MaxIndex; j++)
            {
                if (j < IDSet.Tables[0].Rows.Count)
                {
                    string id = IDSet.Tables[0].Rows[j]["ID"].ToString();
                    ids.Add(id);
                }
                else
                {
                    break;
                }
            }

            // Page 0 has nothing before it.
            this.Tool_Preview.Enabled = false;
            if (MaxIndex < IDSet.Tables[0].Rows.Count)
            {
                this.Tool_Next.Enabled = true;
            }
            else
            {
                this.Tool_Next.Enabled = false;
            }
            OpenAllData(ids);
            SetPageNum();
            Tool_First.Enabled = Tool_Preview.Enabled;
            Tool_Last.Enabled = Tool_Next.Enabled;
        }

        /// <summary>
        /// Fetches full rows for a list of IDs in batches of NumPertime. Each batch becomes one
        /// query of the form "ID = 'x' OR ID = 'y'", and the results are merged into one DataSet.
        /// It then binds that DataSet, or clears the grid and shows a message when there is nothing
        /// to bind.
        /// </summary>
        public void OpenAllData(List<string> IDS)
        {
            // One more batch than full batches: 10 IDs give 2 batches, the second empty, and 0 IDs
            // give 1 empty batch. Empty batches fall back to "1<>1" below.
            int num = IDS.Count / NumPertime + 1;
            DataSet ds = null;
            for (int i = 0; i < num; i++)
            {
                int MinIndex = (i) * NumPertime;
                int MaxIndex = (i) * NumPertime + NumPertime;
                string where = "";
                for (int j = MinIndex; j < MaxIndex; j++)
                {
                    // Single quotes inside an ID are doubled before the ID goes into the literal.
                    // The trailing " OR" is then trimmed off the built string.
                    if (j < IDS.Count)
                    {
                        where = where + " ID = '" + (IDS[j] ?? "").Replace("'", "''") + "' OR ";
                    }
                }

                where = where.Trim().TrimEnd("OR".ToCharArray());
                // A batch with no IDs gets a condition that matches no row. The query still
                // returns a table with the right columns.
                if (string.IsNullOrEmpty(where))
                {
                    where = "1<>1";
                }
                string cols = GetCols(TableName);
                string sql = "select " + cols + " from " + TableName + " WHERE " + where + " order by SYSTEM_DEFAULT_NORM_CODE";
                DataSet d1 = DACClient.GetDataSet(sql);
                // A null result from any batch discards everything fetched so far and leads to the
                // warning below.
                if (d1 == null)
                {
                    ds = null;
                    break;
                }
                if (ds == null)
                {
                    // The first batch is copied so that later Merge calls add rows to this copy
                    // rather than to d1.
                    ds = d1.Copy();
                }
                else
                {
                    ds.Merge(d1);

                }
            }

            // Any failed batch, or (with no batches) no result at all, clears the data source and
            // the grid columns.
            if (ds == null)
            {
                MessageBoxs.ShowWarningMessage("出错了！");
                Cell.DataSource = null;
                this.GridView_Cell.Columns.Clear();
                return;
            }
            // Zero rows also clears the grid and shows an information message. This includes an
            // empty ID list.
            if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBoxs.ShowInfoMessage("没有符合条件的数据！");
                Cell.DataSource = null;
                this.GridView_Cell.Columns.Clear();
                return;
            }

            // Captions come from BizCommon.GetColDesc keyed by upper-cased column name. A column
            // keeps its field name when no caption is found.
            Cell.DataSource = ds.Tables[0];
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
            {
                string caption = BizCommon.GetColDesc(TableName, ds.Tables[0].Columns[i].ColumnName.ToUpper());
                if (!string.IsNullOrEmpty(caption))
                {
                    GridView_Cell.Columns[i].Caption = caption;
                }
                // The loop indexes grid columns by position, so it assumes the grid created one
                // column per DataTable column, in the same order.
                GridView_Cell.Columns[i].Options = CustomColumnOptions;
            }
            // Fewer than three columns means there are no trailing key columns to hide.
            if (this.GridView_Cell.Columns.Count - 3 < 0)
            {
                return;
            }
            // Zero width with zero MinWidth hides the last three columns, which are the appended
            // ID, SYSTEM_DEFAULT_NORM_CODE and SCPT when GetCols added them.
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 1].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 1].Width = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 2].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 2].Width = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 3].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 3].Width = 0;
        }


        /// <summary>
        /// Queries the whole table, or only the rows matching the given condition, using the
        /// GetCols column list. OpenSheets uses it with "1&lt;&gt;1" to bind columns only. Unlike
        /// OpenAllData, it leaves column options alone and fits each captioned column to its
        /// content.
        /// </summary>
        private void LoadData(string TableName, string where)
        {
            string tab = TableName;
            string cols = GetCols(tab);
            string sql = "select " + cols + " from " + tab + " order by SYSTEM_DEFAULT_NORM_CODE";
            // An empty or null condition keeps the unfiltered query.
            if (!string.IsNullOrEmpty(where))
            {
                sql = "select " + cols + " from " + tab + " WHERE " + where + " order by SYSTEM_DEFAULT_NORM_CODE";
            }
            DataSet ds = DACClient.GetDataSet(sql);
            if (ds == null)
            {
                MessageBoxs.ShowWarningMessage("数据有错误，无法加载数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。");
                return;
            }

            Cell.DataSource = ds.Tables[0];
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
            {
                string caption = BizCommon.GetColDesc(tab, ds.Tables[0].Columns[i].ColumnName.ToUpper());
                if (!string.IsNullOrEmpty(caption))
                {
                    GridView_Cell.Columns[i].Caption = caption;
                    // Only columns with a caption are fitted.
                    GridView_Cell.Columns[i].BestFit();
                }
            }
            if (this.GridView_Cell.Columns.Count - 3 < 0)
            {
                return;
            }
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 1].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 1].Width = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 2].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 2].Width = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 3].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 3].Width = 0;
        }
        /// <summary>
        /// Binds a DataSet supplied by the caller instead of querying. A null DataSet leaves the
        /// grid unchanged.
        /// </summary>
        public void BindData(DataSet d)
        {
            if (d == null)
            {
                return;
            }

            // Captions are looked up by the DataTable's own name, not by TableName.
            string tableName = d.Tables[0].TableName;

            Cell.DataSource = d.Tables[0];
            for (int i = 0; i < d.Tables[0].Columns.Count; i++)
            {
                string caption = BizCommon.GetColDesc(tableName, d.Tables[0].Columns[i].ColumnName.ToUpper());
                if (!string.IsNullOrEmpty(caption))
                {
                    GridView_Cell.Columns[i].Caption = caption;
                }
                GridView_Cell.Columns[i].Options = CustomColumnOptions;
            }
            if (this.GridView_Cell.Columns.Count - 3 < 0)
            {
                return;
            }
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 1].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 1].Width = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 2].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 2].Width = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 3].MinWidth = 0;
            this.GridView_Cell.Columns[this.GridView_Cell.Columns.Count - 3].Width = 0;
        }

        /// <summary>
        /// Sets each cell's display text by looking up its raw value in a shared cache, and falls
        /// back to NormUtility.GetDicValue when the cache has no entry. Any exception leaves the
        /// raw value as the text. Only tables bound as a DataTable are handled.
        /// </summary>
        private void Cell_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                if (Cell.DataSource == null)
                {
                    return;
                }
                if (Cell.DataSource is DataTable)
                {
                    DataTable dt = Cell.DataSource as DataTable;
                    e.DisplayText = "";
                    string value = "";
                    if (e.CellValue != null)
                    {
                        value = e.CellValue.ToString();
                        e.DisplayText = value;
                    }

                    // The table part of the lookup key comes from the bound DataTable's name,
                    // upper-cased. The field part is the column's field name as given.
                    string tableName = dt.TableName.ToUpper();
                    string fieldName = e.Column.FieldName;
                    // Example: table "T", field "SEX" and value "1" give the key "T.SEX_1". A null
                    // cell value gives the key "T.SEX_".
                    string key = tableName + "." + fieldName + "_" + value;
                    string result = value;
                    // A cached entry wins even when it is null, and a null entry leaves the raw
                    // value shown.
                    if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(key))
                    {
                        var v = Cyroto.Common.ContextCache.Cache.CustomCache[key];
                        if (v != null)
                        {
                            result = v.ToString();
                        }
                    }
                    else
                    {
                        bool flag = true;
                        // Used only when the key is not cached. The out flag is not read.
                        result = NormUtility.GetDicValue(tableName, fieldName, value, out flag);
                    }

                    e.DisplayText = result;
                }
            }
            catch
            {
                // Restores the raw value as the display text if the lookup failed partway.
                string value = "";
                if (e.CellValue != null)
                {
                    value = e.CellValue.ToString();
                    e.DisplayText = value;
                }
            }
        }
    }
}
