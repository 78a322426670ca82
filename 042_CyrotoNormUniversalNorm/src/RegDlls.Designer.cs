namespace Cyroto.Norm.UniversalNorm
{
    partial class RegDlls
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegDlls));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Add = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Modi = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Del = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_GoUpper = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_GoLower = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_OK = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Cancel = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Cell = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.GridView_Cell = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeView_DLLType = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Cell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_Cell)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // toolStrip1
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Add,
            this.toolStripButton_Modi,
            this.toolStripButton_Del,
            this.toolStripSplitButton1,
            this.toolStripButton_GoUpper,
            this.toolStripButton_GoLower,
            this.toolStripSeparator1,
            this.toolStripButton_OK,
            this.toolStripButton_Cancel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(593, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // toolStripButton_Add
            this.toolStripButton_Add.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Add.Image")));
            this.toolStripButton_Add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Add.Name = "toolStripButton_Add";
            this.toolStripButton_Add.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_Add.Tag = "@ADD";
            this.toolStripButton_Add.Text = "新增";
            this.toolStripButton_Add.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_Add.ToolTipText = "新增DLL注册";
            // toolStripButton_Modi
            this.toolStripButton_Modi.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Modi.Image")));
            this.toolStripButton_Modi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Modi.Name = "toolStripButton_Modi";
            this.toolStripButton_Modi.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_Modi.Tag = "@MODI";
            this.toolStripButton_Modi.Text = "修改";
            this.toolStripButton_Modi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_Modi.ToolTipText = "修改DLL注册";
            // toolStripButton_Del
            this.toolStripButton_Del.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Del.Image")));
            this.toolStripButton_Del.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Del.Name = "toolStripButton_Del";
            this.toolStripButton_Del.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_Del.Tag = "@DEL";
            this.toolStripButton_Del.Text = "删除";
            this.toolStripButton_Del.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_Del.ToolTipText = "删除DLL注册";
            // toolStripSplitButton1
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(6, 39);
            // toolStripButton_GoUpper
            this.toolStripButton_GoUpper.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_GoUpper.Image")));
            this.toolStripButton_GoUpper.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_GoUpper.Name = "toolStripButton_GoUpper";
            this.toolStripButton_GoUpper.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_GoUpper.Tag = "@GOUPPER";
            this.toolStripButton_GoUpper.Text = "上移";
            this.toolStripButton_GoUpper.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_GoUpper.ToolTipText = "向上移动顺序";
            // toolStripButton_GoLower
            this.toolStripButton_GoLower.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_GoLower.Image")));
            this.toolStripButton_GoLower.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_GoLower.Name = "toolStripButton_GoLower";
            this.toolStripButton_GoLower.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_GoLower.Tag = "@GOLOWER";
            this.toolStripButton_GoLower.Text = "下移";
            this.toolStripButton_GoLower.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButton_GoLower.ToolTipText = "向下移动顺序";
            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // toolStripButton_OK
            this.toolStripButton_OK.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_OK.Image")));
            this.toolStripButton_OK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_OK.Name = "toolStripButton_OK";
            this.toolStripButton_OK.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_OK.Tag = "@OK";
            this.toolStripButton_OK.Text = "确定";
            this.toolStripButton_OK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // toolStripButton_Cancel
            this.toolStripButton_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Cancel.Image")));
            this.toolStripButton_Cancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Cancel.Name = "toolStripButton_Cancel";
            this.toolStripButton_Cancel.Size = new System.Drawing.Size(42, 36);
            this.toolStripButton_Cancel.Tag = "@CANCEL";
            this.toolStripButton_Cancel.Text = "取消";
            this.toolStripButton_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // groupBox1
            this.groupBox1.Controls.Add(this.Cell);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(206, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(387, 283);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "插件列表";
            // Cell
            this.Cell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Cell.EmbeddedNavigator.Name = "";
            this.Cell.Location = new System.Drawing.Point(3, 17);
            this.Cell.MainView = this.GridView_Cell;
            this.Cell.Name = "Cell";
            this.Cell.Size = new System.Drawing.Size(381, 263);
            this.Cell.TabIndex = 5;
            this.Cell.Text = "gridControl1";
            this.Cell.Views.AddRange(new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.BaseView[] {
            this.GridView_Cell});
            // GridView_Cell
            this.GridView_Cell.Name = "GridView_Cell";
            this.GridView_Cell.OptionsSelection.InvertSelection = true;
            this.GridView_Cell.OptionsSelection.MultiSelect = true;
            this.GridView_Cell.OptionsView.ColumnAutoWidth = false;
            this.GridView_Cell.OptionsView.ShowDetailButtons = false;
            this.GridView_Cell.OptionsView.ShowFilterPanel = false;
            this.GridView_Cell.OptionsView.ShowGroupPanel = false;
            this.GridView_Cell.RowHeight = 24;
            this.GridView_Cell.UserColumnFilter = null;
            // groupBox2
            this.groupBox2.Controls.Add(this.treeView_DLLType);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox2.Location = new System.Drawing.Point(0, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 283);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "插件类型";
            // treeView_DLLType
            this.treeView_DLLType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_DLLType.Location = new System.Drawing.Point(3, 17);
            this.treeView_DLLType.Name = "treeView_DLLType";
            this.treeView_DLLType.Size = new System.Drawing.Size(194, 263);
            this.treeView_DLLType.TabIndex = 0;
            this.treeView_DLLType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_DLLType_AfterSelect);
            // splitter1
            this.splitter1.Location = new System.Drawing.Point(200, 39);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 283);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // RegDlls
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 322);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.toolStrip1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "RegDlls";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "插件注册器";
            this.Load += new System.EventHandler(this.RegDlls_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Cell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_Cell)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Add;
        private System.Windows.Forms.ToolStripButton toolStripButton_Modi;
        private System.Windows.Forms.ToolStripButton toolStripButton_Del;
        private System.Windows.Forms.ToolStripSeparator toolStripSplitButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton_GoUpper;
        private System.Windows.Forms.ToolStripButton toolStripButton_GoLower;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton_OK;
        private System.Windows.Forms.ToolStripButton toolStripButton_Cancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TreeView treeView_DLLType;
        private System.Windows.Forms.Splitter splitter1;
        public IS.VELVETO.WinUI.DataExpress.Grid.GridControl Cell;
        public IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView GridView_Cell;
    }
}
