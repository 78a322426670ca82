/*
 * Runs a maintenance window with a filter tree docked on the left, a grid in the middle and a
 * property panel on the right, and passes nearly all data work to the embedded grid control. On
 * Load, LoadUI builds the menus, toolbar, status bar and the tree named by TreeName, then docks
 * the panels, and only after that are the tree and grid events attached. The IGridRunTime members
 * are thin wrappers: view ID, table, relation column, input tag and data set all live in
 * gridControl, and the form keeps no copy of its own. Double-clicking a tree node filters the grid
 * to that node's code prefix. A newly added row takes its relation-column value from the selected
 * node and is saved at once.
 */
namespace Cyroto.Client.BizUIS.Forms
{
    using Cyroto.Client.BizUIS.Controls;
    using Cyroto.Client.BizUI.UIBase;
    using Cyroto.Client.BizUI;
    using Cyroto.Client.BizUIS;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Cyroto.Client;
    using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
    using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
    using Resources;
    using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
    using IS.VELVETO.WinUI.DataExpress.Grid.Export;
    using IS.VELVETO.WinUI.DataExport;
    using Cyroto.Client.BizUI.TreeListEdit;
    using IS.VELVETO.WinUI.Docking;
	/// <summary>
	/// Implements IGridRunTime by forwarding to gridControl; subclasses change the UI or the data
	/// rules by overriding the virtual Load methods, event handlers and wrappers.
	/// </summary>
	public class frmTreeGrid : DockBase, IGridRunTime
	{
        /// <summary>
        /// Holds all grid state; every property below reads and writes straight through to it.
        /// </summary>
        protected GridControl gridControl;
        protected System.Windows.Forms.Panel panGrid;
        /// <summary>
        /// Hosts the filter tree; SetDock moves it into the left dock window, so its designer
        /// position only applies until then.
        /// </summary>
        protected System.Windows.Forms.Panel panTree;
        protected System.Windows.Forms.TreeView treeView1;
        /// <summary>
        /// SetDock docks this panel on the right under the caption "属性".
        /// </summary>
        protected System.Windows.Forms.Panel Panel_right;    
        /// <summary>
        /// Supplies the dock captions' icons: SetDock uses index 0 for the tree panel and index 1
        /// for the right panel.
        /// </summary>
        public System.Windows.Forms.ImageList imlTree;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created with the form so LoadMainMenu can place it under Help; it is public so a
        /// subclass can reach it, for example to hide it.
        /// </summary>
        public ToolStripMenuItem DebugMenu = new System.Windows.Forms.ToolStripMenuItem();

        /// <summary>
        /// Stays null until LoadStatusBar runs, and Export_Progerss writes to it, so LoadUI must
        /// have run before any export.
        /// </summary>
        public ToolStripProgressBar ToolProgress;

        public frmTreeGrid()
        {
            // Windows 窗体设计器支持所必需的
            InitializeComponent();
        }


        /// <summary>
        /// A non-empty args array carries a view ID in its first element: the view is loaded and
        /// the caption is looked up in SYS_LISTINPUT by that ID. Null or empty args just show the
        /// form. Any exception inside the block is swallowed, and this also skips Show.
        /// </summary>
        public override void Start(object[] args)
        {
            try
            {
                if (args != null) //如果不是标准方式，点击导航菜单打开的
                {
                    if (args.Length > 0)
                    {
                        //有参数
                        this.LoadView(args[0].ToString());
                        // Single quotes in the ID are doubled so they stay inside the SQL literal;
                        // for example, A'B becomes 'A''B'.
                        object caption = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", "SELECT     description  FROM SYS_LISTINPUT where id = '" + args[0].ToString().Replace("'", "''") + "'");
                        if (caption != null)
                        {
                            // The looked-up description replaces the designer caption "列表数据".
                            this.Text = caption.ToString();
                        }
                    
                    }                  
                }
                this.Show();    

            }
            catch (System.Exception)
            {
            }

        }
     
