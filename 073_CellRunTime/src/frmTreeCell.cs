/*
 * Runs a tree-filtered data-entry window with three areas: treeView1 docked on the left,
 * gridControl1 in a pane docked on the right, and cellInputControl1 filling the middle. Most
 * properties and interface members forward to cellInputControl1. Start loads the view from args[0]
 * and then shows the form. Showing the form raises Load, which runs LoadUI to build the menus,
 * toolbar, status bar, tree, docking and grid layout. Double-clicking a tree node builds a prefix
 * LIKE condition on RelationCol and calls SelectValue. SelectValue queries through gridControl1,
 * binds the result and hooks the grid's selection event, so choosing a grid row copies that row
 * into the cell control through SetValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using IS.VELVETO.WinUI.Docking;
using System.Xml.Serialization;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using Cyroto.Common.BizCommon;

namespace CellRunTime
{
    /// <summary>
    /// 树菜单类型UI
    /// </summary>
    public class frmTreeCell : DockBase, ICellRunTime
    {
        #region 属性
        /// <summary>
        ///当前表名
        /// </summary>
        public string TableName
        {
            // Like the other properties in this region, the value is held only by
            // cellInputControl1 and the form keeps no copy, so a read returns whatever the control
            // currently reports.
            get { return cellInputControl1.TableName; }
            set { cellInputControl1.TableName = value; }
        }

        /// <summary>
        /// 单元数据集
        /// </summary>
        public DataSet CellData
        {
            // SelectValue and the tree handlers assign this property, so each query result
            // replaces the data set held by the cell control.
            get { return cellInputControl1.CellData; }
            set { cellInputControl1.CellData = value; }
        }
        /// <summary>
        /// 输入法： 枚举或树
        /// </summary>
        public string InputTager
        {
            // The tree handlers compare a node's Selection.TypeFlag with this value. The designer
            // sets it to an empty string, and while it stays empty no tree node filters the data.
            get { return cellInputControl1.InputTager; }
            set { cellInputControl1.InputTager = value; }
        }
        /// <summary>
        /// 当前编辑状态
        /// </summary>
        public Cyroto.Client.EditState NowEditState
        {
            get { return cellInputControl1.NowEditState; }
            set { cellInputControl1.NowEditState = value; }
        }
        /// <summary>
        /// 关联应用列
        /// </summary>
        public string RelationCol
        {
            // Column expression used as the LIKE target when filtering from the tree, and as the
            // column add_Click pre-fills. It may be a bare column name or TableName.column, and
            // add_Click adds the table prefix when there is no dot.
            get { return cellInputControl1.RelationCol; }
            set { cellInputControl1.RelationCol = value; }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public string SelectOrder
        {
            get { return cellInputControl1.SelectOrder; }
            set { cellInputControl1.SelectOrder = value; }
        }
        /// <summary>
        /// 树名
        /// </summary>
        public virtual string TreeName
        {
            // LoadUI passes this value to LoadInputTree, so it must be set before the Load event
            // for the tree to be filled.
            get { return cellInputControl1.TreeName; }
            set { cellInputControl1.TreeName = value; }
        }
        /// <summary>
        /// 单元视图ID
        /// </summary>
        public virtual string ViewID
        {
            get { return cellInputControl1.ViewID; }
            set { cellInputControl1.ViewID = value; }
        }
        /// <summary>
        /// Cell 内全部值及结构
        /// </summary>
        public Cyroto.Client.BizUI.CellControl Cell
        {
            get { return cellInputControl1.Cell; }
            set { cellInputControl1.Cell = value; }
        }


        /// <summary>
        /// Created by LoadStatusBar, so it stays null until LoadUI has run.
        /// </summary>
        public ToolStripProgressBar ToolProgress;
        /// <summary>
        /// Read only while LoadMainMenu and LoadToolBar build their items, so it must be set before
        /// the Load event. Changing it later does not hide or show items that already exist.
        /// </summary>
        public bool isSelectAll = true;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数，初始化组件
        /// </summary>
        public frmTreeCell()
        {
            // Any exception from assigning GUID or building the controls is swallowed, so
            // construction always returns. Controls created before a failure remain, and any
            // created after it stay null.
            try
            {
                this.GUID = "6DC5F06E-C910-473f-BEE9-022DF11616C0";
                this.InitializeComponent();
            }
            catch { }
        }
        #endregion

        #region UI主程序
        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="args">参数</param>
        public override void Start(object[] args)
        {
            //参数：
            //0--视图ID ,string
            try
            {
                // A null or empty args array skips LoadView, and only the first element is read.
                // That element goes through ToString, so a null first element throws into the
                // catch below and the form is not shown.
                if (args != null)
                {
                    if (args.Length > 0)
                    {
                        LoadView(args[0].ToString());
                    }
                }
                // Showing the form raises Load the first time, and its handler runs LoadUI, so
                // whatever LoadView set on the cell control is already in place when the menus,
                // tree and docking are built.
                base.Show();
            }
            catch (Exception e)
            {
                // The full exception text is shown. If the failure happens inside LoadView, Show
                // is never reached.
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }
        #endregion

        #region 方法
        #region 读取UI
        /// <summary>
        /// 加载菜单
        /// </summary>
        public virtual void LoadMainMenu()
        {

            //菜单项
            ToolStripMenuItem FileToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem EditToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem DisplayToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem WindowToolStripMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem HelpToolStripMenuItem = new ToolStripMenuItem();

            //文件子菜单项
            ToolStripMenuItem SelectMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem SelectAllMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem ExpandToExcelMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem ExitMenuItem = new ToolStripMenuItem();


            //编辑子菜单项
            ToolStripMenuItem AddMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem SaveMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem DelMenuItem = new ToolStripMenuItem();

            //显示子菜单
            ToolStripMenuItem CardMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem GridMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem TableMenuItem = new ToolStripMenuItem();

            //窗口子菜单
            ToolStripMenuItem SaveLayoutMenuItem = new ToolStripMenuItem();
            ToolStripMenuItem RefurbishLayoutMenuItem = new ToolStripMenuItem();

            //帮助子菜单
            ToolStripMenuItem aboutMenu = new ToolStripMenuItem();




            /////////////////////////////////////////////////////////////////
            //                             文件  菜单



            //退出子菜单
            ExitMenuItem.Name = "ExitMenuItem";
            // Every item is a local. Once it is added to MyMenuStrip, the strip holds the only
            // reference to it, so later code cannot reach these items by variable.
            ExitMenuItem.Size = new System.Drawing.Size(152, 22);
            ExitMenuItem.Text = "退出(&X)";
            ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);


            //导出Excel
            ExpandToExcelMenuItem.Name = "ExpandToExcelMenuItem";
            ExpandToExcelMenuItem.Size = new System.Drawing.Size(152, 22);
            ExpandToExcelMenuItem.Text = "导出到Excel";
            ExpandToExcelMenuItem.Click += new System.EventHandler(this.ExpandToExcelMenuItem_Click);



            //数据查询
            SelectMenuItem.Name = "SelectMenuItem";
            SelectMenuItem.Size = new System.Drawing.Size(152, 22);
            SelectMenuItem.Text = "数据查询(&L)";
            // The File and Edit items forward to the same protected virtual handlers as the
            // toolbar buttons, so overriding a handler in a subclass changes both the menu path
            // and the toolbar path.
            SelectMenuItem.Click += new System.EventHandler(this.SelectMenuItem_Click);
            //加载所有
            SelectAllMenuItem.Name = "SelectAllMenuItem";
            SelectAllMenuItem.Size = new System.Drawing.Size(152, 22);
            SelectAllMenuItem.Text = "查询所有(&A)";
            SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            //根据是否允许选择所有，显示加载按钮
            if (!this.isSelectAll)
            {
                // The item is still added to the File menu, just hidden, so it keeps its position
                // between query and export.
                SelectAllMenuItem.Visible = false;
            }

            //文件菜单项
            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            SelectMenuItem,
            SelectAllMenuItem,
            ExpandToExcelMenuItem,
            ExitMenuItem});

            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            FileToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            FileToolStripMenuItem.Text = "文件(&F)";
            // Setting Width after Size replaces the 41-pixel width, so each top-level item ends up
            // 75 pixels wide. The same pattern repeats for Edit, Display, Window and Help.
            FileToolStripMenuItem.Width = 75;
            
            /////////////////////////////////////////////////////////////////
            //                             编辑  菜单



            //新增子菜单
            AddMenuItem.Name = "AddMenuItem";
            AddMenuItem.Size = new System.Drawing.Size(152, 22);
            AddMenuItem.Text = "新增数据(&N)";
            AddMenuItem.Click += new System.EventHandler(this.AddMenuItem_Click);

            //保存子菜单
            SaveMenuItem.Name = "SaveMenuItem";
            SaveMenuItem.Size = new System.Drawing.Size(152, 22);
            SaveMenuItem.Text = "保存数据(&S)";
            SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);

            //删除子菜单
            DelMenuItem.Name = "DelMenuItem";
            DelMenuItem.Size = new System.Drawing.Size(152, 22);
            DelMenuItem.Text = "删除数据(&D)";
            DelMenuItem.Click += new System.EventHandler(this.DelMenuItem_Click);


            //编辑菜单项
            EditToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            AddMenuItem,
            SaveMenuItem,
            DelMenuItem});
            EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            EditToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            EditToolStripMenuItem.Text = "编辑(&E)";
            EditToolStripMenuItem.Width = 75;



            

            /////////////////////////////////////////////////////////////////
            //                             显示  菜单


            //卡片显示子菜单
            CardMenuItem.Name = "CardMenuItem";
            CardMenuItem.Size = new System.Drawing.Size(152, 22);
            CardMenuItem.Text = "卡片显示(&K)";
            CardMenuItem.Click += new System.EventHandler(this.CardMenuItem_Click);
            //表格显示子菜单
            GridMenuItem.Name = "GridMenuItem";
            GridMenuItem.Size = new System.Drawing.Size(152, 22);
            GridMenuItem.Text = "表格显示(&G)";
            GridMenuItem.Click += new System.EventHandler(this.GridMenuItem_Click);
            //单据显示子菜单
            TableMenuItem.Name = "TableMenuItem";
            TableMenuItem.Size = new System.Drawing.Size(152, 22);
            TableMenuItem.Text = "单据显示(&T)";
            TableMenuItem.Click += new System.EventHandler(this.TableMenuItem_Click);

            //显示 菜单项
            DisplayToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            CardMenuItem,
            GridMenuItem,
            TableMenuItem});
            DisplayToolStripMenuItem.Name = "DisplayToolStripMenuItem";
            DisplayToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            DisplayToolStripMenuItem.Text = "显示(&V)";
            DisplayToolStripMenuItem.Width = 75;



            /////////////////////////////////////////////////////////////////
            //                             窗口  菜单


            //保存布局子菜单
            SaveLayoutMenuItem.Name = "SaveLayoutMenuItem";
            SaveLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
            SaveLayoutMenuItem.Text = "保存布局";
            SaveLayoutMenuItem.Click += new System.EventHandler(this.SaveLayoutMenuItem_Click);
            //刷新布局子菜单
            RefurbishLayoutMenuItem.Name = "RefurbishLayoutMenuItem";
            RefurbishLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
            RefurbishLayoutMenuItem.Text = "刷新布局";
            RefurbishLayoutMenuItem.Click += new System.EventHandler(this.RefurbishLayoutMenuItem_Click);


            //窗口 菜单项
            WindowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            SaveLayoutMenuItem,
            RefurbishLayoutMenuItem});
            WindowToolStripMenuItem.Name = "WindowToolStripMenuItem";
            WindowToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            WindowToolStripMenuItem.Text = "窗口(&W)";
            WindowToolStripMenuItem.Width = 75;
            
            /////////////////////////////////////////////////////////////////
            //                             帮助  菜单



            HelpToolStripMenuItem.Text = "帮助(&H)";
            HelpToolStripMenuItem.Width = 75;
            HelpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { aboutMenu });

            aboutMenu.Text = "关于本软件";
            aboutMenu.Click += new System.EventHandler(this.aboutMenu_Click);


            /////////////////////////////////////////////////////////////////
            //                             菜单加载
            this.MyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            //文件
            FileToolStripMenuItem,
            //编辑
            EditToolStripMenuItem,
            //显示
            DisplayToolStripMenuItem,
            //窗口
            WindowToolStripMenuItem,
            //帮助
            HelpToolStripMenuItem
            });
            //
            // MyMenuStrip
            //
            this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
                // The top-level order on the strip follows the array above: File, Edit, Display,
                // Window, Help.
                this.MyMenuStrip.Name = "MyMenuStrip"; 
                this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
                this.MyMenuStrip.TabIndex = 0;
                this.MyMenuStrip.Text = "MyMenuStrip";



        }

        /// <summary>
        /// 加载快捷菜单
        /// </summary>
        public virtual void LoadContextMenu()
        { }

        /// <summary>
        /// 加载工具条
        /// </summary>
        public virtual void LoadToolBar()
        {
            //分隔器
            System.Windows.Forms.ToolStripSeparator TSBSeparator0 = new System.Windows.Forms.ToolStripSeparator();

            //新增按钮
            System.Windows.Forms.ToolStripButton NewToolStripButton = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.New);
            // Buttons are appended to MyToolStrip in this order: add, save, delete, separator,
            // query all, query, separator, exit. Each Click goes to a protected virtual handler
            // that the menu items also call.
            NewToolStripButton.ToolTipText = "添加";
            NewToolStripButton.Text = "添加";
            NewToolStripButton.Click += new EventHandler(add_Click);
            this.MyToolStrip.Items.Add(NewToolStripButton);

            //保存按钮
            System.Windows.Forms.ToolStripButton SaveToolStripButton = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.save);
            SaveToolStripButton.ToolTipText = "保存";
            SaveToolStripButton.Text = "保存";
            SaveToolStripButton.Click += new EventHandler(update_Click);
            this.MyToolStrip.Items.Add(SaveToolStripButton);

            //删除按钮
            System.Windows.Forms.ToolStripButton DelToolStripButton = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.del);
            DelToolStripButton.ToolTipText = "删除";
            DelToolStripButton.Text = "删除";
            DelToolStripButton.Click += new EventHandler(delete_Click);
            this.MyToolStrip.Items.Add(DelToolStripButton);

            //分隔器
            this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());


            //加载所有按钮
            System.Windows.Forms.ToolStripButton LoadallToolStripButton = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.selectall);
            LoadallToolStripButton.ToolTipText = "查询所有";
            LoadallToolStripButton.Text = "查询所有";
            LoadallToolStripButton.Click += new EventHandler(loadall_Click);
            this.MyToolStrip.Items.Add(LoadallToolStripButton);
            //根据是否允许选择所有，显示加载按钮
            if (!this.isSelectAll)
            {
                // Like the menu item, the button stays on the strip but hidden, so both separators
                // around it remain.
                LoadallToolStripButton.Visible = false;
            }


            //查询按钮
            System.Windows.Forms.ToolStripButton SelectToolStripButton = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.select);
            SelectToolStripButton.ToolTipText = "数据查询";
            SelectToolStripButton.Text = "数据查询";
            SelectToolStripButton.Click += new EventHandler(select_Click);
            this.MyToolStrip.Items.Add(SelectToolStripButton);

            //分隔器
            this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            //关闭按钮
            System.Windows.Forms.ToolStripButton CloseToolStripButton = new System.Windows.Forms.ToolStripButton(Cyroto.Client.Resources.IcoResource.exit);
            CloseToolStripButton.ToolTipText = "退出";
            CloseToolStripButton.Text = "退出";
            CloseToolStripButton.Click += new EventHandler(exit_Click);
            this.MyToolStrip.Items.Add(CloseToolStripButton);
            //背景图透明
            foreach (System.Windows.Forms.ToolStripItem item in this.MyToolStrip.Items)
            {
                // Loops over every item now on MyToolStrip, not only the ones added above, and
                // makes white pixels in their images transparent.
                item.ImageTransparentColor = Color.White;
            }
        }

        /// <summary>
        /// 加载状态栏
        /// </summary>
        public virtual void LoadStatusBar()
        {
            // Each call creates a new progress bar and appends it. Calling this twice would leave
            // two bars, with ToolProgress pointing at the newer one.
            this.ToolProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.MyStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolProgress});
            this.ToolProgress.Name = "toolStripProgressBar1";
            this.ToolProgress.Size = new System.Drawing.Size(100, 16);
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        public virtual void BindData()
        {
            // Binds whatever CellData currently holds. loadall_Click relies on this right after it
            // replaces CellData.
            BindData(CellData);
        }
        #endregion

        #region 事件

        private void frmTreeCell_Load(object sender, EventArgs e)
        {
           
                // The menu, toolbar and status bar builders append their items without clearing
                // first, so LoadUI must run only once per form.
                LoadUI();
           
        }

        /// <summary>
        /// 快速树点中时的刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {




            // Uses the same filtering as treeView1_NodeMouseDoubleClick, but also stores the
            // returned data set and binds it again. SelectValue has already done both when rows
            // exist, and here binding happens even when the result is null or empty.
            if (e.Node != null)
            {

                Cyroto.Client.Selection Obj_Selection = e.Node.Tag as Cyroto.Client.Selection;
                if (Obj_Selection != null)
                {

                    string val = Obj_Selection.Value;

                    if (val != null && val.Length > 0)
                    {
                        // Only a null RelationCol stops the filter, so an empty RelationCol
                        // passes. A null InputTager also passes the empty-string test, which
                        // leaves the TypeFlag comparison to decide.
                        if (RelationCol != null)
                            if (InputTager != string.Empty)
                            {
                                // Only nodes whose TypeFlag equals InputTager filter the data. Any
                                // other node does nothing.
                                if (Obj_Selection.TypeFlag == InputTager)
                                {
                                    // Example: RelationCol "Dept" and node value "01" give " Dept
                                    // like '01%'", which matches rows whose column starts with the
                                    // node's value. Single quotes in the value are doubled so the
                                    // literal stays closed.
                                    string Condition = " " + RelationCol + " like '" + val.Replace("'", "''") + "%'";
                                    CellData = this.SelectValue(Condition);
                                    this.BindData(CellData);
                                }
                            }

                    }


                }


            }
        }



        #region 菜单
        private void aboutMenu_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 刷新布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefurbishLayoutMenuItem_Click(object sender, EventArgs e)
        {
            // Refresh and save of the dock layout are DockBase methods, reached here only from the
            // Window menu.
            this.RefreshDockWindow();

        }

        /// <summary>
        /// 保存布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveLayoutMenuItem_Click(object sender, EventArgs e)
        {
            this.SaveDockWindow();
        }

        private void TableMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void GridMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");

        }

        private void CardMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void DelMenuItem_Click(object sender, EventArgs e)
        {
            // The Edit and File items below pass their sender and arguments straight to the
            // toolbar handlers.
            delete_Click(sender, e);

        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            update_Click(sender, e);

        }
        private void AddMenuItem_Click(object sender, EventArgs e)
        {
            add_Click(sender, e);
        }

        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            loadall_Click(sender, e);
        }

        private void SelectMenuItem_Click(object sender, EventArgs e)
        {
            select_Click(sender, e);
        }

        private void ExpandToExcelMenuItem_Click(object sender, EventArgs e)
        {



        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            //退出
            exit_Click(sender, e);
        }
        #endregion

        #region 工具条
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void select_Click(object sender, EventArgs e)
        {
            // The query dialog belongs to cellInputControl1, and nothing here touches
            // gridControl1.
            DialogSelect();
        }

        /// <summary>
        /// 查询所有
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void loadall_Click(object sender, EventArgs e)
        {
            // An empty condition goes to SelectValue, which queries through gridControl1;
            // SelectAll, which asks the cell control, is not used here. BindData then binds
            // CellData a second time, including when the result is null or has no rows.
            this.CellData = SelectValue("");
            this.BindData();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void delete_Click(object sender, EventArgs e)
        {
            DeleteData();

        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void update_Click(object sender, EventArgs e)
        {
            SaveUpdate();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void add_Click(object sender, EventArgs e)
        {

  
            // New is called before any SetItemValue below, so the pre-filled column values are set
            // after the cell control has started the new row.
            System.Data.DataRow dr = this.New();

            if (this.treeView1.SelectedNode != null)
            {
                TreeNode tempnode;
                Cyroto.Client.Selection selectObj;
                tempnode = this.treeView1.SelectedNode;

                if (tempnode.Tag != null)
                {
                    //专为编码设计
                    if (tempnode.Tag.GetType() == typeof(Cyroto.Client.Selection))
                    {
                        selectObj = (Cyroto.Client.Selection)(treeView1.SelectedNode.Tag);
                        string strCol = this.RelationCol;
                        // Example: TableName "Emp" with RelationCol "Dept" gives "Emp.Dept". A
                        // value already written as "Emp.Dept" is kept unchanged.
                        if (strCol.IndexOf(".") == -1)
                        {
                            strCol = this.TableName + "." + strCol;
                        }
                        // When the node's Value1 names this same table.column, the code-column
                        // path below runs. Otherwise the node's Value is copied into the column
                        // with an empty display text.
                        if (selectObj.Value1 == strCol)//关联列 == 表名.列名
                        {

                            // Only the first two dot-separated parts are used, so "Emp.Dept" gives
                            // sheet "Emp" and column "Dept".
                            string sheetname = strCol.Split('.')[0];
                            string colname = strCol.Split('.')[1];

                            // If the column is not a code column, or HaveNextLevel returns false,
                            // nothing is pre-filled on this path.
                            if (Cyroto.Client.BizCommon.ISCodeCol(sheetname, colname))
                            {
                                bool leef = false;
                                string CodeNext = "";
                                if (Cyroto.Client.BizCommon.HaveNextLevel(sheetname, colname, selectObj.Value, ref leef))
                                {
                                    int level = Cyroto.Client.BizCommon.GetCodeLevel(sheetname, colname, selectObj.Value, ref leef);
                                    // The node's Value and the shared leef flag are passed by
                                    // reference. The returned code becomes both the value and the
                                    // display text. SetItemValue receives RelationCol as set,
                                    // without the table prefix the checks above used.
                                    CodeNext = Cyroto.Client.BizCommon.GetCodeColNextCode(sheetname, colname, selectObj.Value, ref leef);

                                    SetItemValue(RelationCol, CodeNext, CodeNext);

                                }
                            }

                        }
                        else SetItemValue(this.RelationCol, selectObj.Value, "");
                    }



                }
            }
            
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void exit_Click(object sender, EventArgs e)
        {
            // The window closes only on Yes, and the question defaults to the first button.
            if (FrameManager.ShowQuestion("提示",
                                           "确定要关闭本窗口么？",
                                          MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                this.Close();
            }
        }
        #endregion

        #endregion
        #endregion

        #region ICellRunTime 成员

        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="CellDataSet">数据集</param>
        public virtual void BindData(System.Data.DataSet CellDataSet)
        {
            // Like most members of this region, this forwards to cellInputControl1. Because the
            // members are virtual, a subclass override also changes what the toolbar and tree
            // handlers reach through them.
            cellInputControl1.BindData(CellDataSet);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="XmlExpression">序列化的Xml表达式</param>
        public virtual void DeSerialize(string XmlExpression)
        {
            // Applies the serialized view to the cell control. The grid's layout goes through
            // GridDeSerialize instead.
            cellInputControl1.DeSerialize(XmlExpression);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public virtual void DeleteData()
        {
            cellInputControl1.DeleteData();
        }

        /// <summary>
        /// 弹出选择框选择
        /// </summary>
        public virtual void DialogSelect()
        {
            cellInputControl1.DialogSelect();
        }

        /// <summary>
        /// 获取字段值选择列表
        /// </summary>
        public virtual string GetColSelectItems()
        {
            return cellInputControl1.GetColSelectItems();
        }

        /// <summary>
        /// 获取输入的值
        /// </summary>
        public virtual DataSet GetInputValues()
        {
            return cellInputControl1.GetInputValues();
        }

        /// <summary>
        /// 获取列表达式对应的值及显示文本
        /// </summary>
        public virtual object GetItemValue(string ColExpression, out string DispText)
        {
            return cellInputControl1.GetItemValue(ColExpression, out DispText);
        }

        /// <summary>
        /// 初始化新增时数据
        /// </summary>
        public virtual void InitData(DataRow dr)
        {
            cellInputControl1.InitData(dr);

        }

        /// <summary>
        /// 填充树
        /// </summary>
        /// <param name="TreeName">树名</param>
        public virtual void LoadInputTree(string TreeName)
        {
            // Each call creates a new BizUIS helper, which fills treeView1 from the tree named by
            // the argument. LoadUI passes the TreeName property.
            Cyroto.Client.BizUIS.BizUIS a = new Cyroto.Client.BizUIS.BizUIS();
            a.LoadTrees(treeView1, TreeName);

        }

        /// <summary>
        /// 加载菜单、工具条等
        /// </summary>
        public virtual void LoadUI()
        {
            //加载三大块菜单：
            LoadMainMenu();//主菜单
            // The builders run in a fixed order: menus and toolbar first, then the status bar,
            // then the tree.
            LoadContextMenu();//快捷菜单
            LoadToolBar();//工具条

            //加载状态栏
            LoadStatusBar();

            //加载树
            LoadInputTree(TreeName);

            //布局管理
            SetDock();

            // Runs last, after docking has placed the grid's pane. The layout text comes from
            // cellInputControl1 and is applied to gridControl1.
            this.GridDeSerialize(GridSerialize());

        }



        /// <summary>
        /// 设置停靠
        /// </summary>
        public virtual void SetDock()
        {
            // Any docking failure is swallowed, so LoadUI continues with whatever part of the
            // layout was already applied.
            try
            {
                // The tree panel docks left and the panel holding gridControl1 docks right, using
                // images 0 and 1 from imlTree as pane icons. Both panes have their close button
                // turned off.
                Content c = DockManager.Contents.Add(this.panTree, "筛选树", this.imlTree, 0);
                WindowContent w = DockManager.AddContentWithState(c, State.DockLeft);

                c.CloseButton = false;
                DockManager.BringAutoHideIntoView(c);


                Content c2 = DockManager.Contents.Add(this.Panel_right, "属性", this.imlTree, 1);
                WindowContent w2 = DockManager.AddContentWithState(c2, State.DockRight);

                c2.CloseButton = false;
                DockManager.BringAutoHideIntoView(c2);



                // Once both side panes are docked, panGrid, which holds cellInputControl1, fills
                // the remaining area and is brought to the front.
                this.panGrid.Dock = DockStyle.Fill;
                this.panGrid.BringToFront();
                RefreshDockWindow();
            }
            catch { }

        }

        /// <summary>
        /// 装载UI
        /// </summary>
        /// <param name="ViewID">视图ID</param>
        public virtual void LoadView(string ViewID)
        {
            cellInputControl1.LoadView(ViewID);
        }

        /// <summary>
        /// 新增为空的data row
        /// </summary>
        public virtual DataRow New()
        {
            return cellInputControl1.New();
        }

        /// <summary>
        /// 保存新增
        /// </summary>
        public virtual void SaveNew()
        {
            cellInputControl1.SaveNew();
        }

        /// <summary>
        /// 保存更改
        /// </summary>
        public virtual void SaveUpdate()
        {
            cellInputControl1.SaveUpdate();
        }

        /// <summary>
        /// 查询全部
        /// </summary>
        public virtual DataSet SelectAll()
        {
            return cellInputControl1.SelectAll();
        }

        /// <summary>
        /// 查询符合条件的单元格
        /// </summary>
        /// <param name="Condition">查询条件</param>
        public virtual DataSet SelectValue(string Condition)
        {

            // The query runs through gridControl1, not cellInputControl1, and its result becomes
            // CellData. The grid is bound with it even when it is null.
            CellData = gridControl1.SelectValue(Condition);
            gridControl1.BindData(CellData);
            if (CellData != null)
            {

                // Only the first table is checked. The cell control is rebound only when that
                // table has at least one row, so an empty result does not rebind it.
                if (CellData.Tables[0].Rows.Count > 0)
                {

                    this.BindData(CellData);
                }
            }


            // Removing before adding keeps exactly one subscription however many queries run.
            // Without the removal, each query would add another handler, and SetValue would run
            // once per earlier query on every selection change.
            this.gridControl1.Grid_View.SelectionChanged -= new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(Grid_View_SelectionChanged);
            this.gridControl1.Grid_View.SelectionChanged += new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(Grid_View_SelectionChanged);







            return CellData;

        }

        public virtual void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            if (e.Deleted)
            {

            }
            else
            {
                // RowHandle is used as a row index of the grid view. The DataRow found there is
                // pushed into the cell control through the DataRow overload of SetValue. Deleted
                // selections do nothing.
                int rowIndex = e.RowHandle;
                DataRow dr = this.gridControl1.Grid_View.GetDataRow(rowIndex);

                SetValue(dr);
            }



        }

        /// <summary>
        /// 设置输入的值
        /// </summary>
        /// <param name="Value">值</param>
        /// <param name="DispText">值对应的显示文本</param>
        public virtual void SetItemValue(string ColExpression, object Value, string DispText)
        {
            cellInputControl1.SetItemValue(ColExpression, Value, DispText);
        }

        /// <summary>
        /// 利用DataTable中选中的行内容，在单元格中依次填充当前值
        /// </summary>
        /// <param name="CellRowIndex">当前行的索引</param>
        public virtual void SetValue(int CellRowIndex)
        {
            // The index refers to a row of the cell control's own data; the grid selection handler
            // uses the DataRow overload instead.
            cellInputControl1.SetValue(CellRowIndex);
        }

        /// <summary>
        /// 利用DataRow的值，在单元格中依次填充当前值
        /// </summary>
        /// <param name="CellRow">当前值的行</param>
        public virtual void SetValue(DataRow CellRow)
        {
            cellInputControl1.SetValue(CellRow);
        }
        #region

        public void GridDeSerialize(string XmlExpression)
        {
            try
            {
                // ReadOnlyMode is set to true before the layout is read, and any exception from
                // either step is swallowed.
                gridControl1.ReadOnlyMode = true;
                gridControl1.DeSerialize(XmlExpression);

            }
            catch
            {

            }

        }

        public string GridSerialize()
        {
            // The layout text is produced by cellInputControl1, and LoadUI hands it straight to
            // GridDeSerialize for gridControl1.
            return cellInputControl1.GridSerialize();
        }

        #endregion

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }
        /// <summary>
        /// Wired to treeView1.NodeMouseDoubleClick in InitializeComponent. Unlike
        /// treeView1_AfterSelect, it relies on SelectValue alone to store and bind the result.
        /// </summary>
        public virtual void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null)
            {

                Cyroto.Client.Selection Obj_Selection = e.Node.Tag as Cyroto.Client.Selection;
                if (Obj_Selection != null)
                {

                    string val = Obj_Selection.Value;

                    if (val != null && val.Length > 0)
                    {
                        if (RelationCol != null)
                            if (InputTager != string.Empty)
                            {
                                if (Obj_Selection.TypeFlag == InputTager)
                                {
                                    // A node value of "O'B" becomes 'O''B%', so a quote in the
                                    // value stays inside the literal.
                                    string Condition = " " + RelationCol + " like '" + val.Replace("'", "''") + "%'";
                                    SelectValue(Condition);
                                }
                            }

                    }


                }


            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container, which owns imlTree, is disposed here. Child controls
            // are disposed by the base Form logic in base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nests treeView1 in panTree, gridControl1 in Panel_right and cellInputControl1 in
        /// panGrid, and adds all three panels to the inherited containerControl. SetDock later
        /// moves the two side panels into dock panes. Only NodeMouseDoubleClick and the form's Load
        /// event are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTreeCell));
            this.panGrid = new System.Windows.Forms.Panel();
            this.cellInputControl1 = new Cyroto.Client.BizUIS.Controls.CellInputControl();
            this.Panel_right = new System.Windows.Forms.Panel();
            this.gridControl1 = new Cyroto.Client.BizUIS.Controls.GridControl();
            this.panTree = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.containerControl.SuspendLayout();
            this.panGrid.SuspendLayout();
            this.Panel_right.SuspendLayout();
            this.panTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.panTree);
            this.containerControl.Controls.Add(this.Panel_right);
            this.containerControl.Controls.Add(this.panGrid);
            this.containerControl.Size = new System.Drawing.Size(292, 202);
            // 
            // panGrid
            // 
            this.panGrid.Controls.Add(this.cellInputControl1);
            this.panGrid.Location = new System.Drawing.Point(61, 37);
            this.panGrid.Name = "panGrid";
            this.panGrid.Size = new System.Drawing.Size(198, 133);
            this.panGrid.TabIndex = 6;
            // 
            // cellInputControl1
            // 
            this.cellInputControl1.CellData = null;
            this.cellInputControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cellInputControl1.InputTager = "";
            this.cellInputControl1.Location = new System.Drawing.Point(0, 0);
            this.cellInputControl1.Name = "cellInputControl1";
            this.cellInputControl1.NowEditState = Cyroto.Client.EditState.DisplayState;
            this.cellInputControl1.RelationCol = "";
            this.cellInputControl1.SelectOrder = "";
            this.cellInputControl1.Size = new System.Drawing.Size(198, 133);
            this.cellInputControl1.TabIndex = 0;
            this.cellInputControl1.TableName = "";
            this.cellInputControl1.TreeName = "";
            this.cellInputControl1.ViewID = "";
            // 
            // Panel_right
            // 
            this.Panel_right.Controls.Add(this.gridControl1);
            this.Panel_right.Location = new System.Drawing.Point(265, 27);
            this.Panel_right.Name = "Panel_right";
            this.Panel_right.Size = new System.Drawing.Size(24, 164);
            this.Panel_right.TabIndex = 7;
            // 
            // gridControl1
            // 
            this.gridControl1.AutoSave = true;
            this.gridControl1.CardID = "";
            this.gridControl1.CellCardID = "";
            this.gridControl1.CellListID = "";
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.GridData = null;
            this.gridControl1.InputTager = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.NowEditState = Cyroto.Client.EditState.DisplayState;
            this.gridControl1.ReadOnlyMode = false;
            this.gridControl1.RelationCol = "";
            this.gridControl1.SelectOrder = "";
            this.gridControl1.Size = new System.Drawing.Size(24, 164);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.TableName = "";
            this.gridControl1.TreeName = "";
            this.gridControl1.ViewID = "";
            // 
            // panTree
            // 
            this.panTree.Controls.Add(this.treeView1);
            this.panTree.Location = new System.Drawing.Point(12, 27);
            this.panTree.Name = "panTree";
            this.panTree.Size = new System.Drawing.Size(43, 164);
            this.panTree.TabIndex = 9;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(43, 164);
            this.treeView1.TabIndex = 1;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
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
            // frmTreeCell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "frmTreeCell";
            this.Text = "frmTreeCell";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmTreeCell_Load);
            this.containerControl.ResumeLayout(false);
            this.panGrid.ResumeLayout(false);
            this.Panel_right.ResumeLayout(false);
            this.panTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region 成员
        private string ID = "";
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Panel panGrid;
        private System.Windows.Forms.TreeView treeView1;
        /// <summary>
        /// Images 0 and 1 serve as the pane icons in SetDock.
        /// </summary>
        public System.Windows.Forms.ImageList imlTree;
        private string selectColumns = string.Empty;
        /// <summary>
        /// Protected, so subclasses can reach the control behind most properties and interface
        /// members.
        /// </summary>
        protected Cyroto.Client.BizUIS.Controls.CellInputControl cellInputControl1;
        protected System.Windows.Forms.Panel Panel_right;
        /// <summary>
        /// Queries and row browsing go through this control. SelectValue binds it and subscribes to
        /// its Grid_View selection event.
        /// </summary>
        protected Cyroto.Client.BizUIS.Controls.GridControl gridControl1;
        protected System.Windows.Forms.Panel panTree;
        #endregion
        #endregion
    }

}
