/*
 * Fills a roll-call sheet at run time from cell tags of the form letter:Table.Column. The A tag
 * selects a list of codes, B tags show single values for the current code, and C tags list up to
 * ten dated records for it. Start opens the sheet by the id in its first argument. The context
 * menu's single item runs LoadA, which binds the codes to the toolbar navigator added on Load.
 * Moving the navigator reopens the sheet by the saved id, writes the chosen code into the A cell
 * at xx,yy and calls LoadB then LoadC with it. Every filled cell gets a cell type that shares one
 * DispTable.
 */
using System;
using Cyroto.Client.BizUI;
using Cyroto.Client.RollCallDesiner;
using Cyroto.Services;
using Cyroto.Common.Split;
using IS.VELVETO.WinUI.DataExpress.Editors;
using System.Data;
using System.Windows.Forms;


namespace Cyroto.Client.RollCallRintime
{
    public partial class RollCall : Cyroto.Client.RollCallDesiner.Desiner
    {
        ToolDataViewNavigater nav;
        ToolStripLabel navTip;
        /// <summary>
        /// Result of the last A query. Its first column supplies the code for each navigator
        /// position, and it stays null until LoadA runs, so navigation does nothing before that.
        /// </summary>
        DataTable ATable;
        //点名册A列单元格的位置
        int xx = 0;
        int yy = 0;

        //用于显示的DATATABLE
        DataTable _DispTable = null;

        /// <summary>
        /// Created on first read and given TAG, VALUE and DISP columns if any are missing, so every
        /// cell type built by SetCellType gets the same table with those columns present.
        /// </summary>
        public System.Data.DataTable DispTable
        {
            get
            {
                if (_DispTable == null)
                {
                    _DispTable = new DataTable();
                }
                if (!_DispTable.Columns.Contains("TAG"))
                {
                    _DispTable.Columns.Add(new DataColumn("TAG",typeof(string)));
                }
                if (!_DispTable.Columns.Contains("VALUE"))
                {
                    _DispTable.Columns.Add(new DataColumn("VALUE", typeof(string)));
                }
                if (!_DispTable.Columns.Contains("DISP"))
                {
                    _DispTable.Columns.Add(new DataColumn("DISP", typeof(object)));
                }

                return _DispTable;
            }
        }

        public RollCall():base()
        {
            //运行时有自己的标识（设计器的标识留给设计器），两者可同时停靠在主程序中
            this.GUID = "7a1d0c2e-0000-4000-8005-000000000003";
            this.Text = "点名运行";
            // The navigator and its position label are built in the Load handler, so they exist
            // only after the form has loaded; LoadA and nav_PositionChanged both use them.
            this.Load += RollCall_Load;
        }

        void RollCall_Load(object sender, EventArgs e)
        {
            nav = new ToolDataViewNavigater();
            MyToolStrip.Items.Add(nav);
            navTip = new ToolStripLabel();
            MyToolStrip.Items.Add(navTip);
            navTip.DisplayStyle = ToolStripItemDisplayStyle.Text;
            navTip.Text = "";
            nav.ButtonClick +=new ToolDataViewNavigater.ButtonClickHandler(nav_ButtonClick);
            nav.PositionChanged +=new ToolDataViewNavigater.PositionChangedHandler(nav_PositionChanged);
        }

        /// <summary>
        /// Runs when the navigator moves. Position is zero-based, so the label shows it plus one
        /// over the row count: the third of twelve codes shows 3/12.
        /// </summary>
        void nav_PositionChanged(DataViewNavigater Navigater, CurrencyManager DataManager, int Position)
        {
            if (Position == -1)
            {
                return;
            }
            if (ATable == null)
            {
                return;
            }
            int pos = Position + 1;
            int all = ATable.Rows.Count;
            navTip.Text = pos.ToString() + "/" + all.ToString();
            // The sheet is reopened from the id saved by Start before the new code is written and
            // the B and C cells are filled for it.
            this.Open(LoadID);
            string Data = ATable.Rows[Position][0].ToString();
            Cell.SetCellValue(xx, yy, Data);
            this.LoadB(Data);
            this.LoadC(Data);
        }

        /// <summary>
        /// Returns true only for the Append button and false for every other button; what the
        /// navigator does with the result is decided inside it.
        /// </summary>
        bool nav_ButtonClick(DataViewNavigater Navigater, CurrencyManager DataManager, NavigatorButton Button, int Position)
        {
            if (Button == nav.Navigater.Buttons.Append)
            {
                return true;
            }
            return false;
        }

        //加载服务
        public override void Start(object[] args)
        {
            // With no arguments nothing is opened and LoadID keeps its initial value.
            if (args.Length > 0)
            {
                this.Open(args[0].ToString());
                // Kept so nav_PositionChanged can reopen the same sheet on each move.
                LoadID = args[0].ToString();
            }
            base.Start(args);
            this.WindowState = FormWindowState.Maximized;
            
        }
        string LoadID = "";

