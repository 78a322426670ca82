namespace WelnoZo.FormFold
{
    partial class frmPrjType
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrjType));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tbtnEdit = new System.Windows.Forms.ToolStripButton();
            this.tbtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tbtnRename = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnUpLoad = new System.Windows.Forms.ToolStripButton();
            this.tbtnDownLoad = new System.Windows.Forms.ToolStripButton();
            this.tvMain = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.cItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cItemUpLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.cItemDownLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.ltvMain = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.tvMain);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Size = new System.Drawing.Size(654, 332);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Location = new System.Drawing.Point(0, 332);
            this.panel2.Size = new System.Drawing.Size(654, 38);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnAdd,
            this.tbtnEdit,
            this.tbtnDelete,
            this.tbtnRename,
            this.toolStripSeparator1,
            this.tbtnUpLoad,
            this.tbtnDownLoad});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(654, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbtnAdd
            // 
            this.tbtnAdd.Image = global::WelnoZo.Properties.Resources.add;
            this.tbtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnAdd.Name = "tbtnAdd";
            this.tbtnAdd.Size = new System.Drawing.Size(67, 22);
            this.tbtnAdd.Text = "增加(&A)";
            this.tbtnAdd.Click += new System.EventHandler(this.tbtnAdd_Click);
            // 
            // tbtnEdit
            // 
            this.tbtnEdit.Image = global::WelnoZo.Properties.Resources.Modify;
            this.tbtnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnEdit.Name = "tbtnEdit";
            this.tbtnEdit.Size = new System.Drawing.Size(67, 22);
            this.tbtnEdit.Text = "修改(&M)";
            this.tbtnEdit.Click += new System.EventHandler(this.tbtnEdit_Click);
            // 
            // tbtnDelete
            // 
            this.tbtnDelete.Image = global::WelnoZo.Properties.Resources.delete;
            this.tbtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnDelete.Name = "tbtnDelete";
            this.tbtnDelete.Size = new System.Drawing.Size(67, 22);
            this.tbtnDelete.Text = "删除(&D)";
            this.tbtnDelete.Click += new System.EventHandler(this.tbtnDelete_Click);
            // 
            // tbtnRename
            // 
            this.tbtnRename.Image = global::WelnoZo.Properties.Resources.Rename;
            this.tbtnRename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnRename.Name = "tbtnRename";
            this.tbtnRename.Size = new System.Drawing.Size(79, 22);
            this.tbtnRename.Text = "重命名(&R)";
            this.tbtnRename.Click += new System.EventHandler(this.tbtnRename_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnUpLoad
            // 
            this.tbtnUpLoad.Image = global::WelnoZo.Properties.Resources.up1;
            this.tbtnUpLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnUpLoad.Name = "tbtnUpLoad";
            this.tbtnUpLoad.Size = new System.Drawing.Size(67, 22);
            this.tbtnUpLoad.Text = "上传(&U)";
            this.tbtnUpLoad.Click += new System.EventHandler(this.tbtnUpLoad_Click);
            // 
            // tbtnDownLoad
            // 
            this.tbtnDownLoad.Image = global::WelnoZo.Properties.Resources.up2_16;
            this.tbtnDownLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnDownLoad.Name = "tbtnDownLoad";
            this.tbtnDownLoad.Size = new System.Drawing.Size(67, 22);
            this.tbtnDownLoad.Text = "下载(&W)";
            this.tbtnDownLoad.Click += new System.EventHandler(this.tbtnDownLoad_Click);
            // 
            // tvMain
            // 
            this.tvMain.ContextMenuStrip = this.contextMenuStrip1;
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvMain.FullRowSelect = true;
            this.tvMain.HideSelection = false;
            this.tvMain.LabelEdit = true;
            this.tvMain.Location = new System.Drawing.Point(0, 25);
            this.tvMain.Name = "tvMain";
            this.tvMain.Size = new System.Drawing.Size(161, 307);
            this.tvMain.TabIndex = 1;
            this.tvMain.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvMain_NodeMouseDoubleClick);
            this.tvMain.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvMain_AfterLabelEdit);
            this.tvMain.Enter += new System.EventHandler(this.tvMain_Enter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cItemAdd,
            this.cItemEdit,
            this.cItemDelete,
            this.cItemRename,
            this.toolStripSeparator2,
            this.cItemUpLoad,
            this.cItemDownLoad});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 164);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // cItemAdd
            // 
            this.cItemAdd.Name = "cItemAdd";
            this.cItemAdd.Size = new System.Drawing.Size(152, 22);
            this.cItemAdd.Text = "增加";
            this.cItemAdd.Click += new System.EventHandler(this.tbtnAdd_Click);
            // 
            // cItemEdit
            // 
            this.cItemEdit.Name = "cItemEdit";
            this.cItemEdit.Size = new System.Drawing.Size(152, 22);
            this.cItemEdit.Text = "修改";
            this.cItemEdit.Click += new System.EventHandler(this.tbtnEdit_Click);
            // 
            // cItemDelete
            // 
            this.cItemDelete.Name = "cItemDelete";
            this.cItemDelete.Size = new System.Drawing.Size(152, 22);
            this.cItemDelete.Text = "删除";
            this.cItemDelete.Click += new System.EventHandler(this.tbtnDelete_Click);
            // 
            // cItemRename
            // 
            this.cItemRename.Name = "cItemRename";
            this.cItemRename.Size = new System.Drawing.Size(152, 22);
            this.cItemRename.Text = "重命名";
            this.cItemRename.Click += new System.EventHandler(this.tbtnRename_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // cItemUpLoad
            // 
            this.cItemUpLoad.Name = "cItemUpLoad";
            this.cItemUpLoad.Size = new System.Drawing.Size(152, 22);
            this.cItemUpLoad.Text = "上传";
            this.cItemUpLoad.Click += new System.EventHandler(this.tbtnUpLoad_Click);
            // 
            // cItemDownLoad
            // 
            this.cItemDownLoad.Name = "cItemDownLoad";
            this.cItemDownLoad.Size = new System.Drawing.Size(152, 22);
            this.cItemDownLoad.Text = "下载";
            this.cItemDownLoad.Click += new System.EventHandler(this.tbtnDownLoad_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(161, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 307);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // ltvMain
            // 
            this.ltvMain.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.ltvMain.ContextMenuStrip = this.contextMenuStrip1;
            this.ltvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ltvMain.FullRowSelect = true;
            this.ltvMain.HideSelection = false;
            this.ltvMain.LabelEdit = true;
            this.ltvMain.LargeImageList = this.imageList1;
            this.ltvMain.Location = new System.Drawing.Point(0, 0);
            this.ltvMain.MultiSelect = false;
            this.ltvMain.Name = "ltvMain";
            this.ltvMain.Size = new System.Drawing.Size(487, 307);
            this.ltvMain.SmallImageList = this.imageList1;
            this.ltvMain.StateImageList = this.imageList1;
            this.ltvMain.TabIndex = 3;
            this.ltvMain.UseCompatibleStateImageBehavior = false;
            this.ltvMain.View = System.Windows.Forms.View.Details;
            this.ltvMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ltvMain_MouseDoubleClick);
            this.ltvMain.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ltvMain_AfterLabelEdit);
            this.ltvMain.SelectedIndexChanged += new System.EventHandler(this.ltvMain_SelectedIndexChanged);
            this.ltvMain.Enter += new System.EventHandler(this.ltvMain_Enter);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "工程名称";
            this.columnHeader1.Width = 266;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "检验批规模";
            this.columnHeader2.Width = 116;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "工程编号";
            this.columnHeader3.Width = 75;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ltvMain);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(167, 25);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(487, 307);
            this.panel3.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnCancel);
            this.panel4.Controls.Add(this.btnOK);
            this.panel4.Controls.Add(this.btnModify);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(371, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(283, 38);
            this.panel4.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(192, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "退出(&X)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(109, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(3, 6);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(98, 23);
            this.btnModify.TabIndex = 0;
            this.btnModify.Text = "维护...(&M)";
            this.btnModify.UseVisualStyleBackColor = true;
            // 
            // frmPrjType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 370);
            this.Name = "frmPrjType";
            this.Text = "工程划分维护";
            this.Load += new System.EventHandler(this.frmPrjType_Load);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel4;
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Button btnModify;
        protected System.Windows.Forms.ListView ltvMain;
        protected System.Windows.Forms.TreeView tvMain;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.ToolStripButton tbtnAdd;
        protected System.Windows.Forms.ToolStripButton tbtnDelete;
        protected System.Windows.Forms.ToolStripButton tbtnRename;
        protected System.Windows.Forms.ToolStripButton tbtnEdit;
        protected System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        protected System.Windows.Forms.ImageList imageList1;
        protected System.Windows.Forms.ColumnHeader columnHeader1;
        protected System.Windows.Forms.ColumnHeader columnHeader2;
        protected System.Windows.Forms.ColumnHeader columnHeader3;
        protected System.Windows.Forms.ToolStripMenuItem cItemAdd;
        protected System.Windows.Forms.ToolStripMenuItem cItemEdit;
        protected System.Windows.Forms.ToolStripMenuItem cItemDelete;
        protected System.Windows.Forms.ToolStripMenuItem cItemRename;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        protected System.Windows.Forms.ToolStripButton tbtnUpLoad;
        protected System.Windows.Forms.ToolStripButton tbtnDownLoad;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        protected System.Windows.Forms.ToolStripMenuItem cItemUpLoad;
        protected System.Windows.Forms.ToolStripMenuItem cItemDownLoad;
    }
}
