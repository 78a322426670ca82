namespace Cyroto.Projects.RailWay.Dialog.FunctionDialog
{
    partial class FormMidWinFormula
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageMode;        
        private System.Windows.Forms.TreeView treeViewMode;
        private System.Windows.Forms.TabPage tabPageSheet;
        private System.Windows.Forms.TreeView treeViewSheet;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMode;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSheet;
        private System.Windows.Forms.DataGridView dataGridViewMid;
        private System.Windows.Forms.ToolStrip toolStripTop;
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
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageMode = new System.Windows.Forms.TabPage();
            this.treeViewMode = new System.Windows.Forms.TreeView();
            this.tabPageSheet = new System.Windows.Forms.TabPage();
            this.treeViewSheet = new System.Windows.Forms.TreeView();
            this.contextMenuStripMode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripSheet = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dataGridViewMid = new System.Windows.Forms.DataGridView();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageMode.SuspendLayout();
            this.tabPageSheet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMid)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this.tabControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewMid);
            this.splitContainer1.Size = new System.Drawing.Size(603, 345);
            this.splitContainer1.SplitterDistance = 196;
            this.splitContainer1.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageMode);
            this.tabControl.Controls.Add(this.tabPageSheet);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(196, 345);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageMode
            // 
            this.tabPageMode.Controls.Add(this.treeViewMode);
            this.tabPageMode.Location = new System.Drawing.Point(4, 21);
            this.tabPageMode.Name = "tabPageMode";
            this.tabPageMode.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMode.Size = new System.Drawing.Size(188, 345);
            this.tabPageMode.TabIndex = 0;
            this.tabPageMode.Text = "模版列表";
            this.tabPageMode.UseVisualStyleBackColor = true;
            // 
            // treeViewMode
            // 
            this.treeViewMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMode.Location = new System.Drawing.Point(3, 3);
            this.treeViewMode.Name = "treeViewMode";
            this.treeViewMode.Size = new System.Drawing.Size(182, 339);
            this.treeViewMode.TabIndex = 0;
            // 
            // tabPageSheet
            // 
            this.tabPageSheet.Controls.Add(this.treeViewSheet);
            this.tabPageSheet.Location = new System.Drawing.Point(4, 21);
            this.tabPageSheet.Name = "tabPageSheet";
            this.tabPageSheet.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSheet.Size = new System.Drawing.Size(188, 320);
            this.tabPageSheet.TabIndex = 1;
            this.tabPageSheet.Text = "表单列表";
            this.tabPageSheet.UseVisualStyleBackColor = true;
            // 
            // treeViewSheet
            // 
            this.treeViewSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewSheet.Location = new System.Drawing.Point(3, 3);
            this.treeViewSheet.Name = "treeViewSheet";
            this.treeViewSheet.Size = new System.Drawing.Size(182, 314);
            this.treeViewSheet.TabIndex = 1;
            // 
            // contextMenuStripMode
            // 
            this.contextMenuStripMode.Name = "contextMenuStrip1";
            this.contextMenuStripMode.Size = new System.Drawing.Size(61, 4);
            // 
            // contextMenuStripSheet
            // 
            this.contextMenuStripSheet.Name = "contextMenuStripSheet";
            this.contextMenuStripSheet.Size = new System.Drawing.Size(61, 4);
            // 
            // dataGridViewMid
            // 
            this.dataGridViewMid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMid.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMid.Name = "dataGridViewMid";
            this.dataGridViewMid.RowTemplate.Height = 23;
            this.dataGridViewMid.Size = new System.Drawing.Size(403, 345);
            this.dataGridViewMid.TabIndex = 0;
            // 
            // toolStripTop
            // 
            this.toolStripTop.Location = new System.Drawing.Point(0, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(603, 25);
            this.toolStripTop.TabIndex = 2;
            this.toolStripTop.Text = "toolStrip1";
            // 
            // FormMidWinFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 370);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStripTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMidWinFormula";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "公式中间窗体";
            this.Load += new System.EventHandler(this.FormMidWinFormula_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageMode.ResumeLayout(false);
            this.tabPageSheet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