        /// <summary>
        /// Replaces all context menu items with a single output item, whose Tag, not its text, is
        /// what context_Main_ItemClicked checks.
        /// </summary>
        public override void LoadMenu()
        {
            this.Cell.Cell.ContextMenuStrip = context_Main;
            context_Main.Items.Clear();
            ToolStripMenuItem N1 = new ToolStripMenuItem("输出");
            N1.Tag = "Compute";
            context_Main.Items.Add(N1);
        }

        //菜单控制
        public override void context_Main_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag are ignored, and only the Compute tag does anything.
            object tagObj = e.ClickedItem.Tag;
            if (tagObj == null)
            {
                return;
            }
            string cmd = tagObj.ToString();
            if (cmd == "Compute")
            {
                this.Compute();
            }
        }

        private void Compute()
        {
            this.LoadA();
        }

        //加载A列
        private void LoadA()
        {
            // Scans every cell in row-major order. The break leaves only the column loop, so each
            // row uses its first A tag, and a later row holding another A tag queries again and
            // overwrites ATable, the navigator source and xx, yy.
            for (int x = 0; x < Cell.CellActiveSheet.Rows.Count; x++)
            {
                for (int y = 0; y < Cell.CellActiveSheet.Columns.Count; y++)
                {
                    object ValueTag = Cell.GetCellTag(x, y);
                    if (ValueTag != null)
                    {
                        string valueExp = ValueTag.ToString();
                        string STag = valueExp.ToString();
                        // A tag A:STU.CODE splits into A and STU.CODE, then into table STU and
                        // column CODE, giving select CODE from STU.
                        string[] tv = Spliter.SplitString(STag, ":");
                        if (tv[0] == "A") //表示A列
                        {
                            string ColExp = tv[1];
                            string[] TableAndCol = Spliter.SplitString(ColExp, ".");
                            string _Table = TableAndCol[0];
                            string _Col = TableAndCol[1];
                            string ReadDataSql = "select " + _Col + " from " + _Table;
                            ATable = (DataTable)Services.Agent.CallService(
                                "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { ReadDataSql });
                            // The navigator is bound before the null check, so a null result also
                            // replaces its source.
                            nav.DataSource = ATable;

                            if (ATable != null)
                            {
                                if (ATable.Rows.Count > 0)
                                {
                                    // The first row's first column becomes the starting code, and
                                    // the A cell's position is kept for later navigation.
                                    string Data = ATable.Rows[0][0].ToString();

                                    Cell.SetCellValue(x, y, System.DBNull.Value);
                                    Cell.SetCellValue(x, y, Data);
                                    xx = x;
                                    yy = y;
                                    this.SetCellType(x, y, ColExp);
                                    this.LoadB(Data);
                                    this.LoadC(Data);
                                }
                            }


                            break; //每行只取头一个A列标签
                        }
                    }
                }
            }
        }


        //返回标记类
        private DataTable GetMarkerStru()
        {
            // Each row records a tagged cell's position and its Table.Column expression in scan
            // order, so the rows follow the same order as the select list built from them.
            DataTable Markers = new DataTable("MARKER");
            Markers.Columns.Add(new DataColumn("X", typeof(int)));
            Markers.Columns.Add(new DataColumn("Y", typeof(int)));
            Markers.Columns.Add(new DataColumn("TAG", typeof(string)));
            return Markers;
        }

        //加载B列基本信息
        private void LoadB(string Code)
        {
            // Finds the B-tagged cells, selects all their columns in one query for the given code
            // and writes the first result row back into them.
            DataTable Marker = GetMarkerStru();
            string _Table = "";
            for (int x = 0; x < Cell.CellActiveSheet.Rows.Count; x++)
            {
                for (int y = 0; y < Cell.CellActiveSheet.Columns.Count; y++)
                {
                    object ValueTag = Cell.GetCellTag(x, y);
                    if (ValueTag == null)
                    {
                        continue;
                    }
                    string valueExp = ValueTag.ToString();
                    string STag = valueExp.ToString();
                    string[] tv = Spliter.SplitString(STag, ":");
                    if (tv[0] == "B") //表示B列
                    {
                        string ColExp = tv[1];

                        DataRow rw = Marker.NewRow();
                        rw["X"] = x;
                        rw["Y"] = y;
                        rw["TAG"] = ColExp;
                        Marker.Rows.Add(rw);

                        string[] TableAndCol = Spliter.SplitString(ColExp, ".");
                        // The table comes from the last B tag scanned, and every B column is
                        // selected from it.
                        _Table = TableAndCol[0];
                    }
                }
            }

            Marker.AcceptChanges();
            if (Marker.Rows.Count == 0)
            {
                return;
            }
            string ReadDataSql = "select ";
            for (int i = 0; i < Marker.Rows.Count; i++)
            {
                ReadDataSql += Marker.Rows[i]["TAG"].ToString()+ ",";
            }
            ReadDataSql = ReadDataSql.TrimEnd(",".ToCharArray());
            // Quotes in the code are doubled and null becomes empty. With tags STU.NAME and
            // STU.AGE and code O'Neil the query is select STU.NAME,STU.AGE FROM STU where CODE =
            // 'O''Neil'.
            ReadDataSql += " FROM " + _Table + " where CODE = '" + (Code ?? "").Replace("'", "''") + "'";
            DataTable BTable = (DataTable)Services.Agent.CallService(
                                "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { ReadDataSql });

            if (BTable != null && BTable.Rows.Count > 0)
            {
                for (int i2 = 0; i2 < Marker.Rows.Count; i2++)
                {
                    int x = int.Parse(Marker.Rows[i2]["X"].ToString());
                    int y = int.Parse(Marker.Rows[i2]["Y"].ToString());
                    string ColExp = Marker.Rows[i2]["TAG"].ToString();
                    // Result column i2 matches marker row i2 because the select list was built in
                    // marker order. Only the first result row is used.
                    object Data = BTable.Rows[0][i2];

                    Cell.SetCellValue(x, y, System.DBNull.Value);
                    Cell.SetCellValue(x, y, Data);
                    this.SetCellType(x, y, ColExp);
                }
            }
        }


        //加载C列特别信息
        private void LoadC(string Code)
        {
            // Works like LoadB but reads up to ten rows ordered by STARTTIME and writes each one
            // further down under its tagged cell.
            DataTable Marker = GetMarkerStru();
            string _Table = "";
            for (int x = 0; x < Cell.CellActiveSheet.Rows.Count; x++)
            {
                for (int y = 0; y < Cell.CellActiveSheet.Columns.Count; y++)
                {
                    object ValueTag = Cell.GetCellTag(x, y);
                    if (ValueTag == null)
                    {
                        continue;
                    }
                    string valueExp = ValueTag.ToString();
                    string STag = valueExp.ToString();
                    string[] tv = Spliter.SplitString(STag, ":");
                    if (tv[0] == "C") //表示C列
                    {
                        string ColExp = tv[1];

                        DataRow rw = Marker.NewRow();
                        rw["X"] = x;
                        rw["Y"] = y;
                        rw["TAG"] = ColExp;
                        Marker.Rows.Add(rw);

                        string[] TableAndCol = Spliter.SplitString(ColExp, ".");
                        // As in LoadB, the table is taken from the last C tag scanned.
                        _Table = TableAndCol[0];
                    }
                }
            }
            Marker.AcceptChanges();
            if (Marker.Rows.Count == 0)
            {
                return;
            }
            string ReadDataSql = "select top 10 ";
            for (int i = 0; i < Marker.Rows.Count; i++)
            {
                ReadDataSql += Marker.Rows[i]["TAG"].ToString()+ ",";
            }
            ReadDataSql = ReadDataSql.TrimEnd(",".ToCharArray());
            ReadDataSql += " FROM " + _Table + " where CODE = '" + (Code ?? "").Replace("'", "''") + "' ORDER BY STARTTIME";
            DataTable CTable = (DataTable)Services.Agent.CallService(
                                "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { ReadDataSql });
            // A null result or an empty table writes nothing, so the C cells keep their current
            // contents.
            for (int j = 0; CTable != null && j < CTable.Rows.Count; j++)
            {
                for (int i2 = 0; i2 < Marker.Rows.Count; i2++)
                {
                    // Row j goes j rows below the tag. For a tag at row 5, column 2, the third
                    // record (j = 2) lands in row 7, column 2.
                    int x = int.Parse(Marker.Rows[i2]["X"].ToString()) + j;
                    int y = int.Parse(Marker.Rows[i2]["Y"].ToString());
                    string ColExp = Marker.Rows[i2]["TAG"].ToString();
                    object Data = CTable.Rows[j][i2];

                    Cell.SetCellValue(x, y, System.DBNull.Value);
                    Cell.SetCellValue(x, y, Data);
                    this.SetCellType(x, y, ColExp);
                }
            }
            
        }

        /// <summary>
        /// Gives the cell at x, y a new BizEditorCellType that carries the column expression and
        /// the shared DispTable.
        /// </summary>
        private void SetCellType(int x,int y,string ColExp)
        {
            string[] TableAndCol = Spliter.SplitString(ColExp, ".");
            string _Table = TableAndCol[0];
            string _Col = TableAndCol[1];
            BizEditorCellType BT = new BizEditorCellType();
            BT.ColExpression = ColExp;
            BT.DispTable = DispTable;
            Cell.CellActiveSheet.Cells[x,y].CellType = BT;
        }
    }
}
