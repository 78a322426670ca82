/*
 * Hosts a FarPoint spreadsheet control in a panel, with a pair of tree views docked on the left,
 * and lets a designer mark cells through a context menu. Each marking is a tag item stored on the
 * sheet through cellUtility, keyed by row, column and a type string such as "@DataZone". OnLoad
 * calls LoadUI, and LoadDockBase must run first because it creates Cell, which nearly every other
 * member dereferences. Menu and toolbar commands carry tag strings that MenuOrButton_Click passes
 * to Excute, while the cell copy, cut and paste buttons move a value together with its tag items
 * through the private clipboardData table. Edits clear _isSave and cell changes set
 * _isSheetChanged, which Cell_ActiveSheetChanging checks before it calls SaveSheet to write the
 * sheet back through the service.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;

using IS.VELVETO.WinUI.Docking;

using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.CellDialogs.ZhanYB;
using Cyroto.Client.BizUIS;

using Cyroto.Common.Encoder;
using Cyroto.Common.BizCommon;
using Cyroto.Common.Split;
using SheetDesign.Dialog;

using FarPoint.Win.Spread;

using System.IO;
using SpecialTimeCell = Cyroto.Projects.RailwayCell.SpecialTimeCell;

namespace SheetDesign {
    /// <summary>
    /// Base design window: subclasses must override ToolBarSaveMethod and ToolBarNewMethod, which
    /// throw here, and can fill the empty virtual hooks such as SetPagesText, InitializeTreeView,
    /// SetAttributeCell and the spreadsheet event handlers.
    /// </summary>
    public class LayoutBase : Cyroto.Client.BizUI.UIBase.DockBase {

        /// <summary>
        /// Any exception from InitializeComponent is discarded, so construction completes with
        /// whatever controls were created before the failure.
        /// </summary>
        public LayoutBase() {
            try {
                InitializeComponent();
            } catch {

            }
        }

        #region 属性
        /// <summary>
        /// Both caption properties write straight through to the tab page Text, and SetPagesText,
        /// called from LoadUI, is the hook where subclasses set them.
        /// </summary>
        public string LeftPageCaption {
            get { return TabPageLeft.Text; }
            set { TabPageLeft.Text = value; }
        }

        public string RightPageCation {
            get { return TabPageRight.Text; }
            set { TabPageRight.Text = value; }
        }

        /// <summary>
        /// Holds a tree node for subclasses; this class only stores and returns it.
        /// </summary>
        public TreeNode ClickNode {
            get { return clickNode; }
            set { clickNode = value; }
        }

        /// <summary>
        /// Rebuilt from the active sheet's Tag string each time the context menu opens in
        /// EnableItem, and used only there.
        /// </summary>
        DesignTager Tages;

        //活动表单的表格标记
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DesignTager ActiveSheetTage {
            // Any exception, for instance when Cell has not been created yet, makes the getter
            // return null instead of throwing.
            get {
                try {
                    return cellUtility.GetSheetTag(this.Cell.Cell.ActiveSheet);
                } catch {
                    return null;
                }
            }
            set {
                // The cast to object forces a reference null check that bypasses any == overload
                // on DesignTager; a null value is ignored, so this setter never clears an existing
                // sheet tag.
                if ((object)value != null) {
                    cellUtility.SetSheetTag(this.Cell.Cell.ActiveSheet, value);
                }
            }
        }

        /// <summary>
        /// Internal clipboard for the cell copy, cut and paste buttons, separate from the system
        /// clipboard; it is null until the first cell copy or cut and then holds the keys "value"
        /// and "Tag" (a TagerStruct array), replaced on every copy or cut.
        /// </summary>
        private Hashtable clipboardData;

        public Hashtable ClipBoardData {
            get { return clipboardData; }
        }

        private CellControl _Cell;
        /// <summary>
        /// Null until LoadDockBase creates the CellControl, so handlers that use Cell.Cell or
        /// CellActiveSheet fail if called before the window has loaded.
        /// </summary>
        public virtual CellControl Cell {
            get { return _Cell; }
            set { _Cell = value; }
        }
        #endregion

        /// <summary>
        /// Designer layout: only the left tab page is added to tabControl here, while the right
        /// page is built but added later by LoadTabControl; the context menu items are wired to
        /// their handlers, and SetCellContextMenu later appends more entries to the same menu.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.TabPageLeft = new System.Windows.Forms.TabPage();
            this.TreeViewLeft = new System.Windows.Forms.TreeView();
            this.TabPageRight = new System.Windows.Forms.TabPage();
            this.TreeViewRight = new System.Windows.Forms.TreeView();
            this.panelCell = new System.Windows.Forms.Panel();
            this.CellcontextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteTageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddFormularMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteFormularMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.AddDataZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteDataZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.AddImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.AddSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.AddChartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteChartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.AddSubScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteSubScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.AddExpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteExpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.containerControl.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.TabPageLeft.SuspendLayout();
            this.TabPageRight.SuspendLayout();
            this.CellcontextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.panelCell);
            this.containerControl.Controls.Add(this.tabControl);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Controls.Add(this.TabPageLeft);
            this.tabControl.Location = new System.Drawing.Point(12, 14);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(235, 325);
            this.tabControl.TabIndex = 4;
            // 
            // TabPageLeft
            // 
            this.TabPageLeft.Controls.Add(this.TreeViewLeft);
            this.TabPageLeft.Location = new System.Drawing.Point(4, 4);
            this.TabPageLeft.Name = "TabPageLeft";
            this.TabPageLeft.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageLeft.Size = new System.Drawing.Size(227, 300);
            this.TabPageLeft.TabIndex = 0;
            this.TabPageLeft.Text = "已设计列表";
            this.TabPageLeft.UseVisualStyleBackColor = true;
            // 
            // TreeViewLeft
            // 
            this.TreeViewLeft.HideSelection = false;
            this.TreeViewLeft.Location = new System.Drawing.Point(29, 86);
            this.TreeViewLeft.Name = "TreeViewLeft";
            this.TreeViewLeft.Size = new System.Drawing.Size(121, 97);
            this.TreeViewLeft.TabIndex = 0;
            // 
            // TabPageRight
            // 
            this.TabPageRight.Controls.Add(this.TreeViewRight);
            this.TabPageRight.Location = new System.Drawing.Point(4, 4);
            this.TabPageRight.Name = "TabPageRight";
            this.TabPageRight.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageRight.Size = new System.Drawing.Size(227, 300);
            this.TabPageRight.TabIndex = 1;
            this.TabPageRight.Text = "设计";
            this.TabPageRight.UseVisualStyleBackColor = true;
            // 
            // TreeViewRight
            // 
            this.TreeViewRight.HideSelection = false;
            this.TreeViewRight.Location = new System.Drawing.Point(27, 101);
            this.TreeViewRight.Name = "TreeViewRight";
            this.TreeViewRight.Size = new System.Drawing.Size(124, 97);
            this.TreeViewRight.TabIndex = 0;
            // 
            // panelCell
            // 
            this.panelCell.Location = new System.Drawing.Point(306, 101);
            this.panelCell.Name = "panelCell";
            this.panelCell.Size = new System.Drawing.Size(200, 100);
            this.panelCell.TabIndex = 5;
            // 
            // CellcontextMenu
            // 
            this.CellcontextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.DeleteTageMenuItem,
                this.toolStripSeparator1,
                this.AddFormularMenuItem,
                this.DeleteFormularMenuItem,
                this.toolStripSeparator2,
                this.AddDataZoneMenuItem,
                this.DeleteDataZoneMenuItem,
                this.toolStripSeparator3,
                this.AddImageMenuItem,
                this.DeleteImageMenuItem,
                this.toolStripSeparator4,
                this.AddSignMenuItem,
                this.DeleteSignMenuItem,
                this.toolStripSeparator5,
                this.AddChartMenuItem,
                this.DeleteChartMenuItem,
                this.toolStripSeparator6,
                this.AddSubScriptMenuItem,
                this.DeleteSubScriptMenuItem,
                this.toolStripSeparator7,
                this.AddExpMenuItem,
                this.DeleteExpMenuItem,
                this.toolStripSeparator8,
                this.DeleteAllMenuItem});
            this.CellcontextMenu.Name = "CellcontextMenu";
            this.CellcontextMenu.Size = new System.Drawing.Size(161, 426);
            this.CellcontextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.CellcontextMenu_Opening);
            // 
            // DeleteTageMenuItem
            // 
            this.DeleteTageMenuItem.Name = "DeleteTageMenuItem";
            this.DeleteTageMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteTageMenuItem.Text = "删除表列标记(&T)";
            this.DeleteTageMenuItem.Click += new System.EventHandler(this.DeleteTageMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // AddFormularMenuItem
            // 
            this.AddFormularMenuItem.Name = "AddFormularMenuItem";
            this.AddFormularMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddFormularMenuItem.Text = "添加公式(&F)";
            this.AddFormularMenuItem.Click += new System.EventHandler(this.AddFormularMenuItem_Click);
            // 
            // DeleteFormularMenuItem
            // 
            this.DeleteFormularMenuItem.Name = "DeleteFormularMenuItem";
            this.DeleteFormularMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteFormularMenuItem.Text = "删除公式(&O)";
            this.DeleteFormularMenuItem.Click += new System.EventHandler(this.DeleteFormularMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(157, 6);
            // 
            // AddDataZoneMenuItem
            // 
            this.AddDataZoneMenuItem.Name = "AddDataZoneMenuItem";
            this.AddDataZoneMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddDataZoneMenuItem.Text = "设置数据区(&D)";
            this.AddDataZoneMenuItem.Click += new System.EventHandler(this.AddDataZoneMenuItem_Click);
            // 
            // DeleteDataZoneMenuItem
            // 
            this.DeleteDataZoneMenuItem.Name = "DeleteDataZoneMenuItem";
            this.DeleteDataZoneMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteDataZoneMenuItem.Text = "删除数据区(&A)";
            this.DeleteDataZoneMenuItem.Click += new System.EventHandler(this.DeleteDataZoneMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(157, 6);
            // 
            // AddImageMenuItem
            // 
            this.AddImageMenuItem.Name = "AddImageMenuItem";
            this.AddImageMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddImageMenuItem.Text = "设置图像区(&I)";
            this.AddImageMenuItem.Click += new System.EventHandler(this.AddImageMenuItem_Click);
            // 
            // DeleteImageMenuItem
            // 
            this.DeleteImageMenuItem.Name = "DeleteImageMenuItem";
            this.DeleteImageMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteImageMenuItem.Text = "删除图像区(&M)";
            this.DeleteImageMenuItem.Click += new System.EventHandler(this.DeleteImageMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // AddSignMenuItem
            // 
            this.AddSignMenuItem.Name = "AddSignMenuItem";
            this.AddSignMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddSignMenuItem.Text = "设置签名区(&S)";
            this.AddSignMenuItem.Click += new System.EventHandler(this.AddSignMenuItem_Click);
            // 
            // DeleteSignMenuItem
            // 
            this.DeleteSignMenuItem.Name = "DeleteSignMenuItem";
            this.DeleteSignMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteSignMenuItem.Text = "删除签名区(&N)";
            this.DeleteSignMenuItem.Click += new System.EventHandler(this.DeleteSignMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
            // 
            // AddChartMenuItem
            // 
            this.AddChartMenuItem.Name = "AddChartMenuItem";
            this.AddChartMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddChartMenuItem.Text = "设置图表区(&C)";
            this.AddChartMenuItem.Click += new System.EventHandler(this.AddChartMenuItem_Click);
            // 
            // DeleteChartMenuItem
            // 
            this.DeleteChartMenuItem.Name = "DeleteChartMenuItem";
            this.DeleteChartMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteChartMenuItem.Text = "删除图表区(&H)";
            this.DeleteChartMenuItem.Click += new System.EventHandler(this.DeleteChartMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(157, 6);
            // 
            // AddSubScriptMenuItem
            // 
            this.AddSubScriptMenuItem.Name = "AddSubScriptMenuItem";
            this.AddSubScriptMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddSubScriptMenuItem.Text = "设计上下标(&U)";
            this.AddSubScriptMenuItem.Click += new System.EventHandler(this.AddSubScriptMenuItem_Click);
            // 
            // DeleteSubScriptMenuItem
            // 
            this.DeleteSubScriptMenuItem.Name = "DeleteSubScriptMenuItem";
            this.DeleteSubScriptMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteSubScriptMenuItem.Text = "删除上下标(&C)";
            this.DeleteSubScriptMenuItem.Click += new System.EventHandler(this.DeleteSubScriptMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(157, 6);
            // 
            // AddExpMenuItem
            // 
            this.AddExpMenuItem.Name = "AddExpMenuItem";
            this.AddExpMenuItem.Size = new System.Drawing.Size(160, 22);
            this.AddExpMenuItem.Text = "设置参照(&E)";
            this.AddExpMenuItem.Click += new System.EventHandler(this.AddExpMenuItem_Click);
            // 
            // DeleteExpMenuItem
            // 
            this.DeleteExpMenuItem.Name = "DeleteExpMenuItem";
            this.DeleteExpMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteExpMenuItem.Text = "删除参照(X)";
            this.DeleteExpMenuItem.Click += new System.EventHandler(this.DeleteExpMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(157, 6);
            // 
            // DeleteAllMenuItem
            // 
            this.DeleteAllMenuItem.Name = "DeleteAllMenuItem";
            this.DeleteAllMenuItem.Size = new System.Drawing.Size(160, 22);
            this.DeleteAllMenuItem.Text = "删除所有定义(&L)";
            this.DeleteAllMenuItem.Click += new System.EventHandler(this.DeleteAllMenuItem_Click);
            // 
            // LayoutBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.Name = "LayoutBase";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.containerControl.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.TabPageLeft.ResumeLayout(false);
            this.TabPageRight.ResumeLayout(false);
            this.CellcontextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public override void Start(object[] args) {
            try {
                // Exceptions from the base Start go only to debug output and are not shown to the
                // user.
                base.Start(args);
            } catch (Exception ee) {
                Debug.WriteLine(ee);
            }
        }

        #region 以下为扩展功能
        protected override void OnLoad(EventArgs e) {
            try {
                // LoadUI runs before base.OnLoad so the controls exist before Load event
                // subscribers run; if LoadUI throws, the full exception text is shown and
                // base.OnLoad is skipped, so Load handlers do not run.
                this.LoadUI();
                base.OnLoad(e);
            } catch (Exception ee) {
                MessageBox.Show(ee.ToString());
            }
        }

        /// <summary>
        /// Order matters: LoadDockBase creates Cell and attaches CellcontextMenu to it, LoadTree
        /// fills the tab pages before LoadTabControl adds the right page, and SetCellContextMenu
        /// appends to the menu created in InitializeComponent.
        /// </summary>
        public virtual void LoadUI() {
            this.LoadDockBase();
            this.LoadMainMenu();
            this.LoadToolBar();
            this.LoadTree();
            this.LoadTabControl();
            this.SetPagesText();
            this.SetCellContextMenu();
        }

        /// <summary>
        /// Created in InitializeComponent, extended by SetCellContextMenu and assigned to the
        /// spreadsheet in LoadDockBase; its Opening event refreshes item states through EnableItem.
        /// </summary>
        protected ContextMenuStrip CellcontextMenu;

        /// <summary>
        /// Appends, after the designer items, a separator, the sheet-wide super action add and
        /// delete entries, another separator and the special-cell submenu; each call appends again,
        /// since the separators and submenu are added unconditionally.
        /// </summary>
        public virtual void SetCellContextMenu() {
            ToolStripSeparator toolStripSeparator9 = new ToolStripSeparator();
            CellcontextMenu.Items.Add(toolStripSeparator9);

            ToolStripMenuItem item = new ToolStripMenuItem("设置超级动作");
            // The super action entries act on a single sheet-level "@SuperAction" tag item, not on
            // the selected cells.
            if (!CellcontextMenu.Items.ContainsKey("设置超级动作"))
                CellcontextMenu.Items.Add(item);
            item.Click += new EventHandler(this.Item_Click);

            ToolStripMenuItem item1 = new ToolStripMenuItem("删除超级动作");
            if (!CellcontextMenu.Items.ContainsKey("删除超级动作"))
                CellcontextMenu.Items.Add(item1);
            item1.Click += new EventHandler(this.Item1_Click);

            toolStripSeparator9 = new ToolStripSeparator();
            CellcontextMenu.Items.Add(toolStripSeparator9);

            // Submenu for special cells: a time-format cell, a drop-down list cell, and an entry
            // that removes the special definitions.
            ToolStripMenuItem itemx = new ToolStripMenuItem("特殊单元格(&S)");
            CellcontextMenu.Items.Add(itemx);

            ToolStripMenuItem itemx2 = new ToolStripMenuItem("特殊时间单元格(&T)");
            itemx.DropDownItems.Add(itemx2);
            // The time entry is wired to itemx_Click, the drop-down entry to itemx1_Click and the
            // delete entry to itemx2_Click, so each handler suffix runs one behind its item
            // variable name.
            itemx2.Click += new EventHandler(this.itemx_Click);

            ToolStripMenuItem itemx3 = new ToolStripMenuItem("特殊下拉单元格(&L)");
            itemx.DropDownItems.Add(itemx3);
            itemx3.Click += new EventHandler(this.itemx1_Click);

            ToolStripMenuItem itemx4 = new ToolStripMenuItem("删除特殊定义(&D)");
            itemx.DropDownItems.Add(itemx4);
            itemx4.Click += new EventHandler(this.itemx2_Click);
        }

        void itemx2_Click(object sender, EventArgs e) {
            this.DeleteSpecialCell();
        }

        /// <summary>
        /// Removes the special time and drop-down tag items of each selected cell, leaving other
        /// marks in place, then resets the selection's cell type to the default.
        /// </summary>
        public virtual void DeleteSpecialCell() {
            // SelectionRange gives the top-left row and column plus counts; for a 2x2 selection at
            // row 2, column 3 the loop visits (2,3), (2,4), (3,3) and (3,4).
            for (int i = 0; i < this.Cell.SelectionRange.RowCount; i++) {
                for (int j = 0; j < this.Cell.SelectionRange.ColumnCount; j++) {

                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, this.Cell.SelectionRange.Row + i, this.Cell.SelectionRange.Column + j, "@SPECIALTIMECELL");
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, this.Cell.SelectionRange.Row + i, this.Cell.SelectionRange.Column + j, "@SPECIALDOWNLISTCELL");
                }
            }
            this.Cell.SelectionCells.CellType = null;
        }

        void itemx1_Click(object sender, EventArgs e) {
            this.SetDownListCell();
        }

        public virtual void SetDownListCell() {
            string TagCell = "@SPECIALDOWNLISTCELL";
            DownListDialog dialog = new DownListDialog();
            string TagValues = cellUtility.GetSheetTagItemContent(Cell.CellActiveSheet, this.Cell.CellActiveSheet.ActiveRowIndex, this.Cell.CellActiveSheet.ActiveColumnIndex, TagCell);
            // An empty result is treated as no existing list, so the dialog then opens with no
            // items.
            if (TagValues != "") {
                string[] TagValueList = Spliter.SplitString(TagValues, "\r\n");
                dialog.Values = TagValueList;
                // The active cell's current text is passed as the preselected value when the cell
                // already has a list.
                if (this.Cell.CellActiveSheet.ActiveCell.Text != null) {
                    dialog.Value = this.Cell.CellActiveSheet.ActiveCell.Text;
                }
            }
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK) {
                dialog.Dispose();
                return;
            }
            string[] valuelist = dialog.Values;
            dialog.Dispose();
            string tagvalue = "";
            // Joins the items with CRLF after each one; the trailing separator is removed below.
            for (int i = 0; i < valuelist.Length; i++) {
                tagvalue += valuelist[i] + "\r\n";
            }
            // TrimEnd treats "\r\n" as a set of characters and strips every trailing CR or LF:
            // ["A","B"] becomes "A\r\nB\r\n" and then "A\r\nB", while ["A",""] becomes "A\r\n\r\n"
            // and then "A", dropping the empty last item.
            tagvalue = tagvalue.TrimEnd("\r\n".ToCharArray());

            for (int i = 0; i < Cell.SelectionRange.RowCount; i++) {
                for (int j = 0; j < Cell.SelectionRange.ColumnCount; j++) {
                    cellUtility.AddSheetTagItem(Cell.CellActiveSheet, Cell.SelectionRange.Row + i, Cell.SelectionRange.Column + j, TagCell, tagvalue);
                }
            }

            // The cell type gives the immediate drop-down, while the tag written above is what
            // SetSpecialCells reads to recreate this cell type on a sheet.
            SpecialComboBoxCellType type = new SpecialComboBoxCellType();
            type.Items = valuelist;
            this.Cell.SelectionCells.CellType = type;
        }

        void itemx_Click(object sender, EventArgs e) {
            this.SetTimeCell();
        }

        /// <summary>
        /// Keys, Values and Samples are parallel 15-element arrays, so index i in each describes
        /// the same format: a display pattern, the format name stored in the tag and used as
        /// FormatString, and an example; all three must keep the same length and order, and
        /// BindData runs only after all three are set.
        /// </summary>
        public virtual void SetTimeCell() {
            SpecialTimeCell dialog = new SpecialTimeCell();
            dialog.Keys = new String[15]{"[年]-[月]-[日]","[年]年[月]月[日]日", 
            "[年]-[月]-[日] [小时]:[分钟]:[秒]","[年]年[月]月[日] [小时]点[分钟]分[秒]秒",
            "[年]-[月]-[日]日 [小时]:[分钟]","[年]年[月]月[日]日 [小时]点[分钟]分","[年].[月].[日]","[年].[月].[日] [小时]:[分钟]", 
			"[小时]:[分钟]:[秒]","[小时]点[分钟]分[秒]秒","[小时]:[分钟]","[小时]点[分钟]分", 
			"[小时]小时[分钟]分","[小时]小时[分钟]分[秒]秒","[分钟]分[秒]秒", };

            dialog.Values = new String[15]{"ShortDate","LongDate", 
			"ShortDateTime","LongDateTime",
			"ShortDateTimeNoSecond","LongDateTimeNoSecond","ShortDateDot","LongDateTimeDotNoSecond", 
			"OnlyTime","LongOnlyTime","OnlyTimeNoSecond","LongOnlyTimeNoSecond", 
			 "LongOnlyTimeSpan","LongOnlyTimeSpanWithSecond","LongOnlyTimeSpanNoHour", };

            dialog.Samples = new String[15]{"2008-1-1","2008年1月1日", 
			"2008-1-1 1:1:1","2008年1月1日 1点1分1秒",
			"2008-1-1 1:1","2008年1月1日 1点1分","2008.1.1","2008.1.1 1:1", 
			"1:1:1","1点1分1秒","1:1","1点1分", 
			 "1小时1分","1小时1分1秒［如果小时为0，则1分1秒］","100分1秒［把小数转转为分钟］"};
            dialog.BindData();

            // Only the active cell's existing "@SPECIALTIMECELL" value prefills the dialog; an
            // empty result is treated as no existing format.
            string TagValues = cellUtility.GetSheetTagItemContent(Cell.CellActiveSheet, this.Cell.CellActiveSheet.ActiveRowIndex, this.Cell.CellActiveSheet.ActiveColumnIndex, "@SPECIALTIMECELL");
            if (TagValues != "") {
                dialog.Value = TagValues;
            }


            dialog.ShowDialog();

            if (dialog.DialogResult != DialogResult.OK) {
                dialog.Dispose();
                return;
            }

            // On OK every selected cell gets the chosen format name, for example "ShortDate", as
            // its tag content, overwriting any earlier value.
            for (int i = 0; i < Cell.SelectionRange.RowCount; i++) {
                for (int j = 0; j < Cell.SelectionRange.ColumnCount; j++) {
                    cellUtility.AddSheetTagItem(Cell.CellActiveSheet, Cell.SelectionRange.Row + i, Cell.SelectionRange.Column + j, "@SPECIALTIMECELL", dialog.Value);
                }
            }

            SpecialTimeCellType timeCellType = new SpecialTimeCellType();
            // The same format name that was stored in the tags becomes the cell type's
            // FormatString, so a sheet rebuilt by SetSpecialCells gets an identical type.
            timeCellType.FormatString = dialog.Value;
            this.Cell.SelectionCells.CellType = timeCellType;
            dialog.Dispose();

        }

        /// <summary>
        /// Rebuilds the special cell types from the stored tags, time cells first and drop-down
        /// cells second, so a cell that carries both tags ends up with the drop-down type because
        /// the later assignment wins.
        /// </summary>
        public virtual void SetSpecialCells(SheetView sheet) {
            SetSpecialCells(sheet, "@SPECIALTIMECELL");
            SetSpecialCells(sheet, "@SPECIALDOWNLISTCELL");
        }

        /// <summary>
        /// Same work as the instance overload, for callers that have a sheet but no window
        /// instance.
        /// </summary>
        public static void SetSpecialCellsStatic(SheetView sheet) {
            SetSpecialCells(sheet, "@SPECIALTIMECELL");
            SetSpecialCells(sheet, "@SPECIALDOWNLISTCELL");
        }

        public static void SetSpecialCells(SheetView sheet, string Tager) {
            TagerStruct[] tags = cellUtility.GetSheeTagItems(sheet, Tager);
            for (int i = 0; i < tags.Length; i++) {
                // Tags with empty content are skipped, so their cells keep whatever cell type they
                // already have.
                if (tags[i].Content == "") {
                    continue;
                }
                // X is used as the row and Y as the column index into sheet.Cells.
                int x = tags[i].X;
                int y = tags[i].Y;
                string Content = tags[i].Content;

                if ((Tager == "@SPECIALTIMECELL")) {
                    SpecialTimeCellType cellType = new SpecialTimeCellType();
                    cellType.FormatString = Content;
                    sheet.Cells[x, y].CellType = cellType;
                }

                if ((Tager == "@SPECIALDOWNLISTCELL")) {
                    // Splits the CRLF-joined string written by SetDownListCell back into items, so
                    // "A\r\nB" becomes ["A","B"].
                    string[] items = Spliter.SplitString(Content, "\r\n");
                    SpecialComboBoxCellType cellType = new SpecialComboBoxCellType();
                    cellType.Items = items;
                    sheet.Cells[x, y].CellType = cellType;
                }
            }
        }

        /// <summary>
        /// Empty hook that LoadUI calls after the tab pages are in place so subclasses can set the
        /// page captions.
        /// </summary>
        public virtual void SetPagesText() {
        }
        #endregion

        #region 菜单
        /// <summary>
        /// Public so subclasses can add their own entries under the File menu or change the Save
        /// item.
        /// </summary>
        public ToolStripMenuItem FileMenu;
        public ToolStripMenuItem FileSaveAs;
        /// <summary>
        /// 加载工具条菜单
        /// </summary>
        public virtual void LoadMainMenu() {
            // Builds four top-level menus, but only File gets entries here; its Save and Exit
            // items carry the tag strings that MenuOrButton_Click passes to Excute, and
            // MyMenuStrip comes from the base class.
            FileMenu = new ToolStripMenuItem("文件(&F)");
            ToolStripMenuItem EditMenu = new ToolStripMenuItem("编辑(&E)");
            ToolStripMenuItem ToolMenu = new ToolStripMenuItem("工具(&T)");
            ToolStripMenuItem HelpMenu = new ToolStripMenuItem("帮助(&H)");

            // 文件菜单
            FileSaveAs = new ToolStripMenuItem("保存(&S)");
            FileSaveAs.Image = ImgResource.Save;
            FileSaveAs.Tag = "@SaveSM";
            FileSaveAs.Click += new EventHandler(MenuOrButton_Click);
            FileMenu.DropDownItems.Add(FileSaveAs);
            ToolStripMenuItem FileExit = new ToolStripMenuItem("退出(&E)");
            FileExit.Tag = "@ExitSM";
            FileExit.Click += new EventHandler(MenuOrButton_Click);
            FileMenu.DropDownItems.Add(FileExit);

            MyMenuStrip.Items.AddRange(new ToolStripItem[] { this.FileMenu, EditMenu, ToolMenu, HelpMenu });
        }

        protected virtual void MenuOrButton_Click(object sender, EventArgs e) {
            object Tager = null;
            // GetType() is compared exactly, so senders of a type derived from ToolStripButton or
            // ToolStripMenuItem yield no tag and are ignored.
            if (sender.GetType() == typeof(ToolStripButton)) {
                Tager = ((ToolStripButton)sender).Tag;
            }
            if (sender.GetType() == typeof(ToolStripMenuItem)) {
                Tager = ((ToolStripMenuItem)sender).Tag;
            }
            // Items without a Tag, such as the cut, copy and paste buttons, have their own
            // handlers and stop here.
            if (Tager == null) {
                return;
            }
            string TagStr = Tager.ToString();
            Excute(TagStr);
        }

        public virtual void Excute(string Tager) {
            if (Tager == "@SaveSM") {
                this.ToolBarSaveMethod();
            } else if (Tager == "@ExitSM") {
                this.Close();
            } else if (Tager == "@NEWSM") {
                this.ToolBarNewMethod();
            } else {
            }
        }

        protected virtual void Exit_Click(object sender, EventArgs e) {
            this.Close();
        }

        protected virtual void FileSaveTo_Click(object sender, EventArgs e) {
            this.SaveAs();
        }

        /// <summary>
        /// 另存为
        /// </summary>
        protected virtual void SaveAs() {
        }



        private void FileSaveAs_Click(object sender, EventArgs e) {
            this.ToolBarSaveMethod();
        }
        /// <summary>
        /// 保存菜单事件
        /// </summary>
        public virtual void FileSaveAsMethod() {
        }

        private void FileNewMenu_Click(object sender, EventArgs e) {
            this.ToolBarNewMethod();
        }
        #endregion


        #region  工具条
        /// <summary>
        /// Toolbar order: New, Save, separator, value cut/copy/paste on the system clipboard,
        /// separator, cell cut/copy/paste through clipboardData, and Quit; only New, Save and Quit
        /// carry tags and go through Excute.
        /// </summary>
        public virtual void LoadToolBar() {
            ToolStripSeparator t1 = new ToolStripSeparator();
            ToolStripSeparator t2 = new ToolStripSeparator();

            btnNew = new ToolStripButton(StringResource.NewFile, ImgResource.NewFile);
            btnNew.ToolTipText = StringResource.NewFile;
            btnNew.Tag = "@NEWSM";
            btnNew.Click += new EventHandler(MenuOrButton_Click);
            this.MyToolStrip.Items.Add(btnNew);

            btnSave = new ToolStripButton(StringResource.Save, ImgResource.Save);
            btnSave.ToolTipText = StringResource.Save;
            btnSave.Tag = "@SaveSM";
            btnSave.Click += new EventHandler(MenuOrButton_Click);
            this.MyToolStrip.Items.Add(btnSave);

            MyToolStrip.Items.Add(t1);

            btnCut = new ToolStripButton(StringResource.Cut, ImgResource.Cut);
            btnCut.ToolTipText = StringResource.Cut;
            btnCut.Click += new EventHandler(btnCut_Click);
            this.MyToolStrip.Items.Add(btnCut);

            btnCopy = new ToolStripButton(StringResource.Copy, ImgResource.Copy);
            btnCopy.ToolTipText = StringResource.Copy;
            btnCopy.Click += new EventHandler(btnCopy_Click);
            this.MyToolStrip.Items.Add(btnCopy);

            btnPaste = new ToolStripButton(StringResource.Paste, ImgResource.Paste);
            btnPaste.ToolTipText = StringResource.Paste;
            btnPaste.Click += new EventHandler(btnPaste_Click);
            this.MyToolStrip.Items.Add(btnPaste);

            MyToolStrip.Items.Add(t2);

            btnCutCell = new ToolStripButton(StringResource.CutCell, ImgResource.Cut);
            btnCutCell.ToolTipText = StringResource.CutCell;
            btnCutCell.Click += new EventHandler(btnCutCell_Click);
            this.MyToolStrip.Items.Add(btnCutCell);

            btnCopyCell = new ToolStripButton(StringResource.CopyCell, ImgResource.Copy);
            btnCopyCell.ToolTipText = StringResource.CopyCell;
            btnCopyCell.Click += new EventHandler(btnCopyCell_Click);
            this.MyToolStrip.Items.Add(btnCopyCell);

            btnPasteCell = new ToolStripButton(StringResource.PasteCell, ImgResource.Paste);
            btnPasteCell.ToolTipText = StringResource.PasteCell;
            btnPasteCell.Click += new EventHandler(btnPasteCell_Click);
            this.MyToolStrip.Items.Add(btnPasteCell);

            btnQuit = new ToolStripButton(StringResource.Quit, ImgResource.Quit);
            btnQuit.ToolTipText = StringResource.Quit;
            btnQuit.Tag = "@ExitSM";
            btnQuit.Click += new EventHandler(MenuOrButton_Click);
            this.MyToolStrip.Items.Add(btnQuit);
        }

        protected ToolStripButton btnNew;
        protected ToolStripButton btnSave;
        protected ToolStripButton btnCut;
        protected ToolStripButton btnCopy;
        protected ToolStripButton btnPaste;
        protected ToolStripButton btnCutCell;
        protected ToolStripButton btnCopyCell;
        protected ToolStripButton btnPasteCell;
        protected ToolStripButton btnQuit;


        private void btnQuit_Click(object sender, EventArgs e) {
            ToolBarQuitMethod();
        }

        public virtual void ToolBarQuitMethod() {
            this.Close();
        }

        private void btnPaste_Click(object sender, EventArgs e) {
            this.ToolBarPasteMethod();
        }

        /// <summary>
        /// Takes the data in the clipboard's first listed format; when the clipboard reports an
        /// image, the clipboard image is copied into a Bitmap, otherwise the raw
        /// object becomes the active cell's value.
        /// </summary>
        public virtual void ToolBarPasteMethod() {
            IDataObject iData = Clipboard.GetDataObject();
            string[] Formats = iData.GetFormats();
            if (Formats.Length == 0) return;

            object data = iData.GetData(Formats[0]);

            if (Clipboard.ContainsImage()) {
                System.Drawing.Image clip = Clipboard.GetImage();
                // The clipboard image is released in the finally block whether or not the Bitmap
                // constructor throws; the Bitmap keeps its own copy of the pixels.
                Bitmap img;
                try {
                    img = new Bitmap(clip);
                } finally {
                    if (clip != null)
                        clip.Dispose();
                }
                this.Cell.CellActiveSheet.ActiveCell.Value = img;
            } else {
                this.Cell.CellActiveSheet.ActiveCell.Value = data;
            }
        }

        private void btnCopy_Click(object sender, EventArgs e) {
            this.ToolBarCopyMethod();
        }

        /// <summary>
        /// Copies only the active cell's value; when that value is null the system clipboard keeps
        /// its previous content.
        /// </summary>
        public virtual void ToolBarCopyMethod() {
            object oData = this.Cell.CellActiveSheet.ActiveCell.Value;

            if (oData == null) return;
            Clipboard.SetDataObject(oData);
        }

        private void btnCut_Click(object sender, EventArgs e) {
            this.ToolBarCutMethod();
        }

        /// <summary>
        /// Clears the active cell and places its former value on the system clipboard; the cell's
        /// tag items stay on the sheet.
        /// </summary>
        public virtual void ToolBarCutMethod() {
            object oData = this.Cell.CellActiveSheet.ActiveCell.Value;
            this.Cell.CellActiveSheet.ActiveCell.Value = null;
            if (oData == null) return;
            Clipboard.SetDataObject(oData);
        }

        private void btnPasteCell_Click(object sender, EventArgs e) {
            this.ToolBarPasteCellMethod();
        }

        /// <summary>
        /// Does nothing until a cell copy or cut has filled clipboardData; clipboardData is not
        /// cleared afterwards, so the same value and tags can be pasted again and again.
        /// </summary>
        public virtual void ToolBarPasteCellMethod() {
            if (clipboardData == null || clipboardData.Count == 0) return;

            this.Cell.CellActiveSheet.ActiveCell.Value = clipboardData["value"];
            TagerStruct[] tags = clipboardData["Tag"] as TagerStruct[];
            // Each stored tag is re-added at the active cell using only its TypeFlag and Content,
            // so the marks move to the paste target whatever their original coordinates were.
            foreach (TagerStruct tag in tags) {
                cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, this.Cell.CellActiveSheet.ActiveCell.Row.Index, this.Cell.CellActiveSheet.ActiveCell.Column.Index, tag.TypeFlag, tag.Content);
            }
        }

        private void btnCopyCell_Click(object sender, EventArgs e) {
            this.ToolBarCopyCellMethod();
        }

        /// <summary>
        /// Capacity 2 matches the two keys stored; the value comes from the active cell but the
        /// tags come from the selection's top-left cell (x, y), and only that one cell's data is
        /// taken whatever the selection size.
        /// </summary>
        public virtual void ToolBarCopyCellMethod() {
            clipboardData = new Hashtable(2);

            int x, y, rowcount, colcount;
            Cell.GetSelection(out x, out y, out rowcount, out colcount);

            object value = this.Cell.CellActiveSheet.ActiveCell.Value;
            clipboardData.Add("value", value);

            TagerStruct[] cellTags = cellUtility.GetSheeTagItems(this.Cell.CellActiveSheet, x, y);
            clipboardData.Add("Tag", cellTags);
        }

        private void btnCutCell_Click(object sender, EventArgs e) {
            this.ToolBarCutCellMehtod();
        }

        /// <summary>
        /// Unlike the copy, the value and tags both come from the selection's top-left cell; the
        /// tags are removed from the sheet only when there are any, and an empty array is still
        /// stored so a later paste adds no tags.
        /// </summary>
        public virtual void ToolBarCutCellMehtod() {
            clipboardData = new Hashtable(2);

            int x, y, rowcount, colcount;
            Cell.GetSelection(out x, out y, out rowcount, out colcount);

            object value = this.Cell.CellActiveSheet.Cells[x, y].Value;
            clipboardData.Add("value", value);

            TagerStruct[] cellTags = cellUtility.GetSheeTagItems(this.Cell.CellActiveSheet, x, y);
            if (cellTags.Length > 0)
                cellUtility.RemoveSheetTagItems(this.Cell.CellActiveSheet, x, y);
            clipboardData.Add("Tag", cellTags);

            // The value is cleared on the same top-left cell (x, y) it was taken from.
            this.Cell.CellActiveSheet.Cells[x, y].Value = null;
        }

        private void btnSave_Click(object sender, EventArgs e) {
            ToolBarSaveMethod();
        }
        /// <summary>
        /// The Save menu item and Save button reach this through Excute, so any subclass that shows
        /// them must override it; the base version always throws.
        /// </summary>
        public virtual void ToolBarSaveMethod() {
            throw new Exception("需要在继承类中重写");
        }

        private void btnNew_Click(object sender, EventArgs e) {
            ToolBarNewMethod();
        }

        public virtual void ToolBarNewMethod() {
            throw new Exception("需要在继承类中重写");
        }
        #endregion


        #region Tree部分
        public TabControl tabControl;
        public TabPage TabPageLeft;
        public TabPage TabPageRight;
        public Panel panelCell;
        public TreeView TreeViewLeft;
        public TreeView TreeViewRight;
        TreeNode clickNode;
        private IContainer components;

        /// <summary>
        /// Adds the right page after the left page from InitializeComponent, so it becomes the
        /// second tab.
        /// </summary>
        public virtual void LoadTabControl() {
            tabControl.Controls.Add(TabPageRight);
        }

        /// <summary>
        /// Docks both trees to fill their pages and then calls the InitializeTreeView hook, where
        /// subclasses fill the nodes.
        /// </summary>
        public virtual void LoadTree() {
            this.LoadTabPageLeftTree();
            this.LoadTabPageRightTree();
            this.InitializeTreeView();
        }

        public virtual void LoadTabPageLeftTree() {
            this.TreeViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPageLeft.Controls.Add(this.TreeViewLeft);
        }

        public virtual void LoadTabPageRightTree() {
            this.TreeViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabPageRight.Controls.Add(this.TreeViewRight);
        }

        public virtual void InitializeTreeView() {
        }

        #endregion

        #region 右键菜单
        private System.Windows.Forms.ToolStripMenuItem DeleteTageMenuItem;
        public System.Windows.Forms.ToolStripMenuItem DeleteFormularMenuItem;
        public System.Windows.Forms.ToolStripMenuItem AddFormularMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem AddDataZoneMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteDataZoneMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem AddImageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteImageMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem DeleteAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddSignMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteSignMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem AddChartMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteChartMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem AddSubScriptMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteSubScriptMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem AddExpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteExpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;

        private void CellcontextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // Refreshes the enabled state of the delete items every time the menu opens, so it
            // always matches the current selection.
            this.EnableItem();
        }

        /// <summary>
        /// The delete items are enabled only for mark types found in the current selection, while
        /// the add items are never disabled here; the special-cell tags are not checked, so that
        /// submenu always stays enabled.
        /// </summary>
        public virtual void EnableItem() {
            string strTages = this.Cell.Cell.ActiveSheet.Tag as string;
            // A sheet whose Tag is not a non-empty string has no marks, so every delete item is
            // disabled.
            if (string.IsNullOrEmpty(strTages)) {
                DeleteTageMenuItem.Enabled = false;
                DeleteFormularMenuItem.Enabled = false;
                DeleteDataZoneMenuItem.Enabled = false;
                DeleteImageMenuItem.Enabled = false;
                DeleteSignMenuItem.Enabled = false;
                DeleteChartMenuItem.Enabled = false;
                DeleteSubScriptMenuItem.Enabled = false;
                DeleteAllMenuItem.Enabled = false;
                DeleteExpMenuItem.Enabled = false;
                return;
            }
            Tages = new DesignTager();
            Tages.Deserialize(strTages);
            if (Tages.GetTagers().Length == 0) {
                DeleteTageMenuItem.Enabled = false;
                DeleteFormularMenuItem.Enabled = false;
                DeleteDataZoneMenuItem.Enabled = false;
                DeleteImageMenuItem.Enabled = false;
                DeleteSignMenuItem.Enabled = false;
                DeleteChartMenuItem.Enabled = false;
                DeleteSubScriptMenuItem.Enabled = false;
                DeleteAllMenuItem.Enabled = false;
                DeleteExpMenuItem.Enabled = false;
                return;
            }


            int x, y, xCount, yCount;
            // x and y are the top-left row and column and xCount and yCount the row and column
            // counts; x=1, y=2, xCount=2, yCount=3 visits rows 1 to 2 and columns 2 to 4, six
            // cells.
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            bool bFormular = false, bTags = false, bDataZone = false, bImage = false, bSign = false, bChart = false, bSubScript = false, bExp = false;
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    // GetTager sets the ref flag when the cell has that type; each flag is only
                    // queried while it is still false, so once a type is found it stays enabled.
                    if (!bFormular) {
                        Tages.GetTager(i, j, "@Formular", ref bFormular);
                    }

                    // The table-column mark "@TBLCOL" controls the delete-tag item.
                    if (!bTags) {
                        Tages.GetTager(i, j, "@TBLCOL", ref bTags);
                    }
                    if (!bDataZone) {
                        Tages.GetTager(i, j, "@DataZone", ref bDataZone);
                    }
                    if (!bImage) {
                        Tages.GetTager(i, j, "@Image", ref bImage);
                    }
                    if (!bSign) {
                        Tages.GetTager(i, j, "@Sign", ref bSign);
                    }
                    if (!bChart) {
                        Tages.GetTager(i, j, "@Chart", ref bChart);
                    }
                    if (!bSubScript) {
                        Tages.GetTager(i, j, "@SubScript", ref bSubScript);
                    }
                    if (!bExp) {
                        Tages.GetTager(i, j, "@RefExpression", ref bExp);
                    }
                    // Once all eight flags are set, the scan of the current row stops.
                    if (bFormular && bTags != false && bDataZone != false && bImage != false && bSign != false && bChart != false && bSubScript != false && bExp != false) {
                        break;
                    }
                }
            }

            this.DeleteFormularMenuItem.Enabled = bFormular;
            this.DeleteTageMenuItem.Enabled = bTags;
            this.DeleteDataZoneMenuItem.Enabled = bDataZone;
            this.DeleteImageMenuItem.Enabled = bImage;
            this.DeleteSignMenuItem.Enabled = bSign;
            this.DeleteChartMenuItem.Enabled = bChart;
            this.DeleteSubScriptMenuItem.Enabled = bSubScript;
            this.DeleteExpMenuItem.Enabled = bExp;
            // Equivalent to OR-ing all eight flags: Delete All is enabled when any mark type was
            // found.
            this.DeleteAllMenuItem.Enabled = bFormular || bTags || bDataZone || bImage || bSign || bChart || bSubScript ? true : bExp;

        }

        private void Item_Click(object sender, EventArgs e) {
            try {
                // The table only supplies the six-column schema, with Para as a byte array, for a
                // new row when the sheet has no "@SuperAction" item yet.
                DataTable dtSuper = new DataTable("t");
                dtSuper.Columns.Add("sSql");
                dtSuper.Columns.Add("BeginCell");
                dtSuper.Columns.Add("RowCount");
                dtSuper.Columns.Add("EndCol");
                dtSuper.Columns.Add("GroupFieldName");
                dtSuper.Columns.Add("Para", typeof(byte[]));

                DataRow Rw = cellUtility.GetSheetTagItem(Cell.CellActiveSheet, "@SuperAction");
                if (Rw == null)
                    Rw = dtSuper.NewRow();
                // The dialog receives the row itself, so its edits land in Rw, which is stored
                // back as the sheet-level "@SuperAction" item only when the user confirms with OK.
                frmSuperAction frmSA = new frmSuperAction(Rw);
                frmSA.ShowDialog();
                if (frmSA.DialogResult == DialogResult.OK) {
                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, Rw, "@SuperAction");
                }
                frmSA.Dispose();
            } catch (Exception ee) {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Item1_Click(object sender, EventArgs e) {
            try {
                // Removes the sheet-level item and reports success without checking whether one
                // existed; any exception is shown as a warning instead.
                cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, "@SuperAction");
                MessageBox.Show("删除成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } catch (Exception ee) {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void DeleteTageMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            // Clears both the column mark and its description tag and empties each cell's note.
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.Cell.ActiveSheet, i, j, "@TBLCOL");
                    cellUtility.RemoveSheetTagItem(this.Cell.Cell.ActiveSheet, i, j, "@TBLCOLDESC");
                    this.Cell.Cell.ActiveSheet.Cells[i, j].Note = "";
                }
            }
            _isSave = false;
        }

        private void DeleteFormularMenuItem_Click(object sender, EventArgs e) {
            this.DeleteFormular();
        }

        public virtual void DeleteFormular() {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.Cell.ActiveSheet, i, j, "@Formular");
                }
            }
            _isSave = false;
        }

        private void AddFormularMenuItem_Click(object sender, EventArgs e) {
            this.AddFormular();
        }

        /// <summary>
        /// Applies to the active cell only, whatever the selection; the formula is set first, so
        /// when the spreadsheet rejects it the exception skips the tag and a help message is shown
        /// instead.
        /// </summary>
        public virtual void AddFormular() {
            DlgAddFormular dlg = new DlgAddFormular();
            if (dlg.ShowDialog() == DialogResult.OK) {
                try {
                    int Row = this.Cell.CellActiveSheet.ActiveRowIndex;
                    int Col = this.Cell.CellActiveSheet.ActiveColumnIndex;

                    this.Cell.CellActiveSheet.Cells[Row, Col].Formula = dlg.txtFormular.Text;
                    TagerStruct newTager = new TagerStruct(Row, Col, "@Formular", dlg.txtFormular.Text);

                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, newTager);
                } catch (Exception) {
                    MessageBox.Show("你的公式中有错误，请参考帮助中的设计公式标准来设计公式。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Set after the try block, so the sheet counts as unsaved even when the formula
                // was rejected.
                _isSave = false;
            }
            dlg.Dispose();
        }

        private void AddDataZoneMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    // Content "1" is just a presence marker; EnableItem only checks whether a
                    // "@DataZone" item exists.
                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, i, j, "@DataZone", "1");
                }
            }
            _isSave = false;
        }

        private void DeleteDataZoneMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, i, j, "@DataZone");
                }
            }
            _isSave = false;
        }

        private void AddImageMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, i, j, "@Image", "1");
                }
            }
            _isSave = false;
        }

        private void DeleteImageMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, i, j, "@Image");
                }
            }
            _isSave = false;
        }

        private void AddSignMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, i, j, "@Sign", "1");
                    // Turning on sheet protection is what makes the Locked flag below take effect;
                    // setting it inside the loop has the same result as setting it once.
                    this.Cell.Cell.ActiveSheet.Protect = true;
                    // 把设置好签名区的单元格置为不可编辑
                    this.Cell.Cell.ActiveSheet.Cells[i, j].Locked = true;
                }
            }
            _isSave = false;
        }

        private void DeleteSignMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, i, j, "@Sign");
                    // Unlocks each cell, but sheet protection stays on, so other locked cells
                    // remain read-only.
                    this.Cell.Cell.ActiveSheet.Cells[i, j].Locked = false;
                }
            }
            _isSave = false;
        }

        private void DeleteAllMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    // Removes every tag item of each selected cell, special-cell tags included,
                    // but cell types, notes and locks are left as they are.
                    cellUtility.RemoveSheetTagItems(this.Cell.CellActiveSheet, i, j);
                }
            }
            _isSave = false;
        }

        private void AddChartMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, i, j, "@Chart", "1");
                }
            }
            _isSave = false;
        }

        private void DeleteChartMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, i, j, "@Chart");
                }
            }
            _isSave = false;
        }

        private void DeleteSubScriptMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, i, j, "@SubScript");
                }
            }
            _isSave = false;
        }

        private void AddSubScriptMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, i, j, "@SubScript", "1");
                }
            }
            _isSave = false;
        }

        private void AddExpMenuItem_Click(object sender, EventArgs e) {
            DlgAddExpression dlg = new DlgAddExpression();
            // Only Cancel aborts; any other result continues, and an empty DictXmL changes no
            // cells but still marks the sheet unsaved.
            if (dlg.ShowDialog() == DialogResult.Cancel) { dlg.Dispose(); return; }
            if (!string.IsNullOrEmpty(dlg.DictXmL)) {
                int x, y, xCount, yCount;
                this.Cell.GetSelection(out x, out y, out xCount, out yCount);
                for (int i = x; i < x + xCount; i++) {
                    for (int j = y; j < y + yCount; j++) {
                        // Each selected cell gets the dialog's DictXmL as tag content, a note and
                        // its own new RefCellType instance.
                        cellUtility.AddSheetTagItem(this.Cell.CellActiveSheet, i, j, "@RefExpression", dlg.DictXmL);
                        this.Cell.CellActiveSheet.Cells[i, j].Note = "已设计参照";
                        RefCellType rctType = new RefCellType();
                        this.Cell.CellActiveSheet.Cells[i, j].CellType = rctType;
                    }
                }
            }
            dlg.Dispose();
            _isSave = false;
        }

        private void DeleteExpMenuItem_Click(object sender, EventArgs e) {
            int x, y, xCount, yCount;
            this.Cell.GetSelection(out x, out y, out xCount, out yCount);
            for (int i = x; i < x + xCount; i++) {
                for (int j = y; j < y + yCount; j++) {
                    // Removes the tag and clears the note; the RefCellType set when the reference
                    // was added stays on the cell.
                    cellUtility.RemoveSheetTagItem(this.Cell.CellActiveSheet, i, j, "@RefExpression");
                    this.Cell.CellActiveSheet.Cells[i, j].Note = "";
                }
            }
            _isSave = false;
        }

        #endregion



        /// <summary>
        /// DockBase加载PB基本设计界面。
        /// </summary>
        public virtual void LoadDockBase() {
            // Docks tabControl on the left at 270x400 with no close button, then creates the
            // spreadsheet in panelCell; any exception is shown and the remaining steps are
            // skipped, which can leave Cell null or its events unwired.
            try {
                IS.VELVETO.WinUI.Docking.Content ct = DockManager.Contents.Add(this.tabControl, "设计工具");
                ct.DisplaySize = new Size(270, 400);

                WindowContent ffd = DockManager.AddContentWithState(ct, IS.VELVETO.WinUI.Docking.State.DockLeft);
                ct.CloseButton = false;

                DockManager.BringAutoHideIntoView(ct);

                this.panelCell.Dock = DockStyle.Fill;

                // Cell must exist before the context menu, SetAttributeCell and the event handlers
                // below can be attached to it.
                this.Cell = new CellControl();
                this.Cell.Parent = this.panelCell;
                this.Cell.Dock = DockStyle.Fill;
                this.Cell.Cell.ContextMenuStrip = CellcontextMenu;

                // Runs before the handlers below are attached, so changes made by this hook do not
                // reach Cell_Change or mark the sheet changed.
                SetAttributeCell();

                // Puts the spreadsheet panel in front of the other controls in the container.
                this.panelCell.BringToFront();

                // From here on, edits reach Cell_Change and sheet switches reach
                // Cell_ActiveSheetChanging.
                this.Cell.Cell.Change += new ChangeEventHandler(this.Cell_Change);
                this.Cell.Cell.ActiveSheetChanging += new ActiveSheetChangingEventHandler(this.Cell_ActiveSheetChanging);
                this.Cell.ToolItemClicked += new CellControl.ToolItemClickHandler(Cell_ToolItemClicked);
                this.Cell.Cell.Sheets.Changed += new System.ComponentModel.CollectionChangeEventHandler(this.Sheets_Changed);
                this.Cell.Cell.SheetTabClick += new SheetTabClickEventHandler(Cell_SheetTabClick);
            } catch (Exception e) {
                MessageBox.Show(e.ToString());
            }
        }

        public virtual void Cell_SheetTabClick(object sender, SheetTabClickEventArgs e) {
            // 子类中重写这个方法
        }

        public virtual void Sheets_Changed(object sender, System.ComponentModel.CollectionChangeEventArgs e) {
            // 子类中重写这个方法
        }

        public virtual void Cell_ToolItemClicked(object sender, CellControl.ToolItemEventAgers e) {
            // 子类中重写这个方法
        }
        /// <summary>
        /// 单元格改变事件
        /// </summary>
        public virtual void Cell_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e) {
            // Any edit marks the sheet unsaved and changed; the "@Formular" tag is then kept in
            // step with the cell's formula, and any exception is swallowed.
            try {
                _isSave = false;
                _isSheetChanged = true;
                string Tag = e.View.GetSheetView().Cells[e.Row, e.Column].Formula;
                // An empty or null formula removes the tag, so clearing a formula also clears its
                // mark.
                if ((Tag == "") || (Tag == null)) {
                    cellUtility.RemoveSheetTagItem(e.View.GetSheetView(), e.Row, e.Column, "@Formular");
                } else if (Tag.IndexOf("!") != -1) {
                    cellUtility.AddSheetTagItem(e.View.GetSheetView(), e.Row, e.Column, "@Formular", Tag);
                }
            } catch { }
        }

        /// <summary>
        /// _isSave is cleared by every marking edit and cell change and is never set back to true
        /// in this class; _isSheetChanged is set by Cell_Change and cleared by a successful
        /// SaveSheet, a declined save prompt or a switch without pending changes.
        /// </summary>
        protected bool _isSave = true;
        protected bool _isSheetChanged = false;

        /// <summary>
        /// Sheet改变事件
        /// </summary>
        public virtual void Cell_ActiveSheetChanging(object sender, ActiveSheetChangingEventArgs e) {
            if (_isSheetChanged) {
                // Answering Yes cancels the switch, so the user stays on the current sheet, which
                // is saved under the "@SheetID" stored at cell (0,0); the changed flag is cleared
                // only when SaveSheet succeeds.
                if (MessageBox.Show("该表单已经变化，保存吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    e.Cancel = true;
                    string active = cellUtility.GetSheetTagItemContent(this.Cell.CellActiveSheet, 0, 0, "@SheetID");
                    if (this.SaveSheet(active) == 1)
                        this._isSheetChanged = false;
                    this.Cell.Cell.Visible = true;
                } else {
                    this._isSheetChanged = false;
                }
            } else {
                this.Cell.Cell.Visible = true;
                _isSheetChanged = false;
            }
        }

        /// <summary>
        /// Empty hook called from LoadDockBase after Cell exists and before its events are wired.
        /// </summary>
        public virtual void SetAttributeCell() {
        }


        /// <summary>
        /// Returns 0 when no BIZ_CDR_PRJSHEET row has this ID, -1 when the update reports -1 or
        /// anything throws, and 1 on success.
        /// </summary>
        public virtual int SaveSheet(string SheetID) {
            try {
                // Single quotes in the ID are doubled inside the literal, so "a'b" is sent as
                // 'a''b'; a null ID gives ID=''.
                string Strwhere1 = "select ID,EXPRESSION from BIZ_CDR_PRJSHEET where ID='" + (SheetID == null ? null : SheetID.Replace("'", "''")) + "'";
                DataTable Dt1 = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Strwhere1 });
                if (Dt1.Rows.Count == 0) {
                    return 0;
                }

                // A temporary control takes a copy of the active sheet as its only sheet, so only
                // that sheet's content goes into EXPRESSION and the open sheet is left as it is.
                CellControl cl = new CellControl();
                cl.Cell.Sheets[0] = (SheetView)FarPoint.Win.Serializer.LoadObjectXml(typeof(SheetView), FarPoint.Win.Serializer.GetObjectXml(this.Cell.CellActiveSheet, "CopySheet"), "CopySheet");
                try {
                    // Scans every row and column of the sheet; each cell's exception is swallowed,
                    // so one failing cell does not stop the scan.
                    for (int i = 0; i < cl.Cell.Sheets[0].Rows.Count; i++) {
                        for (int j = 0; j < cl.Cell.Sheets[0].Columns.Count; j++) {
                            try {
                                string STR = cl.Cell.Sheets[0].Cells[i, j].Formula;
                                if (STR != "" && STR != null) {
                                    // Formulas containing "!" are cleared along with their value
                                    // and text before saving, so sheet-qualified references are
                                    // not stored in EXPRESSION.
                                    if (STR.IndexOf("!") != -1) {
                                        //编辑公式的内容被过滤掉。
                                        try {
                                            cl.Cell.Sheets[0].SetFormula(i, j, null);      //1、	修改表样设计过程中“没来由”的参照无法消除的问题。
                                            cl.Cell.Sheets[0].SetValue(i, j, DBNull.Value);
                                            cl.Cell.Sheets[0].SetText(i, j, "");
                                        } catch { }
                                    }
                                }
                            } catch {
                            }
                        }
                    }
                } catch {
                }

                // The temporary control's CellData replaces the EXPRESSION column of the single
                // row read above.
                Dt1.Rows[0]["EXPRESSION"] = cl.CellData;
                int ret = (int)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { Dt1 });
                if (ret == -1) {
                    return -1;
                }
                // After a successful update the row is marked unchanged and the sheet-changed flag
                // cleared; _isSave is not touched here.
                Dt1.AcceptChanges();
                _isSheetChanged = false;
                return 1;
            } catch (Exception) {
                return -1;

            }
        }
    }
}