        //菜单
        public virtual void LoadMainMenu()
        {


            // Builds the File, Edit, View, Window and Help menus and appends them to the base
            // MyMenuStrip. Each item calls the same private handler as the matching toolbar
            // button, so both paths behave the same. Every call appends a new set of items, so
            // this runs once, from LoadUI.
            ToolStripMenuItem menuFile = new ToolStripMenuItem();
            ToolStripMenuItem menuFile_Excel = new ToolStripMenuItem();
            ToolStripMenuItem menuFile_Exit = new ToolStripMenuItem();
            ToolStripMenuItem menuEdit = new ToolStripMenuItem();
            ToolStripMenuItem menuEdit_Save = new ToolStripMenuItem();
            ToolStripMenuItem menuEdit_Del = new ToolStripMenuItem();
            ToolStripMenuItem menuView = new ToolStripMenuItem();
            ToolStripMenuItem menuWindow = new ToolStripMenuItem();
            ToolStripMenuItem menuWindow_View = new ToolStripMenuItem();
            ToolStripMenuItem menuWindow_RefView = new ToolStripMenuItem();
            ToolStripMenuItem menuWindow_SaveCard = new ToolStripMenuItem();
            ToolStripMenuItem menuHelp = new ToolStripMenuItem();
            ToolStripMenuItem menuHelp_About = new ToolStripMenuItem();
            ToolStripMenuItem menuFile_Select = new ToolStripMenuItem();
            ToolStripMenuItem menuFile_SelectAll = new ToolStripMenuItem();
            ToolStripMenuItem menuEdit_Add = new ToolStripMenuItem();
            
            // 
            // MenuItem_Exit
            // 
            menuFile_Exit.Name = "ExitMenuItem";
            menuFile_Exit.Size = new System.Drawing.Size(152, 22);
            menuFile_Exit.Text = "退出(&X)";
            menuFile_Exit.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // MenuItem_Excel
            // 
            menuFile_Excel.Name = "ExpandToExcelMenuItem";
            menuFile_Excel.Size = new System.Drawing.Size(152, 22);
            menuFile_Excel.Text = "导出到Excel";
            menuFile_Excel.Click += new System.EventHandler(this.ExpandToExcelMenuItem_Click);
            // 
            // MenuItem_Select
            // 
            menuFile_Select.Name = "SelectMenuItem";
            menuFile_Select.Size = new System.Drawing.Size(152, 22);
            menuFile_Select.Text = "数据查询(&L)";
            menuFile_Select.Click += new System.EventHandler(this.SelectMenuItem_Click);
            // 
            // MenuItem_SelectAll
            // 
            menuFile_SelectAll.Name = "SelectAllMenuItem";
            menuFile_SelectAll.Size = new System.Drawing.Size(152, 22);
            menuFile_SelectAll.Text = "查询所有(&A)";
            menuFile_SelectAll.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // Hidden to match the hidden toolbar button loadAllButton; making either visible exposes
            // loadall_Click, which loads every row with no condition.
            menuFile_SelectAll.Visible = false;
            // 
            // MenuItem_File
            // 
            menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuFile_Select,
            menuFile_SelectAll,
            menuFile_Excel,
            menuFile_Exit});
            menuFile.Name = "FileToolStripMenuItem";
            menuFile.Size = new System.Drawing.Size(41, 20);
            menuFile.Text = "文件(&F)";
            menuFile.Width = 75;
            // 
            // MenuItem_Add
            // 
            menuEdit_Add.Name = "AddMenuItem";
            menuEdit_Add.Size = new System.Drawing.Size(152, 22);
            menuEdit_Add.Text = "新增数据(&N)";
            menuEdit_Add.Click += new System.EventHandler(this.AddMenuItem_Click);
            // 
            // MenuItem_Save
            // 
            menuEdit_Save.Name = "SaveMenuItem";
            menuEdit_Save.Size = new System.Drawing.Size(152, 22);
            menuEdit_Save.Text = "保存数据(&S)";
            menuEdit_Save.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // MenuItem_Del
            // 
            menuEdit_Del.Name = "DelMenuItem";
            menuEdit_Del.Size = new System.Drawing.Size(152, 22);
            menuEdit_Del.Text = "删除数据(&D)";
            menuEdit_Del.Click += new System.EventHandler(this.DelMenuItem_Click);
            // 
            // MenuItem_Edit
            // 
            menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuEdit_Add,
            menuEdit_Save,
            menuEdit_Del});
            menuEdit.Name = "EditToolStripMenuItem";
            menuEdit.Size = new System.Drawing.Size(41, 20);
            menuEdit.Text = "编辑(&E)";
            menuEdit.Width = 75;
            // 
            // MenuItem_Grid
            // 
            menuWindow_View.Name = "GridMenuItem";
            menuWindow_View.Size = new System.Drawing.Size(152, 22);
            menuWindow_View.Text = "表格显示(&G)";
            menuWindow_View.Click += new System.EventHandler(this.GridMenuItem_Click);
            // 
            // MenuItem_SaveWindow
            // 
            menuWindow_SaveCard.Name = "SaveLayoutMenuItem";
            menuWindow_SaveCard.Size = new System.Drawing.Size(152, 22);
            menuWindow_SaveCard.Text = "保存布局";
            menuWindow_SaveCard.Click += new System.EventHandler(this.SaveLayoutMenuItem_Click);
            // 
            // MenuItem_Refresh
            // 
            menuWindow_RefView.Name = "RefurbishLayoutMenuItem";
            menuWindow_RefView.Size = new System.Drawing.Size(152, 22);
            menuWindow_RefView.Text = "刷新布局";
            menuWindow_RefView.Click += new System.EventHandler(this.RefurbishLayoutMenuItem_Click);
            // 
            // MenuItem_Window
            // 
            menuWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuWindow_SaveCard,
            menuWindow_RefView});
            menuWindow.Name = "WindowToolStripMenuItem";
            menuWindow.Size = new System.Drawing.Size(41, 20);
            menuWindow.Text = "窗口(&W)";
            menuWindow.Width = 75;
            // 
            // MenuItem_Help
            // 
            menuHelp.Text = "帮助(&H)";
            menuHelp.Width = 75;
            // 
            // MenuItem_About
            // 
            menuHelp_About.Text = "关于本软件";
            menuHelp_About.Click += new System.EventHandler(this.aboutMenu_Click);
            // The debug item sits under Help and shows the grid's view ID, table name and tree
            // name.
            this.DebugMenu.Text = "调试(&D)";
            this.DebugMenu.Click += new EventHandler(this.DebugMenu_Click);
            menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuHelp_About,this.DebugMenu});
            // The order of this array sets the left-to-right order of the menus on the strip.
            this.MyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuFile,
            menuEdit,
            menuView,
            menuWindow,
            menuHelp});
            // 
            // MenuToolStrip
            // 
            this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MyMenuStrip.Name = "MyMenuStrip";
            this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
            this.MyMenuStrip.TabIndex = 0;
            this.MyMenuStrip.Text = "MyMenuStrip";
        }
          
        //编辑菜单
        public virtual void LoadContextMenu()
        {         
        }

        //工具栏
        public virtual void LoadToolBar()
        {
            ToolStripSeparator toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();            
            // Buttons are added in display order: add, save, delete, a separator, load-all
            // (hidden), query, another separator and exit.
            ToolStripButton addButton = new System.Windows.Forms.ToolStripButton(IcoResource.New);            
            addButton.ToolTipText = "添加";
            addButton.Text = "添加";
            addButton.Click += new System.EventHandler(this.add_Click);
            this.MyToolStrip.Items.Add(addButton);   
            
            ToolStripButton saveButton = new System.Windows.Forms.ToolStripButton(IcoResource.save);            
            saveButton.ToolTipText = "保存";
            saveButton.Text = "保存";
            saveButton.Click += new System.EventHandler(this.update_Click);
            this.MyToolStrip.Items.Add(saveButton);
            // Save starts disabled, so on a plain form the Edit menu's save item is the only way
            // the user reaches update_Click.
            saveButton.Enabled = false;  
                     
            ToolStripButton deleteButton = new System.Windows.Forms.ToolStripButton(IcoResource.del);          
            deleteButton.ToolTipText = "删除";
            deleteButton.Text = "删除";
            deleteButton.Click += new System.EventHandler(this.delete_Click);
            this.MyToolStrip.Items.Add(deleteButton);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());
            ToolStripButton loadAllButton = new System.Windows.Forms.ToolStripButton(IcoResource.selectall);   
            loadAllButton.ToolTipText = "查询所有";
            loadAllButton.Text = "查询所有";
            loadAllButton.Click += new System.EventHandler(this.loadall_Click);
            this.MyToolStrip.Items.Add(loadAllButton);   
            loadAllButton.Visible = false;

            ToolStripButton queryButton = new System.Windows.Forms.ToolStripButton(IcoResource.select);            
            queryButton.ToolTipText = "数据查询";
            queryButton.Text = "数据查询";
            queryButton.Click += new System.EventHandler(this.select_Click);
       
            this.MyToolStrip.Items.Add(queryButton);


            this.MyToolStrip.Items.Add(new ToolStripSeparator());            
            ToolStripButton exitButton = new System.Windows.Forms.ToolStripButton(IcoResource.exit);
            exitButton.ToolTipText = "退出";
            exitButton.Text = "退出";
            exitButton.Click += new System.EventHandler(this.exit_Click);
            this.MyToolStrip.Items.Add(exitButton);        

            // Runs over every item added so far, separators included, so white pixels in the icon
            // resources draw as transparent; items added later by a subclass are not covered.
            foreach (ToolStripItem item in this.MyToolStrip.Items)
            {
                item.ImageTransparentColor = Color.White;
            }    
        }


        //状态栏
        public virtual void LoadStatusBar()
        {
            // The bar is created here rather than in the designer, so exports depend on
            // LoadStatusBar having run.
            ToolProgress = new System.Windows.Forms.ToolStripProgressBar();
            ToolProgress.Name = "toolStripProgressBar1";
            ToolProgress.Size = new System.Drawing.Size(100, 16);
            this.MyStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolProgress});
        }

		/// <summary>
		/// components owns imlTree, so disposing it also frees the tree icons; the base class
		/// disposes the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: the base containerControl hosts the three panels at fixed positions,
		/// and SetDock later replaces that layout. The Load event wired here is what triggers
		/// LoadUI.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTreeGrid));
            this.gridControl = new GridControl();
            this.panTree = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.panGrid = new System.Windows.Forms.Panel();
            this.Panel_right = new System.Windows.Forms.Panel();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.containerControl.SuspendLayout();
            this.panTree.SuspendLayout();
            this.panGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.Panel_right);
            this.containerControl.Controls.Add(this.panGrid);
            this.containerControl.Controls.Add(this.panTree);
            this.containerControl.Size = new System.Drawing.Size(900, 368);
            // 
            // gridControl
            // 
            this.gridControl.CardID = "";
            this.gridControl.CellCardID = "";
            this.gridControl.CellListID = "";
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.GridData = null;
            this.gridControl.InputTager = "";
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.Name = "gridControl";
            this.gridControl.NowEditState = Cyroto.Client.EditState.NouseState;
            this.gridControl.ReadOnlyMode = false;
            this.gridControl.RelationCol = "";
            this.gridControl.SelectOrder = "";
            this.gridControl.Size = new System.Drawing.Size(314, 272);
            this.gridControl.TabIndex = 4;
            this.gridControl.TableName = "";
            this.gridControl.TreeName = "";
            this.gridControl.ViewID = "";
            // 
            // panTree
            // 
            this.panTree.Controls.Add(this.treeView1);
            this.panTree.Location = new System.Drawing.Point(12, 31);
            this.panTree.Name = "panTree";
            this.panTree.Size = new System.Drawing.Size(200, 272);
            this.panTree.TabIndex = 5;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(200, 272);
            this.treeView1.TabIndex = 0;
            // 
            // panGrid
            // 
            this.panGrid.Controls.Add(this.gridControl);
            this.panGrid.Location = new System.Drawing.Point(218, 31);
            this.panGrid.Name = "panGrid";
            this.panGrid.Size = new System.Drawing.Size(314, 272);
            this.panGrid.TabIndex = 6;
            // 
            // Panel_right
            // 
            this.Panel_right.Location = new System.Drawing.Point(575, 31);
            this.Panel_right.Name = "Panel_right";
            this.Panel_right.Size = new System.Drawing.Size(296, 272);
            this.Panel_right.TabIndex = 7;
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
            this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
            this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
            this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
            this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
            // 
            // frmTreeGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 439);
            this.GUID = "4FB2312F-EA67-4db3-A191-5C5B1C1E71D6";
            this.Name = "frmTreeGrid";
            this.Text = "列表数据";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmTreeGrid_Load);
            this.containerControl.ResumeLayout(false);
            this.panTree.ResumeLayout(false);
            this.panGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Rebinds whatever data set gridControl currently holds; loadall_Click sets GridData first
        /// and then calls this.
        /// </summary>
        public virtual void BindData()
        {
            BindData(GridData);
        }

        #region MyRegion

        /// <summary>
        /// LoadUI runs first so the tree and grid are built before any handler can fire. The
        /// handlers are attached on Load, which a form raises once.
        /// </summary>
        private void frmTreeGrid_Load(object sender, EventArgs e)
        {
            LoadUI();

            // Only the double-click handler is attached to the tree; plain selection changes do
            // not reload the grid.
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
            // DataBeforeAdd can veto an add through Handled, and DataAdded fills in and saves the
            // new row.
            this.gridControl.DataBeforeAdd += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeAddHandler(gridControl_DataBeforeAdd);
            this.gridControl.DataBeforeDelete += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeDeleteHandler(gridControl_DataBeforeDelete);
            this.gridControl.DataAdded += new Cyroto.Client.BizUIS.Controls.GridControl.DataAddedHandler(gridControl_DataAdded);
        }


        /// <summary>
        /// Shows three separate warning dialogs, one for each value.
        /// </summary>
        public virtual void DebugMenu_Click(object sender, EventArgs e)
        {
            FrameManager.ShowWarning("VIEWID:-->\r\n" + this.gridControl.ViewID);
            FrameManager.ShowWarning("GRID表名称:-->\r\n" + this.gridControl.TableName);
            FrameManager.ShowWarning("TREE名称:-->\r\n" + this.TreeName);
        }

        /// <summary>
        /// Runs after the grid has added a row. It first cuts a comma-separated table name down to
        /// its first part. It then fills the row's relation column from the selected node's
        /// Selection, saves the row with SaveNew and ends cell editing. If the node's Tag is null
        /// or not exactly a Selection, it returns before anything is saved.
        /// </summary>
        public virtual void gridControl_DataAdded(object sender, DataArgs args)
        {
            DataRow dr = args.NowRow;
            try
            {
                if (dr != null)
                {
                    // A table name such as "SYS_USER, X" becomes "SYS_USER".
                    if (dr.Table.TableName.Contains(","))
                    {
                        dr.Table.TableName = dr.Table.TableName.Split(',')[0].Trim();
                    }
                }
            }
            catch
            {
            }
            // add_Click and DataBeforeAdd both refuse to add a row while no node is selected,
            // which is why the node is read here without a null check.
            TreeNode node = treeView1.SelectedNode;
            if (node.Tag == null)
                return;

            // This is an exact type comparison, so a subclass of Selection also returns here,
            // unlike the as-cast used by the double-click handler.
            if (node.Tag.GetType() != typeof(Selection))
                return;
                        
            Selection select = (Selection)treeView1.SelectedNode.Tag;

            // The comparison below needs a qualified column. With RelationCol "USERZT" and table
            // "SYS_USER", RelateFullCol becomes "SYS_USER.USERZT". The splits further down read
            // RelateFullCol, so they always get it in Sys.Col form.
            string RelateFullCol = this.RelationCol;

            if (RelateFullCol.IndexOf(".") == -1)
            {
                //如果该列的传入值是没有系统名.表名的
                //则传入值格式为:SYS_USER.USERZT或者:USERZT
                RelateFullCol = gridControl.TableName + "." + RelationCol;
            }

            //如果选择的对象的关联传入是当前维护的表的参数设置的传入
            if (select.Value1 == RelateFullCol)
            {
                // The node's type flag must match the grid's InputTager. If Value1 matches but the
                // flag does not, nothing is written to the row, yet SaveNew below still runs.
                if (select.TypeFlag == InputTager)
                {
                    // "SYS_USER.USERZT" splits into Sys "SYS_USER" and Tab "USERZT", and the
                    // code-column checks take these two parts.
                    string Sys = RelateFullCol.Split('.')[0];
                    string Tab = RelateFullCol.Split('.')[1];
                    // For a code column, the new row gets a generated code under the node's code.
                    // Otherwise the node's code is copied into the row unchanged.
                    if (BizCommon.ISCodeCol(Sys, Tab) == true)
                    {
                        string nextcode = "";
                        bool haveFather = false;
                        // A code is generated only when HaveNextLevel returns true. Otherwise the
                        // relation column is left as the grid set it and only editing ends.
                        // haveFather is passed by ref through all three BizCommon calls.
                        if (BizCommon.HaveNextLevel(Sys, Tab, select.Value, ref haveFather))
                        {
                            int level = BizCommon.GetCodeLevel(Sys, Tab, select.Value, ref haveFather);
                            nextcode = BizCommon.GetCodeColNextCode(Sys, Tab, select.Value, ref haveFather);

                            // The column written is the part after the dot. The database update is
                            // keyed by the row's ID column, so the row needs that column filled by
                            // now.
                            dr[RelateFullCol.Split('.')[1]] = nextcode;
                            //立刻设置值进数据库
                            gridControl.SaveCellUpdateBySql(this.RelationCol, nextcode, dr["ID"].ToString());
                        }
                        gridControl.EndCellEdit();
                    }
                    else
                    {
                        // Not a code column, so the node's own code becomes the row's value.
                        dr[RelateFullCol.Split('.')[1]] = select.Value;
                    }
                }
            }
            else
            {
                // When the node's Value1 does not match this column, the node's code is still
                // written into the relation column.
                dr[RelateFullCol.Split('.')[1]] = select.Value;
            }
            // Saves the new row and then ends editing; in the code-column branch EndCellEdit has
            // already run once before this.
            SaveNew();
            gridControl.EndCellEdit();
        }





        /// <summary>
        /// An empty virtual hook that runs before the grid deletes a row; a subclass overrides it
        /// to add checks.
        /// </summary>
        public virtual void gridControl_DataBeforeDelete(object sender, DataArgs args)
        {

        }

        /// <summary>
        /// Warns and sets Handled when no tree node is selected, so adds that start inside the grid
        /// are guarded the same way as the toolbar add.
        /// </summary>
        public virtual void gridControl_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            if (treeView1.SelectedNode == null)
            {
                FrameManager.ShowWarning("请选中左边树的相应节点！");
                args.Handled = true;
            }
        }

        /// <summary>
        /// Reloads the grid with the rows whose relation column starts with the node's code. This
        /// happens only when the node's Tag is a Selection with a non-empty Value, RelationCol is
        /// not null, and InputTager is non-empty and equal to the node's TypeFlag; otherwise the
        /// click does nothing.
        /// </summary>
        public virtual void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
            {
                Selection sel = e.Node.Tag as Selection;
                if (sel != null)
                {

                    string codestr = sel.Value;
                    if (codestr != null)
                    {
                        if (codestr.Length > 0)
                        {
                            //加载数据
                            if (RelationCol != null)
                            {
                                if (InputTager != string.Empty)
                                {

                                    if (sel.TypeFlag == InputTager)
                                    {
                                        // With code "01" and RelationCol "SYS_USER.DEPT" this
                                        // builds " SYS_USER.DEPT like '01%'", which matches the
                                        // node's own code and every code beneath it. Quotes in the
                                        // code are doubled.
                                        string Condition = " " + this.RelationCol + " like '" + codestr.Replace("'", "''") + "%'";
                                        // The result is stored in GridData, that is in
                                        // gridControl, before it is bound, so BindData()
                                        // afterwards shows the same filtered set.
                                        GridData = SelectValue(Condition);
                                        BindData(GridData);
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// An empty virtual hook; the Load handler does not attach it to the tree, so a subclass
        /// must wire it itself.
        /// </summary>
        public virtual void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {


        }




        #endregion
        #region MyRegion



        private void aboutMenu_Click(object sender, EventArgs e)
        { }
        /// <summary>
        /// Both layout items call the DockBase methods that refresh and save the dock window
        /// arrangement.
        /// </summary>
        private void RefurbishLayoutMenuItem_Click(object sender, System.EventArgs e)
        { //刷新布局
            RefreshDockWindow();
        }
        private void SaveLayoutMenuItem_Click(object sender, System.EventArgs e)
        { //保存布局
            SaveDockWindow();
        }
        private void GridMenuItem_Click(object sender, System.EventArgs e)
        { //显示表格视图
            throw new Exception("The method or operation is not implemented.");
        }
        private void CardMenuItem_Click(object sender, System.EventArgs e)
        { //显示Card视图
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Each Edit and File menu handler just calls the matching toolbar handler, so a change to
        /// the toolbar handler covers the menu too.
        /// </summary>
        private void DelMenuItem_Click(object sender, System.EventArgs e)
        { //删除数据
            delete_Click(sender, e);
        }
        private void SaveMenuItem_Click(object sender, System.EventArgs e)
        { //保存数据
            update_Click(sender, e);
        }
        private void AddMenuItem_Click(object sender, System.EventArgs e)
        { //添加数据
            add_Click(sender, e);
        }
        private void SelectAllMenuItem_Click(object sender, System.EventArgs e)
        {
            //获取所有数据
            loadall_Click(sender, e);

        }
        private void SelectMenuItem_Click(object sender, System.EventArgs e)
        {
            //查询数据
            select_Click(sender, e);
        }
        /// <summary>
        /// Errors from the export are shown in a warning box instead of being thrown; cancelling
        /// the file dialog is not an error and exports nothing.
        /// </summary>
        private void ExpandToExcelMenuItem_Click(object sender, System.EventArgs e)
        {
            //保存数据
            try
            {
                SaveExcel();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Returns the chosen path, or "" when the user does not press OK. The default file name is
        /// "导出", and the title is "导出到 " followed by the given title, which SaveExcel passes as "".
        /// </summary>
        protected string ShowSaveFileDialog(string title, string filter)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            string strEMPTY = "导出";

            dialog.Title = "导出到 " + title;
            dialog.FileName = strEMPTY;
            dialog.Filter = filter;
            if (dialog.ShowDialog() == DialogResult.OK)
                return dialog.FileName;
            return "";
        }

        /// <summary>
        /// Offers only the .xls filter; an empty name means the dialog was cancelled, so no export
        /// runs.
        /// </summary>
        public virtual void SaveExcel()
        {
            //保存数据
            string fileName = ShowSaveFileDialog("", "Microsoft Excel|*.xls");
            if (fileName != "")
            {
                // Exports the grid control's Grid_View, with what the user currently sees, through
                // the Excel provider.
                ExportTo(new ExportXlsProvider(fileName), this.gridControl.Grid_View);
            }
        }

        /// <summary>
        /// Shows the bar and sets it to the position only when the phase equals the default
        /// ExportPhase value, then repaints. ExportTo resets it to 0 and hides it once the export
        /// is done. Maximum is 100, so a position above 100 makes the Value assignment throw.
        /// </summary>
        protected void Export_Progerss(object sender, ProgressEventArgs e)
        {
            ToolProgress.Visible = true;
            ToolProgress.Maximum = 100;
            if (e.Phase == default(ExportPhase))
            {
                ToolProgress.Value = e.Position;
                this.Update();
            }
        }

        /// <summary>
        /// Shows a wait cursor while the link writes every row (ExportAll) using each cell's
        /// display text instead of its raw value; progress events go to Export_Progerss. The bar is
        /// reset and hidden and the cursor restored after ExportTo returns.
        /// </summary>
        protected void ExportTo(IExportProvider provider, GridView view)
        {
            Cursor stored = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            MyGridViewExportLink link = new MyGridViewExportLink(view, provider);
            link.ExportAll = true;
            link.ExportCellsAsDisplayText = true;
            link.Progress += new ProgressEventHandler(Export_Progerss);
            link.ExportTo(true);
            ToolProgress.Value = 0;
            ToolProgress.Visible = false;
            Cursor.Current = stored;
        }

        /// <summary>
        /// Exit from the menu closes the form, the same as the toolbar button.
        /// </summary>
        private void ExitMenuItem_Click(object sender, System.EventArgs e)
        {
            exit_Click(sender, e);
        }
        public virtual void select_Click(object sender, System.EventArgs e)
        {
            //查询数据
            DialogSelect();
        }
        /// <summary>
        /// An empty condition asks SelectValue for all rows. The result replaces GridData, and
        /// BindData() then rebinds from it.
        /// </summary>
        private void loadall_Click(object sender, System.EventArgs e)
        {
            GridData = SelectValue("");
            BindData();
        }

        /// <summary>
        /// Deleting is left wholly to the grid control, which raises DataBeforeDelete to this form.
        /// </summary>
        private void delete_Click(object sender, System.EventArgs e)
        {
            //删除数据

            DeleteData();
        }

        private void update_Click(object sender, System.EventArgs e)
        {
            SaveUpdate();
        }

        /// <summary>
        /// A tree node must be selected, because DataAdded takes the new row's relation value from
        /// it. Without one, the user only sees a warning.
        /// </summary>
        private void add_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                New();
            }
            else
            {
                FrameManager.ShowWarning("请选中左边树的相应节点！");
            }
        }

        private void exit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// Each property here reads and writes gridControl directly, so the empty strings the
        /// designer gives gridControl are their starting values, and setting one here is the same
        /// as setting it on the grid.
        /// </summary>
        public virtual string CardID
        {
            get
            {
                return this.gridControl.CardID;
            }
            set
            {
                this.gridControl.CardID = value;
            }
        }

        public virtual string CellCardID
        {
            get
            {
                return this.gridControl.CellCardID;
            }
            set
            {
                this.gridControl.CellCardID = value;
            }
        }

        public virtual string CellListID
        {
            get
            {
                return this.gridControl.CellListID;
            }
            set
            {
                this.gridControl.CellListID = value;
            }
        }

        /// <summary>
        /// loadall_Click and the double-click handler replace this data set, and BindData() binds
        /// whatever it holds.
        /// </summary>
        public virtual DataSet GridData
        {
            get
            {
                return this.gridControl.GridData;
            }
            set
            {
                this.gridControl.GridData = value;
            }
        }

        /// <summary>
        /// Compared with each node's Selection.TypeFlag; while it is empty, double-clicking a node
        /// never filters the grid.
        /// </summary>
        public virtual string InputTager
        {
            get
            {
                return this.gridControl.InputTager;
            }
            set
            {
                this.gridControl.InputTager = value;
            }
        }

        public virtual EditState NowEditState
        {
            get
            {
                return this.gridControl.NowEditState;
            }
            set
            {
                this.gridControl.NowEditState = value;
            }
        }

        /// <summary>
        /// Taken as "Sys.Col" by DataAdded and as a column expression in the double-click filter.
        /// </summary>
        public virtual string RelationCol
        {
            get
            {
                return this.gridControl.RelationCol;
            }
            set
            {
                this.gridControl.RelationCol = value;
            }
        }

        public virtual string SelectOrder
        {
            get
            {
                return this.gridControl.SelectOrder;
            }
            set
            {
                this.gridControl.SelectOrder = value;
            }
        }

        /// <summary>
        /// LoadUI reads this once to build the tree; changing it later rebuilds nothing unless
        /// LoadInputTree is called again.
        /// </summary>
        public virtual string TreeName
        {
            get
            {
                return this.gridControl.TreeName;
            }
            set
            {
                this.gridControl.TreeName = value;
            }
        }

        public virtual string ViewID
        {
            get
            {
                return this.gridControl.ViewID;
            }
            set
            {
                this.gridControl.ViewID = value;
            }
        }

        /// <summary>
        /// Every IGridRunTime member from here on passes its arguments unchanged to gridControl;
        /// overriding one changes only calls that go through the form.
        /// </summary>
        public virtual void BindData(DataSet GridDataSet)
        {
            this.gridControl.BindData(GridDataSet);
        }

        public virtual void DeSerialize(string XmlExpression)
        {
            this.gridControl.DeSerialize(XmlExpression);
        }

        public virtual void DeleteData()
        {
            this.gridControl.DeleteData();
        }

        public virtual void DialogSelect()
        {
            this.gridControl.DialogSelect();
        }

        public virtual void EndCellEdit()
        {
            this.gridControl.EndCellEdit();
        }

        public virtual string GetColSelectItems()
        {
            return this.gridControl.GetColSelectItems();
        }

        public virtual GridColumn GetColumn(string ColExpression)
        {
            return this.gridControl.GetColumn(ColExpression);
        }

        public virtual void InitData(DataRow dr)
        {
            this.gridControl.InitData(dr);
        }

        /// <summary>
        /// Fills treeView1 from the named tree through BizUIS. The handlers in this form act only
        /// on nodes whose Tag is a Selection.
        /// </summary>
        public virtual void LoadInputTree(string TreeName)
        {
            BizUIS U = new BizUIS();
            U.LoadTrees(this.treeView1, TreeName);
        }

        /// <summary>
        /// Order matters: the status bar creates ToolProgress before any export, and the tree is
        /// filled before SetDock docks its panel. Overrides that skip a step lose what that step
        /// creates.
        /// </summary>
        public virtual void LoadUI()
        {
            LoadMainMenu();
            LoadContextMenu();
            LoadToolBar();
            LoadStatusBar();
            LoadInputTree(TreeName);
            SetDock();
        }

        /// <summary>
        /// Docks the tree panel on the left and the property panel on the right, both without close
        /// buttons and both scrolled into view if set to auto-hide. The grid panel then fills the
        /// rest. Any exception is ignored, which leaves the designer layout in place.
        /// </summary>
        public virtual void SetDock()
        {
            try
            {
                Content content2 = DockManager.Contents.Add(this.panTree, "筛选树", this.imlTree, 0);
                WindowContent windowContent2 = DockManager.AddContentWithState(content2, State.DockLeft);
                content2.CloseButton = false;
                DockManager.BringAutoHideIntoView(content2);

                Content content3 = DockManager.Contents.Add(this.Panel_right, "属性", this.imlTree, 1);
                WindowContent windowContent3 = DockManager.AddContentWithState(content3, State.DockRight);
                content3.CloseButton = false;
                DockManager.BringAutoHideIntoView(content3);

                panGrid.Dock = DockStyle.Fill;
                panGrid.BringToFront();
                RefreshDockWindow();
            }
            catch { }
        }
        /// <summary>
        /// The ViewID setter already stores the ID on gridControl, and then the grid loads that
        /// same view.
        /// </summary>
        public virtual void LoadView(string ViewID)
        {
            this.ViewID = ViewID;
            this.gridControl.LoadView(ViewID);
        }

        /// <summary>
        /// Returns the row the grid control created.
        /// </summary>
        public virtual DataRow New()
        {
            return this.gridControl.New();
        }

        public virtual void SaveCellUpdate(GridColumn Column, Object Value)
        {
            this.gridControl.SaveCellUpdate(Column, Value);
        }

        public virtual void SaveCellUpdate(string ColExpression, Object Value)
        {
            this.gridControl.SaveCellUpdate(ColExpression, Value);
        }

        /// <summary>
        /// Called by DataAdded right after the relation column has been filled.
        /// </summary>
        public virtual void SaveNew()
        {
            this.gridControl.SaveNew();
        }

        public virtual void SaveUpdate()
        {
            this.gridControl.SaveUpdate();
        }

        public virtual DataSet SelectAll()
        {
            return this.gridControl.SelectAll();
        }

        /// <summary>
        /// Condition is a where-clause fragment such as " COL like '01%'"; an empty string means
        /// all rows.
        /// </summary>
        public virtual DataSet SelectValue(string Condition)
        {
            return this.gridControl.SelectValue(Condition);
        }

        public virtual void SetColReadOnly(GridColumn Column)
        {
            this.gridControl.SetColReadOnly(Column);
        }

        public virtual void SetColReadOnly(string ColExpression)
        {
            this.gridControl.SetColReadOnly(ColExpression);
        }

        public virtual void SetColUnVisible(GridColumn Column)
        {
            this.gridControl.SetColUnVisible(Column);
        }

        public virtual void SetColUnVisible(string ColExpression)
        {
            this.gridControl.SetColUnVisible(ColExpression);
        }

        public virtual void SetGridEditor()
        {
            this.gridControl.SetGridEditor();
        }

        public virtual void SetValues(DataSet ValueData)
        {
            this.gridControl.SetValues(ValueData);
        }

        public virtual void ShowCard()
        {
            this.gridControl.ShowCard();
        }

        public virtual void ShowCellCard()
        {
            this.gridControl.ShowCellCard();
        }

        public virtual void ShowCellList()
        {
            this.gridControl.ShowCellList();
        }
	}
}
