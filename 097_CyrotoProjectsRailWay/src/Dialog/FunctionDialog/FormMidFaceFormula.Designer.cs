namespace Cyroto.Projects.RailWay.Dialog.FunctionDialog
{
    partial class FormMidFaceFormula
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControlFormula = new System.Windows.Forms.TabControl();
            this.tabPageMode = new System.Windows.Forms.TabPage();
            this.treeViewFormula = new System.Windows.Forms.TreeView();
            this.contextMenuStripFormula = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.listBoxDescription = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxFmlName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFml = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFmlX = new System.Windows.Forms.TextBox();
            this.textBoxFmlY = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonCancle = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.tabControlMode = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.treeViewModeSheet = new System.Windows.Forms.TreeView();
            this.contextMenuStripSheet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAutoFind = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSheet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMode = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFmlOut = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.treeViewModeSheetFml = new System.Windows.Forms.TreeView();
            this.contextMenuStripMSFml = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemFindMode = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLookMode = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLookSheet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAddFml = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelFml = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMSFmlOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControlFormula.SuspendLayout();
            this.tabPageMode.SuspendLayout();
            this.contextMenuStripFormula.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabControlMode.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.contextMenuStripSheet.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.contextMenuStripMSFml.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControlFormula);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(738, 476);
            this.splitContainer1.SplitterDistance = 196;
            this.splitContainer1.TabIndex = 3;
            // 
            // tabControlFormula
            // 
            this.tabControlFormula.Controls.Add(this.tabPageMode);
            this.tabControlFormula.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFormula.Location = new System.Drawing.Point(0, 0);
            this.tabControlFormula.Multiline = true;
            this.tabControlFormula.Name = "tabControlFormula";
            this.tabControlFormula.SelectedIndex = 0;
            this.tabControlFormula.Size = new System.Drawing.Size(196, 476);
            this.tabControlFormula.TabIndex = 0;
            // 
            // tabPageMode
            // 
            this.tabPageMode.Controls.Add(this.treeViewFormula);
            this.tabPageMode.Location = new System.Drawing.Point(4, 21);
            this.tabPageMode.Name = "tabPageMode";
            this.tabPageMode.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMode.Size = new System.Drawing.Size(188, 451);
            this.tabPageMode.TabIndex = 0;
            this.tabPageMode.Text = "公式列表";
            this.tabPageMode.UseVisualStyleBackColor = true;
            // 
            // treeViewFormula
            // 
            this.treeViewFormula.ContextMenuStrip = this.contextMenuStripFormula;
            this.treeViewFormula.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFormula.Location = new System.Drawing.Point(3, 3);
            this.treeViewFormula.Name = "treeViewFormula";
            this.treeViewFormula.Size = new System.Drawing.Size(182, 445);
            this.treeViewFormula.TabIndex = 0;
            this.treeViewFormula.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewFormula_MouseDoubleClick);
            this.treeViewFormula.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFormula_AfterExpand);
            this.treeViewFormula.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewFormula_NodeMouseClick);
            // 
            // contextMenuStripFormula
            // 
            this.contextMenuStripFormula.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem});
            this.contextMenuStripFormula.Name = "contextMenuStrip1";
            this.contextMenuStripFormula.Size = new System.Drawing.Size(119, 26);
            this.contextMenuStripFormula.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFormula_Opening);
            // 
            // ToolStripMenuItem
            // 
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItem.Text = "公式查找";
            this.ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer2.Panel1.Controls.Add(this.buttonOk);
            this.splitContainer2.Panel1.Controls.Add(this.buttonAdd);
            this.splitContainer2.Panel1.Controls.Add(this.buttonCancle);
            this.splitContainer2.Panel1.Controls.Add(this.button2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabControlMode);
            this.splitContainer2.Size = new System.Drawing.Size(538, 476);
            this.splitContainer2.SplitterDistance = 365;
            this.splitContainer2.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.listBoxDescription);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBoxFmlName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBoxFml);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxFmlX);
            this.groupBox1.Controls.Add(this.textBoxFmlY);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(365, 476);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 270);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "公式描述";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::Cyroto.Projects.RailWay.Properties.Resources.飞船1;
            this.pictureBox1.Location = new System.Drawing.Point(169, 352);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(145, 109);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // listBoxDescription
            // 
            this.listBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxDescription.BackColor = System.Drawing.Color.White;
            this.listBoxDescription.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listBoxDescription.Location = new System.Drawing.Point(118, 270);
            this.listBoxDescription.Multiline = true;
            this.listBoxDescription.Name = "listBoxDescription";
            this.listBoxDescription.ReadOnly = true;
            this.listBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.listBoxDescription.Size = new System.Drawing.Size(196, 67);
            this.listBoxDescription.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(44, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(203, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "对公式进行相应的操作,保存后生效！";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "公式名称";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(44, 235);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "对应Y轴";
            // 
            // textBoxFmlName
            // 
            this.textBoxFmlName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFmlName.Location = new System.Drawing.Point(118, 93);
            this.textBoxFmlName.Name = "textBoxFmlName";
            this.textBoxFmlName.ReadOnly = true;
            this.textBoxFmlName.Size = new System.Drawing.Size(196, 21);
            this.textBoxFmlName.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(44, 186);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "对应X轴";
            // 
            // textBoxFml
            // 
            this.textBoxFml.AcceptsReturn = true;
            this.textBoxFml.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFml.Location = new System.Drawing.Point(118, 139);
            this.textBoxFml.Name = "textBoxFml";
            this.textBoxFml.Size = new System.Drawing.Size(196, 21);
            this.textBoxFml.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(44, 141);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "对应公式";
            // 
            // textBoxFmlX
            // 
            this.textBoxFmlX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFmlX.Location = new System.Drawing.Point(118, 187);
            this.textBoxFmlX.Name = "textBoxFmlX";
            this.textBoxFmlX.Size = new System.Drawing.Size(196, 21);
            this.textBoxFmlX.TabIndex = 1;
            // 
            // textBoxFmlY
            // 
            this.textBoxFmlY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFmlY.Location = new System.Drawing.Point(118, 232);
            this.textBoxFmlY.Name = "textBoxFmlY";
            this.textBoxFmlY.Size = new System.Drawing.Size(196, 21);
            this.textBoxFmlY.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(164, 422);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(55, 23);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "保存(S)";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonAdd.Location = new System.Drawing.Point(41, 422);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(55, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "添加(A)";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonCancle
            // 
            this.buttonCancle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancle.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonCancle.Location = new System.Drawing.Point(103, 422);
            this.buttonCancle.Name = "buttonCancle";
            this.buttonCancle.Size = new System.Drawing.Size(55, 23);
            this.buttonCancle.TabIndex = 4;
            this.buttonCancle.Text = "删除(D)";
            this.buttonCancle.UseVisualStyleBackColor = true;
            this.buttonCancle.Click += new System.EventHandler(this.buttonCancle_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(226, 422);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(55, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "退出(E)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // tabControlMode
            // 
            this.tabControlMode.Controls.Add(this.tabPage1);
            this.tabControlMode.Controls.Add(this.tabPage2);
            this.tabControlMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMode.Location = new System.Drawing.Point(0, 0);
            this.tabControlMode.Multiline = true;
            this.tabControlMode.Name = "tabControlMode";
            this.tabControlMode.SelectedIndex = 0;
            this.tabControlMode.Size = new System.Drawing.Size(169, 476);
            this.tabControlMode.TabIndex = 1;
            this.tabControlMode.SelectedIndexChanged += new System.EventHandler(this.tabControlMode_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.treeViewModeSheet);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabPage1.Size = new System.Drawing.Size(161, 451);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "路径列表";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // treeViewModeSheet
            // 
            this.treeViewModeSheet.ContextMenuStrip = this.contextMenuStripSheet;
            this.treeViewModeSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewModeSheet.Location = new System.Drawing.Point(3, 3);
            this.treeViewModeSheet.Name = "treeViewModeSheet";
            this.treeViewModeSheet.Size = new System.Drawing.Size(155, 445);
            this.treeViewModeSheet.TabIndex = 0;
            this.treeViewModeSheet.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewModeSheet_MouseDoubleClick);
            this.treeViewModeSheet.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewFormula_NodeMouseClick);
            // 
            // contextMenuStripSheet
            // 
            this.contextMenuStripSheet.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAutoFind,
            this.ToolStripMenuItemSheet,
            this.ToolStripMenuItemMode,
            this.ToolStripMenuItemAdd,
            this.ToolStripMenuItemClear,
            this.ToolStripMenuItemFmlOut});
            this.contextMenuStripSheet.Name = "contextMenuStrip1";
            this.contextMenuStripSheet.Size = new System.Drawing.Size(119, 136);
            this.contextMenuStripSheet.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripSheet_Opening);
            // 
            // ToolStripMenuItemAutoFind
            // 
            this.ToolStripMenuItemAutoFind.Name = "ToolStripMenuItemAutoFind";
            this.ToolStripMenuItemAutoFind.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemAutoFind.Text = "自动查找";
            this.ToolStripMenuItemAutoFind.Click += new System.EventHandler(this.ToolStripMenuItemAutoFind_Click);
            // 
            // ToolStripMenuItemSheet
            // 
            this.ToolStripMenuItemSheet.Name = "ToolStripMenuItemSheet";
            this.ToolStripMenuItemSheet.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemSheet.Text = "打开表单";
            this.ToolStripMenuItemSheet.Click += new System.EventHandler(this.ToolStripMenuItemSheet_Click);
            // 
            // ToolStripMenuItemMode
            // 
            this.ToolStripMenuItemMode.Name = "ToolStripMenuItemMode";
            this.ToolStripMenuItemMode.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemMode.Text = "打开模板";
            this.ToolStripMenuItemMode.Click += new System.EventHandler(this.ToolStripMenuItemMode_Click);
            // 
            // ToolStripMenuItemAdd
            // 
            this.ToolStripMenuItemAdd.Name = "ToolStripMenuItemAdd";
            this.ToolStripMenuItemAdd.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemAdd.Text = "添加公式";
            this.ToolStripMenuItemAdd.Click += new System.EventHandler(this.ToolStripMenuItemAdd_Click);
            // 
            // ToolStripMenuItemClear
            // 
            this.ToolStripMenuItemClear.Name = "ToolStripMenuItemClear";
            this.ToolStripMenuItemClear.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemClear.Text = "删除公式";
            this.ToolStripMenuItemClear.Click += new System.EventHandler(this.ToolStripMenuItemClear_Click);
            // 
            // ToolStripMenuItemFmlOut
            // 
            this.ToolStripMenuItemFmlOut.Name = "ToolStripMenuItemFmlOut";
            this.ToolStripMenuItemFmlOut.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemFmlOut.Text = "公式导出";
            this.ToolStripMenuItemFmlOut.Click += new System.EventHandler(this.ToolStripMenuItemFmlOut_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.treeViewModeSheetFml);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(161, 451);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "表单模板";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // treeViewModeSheetFml
            // 
            this.treeViewModeSheetFml.ContextMenuStrip = this.contextMenuStripMSFml;
            this.treeViewModeSheetFml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewModeSheetFml.Location = new System.Drawing.Point(0, 0);
            this.treeViewModeSheetFml.Name = "treeViewModeSheetFml";
            this.treeViewModeSheetFml.Size = new System.Drawing.Size(161, 451);
            this.treeViewModeSheetFml.TabIndex = 1;
            this.treeViewModeSheetFml.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewModeSheetFml_MouseDoubleClick);
            this.treeViewModeSheetFml.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewModeSheetFml_AfterSelect);
            this.treeViewModeSheetFml.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewFormula_NodeMouseClick);
            // 
            // contextMenuStripMSFml
            // 
            this.contextMenuStripMSFml.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFindMode,
            this.ToolStripMenuItemLookMode,
            this.ToolStripMenuItemLookSheet,
            this.ToolStripMenuItemAddFml,
            this.ToolStripMenuItemDelFml,
            this.ToolStripMenuItemMSFmlOut});
            this.contextMenuStripMSFml.Name = "contextMenuStripMSFml";
            this.contextMenuStripMSFml.Size = new System.Drawing.Size(119, 136);
            this.contextMenuStripMSFml.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMSFml_Opening);
            // 
            // ToolStripMenuItemFindMode
            // 
            this.ToolStripMenuItemFindMode.Name = "ToolStripMenuItemFindMode";
            this.ToolStripMenuItemFindMode.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemFindMode.Text = "模板查找";
            this.ToolStripMenuItemFindMode.Click += new System.EventHandler(this.ToolStripMenuItemFindMode_Click);
            // 
            // ToolStripMenuItemLookMode
            // 
            this.ToolStripMenuItemLookMode.Name = "ToolStripMenuItemLookMode";
            this.ToolStripMenuItemLookMode.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemLookMode.Text = "打开模板";
            this.ToolStripMenuItemLookMode.Click += new System.EventHandler(this.ToolStripMenuItemLookMode_Click);
            // 
            // ToolStripMenuItemLookSheet
            // 
            this.ToolStripMenuItemLookSheet.Name = "ToolStripMenuItemLookSheet";
            this.ToolStripMenuItemLookSheet.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemLookSheet.Text = "打开表单";
            this.ToolStripMenuItemLookSheet.Click += new System.EventHandler(this.ToolStripMenuItemLookSheet_Click);
            // 
            // ToolStripMenuItemAddFml
            // 
            this.ToolStripMenuItemAddFml.Name = "ToolStripMenuItemAddFml";
            this.ToolStripMenuItemAddFml.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemAddFml.Text = "添加公式";
            this.ToolStripMenuItemAddFml.Click += new System.EventHandler(this.ToolStripMenuItemAddFml_Click);
            // 
            // ToolStripMenuItemDelFml
            // 
            this.ToolStripMenuItemDelFml.Name = "ToolStripMenuItemDelFml";
            this.ToolStripMenuItemDelFml.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemDelFml.Text = "删除公式";
            this.ToolStripMenuItemDelFml.Click += new System.EventHandler(this.ToolStripMenuItemDelFml_Click);
            // 
            // ToolStripMenuItemMSFmlOut
            // 
            this.ToolStripMenuItemMSFmlOut.Name = "ToolStripMenuItemMSFmlOut";
            this.ToolStripMenuItemMSFmlOut.Size = new System.Drawing.Size(118, 22);
            this.ToolStripMenuItemMSFmlOut.Text = "公式导出";
            this.ToolStripMenuItemMSFmlOut.Click += new System.EventHandler(this.ToolStripMenuItemMSFmlOut_Click);
            // 
            // toolStripTop
            // 
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton4,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3});
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(738, 25);
            this.toolStripTop.TabIndex = 4;
            this.toolStripTop.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::Cyroto.Projects.RailWay.Properties.Resources.save;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton1.Text = "保存";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = global::Cyroto.Projects.RailWay.Properties.Resources.NewMore;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton4.Text = "添加";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = global::Cyroto.Projects.RailWay.Properties.Resources.del;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton2.Text = "删除";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = global::Cyroto.Projects.RailWay.Properties.Resources.exit;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton3.Text = "退出";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // FormMidFaceFormula
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(738, 501);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStripTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMidFaceFormula";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "公式透视器";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormMidFaceFormula_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControlFormula.ResumeLayout(false);
            this.tabPageMode.ResumeLayout(false);
            this.contextMenuStripFormula.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabControlMode.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.contextMenuStripSheet.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.contextMenuStripMSFml.ResumeLayout(false);
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControlFormula;
        private System.Windows.Forms.TabPage tabPageMode;
        private System.Windows.Forms.TreeView treeViewFormula;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TabControl tabControlMode;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TreeView treeViewModeSheet;
        private System.Windows.Forms.TextBox textBoxFmlX;
        private System.Windows.Forms.TextBox textBoxFml;
        private System.Windows.Forms.TextBox textBoxFmlName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFmlY;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonCancle;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFormula;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSheet;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSheet;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMode;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemClear;
        private System.Windows.Forms.TextBox listBoxDescription;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TreeView treeViewModeSheetFml;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMSFml;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFindMode;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLookMode;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLookSheet;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAutoFind;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddFml;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelFml;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFmlOut;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMSFmlOut;

    }
}
