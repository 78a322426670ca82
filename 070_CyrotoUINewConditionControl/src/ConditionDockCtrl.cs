/*
 * Builds a user control with a syntax-highlighted code editor and a multiline description box on
 * the right, and two tree views in tabs on the left. The constructor runs the designer layout
 * first, then creates the editor and docks it into the editor panel. The tree selection handlers
 * record which tree was selected last, and the search-text handler reads that flag. Public
 * properties give callers the editor, its document, text area and caret, and the description text.
 */
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.UI.NewConditionControl
{
	public class ConditionDockCtrl : UserControl
	{
		private TextEditorControl _CodeEditor;
		/// <summary>
		/// Set true by a NavTree selection and false by a ColumnTree selection; it starts false.
		/// </summary>
		private bool MethdTreeFcused;
		private System.ComponentModel.IContainer components;
		private ImageList imageList1;
		private Panel panel_Left;
		public TreeView ColumnTree;
		public TreeView NavTree;
		private Panel panel_EditorPanel;
		private TextBox textBox_CodeDesc;
		private Panel panel_Right;
		private GroupBox groupBox1;
		private Splitter splitter1;
		private GroupBox groupBox2;
		private Splitter splitter2;
		public Cyroto.UI.Controls.YaTabControl TabControl_Trees;
		public Cyroto.UI.Controls.YaTabPage tabPage_SheetTreePage;
		public Cyroto.UI.Controls.YaTabPage tabPage_NavTreePage;
		public Cyroto.UI.Controls.XlTabDrawer xlTabDrawer_TiXing;
		public TextBox CodeDesciptionBox {
			get {
				return this.textBox_CodeDesc;
			}
		}
		public string CodeDesciption {
			get {
				return this.textBox_CodeDesc.Text;
			}
			set {
				this.textBox_CodeDesc.Text = value;
			}
		}
		public TextEditorControl CodeEditor {
			get {
				return this._CodeEditor;
			}
		}
		/// <summary>
		/// Reads through ActiveTextAreaControl, so it returns whichever text area the editor
		/// currently has active.
		/// </summary>
		public TextArea TextArea {
			get {
				return this._CodeEditor.ActiveTextAreaControl.TextArea;
			}
		}
		public IDocument Document {
			get {
				return this._CodeEditor.Document;
			}
		}
		public Caret Caret {
			get {
				return this.TextArea.Caret;
			}
		}
		public ConditionDockCtrl()
		{
			this.MethdTreeFcused = false;
			this.InitializeComponent();
			// If AddCodeEditor throws, the exception is passed on to the caller and the control
			// is not created.
			try {
				this.AddCodeEditor();
				this.Load += new EventHandler(this.ConditionDockCtrl_Load);
			}
			catch {
				throw;
			}
		}
		private void ConditionDockCtrl_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Must run after InitializeComponent, because it adds the editor to panel_EditorPanel,
		/// which that method creates.
		/// </summary>
		private void AddCodeEditor()
		{
			this._CodeEditor = new TextEditorControl();
			DefaultFormattingStrategy value = new DefaultFormattingStrategy();
			DefaultHighlightingStrategy value2 = new DefaultHighlightingStrategy();
			GapTextBufferStrategy value3 = new GapTextBufferStrategy();
			DefaultTextEditorProperties defaultTextEditorProperties = new DefaultTextEditorProperties();
			defaultTextEditorProperties.AllowCaretBeyondEOL = false;
			defaultTextEditorProperties.AutoInsertCurlyBracket = false;
			defaultTextEditorProperties.BracketMatchingStyle = BracketMatchingStyle.After;
			defaultTextEditorProperties.ConvertTabsToSpaces = false;
			defaultTextEditorProperties.CreateBackupCopy = false;
			defaultTextEditorProperties.DocumentSelectionMode = DocumentSelectionMode.Additive;
			defaultTextEditorProperties.EnableFolding = false;
			defaultTextEditorProperties.Font = new Font("Courier New", 10f);
			defaultTextEditorProperties.HideMouseCursor = true;
			defaultTextEditorProperties.IndentStyle = IndentStyle.Smart;
			defaultTextEditorProperties.IsIconBarVisible = false;
			defaultTextEditorProperties.LineTerminator = "\r\n";
			defaultTextEditorProperties.LineViewerStyle = LineViewerStyle.None;
			defaultTextEditorProperties.MouseWheelScrollDown = false;
			defaultTextEditorProperties.MouseWheelTextZoom = false;
			defaultTextEditorProperties.ShowEOLMarker = false;
			defaultTextEditorProperties.ShowHorizontalRuler = true;
			defaultTextEditorProperties.ShowInvalidLines = false;
			defaultTextEditorProperties.ShowLineNumbers = true;
			defaultTextEditorProperties.ShowMatchingBracket = true;
			defaultTextEditorProperties.ShowSpaces = false;
			defaultTextEditorProperties.ShowTabs = false;
			defaultTextEditorProperties.ShowVerticalRuler = false;
			defaultTextEditorProperties.TabIndent = 4;
			defaultTextEditorProperties.UseAntiAliasedFont = false;
			defaultTextEditorProperties.VerticalRulerRow = 80;
			this._CodeEditor.Size = new Size(200, 200);
			this._CodeEditor.TabIndex = 0;
			this._CodeEditor.TextEditorProperties = defaultTextEditorProperties;
			// The highlighting strategy is looked up by name in HighlightingStrategyFactory, so a
			// definition called "samplehighlight" must be available to the factory.
			this._CodeEditor.Document.HighlightingStrategy = HighlightingStrategyFactory.CreateHighlightingStrategy("samplehighlight");
			this.panel_EditorPanel.Controls.Add(this._CodeEditor);
			this._CodeEditor.Dock = DockStyle.Fill;
			// Docking uses reverse z-order, so the front control is laid out last; bringing the
			// filled editor to the front lets it take whatever space the panel has left.
			this._CodeEditor.BringToFront();
		}
		private void textBox_SerchIndex_TextChanged(object sender, EventArgs e)
		{
			// Does something only when NavTree raised the last AfterSelect. With no selected node,
			// or a leaf node, it returns without expanding.
			if (this.MethdTreeFcused) {
				TreeNode selectedNode = this.NavTree.SelectedNode;
				if (selectedNode == null)
					return;
				if (selectedNode.Nodes.Count == 0)
					return;
				selectedNode.Expand();
			}
		}
		private void ColumnTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.MethdTreeFcused = false;
		}
		private void MethdTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.MethdTreeFcused = true;
		}
		protected override void Dispose(bool disposing)
		{
			// components owns imageList1, so disposing it releases the image list.
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Child controls are docked in reverse order of adding. On the control itself, panel_Left
		/// docks first, then splitter2 (which uses the Splitter default of left dock), and
		/// panel_Right fills the rest. Inside panel_Right, groupBox2 docks to the bottom, splitter1
		/// sits above it, and groupBox1 fills the remaining space.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ConditionDockCtrl));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.xlTabDrawer_TiXing = new Cyroto.UI.Controls.XlTabDrawer();
			this.panel_EditorPanel = new System.Windows.Forms.Panel();
			this.NavTree = new System.Windows.Forms.TreeView();
			this.ColumnTree = new System.Windows.Forms.TreeView();
			this.textBox_CodeDesc = new System.Windows.Forms.TextBox();
			this.panel_Left = new System.Windows.Forms.Panel();
			this.TabControl_Trees = new Cyroto.UI.Controls.YaTabControl();
			this.tabPage_SheetTreePage = new Cyroto.UI.Controls.YaTabPage();
			this.tabPage_NavTreePage = new Cyroto.UI.Controls.YaTabPage();
			this.panel_Right = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel_Left.SuspendLayout();
			this.TabControl_Trees.SuspendLayout();
			this.tabPage_SheetTreePage.SuspendLayout();
			this.tabPage_NavTreePage.SuspendLayout();
			this.panel_Right.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			base.SuspendLayout();
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(componentResourceManager.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "插入列16×16.bmp");
			this.panel_EditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_EditorPanel.Location = new System.Drawing.Point(3, 17);
			this.panel_EditorPanel.Name = "panel_EditorPanel";
			this.panel_EditorPanel.Size = new System.Drawing.Size(419, 158);
			this.panel_EditorPanel.TabIndex = 2;
			this.NavTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NavTree.Location = new System.Drawing.Point(0, 0);
			this.NavTree.Name = "NavTree";
			this.NavTree.Size = new System.Drawing.Size(146, 321);
			this.NavTree.TabIndex = 7;
			this.NavTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MethdTree_AfterSelect);
			this.ColumnTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ColumnTree.Location = new System.Drawing.Point(0, 0);
			this.ColumnTree.Name = "ColumnTree";
			this.ColumnTree.Size = new System.Drawing.Size(146, 321);
			this.ColumnTree.TabIndex = 6;
			this.ColumnTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ColumnTree_AfterSelect);
			this.textBox_CodeDesc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_CodeDesc.Location = new System.Drawing.Point(3, 17);
			this.textBox_CodeDesc.Multiline = true;
			this.textBox_CodeDesc.Name = "textBox_CodeDesc";
			this.textBox_CodeDesc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_CodeDesc.Size = new System.Drawing.Size(419, 128);
			this.textBox_CodeDesc.TabIndex = 0;
			this.panel_Left.Controls.Add(this.TabControl_Trees);
			this.panel_Left.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel_Left.Location = new System.Drawing.Point(0, 0);
			this.panel_Left.Name = "panel_Left";
			this.panel_Left.Size = new System.Drawing.Size(179, 329);
			this.panel_Left.TabIndex = 5;
			this.TabControl_Trees.ActiveColor = System.Drawing.SystemColors.Control;
			this.TabControl_Trees.BackColor = System.Drawing.SystemColors.Control;
			this.TabControl_Trees.BorderColor = System.Drawing.Color.Silver;
			this.TabControl_Trees.Controls.Add(this.tabPage_SheetTreePage);
			this.TabControl_Trees.Controls.Add(this.tabPage_NavTreePage);
			this.TabControl_Trees.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControl_Trees.ImageIndex = -1;
			this.TabControl_Trees.ImageList = null;
			this.TabControl_Trees.InactiveColor = System.Drawing.SystemColors.Window;
			this.TabControl_Trees.Location = new System.Drawing.Point(0, 0);
			this.TabControl_Trees.Name = "TabControl_Trees";
			this.TabControl_Trees.ScrollButtonStyle = Cyroto.UI.Controls.YaScrollButtonStyle.OffOnMouseOver;
			this.TabControl_Trees.SelectedIndex = 0;
			this.TabControl_Trees.SelectedTab = this.tabPage_SheetTreePage;
			this.TabControl_Trees.Size = new System.Drawing.Size(179, 329);
			this.TabControl_Trees.TabDock = System.Windows.Forms.DockStyle.Left;
			this.TabControl_Trees.TabDrawer = this.xlTabDrawer_TiXing;
			this.TabControl_Trees.TabFont = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.TabControl_Trees.TabIndex = 1;
			this.TabControl_Trees.TabStyle = Cyroto.UI.Controls.TabStyle.Rounded;
			this.tabPage_SheetTreePage.Controls.Add(this.ColumnTree);
			this.tabPage_SheetTreePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPage_SheetTreePage.ImageIndex = -1;
			this.tabPage_SheetTreePage.Location = new System.Drawing.Point(29, 4);
			this.tabPage_SheetTreePage.Name = "tabPage_SheetTreePage";
			this.tabPage_SheetTreePage.Size = new System.Drawing.Size(146, 321);
			this.tabPage_SheetTreePage.TabIndex = 0;
			this.tabPage_SheetTreePage.Text = "表单树";
			this.tabPage_NavTreePage.Controls.Add(this.NavTree);
			this.tabPage_NavTreePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPage_NavTreePage.ImageIndex = -1;
			this.tabPage_NavTreePage.Location = new System.Drawing.Point(29, 4);
			this.tabPage_NavTreePage.Name = "tabPage_NavTreePage";
			this.tabPage_NavTreePage.Size = new System.Drawing.Size(146, 321);
			this.tabPage_NavTreePage.TabIndex = 1;
			this.tabPage_NavTreePage.Text = " 导航树";
			this.panel_Right.Controls.Add(this.groupBox1);
			this.panel_Right.Controls.Add(this.splitter1);
			this.panel_Right.Controls.Add(this.groupBox2);
			this.panel_Right.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Right.Location = new System.Drawing.Point(187, 0);
			this.panel_Right.Name = "panel_Right";
			this.panel_Right.Size = new System.Drawing.Size(425, 329);
			this.panel_Right.TabIndex = 8;
			this.groupBox1.Controls.Add(this.panel_EditorPanel);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(425, 178);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "编码";
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 178);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(425, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			this.groupBox2.Controls.Add(this.textBox_CodeDesc);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox2.Location = new System.Drawing.Point(0, 181);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(425, 148);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "描述";
			this.splitter2.Location = new System.Drawing.Point(179, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(8, 329);
			this.splitter2.TabIndex = 9;
			this.splitter2.TabStop = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.panel_Right);
			base.Controls.Add(this.splitter2);
			base.Controls.Add(this.panel_Left);
			base.Name = "ConditionDockCtrl";
			base.Size = new System.Drawing.Size(612, 329);
			this.panel_Left.ResumeLayout(false);
			this.TabControl_Trees.ResumeLayout(false);
			this.tabPage_SheetTreePage.ResumeLayout(false);
			this.tabPage_NavTreePage.ResumeLayout(false);
			this.panel_Right.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
