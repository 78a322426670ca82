/*
 * Builds the form's tree, menu and toolbar, and loads a template's records into the grid.
 * LoadDatas reads the template's view definition and queries the record table for the real
 * columns. It then adds columns for values stored in the outer-view table and in sheet cells,
 * fills them per record, binds the table and hooks the edit handlers defined in DataManageBasic.
 * GetListData and BindGrid add paging to the base list: the list is cut to the current page, and
 * after each bind the record count and page buttons are refreshed. Every menu and toolbar item
 * carries a Tag that MenuOrButton_Click passes to Excute.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SheetDesign;
using Cyroto.Services;
using Cyroto.Client.BizUI.TreeListEdit;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace DataManager
{
    public partial class DataManageBasic : Cyroto.Client.BizUI.TreeListEdit.ListMainForm, Cyroto.Client.BizUIS.IDataManage
    {
        #region 公共事件
        /// <summary>
        /// 左边树的初始化
        /// </summary>
        public override void InitiLeftTree()
        {
            //父类ListMainForm构造函数中已经构造了一个树，但不知道为什么，在
            //子类中显示，但在本类中获得的方法与属性都是空值，
            //造成本类中不能进行添加
            treeView1 = new System.Windows.Forms.TreeView();
           
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(121, 97);
            this.treeView1.TabIndex = 0;
            this.treeView1.Dock = DockStyle.Fill;
            
            treeView1.ImageIndex = 0;
            treeView1.ImageList = imlTree;
            treeView1.Location = new System.Drawing.Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.SelectedImageIndex = 0;
            treeView1.Size = new System.Drawing.Size(141, 108);
            treeView1.TabIndex = 11;

            // The new tree starts empty; its nodes are filled afterwards by LoadLeftTree.
            treeView1.Nodes.Clear();

            // Removing the handler before adding it keeps exactly one double-click subscription
            // even if this runs more than once.
            treeView1.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            InitTreeView(treeView1, new EventArgs());

            Panel_Tool.Controls.Add(treeView1);
            //父类的树仍在 Panel_Tool 中并排在前面，新树须放到它前面才能显示
            treeView1.BringToFront();
        }
        /// <summary>
        /// 构建住菜单夹
        /// </summary>
        public override void LoadMainMenu()
        {
            // Only the File menu gets items, Open and Exit, whose Tags reach Excute through
            // MenuOrButton_Click. The Edit, Tools and Help menus stay empty.
            FileMenu = new ToolStripMenuItem("文件(&F)");
            ToolStripMenuItem EditMenu = new ToolStripMenuItem("编辑(&E)");
            ToolStripMenuItem ToolMenu = new ToolStripMenuItem("工具(&T)");
            ToolStripMenuItem HelpMenu = new ToolStripMenuItem("帮助(&H)");

   
            ToolStripMenuItem OpenMenu = new ToolStripMenuItem("打开(&O)");
            OpenMenu.Image = ImgResource.Open;
            OpenMenu.Tag = "@Open";
            OpenMenu.Click += new EventHandler(MenuOrButton_Click);
            FileMenu.DropDownItems.Add(OpenMenu);

            ToolStripMenuItem ExitMenu = new ToolStripMenuItem("退出(&E)");       
            ExitMenu.Tag = "@Exit";
            ExitMenu.Click += new EventHandler(MenuOrButton_Click);
            FileMenu.DropDownItems.Add(ExitMenu);

            this.MyMenuStrip.Items.AddRange(new ToolStripItem[] {   
            FileMenu,EditMenu,ToolMenu,HelpMenu});
        }
        /// <summary>
        /// 加载ToolStrip
        /// </summary>
        public override void LoadToolBar()
        {
            ToolStripSeparator aSplit1 = new ToolStripSeparator();
            ToolStripSeparator aSplit2 = new ToolStripSeparator();

            
            // Each button's Tag names the action Excute runs: @New, @Open, @Delete, @ViewDesign,
            // @Export, @Search, @PrePage, @NextPage and @Exit.
            btnNew = new ToolStripButton(SheetDesign.StringResource.NewFile, ImgResource.NewFile);
            btnNew.ToolTipText = SheetDesign.StringResource.NewFile;
            btnNew.Tag = "@New";
            this.MyToolStrip.Items.Add(btnNew);

            ToolStripButton btnOpen = new ToolStripButton(SheetDesign.StringResource.Open, ImgResource.Open);
            btnOpen.ToolTipText = SheetDesign.StringResource.Open;
            btnOpen.Tag = "@Open";
            this.MyToolStrip.Items.Add(btnOpen);


            ToolStripButton btnDelete = new ToolStripButton(SheetDesign.StringResource.Delete, ImgResource.Delete);
            btnDelete.ToolTipText = SheetDesign.StringResource.Delete;
            btnDelete.Tag = "@Delete";
            this.MyToolStrip.Items.Add(btnDelete);


            this.MyToolStrip.Items.Add(aSplit2);

            ToolStripButton btnWBSetup = new ToolStripButton("视图设计", ImgResource.Search);
            btnWBSetup.ToolTipText = "视图设计";
            btnWBSetup.Enabled = true;
            btnWBSetup.Tag = "@ViewDesign";
            this.MyToolStrip.Items.Add(btnWBSetup);

            ToolStripButton btnExport = new ToolStripButton("导出台帐", ImgResource.Sign);
            btnExport.ToolTipText = "导出台帐";
            btnExport.Enabled = true;
            btnExport.Tag = "@Export";
            this.MyToolStrip.Items.Add(btnExport);

            ToolStripButton btnSearch = new ToolStripButton(SheetDesign.StringResource.Search, ImgResource.Search);
            btnSearch.ToolTipText = SheetDesign.StringResource.Search;
            btnSearch.Tag = "@Search";
            this.MyToolStrip.Items.Add(btnSearch);

            // New paging buttons replace the ones created with the fields, and SetPageButton works
            // on these.
            btnPrePage = new ToolStripButton("上一页");
            btnPrePage.Tag = "@PrePage";
            this.MyToolStrip.Items.Add(btnPrePage);

            btnNextPage = new ToolStripButton("下一页");
            btnNextPage.Tag = "@NextPage";
            this.MyToolStrip.Items.Add(btnNextPage);

            ToolStripSeparator abtnSep6 = new ToolStripSeparator();
            this.MyToolStrip.Items.Add(abtnSep6);

            ToolStripButton btnQuit = new ToolStripButton(SheetDesign.StringResource.Quit, ImgResource.Quit);
            btnQuit.ToolTipText = SheetDesign.StringResource.Quit;
            btnQuit.Tag = "@Exit";
            this.MyToolStrip.Items.Add(btnQuit);

            // Attaches the shared click handler to every item added so far, separators included.
            // Separators have no Tag, so MenuOrButton_Click ignores them.
            for (int i = 0; i < this.MyToolStrip.Items.Count; i++)
            {
                this.MyToolStrip.Items[i].Click += new System.EventHandler(this.MenuOrButton_Click);
            }

        }
        /// <summary>
        /// Hook for loading a template's view set. LoadDatas calls it and assigns the result to
        /// GridViewSet.
        /// </summary>
        protected virtual DataSet GetGridView(string HereModeID)
        {
            return Cyroto.Client.BizCommon.GetGridViewSet(HereModeID);
        }
           #region 登录方式挂接重载
        public virtual void LoadDatas(string HereModeID)
        { 
            // Assigning here also changes the set that ViewDesign later hands to the designer.
            GridViewSet = GetGridView(HereModeID);
            string prjDataTableName = "BIZ_CDR_PRJDATA";
            string outViewDataTableName = "BIZ_CDR_OUTVIEWDATA";
            string sheetCellDataTableName="BIZ_SYS_SHEETCELL";
            // Table 1 of the view set lists the view's columns. Each kind is taken in INDEX order:
            // real record columns, outer-view columns and sheet-cell columns.
            System.Data.DataRow[] trueColRows = GridViewSet.Tables[1].Select("COLTYPE = '@TRUECOL'", "INDEX");
            System.Data.DataRow[] outerColRows = GridViewSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
            System.Data.DataRow[] cellColRows = GridViewSet.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");
            string tableName = "";
            // Joins the real columns' expressions into one select list. For example,
            // BIZ_CDR_PRJDATA.CODE and BIZ_CDR_PRJDATA.ID give " BIZ_CDR_PRJDATA.CODE,
            // BIZ_CDR_PRJDATA.ID," before trimming.
            for (int i = 0; i < trueColRows.Length; i++)
            {
                tableName += " " + trueColRows[i]["COLLONGEXP"].ToString()+",";
            }
            // Trim drops the leading space and TrimEnd drops the trailing comma, leaving
            // "BIZ_CDR_PRJDATA.CODE, BIZ_CDR_PRJDATA.ID".
            tableName = tableName.Trim();
            tableName = tableName.TrimEnd(",".ToCharArray());
            int trueColOffset = 0;
            // DATANAME is always selected because the query orders by it. When it has to be added
            // in front, trueColOffset becomes 1 and shifts the caption loop below by one column.
            if (tableName.IndexOf("BIZ_CDR_PRJDATA.DATANAME") == -1)
            {
                tableName = "BIZ_CDR_PRJDATA.DATANAME," + tableName;
                trueColOffset = 1;
            }
            tableName = "select " + tableName;
            tableName = tableName + " from BIZ_CDR_PRJDATA where PRJMODE = '" + EscapeSqlValue(HereModeID) + "' ORDER BY DATANAME ";
            DataSet prjDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { tableName });
           

            // All outer-view values for every record of this template come back in one query and
            // are matched to each record in memory below.
            string queryStr = "select BIZ_CDR_OUTVIEWDATA.COLNAME,BIZ_CDR_OUTVIEWDATA.COLVALUE,BIZ_CDR_OUTVIEWDATA.DATAID from BIZ_CDR_OUTVIEWDATA";
            string whereStr = "BIZ_CDR_OUTVIEWDATA.DATAID IN (select ID from BIZ_CDR_PRJDATA where PRJMODE = '" + EscapeSqlValue(HereModeID) + "')";
            queryStr = queryStr + " where " + whereStr;
            DataSet outViewDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { queryStr });
            // Likewise, all sheet cells stored for this template are fetched once and filtered per
            // record below.
            string readCellValueStr = "select OFMODE,OFSHEET,OFDATA,CELLROW,CELLCOLUMN,CONTENT from BIZ_SYS_SHEETCELL where OFMODE = '" + EscapeSqlValue(HereModeID)+"'";
            DataSet cellDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { readCellValueStr });
            //根据对应的值，查出对应记录集进行添加
            for (int i = 0; i < prjDataSet.Tables[0].Columns.Count; i++)
            {
                // Marks every queried column as real, so ColumnChanged writes edits back to
                // BIZ_CDR_PRJDATA and CustomDrawCell shows them unchanged.
                prjDataSet.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@TRUECOL");
            }
            for (int i = 0; i < outerColRows.Length; i++)
            {
                string col = outerColRows[i]["COLLONGEXP"].ToString();
                string coldesc = outerColRows[i]["COLDESC"].ToString();
                // The column name is the view's expression, which is what the outer-view table
                // stores as COLNAME and what ColumnChanged writes back; the type defaults to
                // string.
                DataColumn aColumn = new DataColumn(col, typeof(string));
                try
                {
                    string typeString = outerColRows[i]["DATATYPE"].ToString();
                    if (typeString != "")
                    {
                        // Any exception while building the typed column keeps the string column
                        // built above.
                        Type aType = Type.GetType(typeString);
                        aColumn = new DataColumn(col, aType);
                    }
                }
                catch
                {
                }
                aColumn.Caption = coldesc;
                prjDataSet.Tables[0].Columns.Add(aColumn);
                aColumn.ExtendedProperties.Add("TYPEFLAG", "@OUTERCOL");
            }
            // Sheet-cell columns are built the same way but flagged @CELLCOL, which ColumnChanging
            // makes read-only.
            for (int i = 0; i < cellColRows.Length; i++)
            {
                string col = cellColRows[i]["COLLONGEXP"].ToString();
                string coldesc = cellColRows[i]["COLDESC"].ToString();
                DataColumn aColumn = new DataColumn(col, typeof(string));
                try
                {
                    string typeString = cellColRows[i]["DATATYPE"].ToString();
                    if (typeString != "")
                    {
                        Type aType = Type.GetType(typeString);
                        aColumn = new DataColumn(col, aType);
                    }
                }
                catch
                {
                }
                aColumn.Caption = coldesc;
                prjDataSet.Tables[0].Columns.Add(aColumn);
                aColumn.ExtendedProperties.Add("TYPEFLAG", "@CELLCOL");
            }


            for (int i = 0; i < prjDataSet.Tables[0].Rows.Count; i++)
            {
                // ID and ISCORRECT must be among the selected real columns, because this loop
                // reads both outside any catch.
                string datatableID = prjDataSet.Tables[0].Rows[i]["ID"].ToString();
                // An empty ISCORRECT becomes 0, so the check editor shows it unchecked.
                if (prjDataSet.Tables[0].Rows[i]["ISCORRECT"].ToString() == "")
                {
                    prjDataSet.Tables[0].Rows[i]["ISCORRECT"] = 0;
                }
                // The record id is quoted inside a DataTable filter expression that picks this
                // record's outer-view rows.
                string datatableIDStr = "DATAID = '" + datatableID + "'";
                DataRow[] values = outViewDataSet.Tables[0].Select(datatableIDStr);
                for (int j = 0; j < values.Length; j++)
                {
                    string colName = values[j]["COLNAME"].ToString();
                    object oValue = values[j]["COLVALUE"];
                    if (prjDataSet.Tables[0].Columns.Contains(colName))
                    {
                        try
                        {

                            // A stored value is converted to the column type: Double and DateTime
                            // are parsed from trimmed text, and other types are stored as they
                            // are. An empty string leaves the cell as it was, DBNull clears it,
                            // and a value that fails to parse is skipped by the catch.
                            if (oValue != null && oValue != System.DBNull.Value)
                            {
                                if (oValue.ToString() != "")
                                {
                                    if (prjDataSet.Tables[0].Columns[colName].DataType == typeof(Double))
                                    {
                                        prjDataSet.Tables[0].Rows[i][colName] = double.Parse(oValue.ToString().Trim());

                                    }
                                    else if (prjDataSet.Tables[0].Columns[colName].DataType == typeof(DateTime))
                                    {
                                        prjDataSet.Tables[0].Rows[i][colName] = DateTime.Parse(oValue.ToString().Trim());

                                    }
                                    else
                                    {
                                        prjDataSet.Tables[0].Rows[i][colName] = oValue;
                                    }

                                }
                            }
                            else
                            {
                                prjDataSet.Tables[0].Rows[i][colName] = DBNull.Value;
                            }
                        }
                        catch
                        { }
                    }
                }
                for (int j = 0; j < cellColRows.Length; j++)
                {
                    string colName = cellColRows[j]["COLLONGEXP"].ToString();
                    string coldesc = cellColRows[j]["COLDESC"].ToString();
                    // X is matched against CELLROW and Y against CELLCOLUMN, together with this
                    // record and the column's sheet. Only the first matching cell is used.
                    int x = int.Parse(cellColRows[j]["X"].ToString());
                    int y = int.Parse(cellColRows[j]["Y"].ToString());
                    string sheetId = cellColRows[j]["SHEETID"].ToString();
                    DataRow[] dr = cellDataSet.Tables[0].Select("CELLROW=" + x + " AND CELLCOLUMN=" + y + " AND OFDATA = '" + datatableID + "' AND OFSHEET = '" + sheetId + "'");
                    
                    if (dr.Length > 0)
                    {
                        // The cell content is converted by the same rules as the outer-view values
                        // above.
                        object oValue = dr[0]["CONTENT"];
                        try
                        {

                            if (oValue != null && oValue != System.DBNull.Value)
                            {
                                if (oValue.ToString() != "")
                                {
                                    if (prjDataSet.Tables[0].Columns[colName].DataType == typeof(Double))
                                    {
                                        prjDataSet.Tables[0].Rows[i][colName] = double.Parse(oValue.ToString().Trim());

                                    }
                                    else if (prjDataSet.Tables[0].Columns[colName].DataType == typeof(DateTime))
                                    {
                                        prjDataSet.Tables[0].Rows[i][colName] = DateTime.Parse(oValue.ToString().Trim());

                                    }
                                    else
                                    {
                                        prjDataSet.Tables[0].Rows[i][colName] = oValue;
                                    }

                                }
                            }
                            else
                            {
                                prjDataSet.Tables[0].Rows[i][colName] = DBNull.Value;
                            }
                        }
                        catch
                        { }
                    }
                }

               
            }
            // Captions for real columns come from COLDESC by position. With trueColOffset 1, view
            // column 0 captions table column 1, because the added DATANAME sits at 0.
            for (int i = 0; i < trueColRows.Length; i++)
            {
                string col = trueColRows[i]["COLDESC"].ToString();
                prjDataSet.Tables[0].Columns[i + trueColOffset].Caption = col;
            }
            //将多选编辑行替换掉。

            gridControl1.DataSource = null;
            gridView1.Columns.Clear();
            gridControl1.DataSource = prjDataSet.Tables[0];

            // ISCORRECT gets a check editor whose checked and unchecked values are 1 and 0
            // converted to the column's type. For example, an integer column gets Int32 1, and a
            // string column gets "1".
            if(gridView1.Columns.ColumnByFieldName("ISCORRECT") !=null)
            {
                RepositoryItemCheckEdit repositoryItem = new RepositoryItemCheckEdit();
                repositoryItem.ValueChecked = Convert.ChangeType(1, gridView1.Columns["ISCORRECT"].ColumnType);
                repositoryItem.ValueUnchecked = Convert.ChangeType(0, gridView1.Columns["ISCORRECT"].ColumnType);
                repositoryItem.CheckStyle = CheckStyles.Style2;
                gridView1.Columns["ISCORRECT"].ColumnEdit = repositoryItem;
            }
            if(gridView1.Columns.ColumnByFieldName("TRYTYPE") != null)
            {
                // Coded columns get a lookup editor configured with a "table|column" pair naming
                // the source of their codes.
                Cyroto.Client.BizUI.TreeListEdit.GridEditor TRYTYPEditor = new GridEditor();
                TRYTYPEditor.TableNameAndColName = "BIZ_CDR_PRJDATA|TRYTYPE";
                TRYTYPEditor.SourceView = gridView1;
                gridView1.Columns["TRYTYPE"].ColumnEdit = TRYTYPEditor;
            }
            if(gridView1.Columns.ColumnByFieldName("PRJSORT") != null)
            {
                Cyroto.Client.BizUI.TreeListEdit.GridEditor PRJSORTEditor = new GridEditor();
                PRJSORTEditor.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";
                PRJSORTEditor.SourceView = gridView1;
                gridView1.Columns["PRJSORT"].ColumnEdit = PRJSORTEditor;
            }
            if(gridView1.Columns.ColumnByFieldName("PRJMODE") != null)
            {
                Cyroto.Client.BizUI.TreeListEdit.GridEditor MODEditor = new GridEditor();
                MODEditor.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJMODE";
                MODEditor.SourceView = gridView1;
                gridView1.Columns["PRJMODE"].ColumnEdit = MODEditor;
            }
            // With auto width off, each column keeps the fixed width of 120 and the grid scrolls
            // sideways.
            gridView1.OptionsView.ColumnAutoWidth = false;
            for (int i = 0; i < gridView1.Columns.Count; i++)
            {
                gridView1.Columns[i].Width = 120;
            }

            // ID is kept but hidden at width 0, because opening, deleting and saving read it from
            // the row.
            gridView1.Columns["ID"].MinWidth = 0;
            gridView1.Columns["ID"].Width=0;
            //由于ColumnChanged事件初始绑定数据源的时候会被触发
            //必须在绑定数据源之后再挂接该事件

            prjDataSet.Tables[0].ColumnChanging += new DataColumnChangeEventHandler(DataManageBasic_ColumnChanging);
            prjDataSet.Tables[0].ColumnChanged += new DataColumnChangeEventHandler(DataManageBasic_ColumnChanged);
            // Removing the handler first keeps one draw handler across repeated loads. The table
            // handlers above need no removal, because each load attaches them to a new table.
            gridView1.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
        }


        #endregion
        /// <summary>
        /// 列表只取当前页（每页 pageRecord 条），记录总数按同一条件统计；条件改变时回到第一页
        /// </summary>
        public override DataTable GetListData()
        {
            // An empty condition counts as 1 = 1, matching the text GetRecordCount stores. A
            // condition that differs from the last one returns to the first page.
            string select = string.IsNullOrEmpty(Where) ? "1 = 1" : Where;
            if (select != StrSelect)
                pageNum = 0;
            StrSelect = select;
            DataTable table = base.GetListData();
            // A null list from the base class is passed on as null.
            if (table == null)
                return null;
            // Clone copies only the schema, and the loop imports the current page. For example,
            // pageRecord 20 and pageNum 2 keep rows 40 to 59; with 45 rows in total, that page
            // keeps rows 40 to 44.
            DataTable page = table.Clone();
            for (int i = pageNum * pageRecord; i < table.Rows.Count && i < (pageNum + 1) * pageRecord; i++)
                page.ImportRow(table.Rows[i]);
            return page;
        }
        /// <summary>
        /// After the base binding, the total is counted with the same condition. GetRecordCount
        /// runs before SetPageButton because the buttons are decided from RecordCount.
        /// </summary>
        public override void BindGrid()
        {
            base.BindGrid();
            GetRecordCount();
            SetPageButton();
        }
        #endregion
    }
}
