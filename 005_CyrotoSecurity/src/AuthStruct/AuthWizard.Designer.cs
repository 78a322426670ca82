namespace Cyroto.Security.AuthStruct
{
    partial class AuthWizard
    {
		#region Windows 窗体设计器生成的代码

		// <summary>
		// 设计器支持所需的方法 - 不要使用代码编辑器修改
		// 此方法的内容。
		// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.TipAppearance tipAppearance2 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.TipAppearance tipAppearance3 = new FarPoint.Win.Spread.TipAppearance();
            FarPoint.Win.Spread.TipAppearance tipAppearance4 = new FarPoint.Win.Spread.TipAppearance();
            this.ModuleAuthOrganizer = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ModuleListView = new Cyroto.Controls.CyrotoListView();
            this.ModuleGroupListSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tabControl10 = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.ModuleTreeView = new System.Windows.Forms.TreeView();
            this.GroupContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ModuleToolBoxSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panelCollection = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ModuleToolBox = new Cyroto.Controls.ToolBox();
            this.ModuleToolStrip = new System.Windows.Forms.ToolStrip();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ModuleLabel = new System.Windows.Forms.Label();
            this.ModuleAuthorizer = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.ModuleSpread = new FarPoint.Win.Spread.FpSpread();
            this.ModuleSpread_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.ModuleListSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.ModuleTreeView2 = new System.Windows.Forms.TreeView();
            this.ModuleTreeViewSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ModuleToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ModuleLabel2 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.BizAuthorizer = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.BizSpread = new FarPoint.Win.Spread.FpSpread();
            this.BizSpread_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.BizAuthSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl4 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.BizTreeView = new System.Windows.Forms.TreeView();
            this.BizLabel = new System.Windows.Forms.Label();
            this.BizToolStrip = new System.Windows.Forms.ToolStrip();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.DataAuthorizer = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.DataSpread = new FarPoint.Win.Spread.FpSpread();
            this.DataSpread_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.DataModuleListSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel6 = new System.Windows.Forms.Panel();
            this.tabControl8 = new System.Windows.Forms.TabControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.DataTreeView1 = new System.Windows.Forms.TreeView();
            this.DataAuthSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel7 = new System.Windows.Forms.Panel();
            this.tabControl5 = new System.Windows.Forms.TabControl();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.DataLabel = new System.Windows.Forms.Label();
            this.DataToolStrip = new System.Windows.Forms.ToolStrip();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.ColumnAuthorizer = new IS.VELVETO.WinUI.Wizard.WizardPage();
            this.ColumnSpread = new FarPoint.Win.Spread.FpSpread();
            this.ColumnSpread_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.ColumnModuleListSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel8 = new System.Windows.Forms.Panel();
            this.tabControl7 = new System.Windows.Forms.TabControl();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.ColumnTreeView1 = new System.Windows.Forms.TreeView();
            this.ColumnAuthSplitter = new Cyroto.Controls.CollapsibleSplitter();
            this.panel9 = new System.Windows.Forms.Panel();
            this.tabControl6 = new System.Windows.Forms.TabControl();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.ColumnLabel = new System.Windows.Forms.Label();
            this.ColumnToolStrip = new System.Windows.Forms.ToolStrip();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tabControl9 = new System.Windows.Forms.TabControl();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.ListViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MoveToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button_AdvancedMode = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SpreadContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectedItems = new System.Windows.Forms.ToolStripMenuItem();
            this.UnSelectedItems = new System.Windows.Forms.ToolStripMenuItem();
            this.MyWizard.SuspendLayout();
            this.ModuleAuthOrganizer.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tabControl10.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.GroupContextMenu.SuspendLayout();
            this.panelCollection.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.ModuleAuthorizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleSpread)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleSpread_Sheet1)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.BizAuthorizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BizSpread)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BizSpread_Sheet1)).BeginInit();
            this.panel4.SuspendLayout();
            this.tabControl4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.DataAuthorizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataSpread)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataSpread_Sheet1)).BeginInit();
            this.panel6.SuspendLayout();
            this.tabControl8.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.tabControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.ColumnAuthorizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ColumnSpread)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColumnSpread_Sheet1)).BeginInit();
            this.panel8.SuspendLayout();
            this.tabControl7.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.panel9.SuspendLayout();
            this.tabControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tabControl9.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.ListViewContextMenu.SuspendLayout();
            this.SpreadContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyWizard
            // 
            this.MyWizard.Controls.Add(this.BizAuthorizer);
            this.MyWizard.Controls.Add(this.ModuleAuthOrganizer);
            this.MyWizard.Controls.Add(this.ModuleAuthorizer);
            this.MyWizard.Controls.Add(this.DataAuthorizer);
            this.MyWizard.Controls.Add(this.ColumnAuthorizer);
            this.MyWizard.Controls.Add(this.button_AdvancedMode);
            this.MyWizard.Pages.AddRange(new IS.VELVETO.WinUI.Wizard.WizardPage[] {
            this.BizAuthorizer,
            this.ModuleAuthOrganizer,
            this.ModuleAuthorizer,
            this.DataAuthorizer,
            this.ColumnAuthorizer});
            this.MyWizard.Size = new System.Drawing.Size(820, 572);
            this.MyWizard.Load += new System.EventHandler(this.MyWizard_Load);
            this.MyWizard.FinishButtonClick += new IS.VELVETO.WinUI.Wizard.FinishClickHandle(this.MyWizard_FinishButtonClick);
            // 
            // ModuleAuthOrganizer
            // 
            this.ModuleAuthOrganizer.Controls.Add(this.panel3);
            this.ModuleAuthOrganizer.Controls.Add(this.ModuleGroupListSplitter);
            this.ModuleAuthOrganizer.Controls.Add(this.panel5);
            this.ModuleAuthOrganizer.Controls.Add(this.ModuleToolBoxSplitter);
            this.ModuleAuthOrganizer.Controls.Add(this.panelCollection);
            this.ModuleAuthOrganizer.Controls.Add(this.ModuleToolStrip);
            this.ModuleAuthOrganizer.Controls.Add(this.pictureBox1);
            this.ModuleAuthOrganizer.Controls.Add(this.ModuleLabel);
            this.ModuleAuthOrganizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleAuthOrganizer.IsFinishPage = false;
            this.ModuleAuthOrganizer.Location = new System.Drawing.Point(0, 0);
            this.ModuleAuthOrganizer.Name = "ModuleAuthOrganizer";
            this.ModuleAuthOrganizer.Size = new System.Drawing.Size(820, 524);
            this.ModuleAuthOrganizer.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(366, 87);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(454, 411);
            this.panel3.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ModuleListView);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(454, 411);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "权限配置列表";
            // 
            // ModuleListView
            // 
            this.ModuleListView.AllowColumnReorder = true;
            this.ModuleListView.AllowDrop = true;
            this.ModuleListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleListView.DoubleClickActivation = true;
            this.ModuleListView.FullRowSelect = true;
            this.ModuleListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ModuleListView.HideSelection = false;
            this.ModuleListView.Location = new System.Drawing.Point(3, 17);
            this.ModuleListView.Name = "ModuleListView";
            this.ModuleListView.Size = new System.Drawing.Size(448, 391);
            this.ModuleListView.TabIndex = 0;
            this.ModuleListView.UseCompatibleStateImageBehavior = false;
            this.ModuleListView.View = System.Windows.Forms.View.Details;
            this.ModuleListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ModuleListView_MouseUp);
            this.ModuleListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ModuleListView_DragDrop);
            this.ModuleListView.DragLeave += new System.EventHandler(this.ModuleListView_DragLeave);
            this.ModuleListView.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ModuleListView_GiveFeedback);
            this.ModuleListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.ModuleListView_DragEnter);
            this.ModuleListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ModuleListView_ItemDrag);
            this.ModuleListView.DragOver += new System.Windows.Forms.DragEventHandler(this.ModuleListView_DragOver);
            // 
            // ModuleGroupListSplitter
            // 
            this.ModuleGroupListSplitter.AnimationDelay = 20;
            this.ModuleGroupListSplitter.AnimationStep = 20;
            this.ModuleGroupListSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ModuleGroupListSplitter.ControlToHide = this.panel5;
            this.ModuleGroupListSplitter.ExpandParentForm = false;
            this.ModuleGroupListSplitter.Location = new System.Drawing.Point(358, 87);
            this.ModuleGroupListSplitter.MinExtra = 10;
            this.ModuleGroupListSplitter.MinSize = 10;
            this.ModuleGroupListSplitter.Name = "collapsibleSplitter5";
            this.ModuleGroupListSplitter.TabIndex = 6;
            this.ModuleGroupListSplitter.TabStop = false;
            this.ModuleGroupListSplitter.UseAnimations = false;
            this.ModuleGroupListSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.ModuleGroupListSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tabControl10);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(208, 87);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(150, 411);
            this.panel5.TabIndex = 5;
            // 
            // tabControl10
            // 
            this.tabControl10.Controls.Add(this.tabPage10);
            this.tabControl10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl10.Location = new System.Drawing.Point(0, 0);
            this.tabControl10.Name = "tabControl10";
            this.tabControl10.SelectedIndex = 0;
            this.tabControl10.Size = new System.Drawing.Size(150, 411);
            this.tabControl10.TabIndex = 11;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.ModuleTreeView);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(142, 385);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "分组列表";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // ModuleTreeView
            // 
            this.ModuleTreeView.AllowDrop = true;
            this.ModuleTreeView.ContextMenuStrip = this.GroupContextMenu;
            this.ModuleTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleTreeView.HideSelection = false;
            this.ModuleTreeView.Location = new System.Drawing.Point(3, 3);
            this.ModuleTreeView.Name = "ModuleTreeView";
            this.ModuleTreeView.Size = new System.Drawing.Size(136, 379);
            this.ModuleTreeView.TabIndex = 8;
            this.ModuleTreeView.DragLeave += new System.EventHandler(this.ModuleTreeView_DragLeave);
            this.ModuleTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.ModuleTreeView_AfterLabelEdit);
            this.ModuleTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ModuleTreeView_DragDrop);
            this.ModuleTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModuleTreeView_MouseDown);
            this.ModuleTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.ModuleTreeView_DragEnter);
            this.ModuleTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ModuleTreeView_NodeMouseClick);
            this.ModuleTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.ModuleTreeView_DragOver);
            // 
            // GroupContextMenu
            // 
            this.GroupContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addGroupMenuItem,
            this.editGroupMenuItem,
            this.deleteGroupMenuItem});
            this.GroupContextMenu.Name = "GroupContextMenu";
            this.GroupContextMenu.Size = new System.Drawing.Size(137, 70);
            this.GroupContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.GroupContextMenu_ItemClicked);
            this.GroupContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.GroupContextMenu_Opening);
            // 
            // addGroupMenuItem
            // 
            this.addGroupMenuItem.Name = "addGroupMenuItem";
            this.addGroupMenuItem.Size = new System.Drawing.Size(136, 22);
            this.addGroupMenuItem.Text = "添加分组";
            // 
            // editGroupMenuItem
            // 
            this.editGroupMenuItem.Name = "editGroupMenuItem";
            this.editGroupMenuItem.Size = new System.Drawing.Size(136, 22);
            this.editGroupMenuItem.Text = "重命名";
            // 
            // deleteGroupMenuItem
            // 
            this.deleteGroupMenuItem.Name = "deleteGroupMenuItem";
            this.deleteGroupMenuItem.Size = new System.Drawing.Size(136, 22);
            this.deleteGroupMenuItem.Text = "删除分组";
            // 
            // ModuleToolBoxSplitter
            // 
            this.ModuleToolBoxSplitter.AnimationDelay = 20;
            this.ModuleToolBoxSplitter.AnimationStep = 20;
            this.ModuleToolBoxSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ModuleToolBoxSplitter.ControlToHide = this.panelCollection;
            this.ModuleToolBoxSplitter.ExpandParentForm = false;
            this.ModuleToolBoxSplitter.Location = new System.Drawing.Point(200, 87);
            this.ModuleToolBoxSplitter.Name = "collapsibleSplitter1";
            this.ModuleToolBoxSplitter.TabIndex = 2;
            this.ModuleToolBoxSplitter.TabStop = false;
            this.ModuleToolBoxSplitter.UseAnimations = false;
            this.ModuleToolBoxSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.ModuleToolBoxSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panelCollection
            // 
            this.panelCollection.Controls.Add(this.tabControl1);
            this.panelCollection.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelCollection.Location = new System.Drawing.Point(0, 87);
            this.panelCollection.Name = "panelCollection";
            this.panelCollection.Size = new System.Drawing.Size(200, 411);
            this.panelCollection.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(200, 411);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ModuleToolBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(192, 385);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "模块列表";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ModuleToolBox
            // 
            this.ModuleToolBox.AllowDrop = true;
            this.ModuleToolBox.AllowSwappingByDragDrop = true;
            this.ModuleToolBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleToolBox.InitialScrollDelay = 500;
            this.ModuleToolBox.ItemBackgroundColor = System.Drawing.Color.Empty;
            this.ModuleToolBox.ItemBorderColor = System.Drawing.Color.Empty;
            this.ModuleToolBox.ItemHeight = 20;
            this.ModuleToolBox.ItemHoverColor = System.Drawing.SystemColors.Control;
            this.ModuleToolBox.ItemHoverTextColor = System.Drawing.SystemColors.ControlText;
            this.ModuleToolBox.ItemNormalColor = System.Drawing.SystemColors.Control;
            this.ModuleToolBox.ItemNormalTextColor = System.Drawing.SystemColors.ControlText;
            this.ModuleToolBox.ItemSelectedColor = System.Drawing.Color.White;
            this.ModuleToolBox.ItemSelectedTextColor = System.Drawing.SystemColors.ControlText;
            this.ModuleToolBox.ItemSpacing = 2;
            this.ModuleToolBox.LargeItemSize = new System.Drawing.Size(64, 64);
            this.ModuleToolBox.LayoutDelay = 10;
            this.ModuleToolBox.Location = new System.Drawing.Point(3, 3);
            this.ModuleToolBox.Name = "ModuleToolBox";
            this.ModuleToolBox.ScrollDelay = 60;
            this.ModuleToolBox.SelectAllTextWhileRenaming = true;
            this.ModuleToolBox.SelectedTabIndex = -1;
            this.ModuleToolBox.ShowOnlyOneItemPerRow = false;
            this.ModuleToolBox.Size = new System.Drawing.Size(186, 379);
            this.ModuleToolBox.SmallItemSize = new System.Drawing.Size(32, 32);
            this.ModuleToolBox.TabHeight = 18;
            this.ModuleToolBox.TabHoverTextColor = System.Drawing.SystemColors.ControlText;
            this.ModuleToolBox.TabIndex = 0;
            this.ModuleToolBox.TabNormalTextColor = System.Drawing.SystemColors.ControlText;
            this.ModuleToolBox.TabSelectedTextColor = System.Drawing.SystemColors.ControlText;
            this.ModuleToolBox.TabSpacing = 1;
            this.ModuleToolBox.UseItemColorInRename = false;
            // 
            // ModuleToolStrip
            // 
            this.ModuleToolStrip.Location = new System.Drawing.Point(0, 62);
            this.ModuleToolStrip.Name = "ModuleToolStrip";
            this.ModuleToolStrip.Size = new System.Drawing.Size(820, 25);
            this.ModuleToolStrip.TabIndex = 0;
            this.ModuleToolStrip.Text = "toolStrip1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::Cyroto.Security.AuthStruct.Properties.Resources.AuthPic5;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(820, 62);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // ModuleLabel
            // 
            this.ModuleLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ModuleLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ModuleLabel.Location = new System.Drawing.Point(0, 498);
            this.ModuleLabel.Name = "ModuleLabel";
            this.ModuleLabel.Size = new System.Drawing.Size(820, 26);
            this.ModuleLabel.TabIndex = 4;
            this.ModuleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ModuleAuthorizer
            // 
            this.ModuleAuthorizer.Controls.Add(this.ModuleSpread);
            this.ModuleAuthorizer.Controls.Add(this.ModuleListSplitter);
            this.ModuleAuthorizer.Controls.Add(this.panel2);
            this.ModuleAuthorizer.Controls.Add(this.ModuleTreeViewSplitter);
            this.ModuleAuthorizer.Controls.Add(this.panel1);
            this.ModuleAuthorizer.Controls.Add(this.ModuleToolStrip1);
            this.ModuleAuthorizer.Controls.Add(this.ModuleLabel2);
            this.ModuleAuthorizer.Controls.Add(this.pictureBox2);
            this.ModuleAuthorizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleAuthorizer.IsFinishPage = true;
            this.ModuleAuthorizer.Location = new System.Drawing.Point(0, 0);
            this.ModuleAuthorizer.Name = "ModuleAuthorizer";
            this.ModuleAuthorizer.Size = new System.Drawing.Size(820, 524);
            this.ModuleAuthorizer.TabIndex = 3;
            this.ModuleAuthorizer.ShowFromBack += new System.EventHandler(this.ModuleAuthorizer_ShowFromBack);
            this.ModuleAuthorizer.ShowFromNext += new System.EventHandler(this.ModuleAuthorizer_ShowFromNext);
            // 
            // ModuleSpread
            // 
            this.ModuleSpread.About = "3.0.2003.2005";
            this.ModuleSpread.AccessibleDescription = "";
            this.ModuleSpread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleSpread.Location = new System.Drawing.Point(366, 85);
            this.ModuleSpread.Name = "ModuleSpread";
            this.ModuleSpread.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.ModuleSpread_Sheet1});
            this.ModuleSpread.Size = new System.Drawing.Size(454, 413);
            this.ModuleSpread.TabIndex = 0;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.ModuleSpread.TextTipAppearance = tipAppearance1;
            this.ModuleSpread.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellDoubleClick);
            this.ModuleSpread.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellClick);
            this.ModuleSpread.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.Spread_SelectionChanged);
            // 
            // ModuleSpread_Sheet1
            // 
            this.ModuleSpread_Sheet1.Reset();
            this.ModuleSpread_Sheet1.SheetName = "Sheet1";
            // 
            // ModuleListSplitter
            // 
            this.ModuleListSplitter.AnimationDelay = 20;
            this.ModuleListSplitter.AnimationStep = 20;
            this.ModuleListSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ModuleListSplitter.ControlToHide = this.panel2;
            this.ModuleListSplitter.ExpandParentForm = false;
            this.ModuleListSplitter.Location = new System.Drawing.Point(358, 85);
            this.ModuleListSplitter.MinExtra = 10;
            this.ModuleListSplitter.MinSize = 10;
            this.ModuleListSplitter.Name = "collapsibleSplitter3";
            this.ModuleListSplitter.TabIndex = 4;
            this.ModuleListSplitter.TabStop = false;
            this.ModuleListSplitter.UseAnimations = false;
            this.ModuleListSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.ModuleListSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(208, 85);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(150, 413);
            this.panel2.TabIndex = 12;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage4);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl3.Location = new System.Drawing.Point(0, 0);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(150, 413);
            this.tabControl3.TabIndex = 10;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.ModuleTreeView2);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(142, 387);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "模块列表";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // ModuleTreeView2
            // 
            this.ModuleTreeView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleTreeView2.HideSelection = false;
            this.ModuleTreeView2.Location = new System.Drawing.Point(3, 3);
            this.ModuleTreeView2.Name = "ModuleTreeView2";
            this.ModuleTreeView2.Size = new System.Drawing.Size(136, 381);
            this.ModuleTreeView2.TabIndex = 8;
            this.ModuleTreeView2.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ModuleTreeView2_NodeMouseClick);
            // 
            // ModuleTreeViewSplitter
            // 
            this.ModuleTreeViewSplitter.AnimationDelay = 20;
            this.ModuleTreeViewSplitter.AnimationStep = 20;
            this.ModuleTreeViewSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ModuleTreeViewSplitter.ControlToHide = this.panel1;
            this.ModuleTreeViewSplitter.ExpandParentForm = false;
            this.ModuleTreeViewSplitter.Location = new System.Drawing.Point(200, 85);
            this.ModuleTreeViewSplitter.MinExtra = 10;
            this.ModuleTreeViewSplitter.MinSize = 10;
            this.ModuleTreeViewSplitter.Name = "collapsibleSplitter2";
            this.ModuleTreeViewSplitter.TabIndex = 2;
            this.ModuleTreeViewSplitter.TabStop = false;
            this.ModuleTreeViewSplitter.UseAnimations = false;
            this.ModuleTreeViewSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.ModuleTreeViewSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 85);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 413);
            this.panel1.TabIndex = 11;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(200, 413);
            this.tabControl2.TabIndex = 9;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(192, 387);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "权限主体列表";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ModuleToolStrip1
            // 
            this.ModuleToolStrip1.Location = new System.Drawing.Point(0, 60);
            this.ModuleToolStrip1.Name = "ModuleToolStrip1";
            this.ModuleToolStrip1.Size = new System.Drawing.Size(820, 25);
            this.ModuleToolStrip1.TabIndex = 0;
            this.ModuleToolStrip1.Text = "toolStrip2";
            // 
            // ModuleLabel2
            // 
            this.ModuleLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ModuleLabel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ModuleLabel2.Location = new System.Drawing.Point(0, 498);
            this.ModuleLabel2.Name = "ModuleLabel2";
            this.ModuleLabel2.Size = new System.Drawing.Size(820, 26);
            this.ModuleLabel2.TabIndex = 6;
            this.ModuleLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox2.Image = global::Cyroto.Security.AuthStruct.Properties.Resources.AuthPic5;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(820, 60);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            // 
            // BizAuthorizer
            // 
            this.BizAuthorizer.Controls.Add(this.BizSpread);
            this.BizAuthorizer.Controls.Add(this.BizAuthSplitter);
            this.BizAuthorizer.Controls.Add(this.panel4);
            this.BizAuthorizer.Controls.Add(this.BizLabel);
            this.BizAuthorizer.Controls.Add(this.BizToolStrip);
            this.BizAuthorizer.Controls.Add(this.pictureBox3);
            this.BizAuthorizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BizAuthorizer.IsFinishPage = false;
            this.BizAuthorizer.Location = new System.Drawing.Point(0, 0);
            this.BizAuthorizer.Name = "BizAuthorizer";
            this.BizAuthorizer.Size = new System.Drawing.Size(820, 524);
            this.BizAuthorizer.TabIndex = 1;
            this.BizAuthorizer.ShowFromBack += new System.EventHandler(this.BizAuthorizer_ShowFromBack);
            // 
            // BizSpread
            // 
            this.BizSpread.About = "3.0.2003.2005";
            this.BizSpread.AccessibleDescription = "";
            this.BizSpread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BizSpread.Location = new System.Drawing.Point(208, 85);
            this.BizSpread.Name = "BizSpread";
            this.BizSpread.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.BizSpread_Sheet1});
            this.BizSpread.Size = new System.Drawing.Size(612, 413);
            this.BizSpread.TabIndex = 0;
            tipAppearance2.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance2.ForeColor = System.Drawing.SystemColors.InfoText;
            this.BizSpread.TextTipAppearance = tipAppearance2;
            this.BizSpread.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellDoubleClick);
            this.BizSpread.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellClick);
            this.BizSpread.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.Spread_SelectionChanged);
            // 
            // BizSpread_Sheet1
            // 
            this.BizSpread_Sheet1.Reset();
            this.BizSpread_Sheet1.SheetName = "Sheet1";
            // 
            // BizAuthSplitter
            // 
            this.BizAuthSplitter.AnimationDelay = 20;
            this.BizAuthSplitter.AnimationStep = 20;
            this.BizAuthSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.BizAuthSplitter.ControlToHide = this.panel4;
            this.BizAuthSplitter.ExpandParentForm = false;
            this.BizAuthSplitter.Location = new System.Drawing.Point(200, 85);
            this.BizAuthSplitter.MinExtra = 10;
            this.BizAuthSplitter.MinSize = 10;
            this.BizAuthSplitter.Name = "collapsibleSplitter4";
            this.BizAuthSplitter.TabIndex = 17;
            this.BizAuthSplitter.TabStop = false;
            this.BizAuthSplitter.UseAnimations = false;
            this.BizAuthSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.BizAuthSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tabControl4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 85);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 413);
            this.panel4.TabIndex = 16;
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPage3);
            this.tabControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl4.Location = new System.Drawing.Point(0, 0);
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            this.tabControl4.Size = new System.Drawing.Size(200, 413);
            this.tabControl4.TabIndex = 10;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.BizTreeView);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(192, 387);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "权限主体列表";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // BizTreeView
            // 
            this.BizTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BizTreeView.HideSelection = false;
            this.BizTreeView.Location = new System.Drawing.Point(3, 3);
            this.BizTreeView.Name = "BizTreeView";
            this.BizTreeView.Size = new System.Drawing.Size(186, 381);
            this.BizTreeView.TabIndex = 2;
            // 
            // BizLabel
            // 
            this.BizLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.BizLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BizLabel.Location = new System.Drawing.Point(0, 498);
            this.BizLabel.Name = "BizLabel";
            this.BizLabel.Size = new System.Drawing.Size(820, 26);
            this.BizLabel.TabIndex = 18;
            this.BizLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BizToolStrip
            // 
            this.BizToolStrip.Location = new System.Drawing.Point(0, 60);
            this.BizToolStrip.Name = "BizToolStrip";
            this.BizToolStrip.Size = new System.Drawing.Size(820, 25);
            this.BizToolStrip.TabIndex = 14;
            this.BizToolStrip.Text = "toolStrip3";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox3.Image = global::Cyroto.Security.AuthStruct.Properties.Resources.AuthPic6;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(820, 60);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 15;
            this.pictureBox3.TabStop = false;
            // 
            // DataAuthorizer
            // 
            this.DataAuthorizer.Controls.Add(this.DataSpread);
            this.DataAuthorizer.Controls.Add(this.DataModuleListSplitter);
            this.DataAuthorizer.Controls.Add(this.panel6);
            this.DataAuthorizer.Controls.Add(this.DataAuthSplitter);
            this.DataAuthorizer.Controls.Add(this.panel7);
            this.DataAuthorizer.Controls.Add(this.DataLabel);
            this.DataAuthorizer.Controls.Add(this.DataToolStrip);
            this.DataAuthorizer.Controls.Add(this.pictureBox4);
            this.DataAuthorizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataAuthorizer.IsFinishPage = false;
            this.DataAuthorizer.Location = new System.Drawing.Point(0, 0);
            this.DataAuthorizer.Name = "DataAuthorizer";
            this.DataAuthorizer.Size = new System.Drawing.Size(820, 524);
            this.DataAuthorizer.TabIndex = 4;
            this.DataAuthorizer.ShowFromBack += new System.EventHandler(this.DataAuthorizer_ShowFromBack);
            this.DataAuthorizer.ShowFromNext += new System.EventHandler(this.DataAuthorizer_ShowFromNext);
            // 
            // DataSpread
            // 
            this.DataSpread.About = "3.0.2003.2005";
            this.DataSpread.AccessibleDescription = "";
            this.DataSpread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataSpread.Location = new System.Drawing.Point(366, 85);
            this.DataSpread.Name = "DataSpread";
            this.DataSpread.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.DataSpread_Sheet1});
            this.DataSpread.Size = new System.Drawing.Size(454, 413);
            this.DataSpread.TabIndex = 28;
            tipAppearance3.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance3.ForeColor = System.Drawing.SystemColors.InfoText;
            this.DataSpread.TextTipAppearance = tipAppearance3;
            this.DataSpread.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.DataSpread_ButtonClicked);
            this.DataSpread.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellClick);
            // 
            // DataSpread_Sheet1
            // 
            this.DataSpread_Sheet1.Reset();
            this.DataSpread_Sheet1.SheetName = "Sheet1";
            // 
            // DataModuleListSplitter
            // 
            this.DataModuleListSplitter.AnimationDelay = 20;
            this.DataModuleListSplitter.AnimationStep = 20;
            this.DataModuleListSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.DataModuleListSplitter.ControlToHide = this.panel6;
            this.DataModuleListSplitter.ExpandParentForm = false;
            this.DataModuleListSplitter.Location = new System.Drawing.Point(358, 85);
            this.DataModuleListSplitter.MinExtra = 10;
            this.DataModuleListSplitter.MinSize = 10;
            this.DataModuleListSplitter.Name = "collapsibleSplitter4";
            this.DataModuleListSplitter.TabIndex = 27;
            this.DataModuleListSplitter.TabStop = false;
            this.DataModuleListSplitter.UseAnimations = false;
            this.DataModuleListSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.DataModuleListSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.tabControl8);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(208, 85);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(150, 413);
            this.panel6.TabIndex = 26;
            // 
            // tabControl8
            // 
            this.tabControl8.Controls.Add(this.tabPage8);
            this.tabControl8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl8.Location = new System.Drawing.Point(0, 0);
            this.tabControl8.Name = "tabControl8";
            this.tabControl8.SelectedIndex = 0;
            this.tabControl8.Size = new System.Drawing.Size(150, 413);
            this.tabControl8.TabIndex = 12;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.DataTreeView1);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(142, 387);
            this.tabPage8.TabIndex = 0;
            this.tabPage8.Text = "模块列表";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // DataTreeView1
            // 
            this.DataTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataTreeView1.HideSelection = false;
            this.DataTreeView1.Location = new System.Drawing.Point(3, 3);
            this.DataTreeView1.Name = "DataTreeView1";
            this.DataTreeView1.Size = new System.Drawing.Size(136, 381);
            this.DataTreeView1.TabIndex = 8;
            this.DataTreeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.DataTreeView1_NodeMouseClick);
            // 
            // DataAuthSplitter
            // 
            this.DataAuthSplitter.AnimationDelay = 20;
            this.DataAuthSplitter.AnimationStep = 20;
            this.DataAuthSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.DataAuthSplitter.ControlToHide = this.panel7;
            this.DataAuthSplitter.ExpandParentForm = false;
            this.DataAuthSplitter.Location = new System.Drawing.Point(200, 85);
            this.DataAuthSplitter.MinExtra = 10;
            this.DataAuthSplitter.MinSize = 10;
            this.DataAuthSplitter.Name = "collapsibleSplitter4";
            this.DataAuthSplitter.TabIndex = 24;
            this.DataAuthSplitter.TabStop = false;
            this.DataAuthSplitter.UseAnimations = false;
            this.DataAuthSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.DataAuthSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.tabControl5);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(0, 85);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(200, 413);
            this.panel7.TabIndex = 23;
            // 
            // tabControl5
            // 
            this.tabControl5.Controls.Add(this.tabPage5);
            this.tabControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl5.Location = new System.Drawing.Point(0, 0);
            this.tabControl5.Name = "tabControl5";
            this.tabControl5.SelectedIndex = 0;
            this.tabControl5.Size = new System.Drawing.Size(200, 413);
            this.tabControl5.TabIndex = 10;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(192, 387);
            this.tabPage5.TabIndex = 0;
            this.tabPage5.Text = "权限主体列表";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // DataLabel
            // 
            this.DataLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DataLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DataLabel.Location = new System.Drawing.Point(0, 498);
            this.DataLabel.Name = "DataLabel";
            this.DataLabel.Size = new System.Drawing.Size(820, 26);
            this.DataLabel.TabIndex = 25;
            this.DataLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DataToolStrip
            // 
            this.DataToolStrip.Location = new System.Drawing.Point(0, 60);
            this.DataToolStrip.Name = "DataToolStrip";
            this.DataToolStrip.Size = new System.Drawing.Size(820, 25);
            this.DataToolStrip.TabIndex = 21;
            this.DataToolStrip.Text = "toolStrip4";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox4.Image = global::Cyroto.Security.AuthStruct.Properties.Resources.AuthPic3;
            this.pictureBox4.Location = new System.Drawing.Point(0, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(820, 60);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 22;
            this.pictureBox4.TabStop = false;
            // 
            // ColumnAuthorizer
            // 
            this.ColumnAuthorizer.Controls.Add(this.ColumnSpread);
            this.ColumnAuthorizer.Controls.Add(this.ColumnModuleListSplitter);
            this.ColumnAuthorizer.Controls.Add(this.panel8);
            this.ColumnAuthorizer.Controls.Add(this.ColumnAuthSplitter);
            this.ColumnAuthorizer.Controls.Add(this.panel9);
            this.ColumnAuthorizer.Controls.Add(this.ColumnLabel);
            this.ColumnAuthorizer.Controls.Add(this.ColumnToolStrip);
            this.ColumnAuthorizer.Controls.Add(this.pictureBox5);
            this.ColumnAuthorizer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColumnAuthorizer.IsFinishPage = true;
            this.ColumnAuthorizer.Location = new System.Drawing.Point(0, 0);
            this.ColumnAuthorizer.Name = "ColumnAuthorizer";
            this.ColumnAuthorizer.Size = new System.Drawing.Size(820, 524);
            this.ColumnAuthorizer.TabIndex = 5;
            this.ColumnAuthorizer.CloseFromBack += new IS.VELVETO.WinUI.Wizard.PageEventHandler(this.ColumnAuthorizer_CloseFromBack);
            this.ColumnAuthorizer.ShowFromBack += new System.EventHandler(this.ColumnAuthorizer_ShowFromBack);
            this.ColumnAuthorizer.ShowFromNext += new System.EventHandler(this.ColumnAuthorizer_ShowFromNext);
            // 
            // ColumnSpread
            // 
            this.ColumnSpread.About = "3.0.2003.2005";
            this.ColumnSpread.AccessibleDescription = "";
            this.ColumnSpread.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColumnSpread.Location = new System.Drawing.Point(366, 85);
            this.ColumnSpread.Name = "ColumnSpread";
            this.ColumnSpread.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.ColumnSpread_Sheet1});
            this.ColumnSpread.Size = new System.Drawing.Size(454, 413);
            this.ColumnSpread.TabIndex = 28;
            tipAppearance4.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance4.ForeColor = System.Drawing.SystemColors.InfoText;
            this.ColumnSpread.TextTipAppearance = tipAppearance4;
            this.ColumnSpread.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellDoubleClick);
            this.ColumnSpread.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.Spread_CellClick);
            this.ColumnSpread.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.Spread_SelectionChanged);
            // 
            // ColumnSpread_Sheet1
            // 
            this.ColumnSpread_Sheet1.Reset();
            this.ColumnSpread_Sheet1.SheetName = "Sheet1";
            // 
            // ColumnModuleListSplitter
            // 
            this.ColumnModuleListSplitter.AnimationDelay = 20;
            this.ColumnModuleListSplitter.AnimationStep = 20;
            this.ColumnModuleListSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ColumnModuleListSplitter.ControlToHide = this.panel8;
            this.ColumnModuleListSplitter.ExpandParentForm = false;
            this.ColumnModuleListSplitter.Location = new System.Drawing.Point(358, 85);
            this.ColumnModuleListSplitter.MinExtra = 10;
            this.ColumnModuleListSplitter.MinSize = 10;
            this.ColumnModuleListSplitter.Name = "collapsibleSplitter4";
            this.ColumnModuleListSplitter.TabIndex = 27;
            this.ColumnModuleListSplitter.TabStop = false;
            this.ColumnModuleListSplitter.UseAnimations = false;
            this.ColumnModuleListSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.ColumnModuleListSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.tabControl7);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel8.Location = new System.Drawing.Point(208, 85);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(150, 413);
            this.panel8.TabIndex = 26;
            // 
            // tabControl7
            // 
            this.tabControl7.Controls.Add(this.tabPage7);
            this.tabControl7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl7.Location = new System.Drawing.Point(0, 0);
            this.tabControl7.Name = "tabControl7";
            this.tabControl7.SelectedIndex = 0;
            this.tabControl7.Size = new System.Drawing.Size(150, 413);
            this.tabControl7.TabIndex = 11;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.ColumnTreeView1);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(142, 387);
            this.tabPage7.TabIndex = 0;
            this.tabPage7.Text = "模块列表";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // ColumnTreeView1
            // 
            this.ColumnTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColumnTreeView1.HideSelection = false;
            this.ColumnTreeView1.Location = new System.Drawing.Point(3, 3);
            this.ColumnTreeView1.Name = "ColumnTreeView1";
            this.ColumnTreeView1.Size = new System.Drawing.Size(136, 381);
            this.ColumnTreeView1.TabIndex = 8;
            this.ColumnTreeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ColumnTreeView1_NodeMouseClick);
            // 
            // ColumnAuthSplitter
            // 
            this.ColumnAuthSplitter.AnimationDelay = 20;
            this.ColumnAuthSplitter.AnimationStep = 20;
            this.ColumnAuthSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.ColumnAuthSplitter.ControlToHide = this.panel9;
            this.ColumnAuthSplitter.ExpandParentForm = false;
            this.ColumnAuthSplitter.Location = new System.Drawing.Point(200, 85);
            this.ColumnAuthSplitter.MinExtra = 10;
            this.ColumnAuthSplitter.MinSize = 10;
            this.ColumnAuthSplitter.Name = "collapsibleSplitter4";
            this.ColumnAuthSplitter.TabIndex = 24;
            this.ColumnAuthSplitter.TabStop = false;
            this.ColumnAuthSplitter.UseAnimations = false;
            this.ColumnAuthSplitter.VisualStyle = Cyroto.Controls.VisualStyles.Explorer2003;
            this.ColumnAuthSplitter.MouseEnter += new System.EventHandler(this.Splitter_MouseEnter);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.tabControl6);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel9.Location = new System.Drawing.Point(0, 85);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(200, 413);
            this.panel9.TabIndex = 23;
            // 
            // tabControl6
            // 
            this.tabControl6.Controls.Add(this.tabPage6);
            this.tabControl6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl6.Location = new System.Drawing.Point(0, 0);
            this.tabControl6.Name = "tabControl6";
            this.tabControl6.SelectedIndex = 0;
            this.tabControl6.Size = new System.Drawing.Size(200, 413);
            this.tabControl6.TabIndex = 10;
            // 
            // tabPage6
            // 
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(192, 387);
            this.tabPage6.TabIndex = 0;
            this.tabPage6.Text = "权限主体列表";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // ColumnLabel
            // 
            this.ColumnLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ColumnLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ColumnLabel.Location = new System.Drawing.Point(0, 498);
            this.ColumnLabel.Name = "ColumnLabel";
            this.ColumnLabel.Size = new System.Drawing.Size(820, 26);
            this.ColumnLabel.TabIndex = 25;
            this.ColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ColumnToolStrip
            // 
            this.ColumnToolStrip.ImeMode = System.Windows.Forms.ImeMode.On;
            this.ColumnToolStrip.Location = new System.Drawing.Point(0, 60);
            this.ColumnToolStrip.Name = "ColumnToolStrip";
            this.ColumnToolStrip.Size = new System.Drawing.Size(820, 25);
            this.ColumnToolStrip.TabIndex = 21;
            this.ColumnToolStrip.Text = "toolStrip5";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox5.Image = global::Cyroto.Security.AuthStruct.Properties.Resources.AuthPic4;
            this.pictureBox5.Location = new System.Drawing.Point(0, 0);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(820, 60);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 22;
            this.pictureBox5.TabStop = false;
            // 
            // tabControl9
            // 
            this.tabControl9.Controls.Add(this.tabPage9);
            this.tabControl9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl9.Location = new System.Drawing.Point(0, 0);
            this.tabControl9.Name = "tabControl9";
            this.tabControl9.SelectedIndex = 0;
            this.tabControl9.Size = new System.Drawing.Size(150, 413);
            this.tabControl9.TabIndex = 10;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.treeView1);
            this.tabPage9.Location = new System.Drawing.Point(4, 21);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(142, 388);
            this.tabPage9.TabIndex = 0;
            this.tabPage9.Text = "模块列表";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(3, 3);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(136, 382);
            this.treeView1.TabIndex = 8;
            // 
            // imageListDrag
            // 
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListDrag.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ListViewContextMenu
            // 
            this.ListViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MoveToMenuItem,
            this.DeleteMenuItem});
            this.ListViewContextMenu.Name = "ListViewContextMenu";
            this.ListViewContextMenu.Size = new System.Drawing.Size(122, 48);
            this.ListViewContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ListViewContextMenu_ItemClicked);
            this.ListViewContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ListViewContextMenu_Opening);
            // 
            // MoveToMenuItem
            // 
            this.MoveToMenuItem.Name = "MoveToMenuItem";
            this.MoveToMenuItem.Size = new System.Drawing.Size(121, 22);
            this.MoveToMenuItem.Text = "移动到";
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(121, 22);
            this.DeleteMenuItem.Text = "删除";
            // 
            // button_AdvancedMode
            // 
            this.button_AdvancedMode.Location = new System.Drawing.Point(24, 535);
            this.button_AdvancedMode.Name = "button_AdvancedMode";
            this.button_AdvancedMode.Size = new System.Drawing.Size(95, 23);
            this.button_AdvancedMode.TabIndex = 6;
            this.button_AdvancedMode.Text = "高级授权(&V). . .";
            this.button_AdvancedMode.UseVisualStyleBackColor = true;
            this.button_AdvancedMode.Click += new System.EventHandler(this.button_AdvancedMode_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 1000;
            this.toolTip1.AutoPopDelay = 2000;
            this.toolTip1.InitialDelay = 2000;
            this.toolTip1.ReshowDelay = 500;
            // 
            // SpreadContextMenu
            // 
            this.SpreadContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectedItems,
            this.UnSelectedItems});
            this.SpreadContextMenu.Name = "SpreadContextMenu";
            this.SpreadContextMenu.Size = new System.Drawing.Size(155, 48);
            this.SpreadContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.SpreadContextMenu_ItemClicked);
            // 
            // SelectedItems
            // 
            this.SelectedItems.Name = "SelectedItems";
            this.SelectedItems.Size = new System.Drawing.Size(154, 22);
            this.SelectedItems.Text = "选中(&S)";
            this.SelectedItems.ToolTipText = "选中所有选项";
            // 
            // UnSelectedItems
            // 
            this.UnSelectedItems.Name = "UnSelectedItems";
            this.UnSelectedItems.Size = new System.Drawing.Size(154, 22);
            this.UnSelectedItems.Text = "取消选中(&U)";
            this.UnSelectedItems.ToolTipText = "取消选中选项";
            // 
            // AuthWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 575);
            this.Name = "AuthWizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AuthWizard_FormClosing);
            this.Controls.SetChildIndex(this.MyWizard, 0);
            this.MyWizard.ResumeLayout(false);
            this.ModuleAuthOrganizer.ResumeLayout(false);
            this.ModuleAuthOrganizer.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tabControl10.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.GroupContextMenu.ResumeLayout(false);
            this.panelCollection.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ModuleAuthorizer.ResumeLayout(false);
            this.ModuleAuthorizer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleSpread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModuleSpread_Sheet1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.BizAuthorizer.ResumeLayout(false);
            this.BizAuthorizer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BizSpread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BizSpread_Sheet1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.tabControl4.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.DataAuthorizer.ResumeLayout(false);
            this.DataAuthorizer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataSpread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataSpread_Sheet1)).EndInit();
            this.panel6.ResumeLayout(false);
            this.tabControl8.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.tabControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ColumnAuthorizer.ResumeLayout(false);
            this.ColumnAuthorizer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ColumnSpread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColumnSpread_Sheet1)).EndInit();
            this.panel8.ResumeLayout(false);
            this.tabControl7.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.tabControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tabControl9.ResumeLayout(false);
            this.tabPage9.ResumeLayout(false);
            this.ListViewContextMenu.ResumeLayout(false);
            this.SpreadContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

    }
}
