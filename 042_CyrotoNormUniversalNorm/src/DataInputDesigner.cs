/*
 * Lets the user pick a view in a right-docked catalogue tree and edit its layout. Double-clicking
 * a view runs LoadInputView, which empties the relation collections and then either deserializes
 * the stored layout bytes from SYS_NORM_INPUTRUN into the sheet group box and navigation tree or
 * blanks both through NewView. Context-menu and toolbar items carry tag strings.
 * Host_DesignerContextMenuClicked and InvokeMessage dispatch these tags to handlers such as
 * SetSheet, SetSheetRelation, GetCellFormular, SetCommands and Save. The Dirty flag drives the
 * save prompt and VerifyClosing, ViewID names the row Save writes to, and FocusedControl decides
 * which design-menu items are enabled.
 */
using System.Windows.Forms;
using FarPoint.Win;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Common;
using System.Collections.Generic;
using System.Text;
using Cyroto.Bases;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using System;
using System.Data;
using FarPoint.Win.UltraWinToolTip;
using System.Resources;
using System.ComponentModel;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Common.Encoder;
using System.Data.Common;
using Cyroto.Interfaces;
using Cyroto.Client.Controls.Tab;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Client;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Implements IRelation through the virtual relation properties below. Their backing
    /// collections are created once in the constructor, and ClearRelationDictionary later empties
    /// them in place rather than replacing them.
    /// </summary>
    public class DataInputDesigner : ControlStandard, IRelation
    {
        /// <summary>
        /// Id of the open view. It is empty until a view is loaded, LoadInputView returns early
        /// when asked for this same id again, and Save uses it as the ID of the row it writes.
        /// </summary>
        protected string ViewID = "";
        private System.Windows.Forms.Panel panel_List;

        /// <summary>
        /// Set when sheets or the navigation tree are reassigned and cleared after a successful
        /// Save or a view load. While true, double-clicking another view asks whether to save, and
        /// VerifyClosing returns false.
        /// </summary>
        protected bool Dirty = false;

        protected TreeView TreeView_InputList;

        private System.Windows.Forms.ContextMenuStrip ContextMenuStrip_RightInput;
        public CyrotoGroupBox CyrotoGroupBox_Sheets;
        private System.ComponentModel.IContainer components;
        private FATabStripItem TabPage_InputViews;
        protected ToolStripMenuItem SETSHEET;
        protected ToolStripMenuItem FORMULARMENU;
        protected ToolStripMenuItem RELATIONSET;
        protected ToolStripMenuItem TREESETSET;
        private ContextMenuStrip DesignContext;
        /// <summary>
        /// Backing stores for the IRelation properties. initDic fills them in the constructor, so
        /// they hold empty instances unless a caller assigns null through the virtual setters.
        /// </summary>
        private List<SheetSet> _SheetSets = null;
        private Dictionary<SheetView, string> _SheetViewTableRelations = null;
        private Dictionary<string, List<SheetView>> _TableSheetViewRelations = null;
        private Dictionary<string, string> _Sheets = null;
        private TreeView _TableRelationTree = null;
        private TreeView _TableREFTree = null;
        private bool _HaveError = false;
        private bool _OnlyOneSheet = false;
        private SmartTabControl TabControl_InputList;
        private Panel panel_Input;
        private CyrotoSplitter cyrotoSplitter1;
        private CyrotoGroupBox cyrotoGroupBox_Tree;

        public CyrotoTreeView cyrotoTreeView_Navigater;
        /// <summary>
        /// Points at the navigation tree after it gains focus and at the sheet box after it loses
        /// focus. It is null until the tree first gains focus, and in that state Menu_Main_Opening
        /// changes no item states.
        /// </summary>
        private INormContainer FocusedControl;

        #region 菜单相关

        /// <summary>
        /// Shows the tree picker and, on OK, gives the navigation tree a one-entry SheetSet that
        /// carries only the chosen tree name. The other fields of the tager keep their defaults.
        /// </summary>
        protected virtual void TreeSet()
        {
            TreeSetDialog d = new TreeSetDialog();
            d.ShowDialog();
            if (d.DialogResult == DialogResult.OK)
            {
                // Reads the selected node's Name, so an OK result requires a node to be selected
                // in the dialog's tree.
                string treename = d.treeView_RelationTree.SelectedNode.Name;
                //读取表单内容
                SheetSetTager s = new SheetSetTager();
                s.TreeName = treename;
                SheetSet set = new SheetSet();
                set.Sheets = new SheetSetTager[] { s };
                // Reassigning 关联表单 replaces whatever set the navigation tree held, so the tree is
                // always linked to a single tree name.
                cyrotoTreeView_Navigater.关联表单 = set;
            }
        }

        /// <summary>
        /// Rebuilds the navigation tree from the tree named by the first sheet entry of e.Value,
        /// and marks the designer dirty in every case. A null or empty set just clears the nodes.
        /// </summary>
        private void LoadNavigateTree(SheetSetArgs e)
        {
            Dirty = true;
            //清空树，如果存在的话
            CyrotoTreeView cyrotoTreeView = e.Control as CyrotoTreeView;
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                cyrotoTreeView.Nodes.Clear();
            }
            else
            {
                // Only Sheets[0] is read, so a set holding several entries loads the first tree
                // only.
                string treeName = e.Value.Sheets[0].TreeName;
                // Clearing first means LoadTrees always starts from an empty tree rather than
                // appending to the previous one.
                cyrotoTreeView.Nodes.Clear();
                Cyroto.Client.BizUIS.BizUIS bizUIs = new Cyroto.Client.BizUIS.BizUIS();
                bizUIs.LoadTrees(cyrotoTreeView, treeName);
            }
        }

        private void SetSheetRelation()
        {
            if (SheetSets.Count == 0)
            {
                return;
            }

            if (SheetSets[0].Sheets.Length == 0)
            {
                return;
            }

            if (CyrotoGroupBox_Sheets.Controls.Count == 0)
            {
                return;
            }

            if (!(CyrotoGroupBox_Sheets.Controls[0] is Cyroto.Client.BizUI.CellControl))
            {
                return;
            }

            List<string> tbls = new List<string>();
            Cyroto.Client.BizUI.CellControl ac = CyrotoGroupBox_Sheets.Controls[0] as Cyroto.Client.BizUI.CellControl;

            // Sheets with no table-name tag are skipped and repeats are dropped, keeping
            // first-seen order. For example, four sheets tagged A, B, (none), A give [A, B].
            for (int i = 0, j = ac.Cell.Sheets.Count; i < j; i++)
            {
                FarPoint.Win.Spread.SheetView view = ac.Cell.Sheets[i];
                string tbl = "";
                Cyroto.Common.Encoder.TagerStruct ts = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(view, -1, -1, "@TABLENAME");
                if (string.IsNullOrEmpty(ts.Content))
                {
                    continue;
                }
                tbl = ts.Content;
                if (!tbls.Contains(tbl))
                {
                    tbls.Add(tbl);
                }
            }

            //用户选择的表单中任何一个表与所有其他表如果存在关系，就设置其他表
            NormUtility.SetSheetRelation(tbls);

        }

        private void AllSetSheetRelation()
        {
            NormUtility.SetAllSheetRelation();
        }

        /// <summary>
        /// Empties every relation collection in place and resets both flags. LoadInputView calls it
        /// before switching views, so relations collected for the previous view don't carry into
        /// the next one.
        /// </summary>
        public virtual void ClearRelationDictionary()
        {
            SheetSets.Clear();
            Sheets.Clear();
            SheetViewTableRelations.Clear();
            TableSheetViewRelations.Clear();
            TableRelationTree.Nodes.Clear();
            this.ISHaveError = false;
            this.ISOnlyOneSheet = false;
        }

        /// <summary>
        /// Opens the AddSheets dialog pre-filled with the selected container's current 关联表单 and
        /// writes the chosen set back on OK. In this class SelectedItem is the sheet group box, so
        /// the INormContainer cast relies on that box implementing it.
        /// </summary>
        protected virtual void SetSheet()
        {
            if (SelectedItem == null)
            {
                return;
            }

            AddSheets d = new AddSheets();
            INormContainer ctrl = SelectedItem as INormContainer;
            d.InitControls(ctrl.关联表单);
            d.ShowDialog();
            if (d.DialogResult != DialogResult.OK)
            {
                return;
            }
            ctrl.关联表单 = d.SelectedValue;
        }

        /// <summary>
        /// Hands the selected container's first child to ShowCellDialog as a CellControl; the value
        /// is null if that child is some other control. On OK it stores the returned formula text
        /// in CrossFormulars. dia_FormClosed runs when the dialog closes, before ShowDialog
        /// returns, whatever the result.
        /// </summary>
        private void GetCellFormular()
        {
            if (SelectedItem == null)
            {
                return;
            }

            if (SelectedItem.Controls.Count == 0)
            {
                return;
            }

            // The child count is checked above, but not the child's type; the dialog receives null
            // when the first child is not a cell control.
            Cyroto.Client.BizUI.CellControl hostCell = SelectedItem.Controls[0] as Cyroto.Client.BizUI.CellControl;
            ShowCellDialog d = new ShowCellDialog();
            d.FormClosed += new FormClosedEventHandler(dia_FormClosed);
            d.InitControl(hostCell);
            d.ShowDialog();
            if (d.DialogResult != DialogResult.OK)
            {
                return;
            }

            string formulars = d.Formulars;
            INormContainer ctrl = SelectedItem as INormContainer;
            ctrl.CrossFormulars = formulars;
        }

        /// <summary>
        /// Runs on every close, including Cancel. If the dialog exposes a HereCell, it is placed in
        /// the selected container with its formula bar hidden.
        /// </summary>
        private void dia_FormClosed(object sender, FormClosedEventArgs e)
        {
            ShowCellDialog d = sender as ShowCellDialog;
            if (d.HereCell != null)
            {
                SelectedItem.Controls.Add(d.HereCell);
                d.HereCell.ShowFormularBar = false;
            }
        }

        /// <summary>
        /// Copies the formulas of the hosted cell's sheets into the group box's CrossFormulars, so
        /// the serialized text matches the current sheets. It then serializes the whole designer,
        /// encodes it as UTF-8 and writes it into FILECONTENT of the SYS_NORM_INPUTRUN row whose ID
        /// is ViewID.
        /// </summary>
        protected virtual void Save()
        {
            if (SelectedItem != null && SelectedItem.Controls.Count > 0)
            {
                Cyroto.Client.BizUI.CellControl cc = SelectedItem.Controls[0] as Cyroto.Client.BizUI.CellControl;
                if (cc != null)
                {
                    CyrotoGroupBox_Sheets.CrossFormulars = Cyroto.Projects.RailwayCell.CellLoaderUtility.GetFormular(cc.Cell.Sheets);
                }
            }
            string res = NormUtility.SerializeUI(this);
            byte[] bytes = Encoding.UTF8.GetBytes(res);
            // LoadInputView reads this column back with the same final argument, 10240, so the two
            // calls must be changed together.
            int i = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("SYS_NORM_INPUTRUN", "ID", ViewID, "FILECONTENT", bytes, 10240);
            // Only a return of exactly 1 counts as success and clears Dirty. Any other value
            // leaves Dirty set, so the unsaved-changes prompt still appears.
            if (i == 1)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("保存成功!");
                Dirty = false;
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败!");
            }
        }

        /// <summary>
        /// 读取对应录入视图
        /// </summary>
        /// <param name="id"></param>
        protected virtual void LoadInputView(string id)
        {
            // Reopening the current view is a no-op. This also skips ClearRelationDictionary, so
            // the relations collected for the view survive.
            if (id == ViewID)
            {
                return;
            }
            ClearRelationDictionary();
            // AddNormTable creates view rows without setting FILECONTENT; those open as an empty
            // designer through NewView. They still become ViewID, so the next Save fills them in.
            bool b = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", id);
            if (b)
            {
                byte[] data = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", id, "FILECONTENT", 10240);
                string uiStructString = Encoding.UTF8.GetString(data);
                CyrotoGroupBox_Sheets.MarkSet = null;//新出来的，那么mark就没有
                // Deserialization rebuilds both design surfaces from the stored text. ViewID is
                // set only afterwards, so a failure here leaves the previous id current.
                NormUtility.DeSerializeUI(this, uiStructString);
                ViewID = id;
            }
            else
            {
                CyrotoGroupBox_Sheets.MarkSet = null;
                NewView();
                ViewID = id;
            }
        }

        /// <summary>
        /// Blanks both design surfaces and their 关联表单. It does not touch ViewID, Dirty or the
        /// relation collections; callers set those themselves.
        /// </summary>
        protected virtual void NewView()
        {
            cyrotoTreeView_Navigater.关联表单 = null;
            cyrotoTreeView_Navigater.Nodes.Clear();
            CyrotoGroupBox_Sheets.关联表单 = null;
            CyrotoGroupBox_Sheets.Controls.Clear();
        }

        /// <summary>
        /// Builds MarkSet lazily: the current designer is serialized and the text is parsed into
        /// the empty structure from GetUIStruct. The result reflects the layout at the moment
        /// SetCommands first needs it, and nothing is rebuilt once a MarkSet exists.
        /// </summary>
        private void SetContainerMarkSetWhenNull()
        {
            if (CyrotoGroupBox_Sheets.MarkSet != null)
            {
                return;
            }
            string res = NormUtility.SerializeUI(this);
            DataSet set = NormUtility.GetUIStruct();
            set = NormUtility.DeSerialize(set, res);

            CyrotoGroupBox_Sheets.MarkSet = set;
        }

        /// <summary>
        /// Edits a copy of MarkSet in the Commands dialog, together with the table names from
        /// GetTbls. On OK, tables 1 and 2 of the dialog's result are copied back through
        /// SetMarkSet. Because the dialog works on a copy, Cancel leaves MarkSet untouched.
        /// </summary>
        protected virtual void SetCommands()
        {
            if (CyrotoGroupBox_Sheets.MarkSet == null)
            {
                SetContainerMarkSetWhenNull();
            }
            DataSet SourceSet = CyrotoGroupBox_Sheets.MarkSet;
            if (SourceSet == null)
            {
                return;
            }
            // MarkSet must hold at least two tables before the dialog is opened; with fewer the
            // method returns without showing it.
            if (SourceSet.Tables.Count < 2)
            {
                return;
            }

            Commands d = new Commands(SourceSet.Copy(), GetTbls());
            d.ShowDialog();
            if (d.DialogResult != DialogResult.OK)
            {
                return;
            }

            SetMarkSet(d.MarkSet);
        }

        /// <summary>
        /// 获取所有关联表的名称
        /// </summary>
        /// <returns></returns>
        private List<string> GetTbls()
        {
            // Unlike SetSheetRelation, names come from NormUtility.GetTableName and are not
            // filtered for empty values; duplicates are still dropped. An empty group box yields
            // an empty list.
            List<string> tbls = new List<string>();
            if (CyrotoGroupBox_Sheets.Controls.Count == 0 || !(CyrotoGroupBox_Sheets.Controls[0] is Cyroto.Client.BizUI.CellControl))
            {
                return tbls;
            }
            Cyroto.Client.BizUI.CellControl ac = CyrotoGroupBox_Sheets.Controls[0] as Cyroto.Client.BizUI.CellControl;

            for (int i = 0, j = ac.Cell.Sheets.Count; i < j; i++)
            {
                FarPoint.Win.Spread.SheetView view = ac.Cell.Sheets[i];
                string tbl = NormUtility.GetTableName(view);
                if (!tbls.Contains(tbl))
                {
                    tbls.Add(tbl);
                }
            }
            return tbls;
        }

        /// <summary>
        /// Replaces the rows of MarkSet tables 1 and 2 with those of SourceSet tables 1 and 2,
        /// leaving table 0 and MarkSet's schema unchanged. ImportRow copies each row's values into
        /// MarkSet's own table. The closing AcceptChanges leaves every imported row in the
        /// Unchanged state.
        /// </summary>
        protected virtual void SetMarkSet(DataSet SourceSet)
        {
            #region 第一个和第二个table清空

            CyrotoGroupBox_Sheets.MarkSet.Tables[1].Clear();
            CyrotoGroupBox_Sheets.MarkSet.Tables[2].Clear();
            CyrotoGroupBox_Sheets.MarkSet.AcceptChanges();

            #endregion 第一个和第二个table清空

            #region 添加表格指向关系

            // Rows are imported in source order, so the row order in MarkSet matches the dialog's
            // result.
            foreach (DataRow row in SourceSet.Tables[1].Rows)
            {
                CyrotoGroupBox_Sheets.MarkSet.Tables[1].ImportRow(row);
            }

            #endregion 添加表格指向关系

            #region 添加表列关系

            foreach (DataRow row in SourceSet.Tables[2].Rows)
            {
                CyrotoGroupBox_Sheets.MarkSet.Tables[2].ImportRow(row);
            }

            #endregion 添加表列关系

            CyrotoGroupBox_Sheets.MarkSet.AcceptChanges();
        }

        #endregion 菜单相关

        #region 属性

        /// <summary>
        /// In this class this is always the sheet group box. Overriding it retargets SetSheet,
        /// GetCellFormular, the formula refresh in Save, and front/back ordering.
        /// </summary>
        public virtual Control SelectedItem
        {
            get
            {
                return CyrotoGroupBox_Sheets;
            }
        }

        public virtual List<SheetSet> SheetSets
        {
            get { return _SheetSets; }
            set { _SheetSets = value; }
        }

        public virtual Dictionary<SheetView, string> SheetViewTableRelations
        {
            get { return _SheetViewTableRelations; }
            set { _SheetViewTableRelations = value; }
        }

        public virtual Dictionary<string, List<SheetView>> TableSheetViewRelations
        {
            get { return _TableSheetViewRelations; }
            set { _TableSheetViewRelations = value; }
        }

        public virtual Dictionary<string, string> Sheets
        {
            get { return _Sheets; }
            set { _Sheets = value; }
        }

        public virtual TreeView TableRelationTree
        {
            get { return _TableRelationTree; }
            set { _TableRelationTree = value; }
        }

        public virtual TreeView TableREFTree
        {
            get { return _TableREFTree; }
            set { _TableREFTree = value; }
        }

        /// <summary>
        /// Exposed through IRelation; this class only resets these flags, in
        /// ClearRelationDictionary.
        /// </summary>
        public bool ISHaveError
        {
            get { return _HaveError; }
            set { _HaveError = value; }
        }

        public bool ISOnlyOneSheet
        {
            get { return _OnlyOneSheet; }
            set { _OnlyOneSheet = value; }
        }

        #endregion 属性

        /// <summary>
        /// Only the relation collections are created here; the designer controls are built in
        /// LoadUI.
        /// </summary>
        public DataInputDesigner()
        {
            initDic();
        }

        #region 生成

        /// <summary>
        /// Gives every relation collection an empty instance, so ClearRelationDictionary can call
        /// Clear without null checks.
        /// </summary>
        private void initDic()
        {
            _SheetSets = new List<SheetSet>();
            _SheetViewTableRelations = new Dictionary<SheetView, string>();
            _TableSheetViewRelations = new Dictionary<string, List<SheetView>>();
            _Sheets = new Dictionary<string, string>();
            _TableRelationTree = new TreeView();
            _TableREFTree = new TreeView();
        }

        #region 组件设计料空间

        /// <summary>
        /// Builds the layout: the view-list tab sits in panel_List, while panel_Input holds the
        /// navigation-tree box docked left, a 3-pixel splitter and the sheet box filling the rest.
        /// Each custom control gets its own empty SheetSet, so no two start out sharing a 关联表单
        /// instance.
        /// </summary>
        private void InitializeComponent()
        {
            SheetSet sheetSet1 = new SheetSet();
            SheetSet sheetSet2 = new SheetSet();
            SheetSet sheetSet3 = new SheetSet();
            SheetSet sheetSet4 = new SheetSet();
            this.panel_List = new System.Windows.Forms.Panel();
            this.TabControl_InputList = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_InputViews = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.TreeView_InputList = new System.Windows.Forms.TreeView();
            this.panel_Input = new System.Windows.Forms.Panel();
            this.CyrotoGroupBox_Sheets = new CyrotoGroupBox();
            this.cyrotoSplitter1 = new CyrotoSplitter();
            this.cyrotoGroupBox_Tree = new CyrotoGroupBox();
            this.cyrotoTreeView_Navigater = new CyrotoTreeView();
            this.Panel_Main.SuspendLayout();
            this.panel_List.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_InputList)).BeginInit();
            this.TabControl_InputList.SuspendLayout();
            this.TabPage_InputViews.SuspendLayout();
            this.panel_Input.SuspendLayout();
            this.cyrotoGroupBox_Tree.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel_Input);
            this.Panel_Main.Controls.Add(this.panel_List);
            // 
            // panel_List
            // 
            this.panel_List.Controls.Add(this.TabControl_InputList);
            this.panel_List.Location = new System.Drawing.Point(385, 13);
            this.panel_List.Name = "panel_List";
            this.panel_List.Size = new System.Drawing.Size(200, 322);
            this.panel_List.TabIndex = 4;
            // 
            // TabControl_InputList
            // 
            this.TabControl_InputList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_InputList.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.TabControl_InputList.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_InputViews});
            this.TabControl_InputList.Location = new System.Drawing.Point(0, 0);
            this.TabControl_InputList.Name = "TabControl_InputList";
            this.TabControl_InputList.SelectedItem = this.TabPage_InputViews;
            this.TabControl_InputList.Size = new System.Drawing.Size(200, 322);
            this.TabControl_InputList.TabIndex = 0;
            // 
            // TabPage_InputViews
            // 
            this.TabPage_InputViews.Controls.Add(this.TreeView_InputList);
            this.TabPage_InputViews.IsDrawn = true;
            this.TabPage_InputViews.Name = "TabPage_InputViews";
            this.TabPage_InputViews.Selected = true;
            this.TabPage_InputViews.TabIndex = 1;
            this.TabPage_InputViews.Title = "视图";
            // 
            // TreeView_InputList
            // 
            this.TreeView_InputList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView_InputList.Location = new System.Drawing.Point(0, 0);
            this.TreeView_InputList.Name = "TreeView_InputList";
            this.TreeView_InputList.Size = new System.Drawing.Size(198, 301);
            this.TreeView_InputList.TabIndex = 2;
            // 
            // panel_Input
            // 
            this.panel_Input.Controls.Add(this.CyrotoGroupBox_Sheets);
            this.panel_Input.Controls.Add(this.cyrotoSplitter1);
            this.panel_Input.Controls.Add(this.cyrotoGroupBox_Tree);
            this.panel_Input.Location = new System.Drawing.Point(15, 13);
            this.panel_Input.Name = "panel_Input";
            this.panel_Input.Size = new System.Drawing.Size(364, 322);
            this.panel_Input.TabIndex = 5;
            // 
            // CyrotoGroupBox_Sheets
            // 
            this.CyrotoGroupBox_Sheets.BackColor = System.Drawing.SystemColors.Control;
            this.CyrotoGroupBox_Sheets.CrossFormulars = "";
            this.CyrotoGroupBox_Sheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CyrotoGroupBox_Sheets.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CyrotoGroupBox_Sheets.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CyrotoGroupBox_Sheets.FrontIndex = -1;
            this.CyrotoGroupBox_Sheets.Location = new System.Drawing.Point(152, 0);
            this.CyrotoGroupBox_Sheets.Name = "CyrotoGroupBox_Sheets";
            this.CyrotoGroupBox_Sheets.Size = new System.Drawing.Size(212, 322);
            this.CyrotoGroupBox_Sheets.TabIndex = 0;
            this.CyrotoGroupBox_Sheets.TabStop = false;
            this.CyrotoGroupBox_Sheets.Text = "录入表单";
            this.CyrotoGroupBox_Sheets.位置 = new System.Drawing.Point(152, 0);
            this.CyrotoGroupBox_Sheets.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.CyrotoGroupBox_Sheets.关联表单 = sheetSet1;
            this.CyrotoGroupBox_Sheets.大小 = new System.Drawing.Size(212, 322);
            this.CyrotoGroupBox_Sheets.字体 = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CyrotoGroupBox_Sheets.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.CyrotoGroupBox_Sheets.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.CyrotoGroupBox_Sheets.描述 = "录入表单";
            this.CyrotoGroupBox_Sheets.背景颜色 = System.Drawing.SystemColors.Control;
            this.CyrotoGroupBox_Sheets.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // cyrotoSplitter1
            // 
            this.cyrotoSplitter1.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoSplitter1.CrossFormulars = "";
            this.cyrotoSplitter1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoSplitter1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoSplitter1.FrontIndex = -1;
            this.cyrotoSplitter1.Location = new System.Drawing.Point(149, 0);
            this.cyrotoSplitter1.Name = "cyrotoSplitter1";
            this.cyrotoSplitter1.Size = new System.Drawing.Size(3, 322);
            this.cyrotoSplitter1.TabIndex = 2;
            this.cyrotoSplitter1.TabStop = false;
            this.cyrotoSplitter1.位置 = new System.Drawing.Point(149, 0);
            this.cyrotoSplitter1.停靠方式 = System.Windows.Forms.DockStyle.Left;
            sheetSet2.Sheets = new SheetSetTager[0];
            this.cyrotoSplitter1.关联表单 = sheetSet2;
            this.cyrotoSplitter1.大小 = new System.Drawing.Size(3, 322);
            this.cyrotoSplitter1.字体 = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoSplitter1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoSplitter1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoSplitter1.描述 = "";
            this.cyrotoSplitter1.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoSplitter1.自适应方式 = System.Windows.Forms.AnchorStyles.None;
            // 
            // cyrotoGroupBox_Tree
            // 
            this.cyrotoGroupBox_Tree.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_Tree.Controls.Add(this.cyrotoTreeView_Navigater);
            this.cyrotoGroupBox_Tree.CrossFormulars = "";
            this.cyrotoGroupBox_Tree.Dock = System.Windows.Forms.DockStyle.Left;
            this.cyrotoGroupBox_Tree.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_Tree.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_Tree.FrontIndex = -1;
            this.cyrotoGroupBox_Tree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoGroupBox_Tree.Name = "cyrotoGroupBox_Tree";
            this.cyrotoGroupBox_Tree.Size = new System.Drawing.Size(149, 322);
            this.cyrotoGroupBox_Tree.TabIndex = 1;
            this.cyrotoGroupBox_Tree.TabStop = false;
            this.cyrotoGroupBox_Tree.Text = "导航树";
            this.cyrotoGroupBox_Tree.UseCompatibleTextRendering = true;
            this.cyrotoGroupBox_Tree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoGroupBox_Tree.停靠方式 = System.Windows.Forms.DockStyle.Left;
            sheetSet3.Sheets = new SheetSetTager[0];
            this.cyrotoGroupBox_Tree.关联表单 = sheetSet3;
            this.cyrotoGroupBox_Tree.大小 = new System.Drawing.Size(149, 322);
            this.cyrotoGroupBox_Tree.字体 = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_Tree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoGroupBox_Tree.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_Tree.描述 = "导航树";
            this.cyrotoGroupBox_Tree.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_Tree.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // cyrotoTreeView_Navigater
            // 
            this.cyrotoTreeView_Navigater.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_Navigater.CrossFormulars = "";
            this.cyrotoTreeView_Navigater.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_Navigater.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_Navigater.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_Navigater.FrontIndex = -1;
            this.cyrotoTreeView_Navigater.Location = new System.Drawing.Point(3, 17);
            this.cyrotoTreeView_Navigater.Name = "cyrotoTreeView_Navigater";
            this.cyrotoTreeView_Navigater.Size = new System.Drawing.Size(143, 302);
            this.cyrotoTreeView_Navigater.TabIndex = 0;
            this.cyrotoTreeView_Navigater.位置 = new System.Drawing.Point(3, 17);
            this.cyrotoTreeView_Navigater.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet4.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_Navigater.关联表单 = sheetSet4;
            this.cyrotoTreeView_Navigater.大小 = new System.Drawing.Size(143, 302);
            this.cyrotoTreeView_Navigater.字体 = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_Navigater.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_Navigater.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_Navigater.描述 = "";
            this.cyrotoTreeView_Navigater.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_Navigater.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // DataInputDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "DataInputDesigner";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel_List.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_InputList)).EndInit();
            this.TabControl_InputList.ResumeLayout(false);
            this.TabPage_InputViews.ResumeLayout(false);
            this.panel_Input.ResumeLayout(false);
            this.cyrotoGroupBox_Tree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion 组件设计料空间

        #endregion 生成

        #region 重写方法

        /// <summary>
        /// Builds the controls, docks the view list right and the design area to fill, and loads
        /// the NORMINPUTRUN catalogue into the view list. It then creates one design menu shared by
        /// the sheet box and the navigation tree. SheetsSetted on the two surfaces feeds
        /// ctrl_SheetsSetted and LoadNavigateTree, and the tree's focus events keep FocusedControl
        /// current.
        /// </summary>
        protected override void LoadUI()
        {
            InitializeComponent();
            #region 导航树添加帮助提示
            NormUtility.PublicToolTipController.SetToolTip(this.cyrotoTreeView_Navigater, "只要您以前设计过表单关系，在这里您都可以当作树来显示，树与录入表单之间的联动关系通过参照来自动实现。");
            #endregion
            #region 添加停靠控件
            AddDockControl(panel_List, "视图", DockStyle.Right, Cyroto.Client.Resources.IcoResource.Tools);
            AddDockControl(panel_Input, "", DockStyle.Fill);
            #endregion

            // LoadContextMenu adds its items to this strip and would fail if it ran before this
            // assignment.
            ContextMenuStrip_RightInput = new ContextMenuStrip();

            TreeView_InputList.HideSelection = false;
            // Labels can be edited in place. AfterLabelEdit passes non-empty labels to ModifyNode,
            // which writes them to the database.
            TreeView_InputList.LabelEdit = true;
            TreeView_InputList.AfterLabelEdit += new NodeLabelEditEventHandler(TreeView_InputList_AfterLabelEdit);
            TreeView_InputList.BeforeLabelEdit += new NodeLabelEditEventHandler(TreeView_InputList_BeforeLabelEdit);
            TreeView_InputList.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_InputList_NodeMouseDoubleClick);

            // Fills the view list from the stored tree named NORMINPUTRUN; ModifyNode renames the
            // top node through that same tree row.
            Cyroto.Client.BizUIS.BizUIS bizUIs = new Cyroto.Client.BizUIS.BizUIS();
            bizUIs.LoadTrees(TreeView_InputList, "NORMINPUTRUN");

            DesignContext = new ContextMenuStrip();
            SETSHEET = new ToolStripMenuItem("设置表单");
            SETSHEET.Tag = "@SETSHEET";

            FORMULARMENU = new ToolStripMenuItem("公式设计");
            FORMULARMENU.Tag = "@FORMULAR";

            RELATIONSET = new ToolStripMenuItem("设置关系");
            RELATIONSET.Tag = "@RELATIONSET";

            TREESETSET = new ToolStripMenuItem("设置导航树");
            TREESETSET.Tag = "@TREESETSET";

            ToolStripMenuItem ts = new ToolStripMenuItem("设置命令");
            ts.Tag = "@SETCOMMANDS";
            ts.Image = Cyroto.Client.Resources.IcoResource.Setting;

            DesignContext.Items.AddRange(new ToolStripItem[] {SETSHEET,new ToolStripSeparator(),FORMULARMENU,
            new ToolStripSeparator(),RELATIONSET,new ToolStripSeparator(),TREESETSET,new ToolStripSeparator(),ts});
            // Both surfaces share one menu, so Menu_Main_Opening uses FocusedControl to decide
            // which items apply.
            CyrotoGroupBox_Sheets.ContextMenuStrip = DesignContext;
            cyrotoTreeView_Navigater.ContextMenuStrip = DesignContext;
            DesignContext.ItemClicked += new ToolStripItemClickedEventHandler(Host_DesignerContextMenuClicked);
            DesignContext.Opening += new CancelEventHandler(Menu_Main_Opening);
            //设计态控件表单设置事件
            CyrotoGroupBox_Sheets.SheetsSetted += new SheetSetted(ctrl_SheetsSetted);
            // The navigation tree's set changes go to LoadNavigateTree, which rebuilds its nodes;
            // the sheet box's changes go to ctrl_SheetsSetted.
            cyrotoTreeView_Navigater.SheetsSetted += new SheetSetted(cyrotoTreeView_Navigater_SheetsSetted);

            cyrotoTreeView_Navigater.GotFocus += new EventHandler(cyrotoTreeView_Navigater_GotFocus);
            cyrotoTreeView_Navigater.LostFocus += new EventHandler(cyrotoTreeView_Navigater_LostFocus);

        }

        /// <summary>
        /// Any loss of focus by the tree points FocusedControl at the sheet box, wherever focus
        /// went. After the tree has been focused once, the sheet-box items become the default.
        /// </summary>
        private void cyrotoTreeView_Navigater_LostFocus(object sender, EventArgs e)
        {
            this.FocusedControl = this.CyrotoGroupBox_Sheets;
        }

        void cyrotoTreeView_Navigater_GotFocus(object sender, EventArgs e)
        {
            this.FocusedControl = this.cyrotoTreeView_Navigater;
        }

        protected override void LoadContextMenu()
        {
            ToolStripMenuItem collapse = new ToolStripMenuItem();
            collapse.Text = "添加类型(&A)";
            collapse.ToolTipText = "添加类型";
            collapse.Tag = "@ADDTYPE";
            ContextMenuStrip_RightInput.Items.Add(collapse);

            collapse = new ToolStripMenuItem();
            collapse.Text = "添加录入界面(&A)";
            collapse.ToolTipText = "添加录入界面";
            collapse.Tag = "@ADDTABLE";
            ContextMenuStrip_RightInput.Items.Add(collapse);

            ContextMenuStrip_RightInput.Items.Add(new ToolStripSeparator());

            collapse = new ToolStripMenuItem();
            collapse.Text = "删除(&D)";
            collapse.ToolTipText = "删除";
            collapse.Tag = "@DEL";
            ContextMenuStrip_RightInput.Items.Add(collapse);

            ContextMenuStrip_RightInput.Items.Add(new ToolStripSeparator());

            collapse = new ToolStripMenuItem();
            collapse.Text = "属性(&P)";
            collapse.ToolTipText = "显示属性";
            collapse.Tag = "@PROPERTY";
            ContextMenuStrip_RightInput.Items.Add(collapse);

            TreeView_InputList.ContextMenuStrip = ContextMenuStrip_RightInput;
            // The tree's own menu is not one of the standard strips, so its items' clicks are
            // hooked here to reach InvokeMessage through their tags.
            LoadEvents(TreeView_InputList);

            // Removing the handler before adding it keeps a single subscription if this method
            // runs more than once.
            ContextMenuStrip_RightInput.Opening -= new CancelEventHandler(Here_Main_Opening);
            ContextMenuStrip_RightInput.Opening += new CancelEventHandler(Here_Main_Opening);
        }

        /// <summary>
        /// Adds toolbar items whose tags InvokeMessage handles. RELATIONSET is reassigned here to
        /// the toolbar item, so whichever of LoadUI and LoadTool runs last decides which item that
        /// field, and therefore Menu_Main_Opening, refers to.
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton tsb = new ToolStripButton();
            tsb.Text = "保存";
            tsb.ToolTipText = "保存界面内容";
            tsb.Tag = "@SAVE";
            tsb.Image = Cyroto.Client.Resources.IcoResource.save;

            ToolStrip_Main.Items.Add(tsb);
            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            RELATIONSET = new ToolStripMenuItem("设置表单关系");
            RELATIONSET.Tag = "@RELATIONSET";
            RELATIONSET.Image = Cyroto.Client.Resources.IcoResource.select;

            ToolStrip_Main.Items.Add(RELATIONSET);

            ToolStripMenuItem resetallrelation = new ToolStripMenuItem("设置所有表单关系");
            resetallrelation.Tag = "@ALLRELATIONSET";
            resetallrelation.Image = Cyroto.Client.Resources.IcoResource.selectall;

            ToolStrip_Main.Items.Add(resetallrelation);

            ToolStripMenuItem ts=new ToolStripMenuItem("设置命令");
            ts.Tag="@SETCOMMANDS";
            ts.Image=Cyroto.Client.Resources.IcoResource.Setting;

            ToolStrip_Main.Items.Add(ts);
        }

        void cyrotoTreeView_Navigater_SheetsSetted(object sender, SheetSetArgs e)
        {
            LoadNavigateTree(e);
        }

        private void b_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            SetSheet();
        }

        /// <summary>
        /// With the tree focused, only the tree item is enabled. With the sheet box focused, the
        /// formula and relation items are enabled only when the hosted cell has more than one
        /// sheet: one sheet disables both, and two or more enable both. If the box holds no cell
        /// control, those two items keep their previous state.
        /// </summary>
        protected virtual void Menu_Main_Opening(object sender, CancelEventArgs e)
        {
            if (this.FocusedControl is CyrotoTreeView)
            {
                this.TREESETSET.Enabled = true;
                this.SETSHEET.Enabled = false;
                this.FORMULARMENU.Enabled = false;
                this.RELATIONSET.Enabled = false;
            }
            else if (this.FocusedControl is CyrotoGroupBox)
            {
                this.TREESETSET.Enabled = false;
                this.SETSHEET.Enabled = true;
                if (this.CyrotoGroupBox_Sheets.Controls.Count > 0)
                {
                    if (this.CyrotoGroupBox_Sheets.Controls[0] is Cyroto.Client.BizUI.CellControl)
                    {
                        Cyroto.Client.BizUI.CellControl cellControl = this.CyrotoGroupBox_Sheets.Controls[0] as Cyroto.Client.BizUI.CellControl;
                        if (cellControl.Cell.Sheets.Count > 1)
                        {
                            this.FORMULARMENU.Enabled = true;
                            this.RELATIONSET.Enabled = true;
                        }
                        else
                        {
                            this.FORMULARMENU.Enabled = false;
                            this.RELATIONSET.Enabled = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// An empty set clears the container. Otherwise NormUtility.ReSetSheets rebuilds the
        /// sheets, and the new SheetSet becomes the only collected one, which is the set
        /// SetSheetRelation checks.
        /// </summary>
        protected virtual void ctrl_SheetsSetted(object sender, SheetSetArgs e)
        {
            //这个事件只会在设置表单关系时触发，并不会在从单元格选择某个表单后触发
            Dirty = true;
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                e.Control.Controls.Clear();
            }
            else
            {
                NormUtility.ReSetSheets(e, true);

                //清除原来收集的sheetset,避免同一界面中，先删除一个表单，然后再重新添加一个表单后造成收集集合重复未删除问题
                if (e.PropertyValue is SheetSet)
                {
                    #region 清除原来收集的sheetset,避免同一界面中，先删除一个表单，然后再重新添加一个表单后造成收集集合重复未删除问题

                    SheetSets.Clear();
                    SheetSet set = e.PropertyValue as SheetSet;
                    if (!SheetSets.Contains(set))
                    {
                        SheetSets.Add(set);
                    }

                    #endregion 清除原来收集的sheetset
                }
            }
        }

        protected virtual void Host_DesignerContextMenuClicked(object o, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null)
            {
                return;
            }

            // The menu is closed before any handler below opens a modal dialog. Items without a
            // tag are ignored.
            DesignContext.Visible = false;
            string tag = e.ClickedItem.Tag.ToString();
            if (tag == "@DELETE")
            {
                Dirty = true;
            }
            else if (tag == "@SETSHEET")
            {
                SetSheet();
            }
            else if (tag == "@RELATIONSET")
            {
                //收集的表单集合中，查找本表单是否存在，存在的话，查找表格，然后树表指向，在查找表格，树的第一列参照返回值给哪几个列
                SetSheetRelation();
            }
            else if (tag == "@TREESETSET")
            {
                TreeSet();
            }
            else if (tag == "@BRINGTOFRONT")
            {
                BringControlToFront();
            }
            else if (tag == "@SENDTOBACK")
            {
                SendControlToBack();
            }
            else if (tag == "@FORMULAR")
            {
                GetCellFormular();
            }
            else if (tag == "@SETCOMMANDS")
            {
                SetCommands();
            }
        }

        protected virtual void TreeView_InputList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Cast without a null check, so every node LoadTrees creates is expected to carry a
            // Selection in its Tag.
            Cyroto.Client.Selection iDEselection = e.Node.Tag as Cyroto.Client.Selection;
            if (iDEselection.TypeFlag == "@INPUT")
            {
                if (Dirty)
                {
                    DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoCancelAskMessage("数据已经变化，保存吗？");
                    if (result == DialogResult.Yes)
                    {
                        // Save writes under the old ViewID before LoadInputView switches it, so
                        // the changes go to the view being left.
                        Save();
                        if (Dirty)
                        {
                            return;
                        }
                        string pageName = iDEselection.ID;
                        LoadInputView(pageName);
                        Dirty = false;
                    }
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (result == DialogResult.No)
                    {
                        string pageName = iDEselection.ID;
                        LoadInputView(pageName);
                        Dirty = false;
                    }
                }
                else
                {
                    string pageName = iDEselection.ID;
                    if (ViewID == pageName)
                    {
                        return;
                    }
                    LoadInputView(pageName);
                    Dirty = false;
                }
            }
        }

        protected virtual void TreeView_InputList_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
        }

        /// <summary>
        /// A cancelled edit reports a null Label and an empty one reports an empty string; both
        /// restore the old text. Any other label goes to ModifyNode.
        /// </summary>
        protected virtual void TreeView_InputList_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (String.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
                return;
            }
            this.ModifyNode(e);
        }

        protected virtual void Here_Main_Opening(object sender, CancelEventArgs e)
        {
        }

        #region InvokeMessage

        /// <summary>
        /// Raises OnBeforeExcute first and returns null at once if a handler sets Handled.
        /// Otherwise it runs the action for the message tag and raises OnAfterExcute with the same
        /// tag. Unknown tags run nothing and raise no after-event, and every path returns null.
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            //执行命令前
            ExcuteActionArgs e11 = new ExcuteActionArgs();
            e11.CurrentGuid = base.GUID;
            e11.Sender = this;
            e11.TypeFalg = Message.TypeFlag;
            this.OnBeforeExcute(this, e11);
            if (e11.Handled)
            {
                //操作被停止
                return null;
            }
            if (Message.TypeFlag == "@ADDTYPE")
            {
                AddInputType();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@RELATIONSET")
            {
                SetSheetRelation();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@ALLRELATIONSET")
            {
                AllSetSheetRelation();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@ADDTABLE")
            {
                AddNormTable();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@DEL")
            {
                DeleteInputList();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@PROPERTY")
            {
                Property();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@SAVE")
            {
                Save();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            else if (Message.TypeFlag == "@SETCOMMANDS")
            {
                SetCommands();
                //执行命令后
                ExcuteActionArgs e1 = new ExcuteActionArgs();
                e1.CurrentGuid = base.GUID;
                e1.Sender = this;
                e1.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, e1);

                return null;
            }
            return null;
        }

        #endregion InvokeMessage

        /// <summary>
        /// Returns false while there are unsaved changes, without prompting the user.
        /// </summary>
        public override bool VerifyClosing()
        {
            return !Dirty;
        }

        #region 菜单处理程序

        #region parallel method

        /// <summary>
        /// Doubles single quotes so an id can sit inside a quoted SQL literal, and turns null into
        /// an empty string. For example, ab'c becomes ab''c.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// After the user confirms, deletes either a type row together with every view whose OFTYPE
        /// is that type, or a single view row. The tree node is removed when the first command
        /// reports one affected row. If the open view was among those deleted, the designer is
        /// blanked and Dirty is cleared.
        /// </summary>
        protected virtual void DeleteInputList()
        {
            if (TreeView_InputList.SelectedNode == null)
            {
                return;
            }

            // Any answer other than Yes, including closing the box, leaves everything as it was.
            DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage("您确定要删除节点“" + TreeView_InputList.SelectedNode.Text + "”");
            if (result != DialogResult.Yes)
            {
                return;
            }
            Cyroto.Client.Selection iDEselection = TreeView_InputList.SelectedNode.Tag as Cyroto.Client.Selection;
            string id;
            string[] coms;
            int[] rs;

            if (iDEselection.TypeFlag == "@INPUTTYPE")
            {
                id = iDEselection.ID;
                // Both statements go in one ExcuteCommands call, first the type row and then its
                // views.
                coms = new string[] { "delete from SYS_NORM_INPUTRUNTYPE where id = '" + SqlText(id) + "'", "delete from SYS_NORM_INPUTRUN where OFTYPE = '" + SqlText(id) + "'" };
                rs = Cyroto.Client.DACClient.ExcuteCommands(coms);
                // Success is judged only by the first command, on the type row. The number of
                // deleted views is not checked, so a type with no views still reports success.
                if (rs[0] == 1)
                {
                    TreeNode removedNode = TreeView_InputList.SelectedNode;
                    removedNode.Remove();
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除成功！");

                    //如果当前的视图在树节点路径中，那么需要移除，否则再次保存时将会出现异常
                    if (removedNode.Nodes.ContainsKey(ViewID))
                    {
                        Dirty = false;

                        NewView();
                    }
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }

            // A separate if rather than else-if; a node's TypeFlag has one value, so at most one
            // of the two branches runs.
            if (iDEselection.TypeFlag == "@INPUT")
            {
                id = iDEselection.ID;
                coms = new string[] { "delete from SYS_NORM_INPUTRUN where id = '" + SqlText(id) + "'" };
                rs = Cyroto.Client.DACClient.ExcuteCommands(coms);
                if (rs[0] == 1)
                {
                    TreeView_InputList.SelectedNode.Remove();
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除成功！");

                    //刚才删除的节点就是当前节点
                    if (id == ViewID)
                    {
                        Dirty = false;
                        NewView();
                    }
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }
        }

        /// <summary>
        /// 查询属性
        /// </summary>
        protected virtual void Property()
        {
            // Looks up the view row for the selected node's id and shows its id, DESCRIPTION and
            // OFTYPE in a text dialog. If no row matches, nothing is shown.
            if (TreeView_InputList.SelectedNode == null)
            {
                return;
            }

            Cyroto.Client.Selection iDEselection = TreeView_InputList.SelectedNode.Tag as Cyroto.Client.Selection;
            string id = iDEselection.ID;
            DataTable tb = Cyroto.Client.DACClient.GetDataTable("select * from SYS_NORM_INPUTRUN where id = '" + SqlText(id) + "'");
            if (tb.Rows.Count == 0)
            {
                return;
            }
            string sDesc = tb.Rows[0]["DESCRIPTION"].ToString();
            string sid = tb.Rows[0]["OFTYPE"].ToString();
            string sContent = "";
            sContent += "唯一标示：" + id + "\r\n";
            sContent += "描述：" + sDesc + "\r\n";
            sContent += "所在文件夹：" + sid + "\r\n";
            Cyroto.Bases.ClassBases.MessageBoxs.ShowStringDialog(sContent);
        }

        /// <summary>
        /// 添加表单，仅仅在类型节点状态下可用
        /// </summary>
        protected virtual void AddNormTable()
        {
            // Finds the selection's enclosing @INPUTTYPE node through BizCommon.GetNode and
            // inserts a view row under it. The row gets a new GUID id, the next CODE, a default
            // description, that type as OFTYPE and VIEWTYPE MULPAGE. The node is then refreshed
            // and the new view opened.
            if (TreeView_InputList.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }

            if (TreeView_InputList.SelectedNode.Tag == null)
            {
                return;
            }

            TreeNode ClassNode = Cyroto.Client.BizCommon.GetNode(TreeView_InputList.SelectedNode, "@INPUTTYPE");
            if (ClassNode == null)
            {
                return;
            }
            Cyroto.Client.Selection typeSelection = ClassNode.Tag as Cyroto.Client.Selection;
            string ClassCode = typeSelection.ID;

            bool lastCodeIsWrongOrNull = false;
            // The condition 1<>1 returns no rows but gives the DataSet the table's columns, so
            // NewRow builds a row of the right shape.
            DataSet set = Cyroto.Client.DACClient.GetDataSet("select ID,CODE,DESCRIPTION,OFTYPE,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE 1<>1");
            string code = Cyroto.Client.BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUN", "CODE", "", ref lastCodeIsWrongOrNull);
            string des = "新建数据录入";
            DataRow row = set.Tables[0].NewRow();

            string workid = Guid.NewGuid().ToString();
            row["ID"] = workid;
            row["CODE"] = code;
            row["DESCRIPTION"] = des;
            row["OFTYPE"] = ClassCode;
            row["VIEWTYPE"] = "MULPAGE";

            set.Tables[0].Rows.Add(row);
            // Only a result of 1 counts as success; any other value shows a warning and leaves the
            // tree as it was.
            int i = Cyroto.Client.DACClient.UpdateRows100(set);
            if (i == 1)
            {
                Cyroto.Client.BizCommon.RefreshNode(TreeView_InputList.SelectedNode, workid);
                // Opening the new id makes it ViewID, so the next Save writes the layout into this
                // row.
                LoadInputView(workid);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }

        /// <summary>
        ///  添加类型
        /// </summary>
        protected virtual void AddInputType()
        {
            // Adds a type row under the top node or a type node; a view node returns without
            // action. The row gets a new GUID id, a code from GetCodeColNextCode and a default
            // description, and the tree node is refreshed on success. Under a type node, that
            // type's Code is passed to GetCodeColNextCode in place of the empty string.
            if (TreeView_InputList.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (TreeView_InputList.SelectedNode.Tag == null)
            {
                return;
            }

            Cyroto.Client.Selection iDEselection = TreeView_InputList.SelectedNode.Tag as Cyroto.Client.Selection;

            string fCode = "";
            bool lastCodeIsWrongOrNull = false;

            if (iDEselection.TypeFlag == "@TOPNODE")
            {
                fCode = Cyroto.Client.BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE", "CODE", "", ref lastCodeIsWrongOrNull);
            }
            else if (iDEselection.TypeFlag == "@INPUTTYPE")
            {
                fCode = Cyroto.Client.BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE", "CODE", iDEselection.Code, ref lastCodeIsWrongOrNull);
            }
            else
            {
                return;
            }
            string des = "新建表单类型";

            // Only ID, CODE and DESCRIPTION are written; the query returns no rows and only
            // supplies the column schema.
            DataSet set = Cyroto.Client.DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE 1<>1");
            DataRow row = set.Tables[0].NewRow();

            string workid = Guid.NewGuid().ToString();
            row["ID"] = workid;
            row["CODE"] = fCode;
            row["DESCRIPTION"] = des;

            set.Tables[0].Rows.Add(row);
            int i = Cyroto.Client.DACClient.UpdateRows100(set);
            if (i == 1)
            {
                Cyroto.Client.BizCommon.RefreshNode(TreeView_InputList.SelectedNode, workid);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }

        /// <summary>
        /// 修改节点
        /// </summary>
        /// <param name="e"></param>
        protected virtual void ModifyNode(NodeLabelEditEventArgs e)
        {
            // Writes the edited label into the DESCRIPTION column of the record behind the node.
            // That is the NORMINPUTRUN row of SYS_TREES for the top node, the
            // SYS_NORM_INPUTRUNTYPE row for a type, and the SYS_NORM_INPUTRUN row for a view. A
            // missing row aborts with a warning. A failed update only warns, and the tree keeps
            // the new label either way because the edit is never cancelled here.
            TreeNode node = e.Node;
            if (node == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再修改节点。");
                return;
            }
            if (node.Tag == null)
            {
                return;
            }
            Cyroto.Client.Selection iDEselection = node.Tag as Cyroto.Client.Selection;
            string id = iDEselection.ID;

            DataSet set;
            int r;
            if (iDEselection.TypeFlag == "@TOPNODE")
            {
                set = Cyroto.Client.DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_TREES WHERE TREENAME  = 'NORMINPUTRUN'");
                // Only the first returned row is renamed, and the node's own id is not used to
                // pick it.
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                r = Cyroto.Client.DACClient.UpdateRows100(set);

                if (r != 1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }

            if (iDEselection.TypeFlag == "@INPUTTYPE")
            {
                set = Cyroto.Client.DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE ID = '" + SqlText(id) + "'");
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                r = Cyroto.Client.DACClient.UpdateRows100(set);
                if (r != 1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
            if (iDEselection.TypeFlag == "@INPUT")
            {
                // TABLENAME is fetched but left unchanged; only DESCRIPTION is updated.
                set = Cyroto.Client.DACClient.GetDataSet("select ID,DESCRIPTION,TABLENAME FROM SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(id) + "'");
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                r = Cyroto.Client.DACClient.UpdateRows100(set);
                if (r != 1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
        }

        /// <summary>
        /// Moves the selected container to the back of its parent's z-order. It then stores a
        /// FrontIndex one below the lowest among its INormContainer siblings, itself included; for
        /// example, values -1 and 2 give -2.
        /// </summary>
        protected virtual void SendControlToBack()
        {
            if (SelectedItem == null)
            {
                return;
            }
            if (!(SelectedItem is INormContainer))
            {
                return;
            }

            SelectedItem.SendToBack();

            INormContainer c = SelectedItem as INormContainer;
            int i = GetControlBottomIndex(c);
            c.FrontIndex = i;
        }

        /// <summary>
        /// Moves the selected container to the front and stores a FrontIndex one above the highest
        /// among its INormContainer siblings, itself included; for example, values -1 and 2 give 3.
        /// </summary>
        protected virtual void BringControlToFront()
        {
            if (SelectedItem == null)
            {
                return;
            }
            if (!(SelectedItem is INormContainer))
            {
                return;
            }

            SelectedItem.BringToFront();

            INormContainer c = SelectedItem as INormContainer;
            int i = GetControlTopIndex(c);
            c.FrontIndex = i;
        }

        /// <summary>
        /// Scans every INormContainer child of the control's parent, itself included, for the
        /// highest FrontIndex and returns that value plus one. Starting from -999999 means a parent
        /// with no containers yields -999998, and a null argument returns -999999. The control must
        /// have a parent.
        /// </summary>
        private int GetControlTopIndex(INormContainer c)
        {
            if (c == null)
            {
                return -999999;
            }
            Control ctrl = c as Control;
            int i = -999999;
            for (int j = 0, k = ctrl.Parent.Controls.Count; j < k; j++)
            {
                if (!(ctrl.Parent.Controls[j] is INormContainer))
                {
                    continue;
                }
                INormContainer cc = ctrl.Parent.Controls[j] as INormContainer;
                if (cc.FrontIndex > i)
                {
                    i = cc.FrontIndex;
                }
            }

            return i + 1;
        }

        /// <summary>
        /// Scans every INormContainer child of the parent for the lowest FrontIndex and returns
        /// that value minus one. When every container keeps the designer default of -1, the result
        /// is -2. A null argument returns -999999, the same value the top-index method returns.
        /// </summary>
        private int GetControlBottomIndex(INormContainer c)
        {
            if (c == null)
            {
                return -999999;
            }
            Control ctrl = c as Control;
            int i = 999999;
            for (int j = 0, k = ctrl.Parent.Controls.Count; j < k; j++)
            {
                if (!(ctrl.Parent.Controls[j] is INormContainer))
                {
                    continue;
                }
                INormContainer cc = ctrl.Parent.Controls[j] as INormContainer;
                if (cc.FrontIndex < i)
                {
                    i = cc.FrontIndex;
                }
            }
            return i - 1;
        }
        #endregion parallel method

        #endregion 菜单处理程序
    }

    #endregion 重写方法
}
