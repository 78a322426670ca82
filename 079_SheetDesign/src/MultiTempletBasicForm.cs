/*
 * Drives a template designer: the left tree lists templates, the right tree lists form sheets, and
 * a spreadsheet control shows the open template with one tab per form. Loading runs GetSheetNames
 * and then AddTemplet, which fills only the first tab and leaves the other tabs as placeholders
 * tagged only with @SheetID until OpenSheet fills them. Cross-sheet formulas live in xmlDoc:
 * SetFormula reloads them, and at save time GetFormular merges them with the formulas found in
 * cells. The fields cureentID, dtSheetNames, xmlDoc and _isSave carry state between the steps, and
 * AlterSave prompts before any step that would drop unsaved work.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Common;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using System.Xml;
using SheetDesign.Dialog;

namespace SheetDesign
{

    /// <summary>
    /// MultiTempletBasicForm 的摘要说明。
    /// </summary>
    public class MultiTempletBasicForm : LayoutBase
    {
        #region 构造函数

        /// <summary>
        /// 多表单设计界面基类
        /// </summary>
        public MultiTempletBasicForm()
        {
            // Any failure in designer setup is swallowed, so the form still constructs, and the
            // FormClosed hook below is attached in every case.
            try
            {
                //
                // Windows 窗体设计器支持所必需的
                //
                InitializeComponent();

            }
            catch (Exception)
            {


            }
            // Once the window has closed, MultiTempletBasicForm_FormClosed forces a garbage
            // collection.
            this.FormClosed += new FormClosedEventHandler(MultiTempletBasicForm_FormClosed);
        }
        #endregion 构造函数

        #region 属性声明

        /// <summary>
        /// 模板ID
        /// </summary>
        protected string cureentID;

        /// <summary>
        /// 定义签名公式
        /// </summary>
        protected XmlDocument xmlDoc;

        /// <summary>
        /// 文件是否保存过.
        /// </summary>
        public bool IsSave
        {
            // Mirrors _isSave, which is true only while the designer holds nothing unsaved;
            // ToolBarSaveMethod and AlterSave both return at once when it is true.
            get
            {
                return _isSave;
            }
            set
            {
                _isSave = value;
            }
        }

        /// <summary>
        /// 模板ID
        /// </summary>
        public string CureentID
        {
            get
            {
                return cureentID;
            }
            set
            {
                // Null or empty IDs are rejected here, but the field can still be set to null
                // directly, and ToolBarSaveMethod treats a null ID as a template that has never
                // been saved.
                if ((value == null) || value.Length == 0)
                    throw (new ArgumentNullException("ID为空"));
                cureentID = value;
            }
        }

        /// <summary>
        /// XML
        /// </summary>
        public XmlDocument XmlDoc
        {
            // Returns the same document that SetFormula replaces through its ref parameter, so a
            // reference taken before another template is loaded points at the old document.
            get
            {
                return xmlDoc;
            }
            set
            {
                xmlDoc = value;
            }
        }
        /// <summary>
        /// These items belong to the left tree's context menu; LeftcontextMenu_Opening sets their
        /// Enabled state each time the menu opens.
        /// </summary>
        private ToolStripMenuItem RefeshMenuItem;

        private ToolStripMenuItem DeleteMenuItem;

        private ToolStripMenuItem RenameMenuItem;
        #endregion 属性声明

        #region 变量声明
        /// <summary>
        /// When true, the form runs in the reduced dialog layout: LoadToolBar skips the base
        /// toolbar and LoadDockBase skips docking. SetDialogUI and SetDialogToolBar set it.
        /// </summary>
        protected bool DialogUI = false;
        #endregion 变量声明

        /// <summary>
        /// Forces a garbage collection after the window has closed and ignores any exception from
        /// it.
        /// </summary>
        private void MultiTempletBasicForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                GC.Collect();
            }
            catch
            {
            }
        }
        #region 组件设计器生成的代码
        /// <summary>
        /// Holds the ID and MODE of each form in the loaded template, in the template's stored
        /// order. Cell_ActiveSheetChanged looks rows up by tab position, so the row order must
        /// match the tab order.
        /// </summary>
        protected DataTable dtSheetNames;
        private ContextMenuStrip LeftcontextMenu;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hooks the left tree's context menu to its Opening and Click handlers and the window to
        /// the FormClosing save prompt; the tab pages, trees and cell panel are only sized and
        /// docked here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LeftcontextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.RefeshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl.SuspendLayout();
            this.TabPageLeft.SuspendLayout();
            this.TabPageRight.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.LeftcontextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.TabPageRight);
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Size = new System.Drawing.Size(270, 342);
            // 
            // TabPageLeft
            // 
            this.TabPageLeft.Size = new System.Drawing.Size(262, 317);
            // 
            // TabPageRight
            // 
            this.TabPageRight.Size = new System.Drawing.Size(262, 317);
            // 
            // panelCell
            // 
            this.panelCell.Dock = DockStyle.Fill;
            this.panelCell.Location = new System.Drawing.Point(274, 0);
            this.panelCell.Size = new System.Drawing.Size(399, 368);
            // 
            // TreeViewLeft
            // 
            this.TreeViewLeft.ContextMenuStrip = this.LeftcontextMenu;
            this.TreeViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewLeft.LineColor = System.Drawing.Color.Black;
            this.TreeViewLeft.Location = new System.Drawing.Point(3, 3);
            this.TreeViewLeft.Size = new System.Drawing.Size(256, 311);
            // 
            // TreeViewRight
            // 
            this.TreeViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewRight.LineColor = System.Drawing.Color.Black;
            this.TreeViewRight.Location = new System.Drawing.Point(3, 3);
            this.TreeViewRight.Size = new System.Drawing.Size(256, 311);
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.panelCell, 0);
            // 
            // LeftcontextMenu
            // 
            this.LeftcontextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefeshMenuItem,
            this.DeleteMenuItem,
            this.RenameMenuItem});
            this.LeftcontextMenu.Name = "LeftcontextMenu";
            this.LeftcontextMenu.Size = new System.Drawing.Size(125, 70);
            this.LeftcontextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.LeftcontextMenu_Opening);
            // 
            // RefeshMenuItem
            // 
            this.RefeshMenuItem.Name = "RefeshMenuItem";
            this.RefeshMenuItem.Size = new System.Drawing.Size(124, 22);
            this.RefeshMenuItem.Text = "刷新(&R)";
            this.RefeshMenuItem.Click += new System.EventHandler(this.RefeshMenuItem_Click);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(124, 22);
            this.DeleteMenuItem.Text = "删除(&D)";
            this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // RenameMenuItem
            // 
            this.RenameMenuItem.Name = "RenameMenuItem";
            this.RenameMenuItem.Size = new System.Drawing.Size(124, 22);
            this.RenameMenuItem.Text = "重命名(&M)";
            this.RenameMenuItem.Click += new System.EventHandler(this.RenameMenuItem_Click);
            // 
            // MultiTempletBasicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.Name = "MultiTempletBasicForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiTempletBasicForm_FormClosing);
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.tabControl.ResumeLayout(false);
            this.TabPageLeft.ResumeLayout(false);
            this.TabPageRight.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.LeftcontextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        #region 设定左右面板节点文本

        /// <summary>
        /// 设定左右面板节点文本
        /// </summary>
        public override void SetPagesText()
        {
            // Caption of the left page, which holds the template list; the right page holds the
            // sheet list.
            LeftPageCaption = "模板列表";
            RightPageCation = "Sheet列表";
        }

        #endregion 设定左右面板节点文本

        #region 初始化左右两个TreeView
        /// <summary>
        /// 初始化左右两个TreeView

        /// </summary>
        public override void InitializeTreeView()
        {
            // Fills both trees from the local site: the left tree shows draggable templates and
            // the right tree draggable sheets. If anything fails, the trees stay as they are and
            // no message is shown.
            try
            {
                TreeViewLeft.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewLeft_NodeMouseDoubleClick);
                BizTrees btressLeft = new Cyroto.Client.BizUI.BizTrees();
                btressLeft.AllowTemplateDrag = true;
                btressLeft.IsDispTemplet = true;
                // The left tree's double-click handler is attached before the tree is filled.
                btressLeft.GetLocalSiteTree(TreeViewLeft);
                TreeViewRight.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewRight_NodeMouseDoubleClick);
                BizTrees btressRight = new Cyroto.Client.BizUI.BizTrees();
                btressRight.IsDispSheet = true;
                btressRight.AllowSheetDrag = true;
                btressRight.GetLocalSiteTree(TreeViewRight);
            }
            catch
            {
            }
        }

        #endregion 初始化左右两个TreeView

        #region 单据TreeView双击的响应事件
        protected virtual void TreeViewRight_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            ClickNode = e.Node;
            Selection sel = ClickNode.Tag as Selection;
            if ((sel != null) && (sel.TypeFlag == "@SHEET") && !string.IsNullOrEmpty(sel.ID))
            {
                foreach (SheetView it in Cell.Cell.Sheets)
                {
                    if (it.SheetName == ClickNode.Text)
                    {
                        return;
                    }
                }
            }
            else return;
            string sheetId = sel.ID;
            string strSql = "select ID,EXPRESSION from BIZ_CDR_PRJSHEET where ID='" + sheetId.Replace("'", "''") + "'";
            // Fetches the stored sheet content by ID; when the result is null or empty, the query
            // runs once more before giving up.
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                dt = (DataTable)Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            }
            // A null or empty table means the form cannot be read, so a connection warning is
            // shown and no tab is added.
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("请确定数据库连接正常！", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Loads the bytes into a throwaway CellControl so that its first sheet can be
                // renamed and tagged with @SheetID before it moves into the designer's control.
                CellControl temCell = new CellControl();
                //修复sheet中tag为空的问题
                temCell.CellData = dt.Rows[0]["EXPRESSION"] as byte[];
                temCell.Cell.Sheets[0].SheetName = ClickNode.Text;
                cellUtility.AddSheetTagItem(temCell.Cell.Sheets[0], 0, 0, "@SheetID", sel.ID);
                // When the first tab's Tag is not a string, the loaded sheet takes that tab's
                // place; otherwise it becomes a new last tab.
                if (Cell.Cell.Sheets[0].Tag is string == false)
                {
                    Cell.Cell.Sheets[0] = temCell.Cell.Sheets[0];
                }
                else
                {
                    Cell.Cell.Sheets.Add(temCell.Cell.Sheets[0]);
                }
                // Records the form ID in dtSheetNames once, so that Cell_ActiveSheetChanged can
                // find it by position; only the ID column is filled and MODE stays empty.
                if (dtSheetNames != null)
                {
                    DataRow[] drs = dtSheetNames.Select("ID ='" + sel.ID + "'");
                    if (drs.Length == 0)
                    {
                        DataRow dr;
                        dr = dtSheetNames.NewRow();
                        dr["ID"] = sel.ID;
                        dtSheetNames.Rows.Add(dr);
                    }
                }
                // Adding a sheet marks the template unsaved.
                _isSave = false;
            }


        }
        private void temp()
        {
        }
        #endregion
        #region 模版TreeView双击的响应事件
        /// <summary>
        /// Loads the double-clicked template into the designer. Non-template nodes and the template
        /// already open are ignored. The form list is fetched before the save prompt, so a template
        /// whose forms are all gone is rejected without asking to save.
        /// </summary>
        private void TreeViewLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ClickNode = e.Node;

            Selection sel = ClickNode.Tag as Selection;
            if ((sel != null) && (sel.TypeFlag == "@TEMPLET") && !string.IsNullOrEmpty(sel.ID))
            {
                if (sel.ID == cureentID)
                {
                    return;
                }
            }
            else return;
            if (!this.GetSheetNames(sel.ID, out this.dtSheetNames)) return;

            // Cancel stops the switch, Yes saves first, No discards the changes, and None means
            // nothing was unsaved.
            DialogResult flag = AlterSave();
            if (flag == DialogResult.Cancel)
            {
                return;
            }

            cureentID = sel.ID;
            Cell.Visible = false;
            // Detaches ActiveSheetChanged while the tabs are cleared so that clearing does not run
            // Cell_ActiveSheetChanged, then attaches it again; hiding the control avoids redraws
            // during the rebuild.
            Cell.Cell.ActiveSheetChanged -= new EventHandler(Cell_ActiveSheetChanged);
            Cell.Cell.Sheets.Clear();
            Cell.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);
            Cell.Visible = true;
            // AddTemplet rebuilds the tabs and, through SetFormula, can replace xmlDoc with the
            // template's stored cross-sheet formulas.
            AddTemplet(Cell, dtSheetNames, cureentID,ref xmlDoc);

            cureentID = sel.ID;
            // A freshly loaded template counts as saved.
            _isSave = true;
            SetSpecialCells(Cell.CellActiveSheet);
        }
        #endregion

        #region 控制工具栏按钮有效性

        /// <summary>
        /// 控制工具栏按钮有效性
        /// </summary>
        public override void Cell_ToolItemClicked(Object sender, CellControl.ToolItemEventAgers e)
        {
            // SheetSave from the cell toolbar marks the template unsaved. SheetClear is marked as
            // handled through UserHandled and refused with a message, because a template may not
            // contain an empty form.
            switch (e.Action)
            {
                case CellControl.ActionType.SheetSave:
                    _isSave = false;
                    break;
                case CellControl.ActionType.SheetClear:
                    e.UserHandled = true;
                    MessageBox.Show("模板不充许添加空的表单！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default: break;
            }
        }

        #endregion

        /// <summary>
        /// Opens a template as a dialog. SetDialogUI must run first, because it creates the new
        /// MyToolStrip that OK and Cancel are added to. A new CellControl replaces any existing
        /// one, and OpenOneMode then loads the template; CurrentSheetID starts as the first listed
        /// form.
        /// </summary>
        public virtual void OpenMode(string ModeID)
        {
            SetDialogUI();
            panelCell.Dock = DockStyle.Fill;
            Cell = new CellControl();
            Cell.Parent = panelCell;
            Cell.Dock = DockStyle.Fill;
            Cell.Cell.ContextMenuStrip = CellcontextMenu; //去掉系统提供的右键菜单

            // SetAttributeCell has to follow the creation of the new CellControl, because it hooks
            // ToolItemClicked and ActiveSheetChanged on that instance.
            SetAttributeCell();
            panelCell.BringToFront();
            OpenOneMode(ModeID);
            _isSave = true;
            CurrentSheetID = dtSheetNames.Rows[0]["ID"].ToString();
            Cell.ShowFormularBar = false;
            Cell.toolStrip1.Visible = false;
            Cell.toolStrip1.Visible = false;
            // Empties the toolbar and adds it to the form again so that only the OK and Cancel
            // buttons remain.
            MyToolStrip.Items.Clear();
            Controls.Add(MyToolStrip);
            ToolStripButton btOK = new ToolStripButton("确定(&O)");
            ToolStripButton btCancel = new ToolStripButton("取消(&C)");
            btOK.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btCancel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btOK.Image = Cyroto.Client.Resources.IcoResource.save;
            btCancel.Image = Cyroto.Client.Resources.IcoResource.del;
            MyToolStrip.Items.Add(btOK);
            MyToolStrip.Items.Add(btCancel);
            btOK.Click += new EventHandler(OK_Click);
            btCancel.Click += new EventHandler(Cancel_Click);

        }
        /// <summary>
        /// Turns an already loaded designer into a dialog: hides the formula bar, the cell toolbar
        /// and the menu, and replaces the toolbar items with OK and Cancel. Unlike OpenMode, it
        /// keeps the existing MyToolStrip and Cell.
        /// </summary>
        public virtual void SetDialogToolBar()
        {
            DialogUI = true;
            Cell.ShowFormularBar = false;
            Cell.toolStrip1.Visible = false;
            Cell.toolStrip1.Visible = false;
            MyMenuStrip.Visible = false;


            MyToolStrip.Items.Clear();
            Controls.Add(MyToolStrip);
            ToolStripButton btOK = new ToolStripButton("确定(&O)");
            ToolStripButton btCancel = new ToolStripButton("取消(&C)");
            btOK.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btCancel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btOK.Image = Cyroto.Client.Resources.IcoResource.save;
            btCancel.Image = Cyroto.Client.Resources.IcoResource.del;
            MyToolStrip.Items.Add(btOK);
            MyToolStrip.Items.Add(btCancel);
            btOK.Click += new EventHandler(OK_Click);
            btCancel.Click += new EventHandler(Cancel_Click);

        }
        /// <summary>
        /// Works like OpenMode without the dialog changes, so the full toolbar and menu stay
        /// visible.
        /// </summary>
        public virtual void OpenTemplate(string ModeID)
        {
            panelCell.Dock = DockStyle.Fill;
            Cell = new CellControl();
            Cell.Parent = panelCell;
            Cell.Dock = DockStyle.Fill;
            Cell.Cell.ContextMenuStrip = CellcontextMenu; //去掉系统提供的右键菜单

            SetAttributeCell();
            panelCell.BringToFront();
            OpenOneMode(ModeID);
            _isSave = true;
            CurrentSheetID = dtSheetNames.Rows[0]["ID"].ToString();

        }
        /// <summary>
        /// Shared loader for OpenMode and OpenTemplate. It fetches the form list, clears the tabs
        /// with ActiveSheetChanged detached, rebuilds them through AddTemplet, and hooks
        /// SheetTabClick so that clicking a placeholder tab loads its content. When GetSheetNames
        /// fails, it returns early and leaves the control untouched.
        /// </summary>
        public virtual void OpenOneMode(string ModeID)
        {
            if (!this.GetSheetNames(ModeID, out this.dtSheetNames)) return;

            cureentID = ModeID;
            Cell.Visible = false;
            Cell.Cell.ActiveSheetChanged -= new EventHandler(Cell_ActiveSheetChanged);
            Cell.Cell.Sheets.Clear();
            Cell.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);
            Cell.Visible = true;
            AddTemplet(Cell, dtSheetNames, cureentID,ref xmlDoc);
            Cell.Cell.SheetTabClick += new SheetTabClickEventHandler(Cell_SheetTabClick);
            _isSave = true;
            SetSpecialCells(Cell.CellActiveSheet);
        }

        /// <summary>
        /// Hides the menu, gives the form a new empty toolbar for OpenMode to fill, and sets the
        /// dialog caption. Setting DialogUI makes LoadToolBar and LoadDockBase skip their base
        /// work.
        /// </summary>
        public virtual void SetDialogUI()
        {
            DialogUI = true;

            MyMenuStrip.Visible = false;
            MyToolStrip = new ToolStrip();
            Text = "试验类别对话框";
        }



        #region 加载工具栏

        /// <summary>
        /// 加载工具栏
        /// </summary>
        public override void LoadToolBar()
        {
            // In dialog mode the base toolbar is not built, but the save-form button is still
            // inserted at position 2, which needs MyToolStrip to hold at least two items or Insert
            // throws.
            if (!DialogUI)
            {
                base.LoadToolBar();
            }
            ToolStripButton saveformButton = new ToolStripButton();
            saveformButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            saveformButton.Image = Cyroto.Client.Resources.IcoResource.sys;
            saveformButton.Text = "保存表单";
            saveformButton.Click += new EventHandler(saveSheet_Click);
            MyToolStrip.Items.Insert(2,saveformButton);
        }

        #endregion 加载工具栏
        /// <summary>
        /// Saves the template and then the current form sheet through SaveSheet.
        /// </summary>
        void saveSheet_Click(object sender, EventArgs e)
        {
            SaveSheet(CurrentSheetID);
        }
        /// <summary>
        /// Sets the form's DialogResult, which the caller of ShowDialog receives, and closes the
        /// form. FormClosing still runs AlterSave, which can cancel the close while changes are
        /// unsaved.
        /// </summary>
        void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        void OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }
 

        #region 对话窗口点右键时，行为的控制
        /// <summary>
        /// In dialog mode the docking layout is left out.
        /// </summary>
        public override void LoadDockBase()
        {
            if (DialogUI)
            {
            }
            else
            {
                base.LoadDockBase();
            }
        }

        #endregion 对话窗口点右键时，行为的控制



        /// <summary>
        /// 单据ID
        /// </summary>
        private string _CurrentSheetID = "";
        /// <summary>
        /// 单据ID
        /// </summary>
        public virtual string CurrentSheetID
        {
            get { return _CurrentSheetID; }
            set { _CurrentSheetID = value; }
        }

        #region 单据点击TAB的事件
        /// <summary>
        /// 单据点击TAB的事件
        /// </summary>
        public override void Cell_SheetTabClick(object sender, SheetTabClickEventArgs e)
        {
            // ReLoad is false, so clicking a tab loads it only if it is still a placeholder;
            // sheets that are already filled are left alone.
            OpenSheet(e.SheetTabIndex, false);
        }

        public virtual void OpenSheet(int SheetTabIndex, bool ReLoad)
        {
            try
            {
                string sheetID = cellUtility.GetSheetTagItemContent(Cell.Cell.Sheets[SheetTabIndex], 0, 0, "@SheetID");
                CurrentSheetID = sheetID;
                int Index = SheetTabIndex;
                // A loaded sheet is expected to carry data-area tag items besides @SheetID, so one
                // item or fewer means the tab is not loaded or the form defines no data area.
                if (ReLoad == true || cellUtility.GetSheeTagItems(Cell.Cell.Sheets[Index]).Length <= 1)
                {
                    string modelType = "";
                    string strSql = "select ID,mode from  BIZ_CDR_PRJSHEET where ID = '" + sheetID.Replace("'", "''") + "'";
                    // Column 1 of the result is mode, which addSheetToTemplet uses as the tab
                    // name. No rows means the form has been deleted, so the user is told and the
                    // tab stays as it is.
                    DataSet dtTemp = (DataSet)Cyroto.Services.Agent.CallService( "Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { strSql });
                    if (dtTemp.Tables[0].Rows.Count > 0)
                    {
                        modelType = dtTemp.Tables[0].Rows[0][1].ToString();
                    }
                    else
                    {
                        MessageBox.Show("所需表单已经删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    addSheetToTemplet(Cell, Index, sheetID, modelType);
                    // If the tab still has at most one tag item after loading, the stored form has
                    // no data area; the user is warned and the sheet is kept.
                    if (cellUtility.GetSheeTagItems(Cell.Cell.Sheets[Index]).Length <= 1)
                    {
                        MessageBox.Show("当前表单［SHEET］没有设置数据区，请设置数据区，否则在使用中可能出错。引用该表单的其他表单也可能出错。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    }
                    // SetFormula reloads xmlDoc from the template's stored record before it
                    // applies this sheet's formulas.
                    SetFormula(Cell.Cell.Sheets[Index], cureentID, ref xmlDoc);
                    SetSpecialCells(Cell.Cell.Sheets[Index]);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Loads like the tab overload, but for an explicit CellControl and index and without a
        /// reload option; only placeholders are filled, and the tab name comes from the stored mode
        /// column.
        /// </summary>
        public virtual void OpenSheet(CellControl Cell,int index,string sheetID,string sheetName)
        {
            try
            {
                CurrentSheetID = sheetID;
                if (cellUtility.GetSheeTagItems(Cell.Cell.Sheets[index]).Length <= 1)
                {
                    string modelType = "";
                    string strSql = "select ID,mode from  BIZ_CDR_PRJSHEET where ID = '" + sheetID.Replace("'", "''") + "'";
                    DataSet dtLib = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { strSql });
                    if (dtLib.Tables[0].Rows.Count > 0)
                    {
                        modelType = dtLib.Tables[0].Rows[0][1].ToString();
                    }
                    else
                    {
                        MessageBox.Show("所需表单已经删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    addSheetToTemplet(Cell, index, sheetID, modelType);
                    if (cellUtility.GetSheeTagItems(Cell.Cell.Sheets[index]).Length <= 1)
                    {
                        MessageBox.Show("当前表单［SHEET］没有设置数据区，请设置数据区，否则在使用中可能出错。引用该表单的其他表单也可能出错。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    }
                    SetFormula(Cell.Cell.Sheets[index], cureentID, ref xmlDoc);
                    SetSpecialCells(Cell.Cell.Sheets[index]);
                }
            }
            catch (Exception)
            {
            }
        }
        public virtual void addSheetToTemplet(CellControl Cell, int index, string SheetID, string SheetName)
        {
            CellControl TemCell = new CellControl();
            TemCell.CellData = GetSheetExperssion(SheetID);
            cellUtility.AddSheetTagItem(TemCell.Cell.Sheets[0], 0, 0, "@SheetID", SheetID);
            TemCell.Cell.Sheets[0].SheetName = SheetName;
            Cell.Cell.Visible = false;
            Cell.Cell.Sheets[index] = TemCell.Cell.Sheets[0];
            Cell.Cell.Visible = true;
            try
            {
                // The dispose handlers on the temporary control and its sheet re-register the
                // disposed object for finalization and force a collection; any failure to attach
                // them is ignored.
                TemCell.Cell.Sheets[0].Disposed += new EventHandler(MultiTempletBasicForm_Disposed);
                TemCell.Disposed += new EventHandler(temCell_Disposed);
            }
            catch { }
        }

        /// <summary>
        /// Calls GC.ReRegisterForFinalize on the disposed object, then runs a collection; any
        /// exception is ignored.
        /// </summary>
        static void temCell_Disposed(object sender, EventArgs e)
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

        static void MultiTempletBasicForm_Disposed(object sender, EventArgs e)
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
        /// Reads the template's CROSHSFML column and parses it into XMLDOC, or into an empty
        /// CrossFormulars root when the text is not valid XML. It then writes each stored formula
        /// for this sheet into its cell. When no record exists for the template ID, it returns
        /// before XMLDOC is touched.
        /// </summary>
        public virtual void SetFormula(SheetView sheet ,string cureentID, ref XmlDocument XMLDOC)
        {
            // The sheet's @SheetID tag selects which formula entries apply to it.
            string sheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;

            string strSql = "select ID,CROSHSFML from BIZ_CDR_PRJMODE where ID='" + (cureentID == null ? null : cureentID.Replace("'", "''")) + "'";

            DataTable dtFormula = (DataTable)Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if (dtFormula.Rows.Count == 0) return;
            string sxFormular = dtFormula.Rows[0]["CROSHSFML"].ToString().Trim();
            try
            {
                // Any parse failure, an empty column included, falls back to an empty
                // CrossFormulars document, so later calls have a root element.
                XMLDOC = new XmlDocument();
                XMLDOC.LoadXml(sxFormular);
            }
            catch
            {
                string strXml;
                strXml = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
                strXml = strXml + "<CrossFormulars></CrossFormulars>";
                XMLDOC = new XmlDocument();
                XMLDOC.LoadXml(strXml);
            }

            XmlNodeList xNodes = CrossFormular.GetCFormulars(XMLDOC, sheetID);
             
            try
            {
                foreach (XmlNode xNode in xNodes)
                {
                    try
                    {
                        // Reads each entry's children by position: index 1 is the row, 2 the
                        // column, 3 the formula text. For example, an entry whose children hold 4,
                        // 2 and a formula targets row 4, column 2. An entry that does not parse,
                        // or whose cell is out of range, is skipped by the inner catch.
                        int row = int.Parse(xNode.ChildNodes[1].InnerText);
                        int col = int.Parse(xNode.ChildNodes[2].InnerText);
                        // A cell that already holds a formula keeps it, so formulas typed into the
                        // sheet win over stored ones; otherwise the value and text are cleared
                        // before the stored formula is set.
                        if (string.IsNullOrEmpty(sheet.Cells[row, col].Formula))
                        {
                            sheet.SetValue(row, col, DBNull.Value);
                            sheet.SetText(row, col, "");
                            sheet.SetFormula(row, col, xNode.ChildNodes[3].InnerText);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                // Reached only if walking the node list itself fails; errors in single entries are
                // swallowed inside the loop.
                MessageBox.Show("加载公式时出错，输入的公式有问题");
            }

        }

        public virtual void AddTemplet(CellControl Cell, DataTable DtSheetNames, string currentID,ref XmlDocument XMLDOC)
        {
            for (int i = 0; i < DtSheetNames.Rows.Count; i++)
            {
                if (i == 0)
                {
                    CellControl tmpCell = new CellControl();
                    tmpCell.CellData = GetSheetExperssion(DtSheetNames.Rows[i]["ID"].ToString());
                    cellUtility.AddSheetTagItem(tmpCell.Cell.Sheets[0], 0, 0, "@SheetID", DtSheetNames.Rows[i]["ID"].ToString());
                    tmpCell.Cell.Sheets[0].SheetName = DtSheetNames.Rows[i]["MODE"].ToString();
                    Cell.Cell.Sheets.Add(tmpCell.Cell.Sheets[0]);
                    // Index 0 works because the callers clear Sheets before this runs, so the
                    // first sheet added becomes tab 0.
                    SetFormula(Cell.Cell.Sheets[0], currentID, ref XMLDOC);
                    SetSpecialCellsStatic(Cell.Cell.Sheets[0]);
                    try
                    {
                        tmpCell.Cell.Sheets[0].Disposed += new EventHandler(MultiTempletBasicForm_Disposed);
                        tmpCell.Disposed += new EventHandler(temCell_Disposed);
                    }
                    catch { }

                }
                else
                {
                    // A placeholder: an empty sheet whose single tag item marks it for loading on
                    // first click.
                    SheetView temSheet = new SheetView(DtSheetNames.Rows[i]["MODE"].ToString());
                    cellUtility.AddSheetTagItem(temSheet, 0, 0, "@SheetID", DtSheetNames.Rows[i]["ID"].ToString());
                    Cell.Cell.Sheets.Add(temSheet);
                }
            }
        }
        #endregion
        #region 模板和表单保存

        /// <summary>
        /// 表单的内容
        /// </summary>
        public virtual byte[] GetSheetExperssion(string SheeID)
        {
            // Returns the stored EXPRESSION bytes of a form, running the query once more after a
            // null or empty result. If the form still cannot be read, it shows a warning and
            // returns null; the as-cast also gives null when the value is not a byte array.
            string strSql = "select EXPRESSION from BIZ_CDR_PRJSHEET where ID = '" + (SheeID == null ? null : SheeID.Replace("'", "''")) + "'";

            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]  { strSql  });
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                dt = (DataTable)Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]  { strSql  });
            }
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("请确定数据库连接正常！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return dt.Rows[0][0] as byte[];
        }
        /// <summary>
        /// 表单的内容_缓存的表单
        /// </summary>
        public virtual byte[] GetSheetExperssion_Changed(string SheeID)
        {
            // Works like GetSheetExperssion but reads NewView from BIZ_CDR_OUTSGEETS where
            // OGNSheetID matches, and uses only the first matching row.
            string strSql = "select NewView from BIZ_CDR_OUTSGEETS where OGNSheetID = '" + (SheeID == null ? null : SheeID.Replace("'", "''")) + "'";

            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]  { strSql  });
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                dt =(DataTable) Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]  { strSql  });

            }
            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("请确定数据库连接正常！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return dt.Rows[0][0] as byte[];
        }

        /// <summary>
        /// 模板包含的表单的名称
        /// </summary>
        public virtual bool GetSheetNames(string Id, out DataTable dtSheetNames)
        {
            // Sets the out table to null first, so every false return leaves it null. SHEETID
            // holds a '|'-separated list of form IDs; for example, a|b|c becomes ID = 'a' or ID=
            // 'b' or ID= 'c' in the WHERE clause of the second query.
            dtSheetNames = null;
            string strSql = "select ID,SHEETID from BIZ_CDR_PRJMODE where ID='" + (Id == null ? null : Id.Replace("'", "''")) + "'";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            }

            if (dt == null || dt.Rows.Count == 0)
            {
                MessageBox.Show("请确定数据库连接正常！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            string tmpids = dt.Rows[0]["SHEETID"].ToString();
            strSql = "select ID,MODE from BIZ_CDR_PRJSHEET where ID = '" + tmpids.Replace("'", "''").Replace("|", "' or ID= '") + "' order by MODE";
            DataTable dtSheetName = (DataTable)Cyroto.Services.Agent.CallService( "Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]  { strSql  });
            if ((dtSheetName == null) || (dtSheetName.Rows.Count == 0))
            {
                dtSheetName = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[]  { strSql  });
            }
            if (dtSheetName == null || dtSheetName.Rows.Count == 0)
            {
                MessageBox.Show("模板中的对应表单已经完全删除，请把此模板也删除掉！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The query sorts rows by MODE, so the result is rebuilt in SHEETID order: Clone
            // copies only the columns, and each listed ID's row is then appended. IDs of deleted
            // forms are skipped, and an ID listed twice appears twice. For example, SHEETID b|a
            // with modes Z and A gives rows b, a.
            dtSheetNames = dtSheetName.Clone();
            string[] strIDs = tmpids.Split('|');
            foreach (string s in strIDs)
            {
                DataRow[] drs = dtSheetName.Select("ID='" + s + "'");
                if (drs.Length > 0)
                    dtSheetNames.Rows.Add(drs[0].ItemArray);
            }
            return true;
        }

        /// <summary>
        /// 文件另存为
        /// </summary>
        public override void FileSaveAsMethod()
        {
            // Clearing cureentID and _isSave sends ToolBarSaveMethod down the FirstSave path,
            // which inserts a new record under a new GUID.
            cureentID = null;
            _isSave = false;
            ToolBarSaveMethod();
        }
        #endregion
        #region 编辑菜单
        #region 控制菜单项有效性
        /// <summary>
        /// After the base settings, renames the formula menu items and enables Delete when some
        /// cell in the selection has a stored cross-sheet formula for the active sheet, returning
        /// at the first match. If no cell has one, Delete keeps the state the base call left.
        /// </summary>
        public override void EnableItem()
        {
            base.EnableItem();

            DeleteFormularMenuItem.Text = "刪除跨表公式(&O)";
            AddFormularMenuItem.Text = "添加跨表公式(&F)";
            // 选区行列数
            int selRow, selCol, rowCount, colCount;
            Cell.GetSelection(out selRow, out selCol, out rowCount, out colCount);
            string sheetId = cellUtility.GetSheetTagItem(Cell.Cell.ActiveSheet, 0, 0, "@SheetID").Content;
            // A selection that starts at row 2, column 1 and spans 2 rows by 3 columns checks rows
            // 2 to 3 and columns 1 to 3.
            for (int i = selRow; i < (selRow + rowCount); ++i)
            {
                for (int j = selCol; j < (selCol + colCount); ++j)
                {
                    string sFormular = CrossFormular.GetCFormular(xmlDoc, sheetId, i.ToString(), j.ToString());
                    if (!string.IsNullOrEmpty(sFormular))
                    {
                        DeleteFormularMenuItem.Enabled = true;
                        return;
                    }
                }
            }
        }

        #endregion 控制菜单项有效性


        #region 添加跨表公式
        public override void AddFormular()
        {
            DlgAddFormular dlg = new DlgAddFormular();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    int curRow = Cell.CellActiveSheet.ActiveRowIndex;
                    int curCol = Cell.CellActiveSheet.ActiveColumnIndex;
                    // A null document, a document without a root, or a document without child
                    // nodes counts as empty.
                    if (!(xmlDoc != null && xmlDoc.DocumentElement != null && xmlDoc.HasChildNodes))
                    {
                        string xmlString;
                        xmlString = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
                        xmlString += "<CrossFormulars></CrossFormulars>";
                        xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xmlString);
                    }
                    Cell.CellActiveSheet.SetFormula(curRow, curCol, dlg.txtFormular.Text);

                    string sheetId = cellUtility.GetSheetTagItem(Cell.Cell.ActiveSheet, 0, 0, "@SheetID").Content;
                    // XmlDoc here is the property over the same xmlDoc field that was just checked
                    // or created.
                    CrossFormular.AppendCFormular(XmlDoc, sheetId, curRow, curCol, dlg.txtFormular.Text);
                    _isSave = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("添加跨表公式时出错，原因是：" + ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion

        #region 删除跨表公式
        /// <summary>
        /// Removes the stored entry and clears the cell formula for every cell in the selection,
        /// whether or not an entry existed. For example, a 2-by-2 selection at (5,0) visits (5,0),
        /// (5,1), (6,0) and (6,1). The template is then marked unsaved.
        /// </summary>
        public override void DeleteFormular()
        {

            try
            {
                int selRow, selCol, rowCount, colCount;
                Cell.GetSelection(out selRow, out selCol, out rowCount, out colCount);
                string sheetId = cellUtility.GetSheetTagItem(Cell.Cell.ActiveSheet, 0, 0, "@SheetID").Content;
                for (int i = selRow; i < selRow + rowCount; ++i)
                {
                    for (int j = selCol; j < selCol + colCount; ++j)
                    {
                        CrossFormular.RemoveCFormular(xmlDoc, sheetId, i.ToString(), j.ToString());
                        Cell.Cell.ActiveSheet.Cells[i, j].Formula = "";
                    }
                }
                _isSave = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show("刪除跨表公式时出错，原因是：" + ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
        #endregion

        #region 保存

        /// <summary>
        /// 工具栏保存按钮的事件
        /// </summary>
        public override void ToolBarSaveMethod()
        {
            // Does nothing when nothing is unsaved. A null cureentID means the template has no
            // record yet, after New or Save As, so FirstSave asks for its details; otherwise Save
            // updates the existing record.
            if (_isSave) return;
            if (cureentID == null)
            {
                FirstSave();
            }
            else
            {
                Save();
            }
        }

        /// <summary>
        /// Saves the template record first, then the current form through the base class. It then
        /// reloads the active tab from the database with ReLoad set to true, so the tab shows what
        /// was stored, and returns the base result.
        /// </summary>
        public override int SaveSheet(string SheetID)
        {
            Save();
            int s = base.SaveSheet(SheetID);
            OpenSheet(Cell.CellActiveSheetIndex, true);
            return s;
        }
        /// <summary>
        /// 保存
        /// </summary>
        public virtual void Save()
        {
            // Fetches the template row, sets SHEETID and CROSHSFML from the designer, and sends
            // the table back through the service's Update. A return of -1 counts as failure; any
            // other value marks the template and its sheets as saved. When no row exists, it falls
            // through to FirstSave.
            try
            {
                #region 在模板中保存
                string strSql = "select ID,SHEETID,CROSHSFML from BIZ_CDR_PRJMODE where ID='" + (cureentID == null ? null : cureentID.Replace("'", "''")) + "'";

                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
                if (dt.Rows.Count == 0)//模板在数据库中还不存在
                {
                    FirstSave();
                    return;
                }
                // GetSheetsID and GetFormular read the live tabs, so the stored order and formulas
                // follow the designer's current state; GetFormular also adds to xmlDoc any cell
                // formulas it does not hold yet.
                dt.Rows[0]["SHEETID"] = GetSheetsID();
                dt.Rows[0]["CROSHSFML"] = GetFormular();

                // The service's Update writes the changed row back; -1 is the only result treated
                // as failure.
                int i = (int)(Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt }));
                if (i == -1)
                {
                    MessageBox.Show("保存不成功，请检查您输入的数据！", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    dt.AcceptChanges();
                    _isSave = true;
                    // A successful save also clears the sheet-changed flag.
                    _isSheetChanged = false;
                }
                #endregion

            }
            catch (Exception e)
            {
                MessageBox.Show("保存不成功，原因是：\n\r" + e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 首次保存
        /// </summary>
        public virtual void FirstSave()
        {
            // Shows the generic save dialog for BIZ_CDR_PRJMODE with Code, PRJSORT and Mode shown,
            // and VIEWDLL and VIEWCLASS, the class the data managers (116, 052) open the template's
            // data in. The hidden values supply a new GUID ID, the current user and local site, SCSV 0, and
            // the current sheet IDs and formulas. On OK, the new record ID becomes cureentID and
            // the template counts as saved; otherwise both stay unchanged.
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.IsRunDialog = true;
            dlg.TableName = "BIZ_CDR_PRJMODE";
            StringCollection col = new StringCollection();
            col.AddRange(new string[] { "Code", "PRJSORT", "Mode", "VIEWDLL", "VIEWCLASS" });
            dlg.DisplayColumns = col;

            #region 生成需要传递的数据
            Hashtable htPostData = new Hashtable();
            htPostData.Add("ID", System.Guid.NewGuid().ToString());
            htPostData.Add("SCUS", ClientLoginInfos.ClientLoginInfo.UserName);
            htPostData.Add("SCST", BizCommon.GetLocalSite());
            htPostData.Add("SCSV", 0);
            htPostData.Add("SHEETID", GetSheetsID());
            htPostData.Add("CROSHSFML", GetFormular());
            dlg.NotDispColNameAndValue = htPostData; 
            #endregion
             

            #region PRJSORT
            DataTable dtPRJSORT = new DataTable();
            dtPRJSORT.Columns.Add("ColName", typeof(string));
            dtPRJSORT.Columns.Add("DislayText", typeof(string));
            dtPRJSORT.Columns.Add("Value", typeof(string));
            DataRow dr = dtPRJSORT.NewRow();
            string dislayText, value;
            // GetPrjSort prefills PRJSORT from the left tree's selection; both values stay empty
            // when no suitable category is selected.
            this.GetPrjSort(out dislayText, out value);
            dr.ItemArray = new string[] { "PRJSORT", dislayText, value };
            dtPRJSORT.Rows.Add(dr);
            #endregion
            #region 显示保存对话框
            if (dlg.ShowDialogEx(dtPRJSORT) == DialogResult.OK)
            {
                cureentID = dlg.SaveOrderByID;
                _isSave = true;
            }
            #endregion

            // Whether or not the dialog was confirmed, the category node is selected again, either
            // the node itself or a template's parent. Clearing SelectedNode and setting it back
            // makes the tree raise its selection events again for that node.
            Selection sel = TreeViewLeft.SelectedNode == null ? null : (Selection)TreeViewLeft.SelectedNode.Tag;
            if (sel != null)
            {
                if (sel.TypeFlag == "@PRJSORT")
                {
                    TreeNode nd = TreeViewLeft.SelectedNode;
                    TreeViewLeft.SelectedNode = null;
                    TreeViewLeft.SelectedNode = nd;
                }
                if (sel.TypeFlag == "@TEMPLET")
                {
                    TreeNode nd = TreeViewLeft.SelectedNode.Parent;
                    TreeViewLeft.SelectedNode = null;
                    TreeViewLeft.SelectedNode = nd;
                }
            }
        }
        #region 生成签名公式,如果没有则添加一个新的

        /// <summary>
        /// 生成签名公式,如果没有则添加一个新的
        /// </summary>
        public virtual string GetFormular()
        {
            // Makes sure xmlDoc has a CrossFormulars root, adds every cell formula it does not
            // hold yet through dealSheetFormular, and returns the document as text. It returns
            // null only when creating the empty document fails.
            if (!(xmlDoc != null && xmlDoc.DocumentElement != null && xmlDoc.HasChildNodes))
            {

                string xmlString;
                try
                {
                    xmlString = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
                    xmlString += "<CrossFormulars></CrossFormulars>";
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(xmlString);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                    return null;
                }
            }
            dealSheetFormular();
            return XmlDoc.InnerXml;
        }
        /// <summary>
        /// Scans every cell of every tab. A cell that has a formula but no entry for its sheet ID,
        /// row and column gets one appended, so formulas typed straight into cells are saved too.
        /// Existing entries are never overwritten, and clearing a cell does not remove its entry;
        /// placeholder tabs have no cell formulas, so their stored entries are kept as they are.
        /// </summary>
        public virtual void dealSheetFormular()
        {
            foreach (SheetView sheet in Cell.Cell.Sheets)
            {
                string sheetId = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                for (int row = 0; row < sheet.RowCount; row++)
                {
                    for (int col = 0; col < sheet.ColumnCount; col++)
                    {
                        if (string.IsNullOrEmpty(sheet.Cells[row, col].Formula)) continue;
                        if (string.IsNullOrEmpty(CrossFormular.GetCFormular(xmlDoc, sheetId, row.ToString(), col.ToString())))
                        {
                            CrossFormular.AppendCFormular(xmlDoc, sheetId, row, col, sheet.Cells[row, col].Formula);
                        }
                    }
                }
            }
        }
        #endregion 生成签名公式,如果没有则添加一个新的
        #region 得到选中模版的ProjectSort,以此保存模版时保存在相应的树节点之下

        /// <summary>
        /// 得到选中模版的ProjectSort,以此保存模版时保存在相应的树节点之下
        /// </summary>
        private void GetPrjSort(out string displayText, out string value)
        {
            // Finds the project category for a new template from the left tree's selection, trying
            // in turn a top node's first grandchild, a site node's first child, the category node
            // itself, or a template's parent. A candidate counts only if it is tagged @PRJSORT
            // with a non-empty Code. For example, selecting a template under category X yields X's
            // text and code.
            displayText = "";
            value = "";
            TreeNode node = TreeViewLeft.SelectedNode;
            if (node == null) return;
            Selection sel = node.Tag as Selection;
            if (sel == null) return;
            if (sel.TypeFlag == "@TOPNODE")
            {
                if (node.Nodes.Count > 0)
                {
                    node = node.Nodes[0];
                    if (node.Nodes.Count > 0)
                    {
                        node = node.Nodes[0];
                        sel = node.Tag as Selection;
                        if (sel != null && sel.TypeFlag == "@PRJSORT" && sel.Code.Length > 0)
                        {
                            displayText = node.Text;
                            value = sel.Code;
                        }
                    }
                }
            }
            // The checks run one after another on the node and sel as they now stand, so after
            // descending from @TOPNODE to a @PRJSORT node, the @PRJSORT check below sets the same
            // values again.
            if (sel.TypeFlag == "@USERSITE")
            {
                if (node.Nodes.Count > 0)
                {
                    node = node.Nodes[0];
                    sel = node.Tag as Selection;
                    if (sel != null && sel.TypeFlag == "@PRJSORT" && sel.Code.Length > 0)
                    {
                        displayText = node.Text;
                        value = sel.Code;
                    }
                }
            }
            if (sel.TypeFlag == "@PRJSORT")
            {
                if (sel != null && sel.Code.Length > 0)
                {
                    displayText = node.Text;
                    value = sel.Code;
                }
            }

            if (sel.TypeFlag == "@TEMPLET")
            {
                node = node.Parent;
                sel = node.Tag as Selection;
                if (sel != null && sel.TypeFlag == "@PRJSORT" && sel.Code.Length > 0)
                {
                    displayText = node.Text;
                    value = sel.Code;
                }
            }
        }
        #endregion 得到选中模版的ProjectSort,以此保存模版时保存在相应的树节点之下
        #region 得到单据相应的sheet的ID

        /// <summary>
        /// 得到单据相应的sheet的ID
        /// </summary>
        public virtual string GetSheetsID()
        {
            // Joins each tab's @SheetID in tab order with '|' and puts no separator after the
            // last; tabs with IDs a, b and c give a|b|c, the format that GetSheetNames splits. An
            // empty ID trips the assert only in debug builds.
            StringBuilder IDs = new StringBuilder();
            int n = 0;
            foreach (SheetView it in Cell.Cell.Sheets)
            {
                string sheetId = cellUtility.GetSheetTagItemContent(it, 0, 0, "@SheetID");

                System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(sheetId), "SheeID为空", "SheetName为:" + it.SheetName);


                IDs.Append(sheetId);
                if (n < Cell.Cell.Sheets.Count - 1)
                {
                    IDs.Append("|");
                }
                n++;
            }
            return IDs.ToString();
        }

        #endregion 得到单据相应的sheet的ID
        #endregion 保存


        #region 单据新建
        /// <summary>
        /// 工具栏新建按钮的事件
        /// </summary>
        public override void ToolBarNewMethod()
        {
            // After the save prompt, empties the control, starts a new document, and clears
            // cureentID and dtSheetNames so the next save goes through FirstSave.
            DialogResult flag = AlterSave();
            if (flag == DialogResult.Cancel)
            {
                return;
            }
            Cell.Visible = false;
            Cell.Cell.ActiveSheetChanged -= new EventHandler(Cell_ActiveSheetChanged);
            Cell.Cell.Sheets.Clear();
            Cell.Visible = true;
            Cell.New();


            cureentID = null;
            dtSheetNames = null;
        }

        #endregion 单据新建

        #region 控制右击菜单的有效性
        private void LeftcontextMenu_Opening(object sender, CancelEventArgs e)
        {
            ClickNode = TreeViewLeft.GetNodeAt(TreeViewLeft.PointToClient(MousePosition));
            if (ClickNode == null)
            {
                e.Cancel = true;
            }
            if (ClickNode != null)
            {
                TreeViewLeft.SelectedNode = ClickNode;
                Selection sel = ClickNode.Tag as Selection;
                if (sel == null || sel.TypeFlag != "@TEMPLET" || ClickNode.Nodes.Count > 0)
                {
                    DeleteMenuItem.Enabled = false;
                    RenameMenuItem.Enabled = false;
                }
                else
                {
                    DeleteMenuItem.Enabled = true;
                    RenameMenuItem.Enabled = true;
                }
            }
        }
        #endregion 控制右击菜单的有效性
        #region 刷新
        /// <summary>
        /// Reloads the whole left tree with templates shown; top nodes and untagged nodes are
        /// ignored.
        /// </summary>
        private void RefeshMenuItem_Click(object sender, EventArgs e)
        {
            if (ClickNode == null) return;
            Selection sel = ClickNode.Tag as Selection;
            if (sel == null) return;
            if (sel.TypeFlag == "@TOPNODE") return;
            BizTrees trees = new BizTrees();
            trees.IsDispTemplet = true;
            trees.Refresh(TreeViewLeft);
        }

        #endregion 刷新
        #region 删除
        /// <summary>
        /// Deletes a template record only after confirmation. The record is read through the
        /// service, and the query runs once more if nothing comes back; if the record is already
        /// gone, the node is only removed from the tree.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确实要把此节点删除吗？", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (ClickNode == null) return;
            Selection sel = ClickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@TEMPLET" || ClickNode.Nodes.Count > 0) return;
            string strSql = "select ID from BIZ_CDR_PRJMODE where ID='" + (sel.ID == null ? null : sel.ID.Replace("'", "''")) + "'";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                strSql = "select ID from BIZ_CDR_PRJMODE where ID='" + (sel.ID == null ? null : sel.ID.Replace("'", "''")) + "'";
                dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            }
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                ClickNode.Remove();
                return;
            }
            // DataRow.Delete marks the row as deleted, and Update then removes that record; -1
            // means failure and the node stays in the tree.
            dt.Rows[0].Delete();

            int i = (int)(Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt }));
            if (i == -1)
            {
                MessageBox.Show("删除不成功！", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                ClickNode.Remove();
                dt.AcceptChanges();
            }
        }
        #endregion 删除
        #region 新建

        public virtual void FileOpen_Click(object sender, EventArgs e)
        {

        }

        #endregion 新建
        #region 重命名
        /// <summary>
        /// Opens the save dialog for BIZ_CDR_PRJMODE with only Mode shown and prefilled with the
        /// node text, bound to the existing record through SaveOrderByID. ClickNode comes from
        /// LeftcontextMenu_Opening.
        /// </summary>
        private void RenameMenuItem_Click(object sender, EventArgs e)
        {
            Selection sel = ClickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@TEMPLET") return;
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.IsRunDialog = true;
            dlg.TableName = "BIZ_CDR_PRJMODE";
            StringCollection col = new StringCollection();
            col.AddRange(new string[] { "Mode" });
            dlg.DisplayColumns = col;
            DataTable dt = new DataTable();
            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            DataRow dr = dt.NewRow();

            dr.ItemArray = new string[] { "Mode", ClickNode.Text, ClickNode.Text };
            dt.Rows.Add(dr);
            dlg.SaveOrderByID = sel.ID;
            if (dlg.ShowDialogEx(dt) == DialogResult.OK )
            {
                if (dlg.IsSucessed)
                {
                    // On success the new name is read from the dialog's editorMode control, which
                    // must exist or indexing the empty Find result throws.
                    ClickNode.Text = ((IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit)(dlg.Controls.Find("editorMode", true)[0])).Getvalue().ToString();

                }
            }
        }

        #endregion 重命名
        #region 设定单据控件
        /// <summary>
        /// 设定单据控件
        /// </summary>
        public override void SetAttributeCell()
        {
            // Must run once for each new CellControl, before sheets are loaded, so that tool
            // clicks and tab activation reach this form.
            Cell.ToolItemClicked += new CellControl.ToolItemClickHandler(Cell_ToolItemClicked);
            Cell.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);
        }

        protected virtual void Cell_ActiveSheetChanged(object sender, EventArgs e)
        {
            
            // Like OpenSheet, only a placeholder (its @SheetID alone) is loaded.
            if (cellUtility.GetSheeTagItems(Cell.Cell.ActiveSheet).Length > 1) return;
            int i = Cell.Cell.ActiveSheetIndex;
            if (i == -1 || dtSheetNames == null) return;
            // The Select finds the positional row again by its own ID, so the first row with that
            // ID is used.
            DataRow[] drs = dtSheetNames.Select("ID ='" + dtSheetNames.Rows[Cell.Cell.ActiveSheetIndex]["ID"].ToString() + "'");
            // Detached while the active tab is replaced, so that a form without a data area is
            // not loaded over and over.
            Cell.Cell.ActiveSheetChanged -= new EventHandler(Cell_ActiveSheetChanged);
            addSheetToTemplet(Cell, i, drs[0]["ID"].ToString(), drs[0]["MODE"].ToString());
            Cell.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);
            SetFormula(Cell.Cell.ActiveSheet, cureentID, ref xmlDoc);
        }

        #endregion 设定单据控件

        /// <summary>
        /// Returns None without asking when nothing is unsaved. Otherwise it returns the user's
        /// Yes, No or Cancel, and on Yes it runs ToolBarSaveMethod before returning; a failed or
        /// cancelled save returns Cancel.
        /// </summary>
        protected DialogResult AlterSave()
        {
            if (!_isSave)
            {
                DialogResult flage;
                flage = MessageBox.Show("是否保存对当前文档的更改？", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (flage == DialogResult.Yes)
                {
                    ToolBarSaveMethod();
                    if (!_isSave) return DialogResult.Cancel;
                }
                return flage;
            }
            return DialogResult.None;
        }

        #region 窗口关闭前确认
        /// <summary>
        /// Cancel at the save prompt keeps the window open; Yes saves and closes, No closes without
        /// saving.
        /// </summary>
        private void MultiTempletBasicForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult flag= AlterSave();
            if (flag == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }
        #endregion 窗口关闭前确认

    }
}
