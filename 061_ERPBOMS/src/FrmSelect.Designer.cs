namespace ERPBOMS
{
    partial class FrmSelect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelect));
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolbtnSelect = new System.Windows.Forms.ToolStripButton();
            this.toolbtnCase = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolbtnReview = new System.Windows.Forms.ToolStripButton();
            this.toolbtnSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbtnFreeze = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbtnExit = new System.Windows.Forms.ToolStripButton();
            this.panTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvwTable = new System.Windows.Forms.TreeView();
            this.panFill = new System.Windows.Forms.Panel();
            this.fpGrid = new FarPoint.Win.Spread.FpSpread();
            this.fpGridSheetView = new FarPoint.Win.Spread.SheetView();
            this.toolStrip1.SuspendLayout();
            this.panTop.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpGridSheetView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbtnSelect,
            this.toolbtnCase,
            this.toolStripSeparator1,
            this.toolbtnPrint,
            this.toolbtnReview,
            this.toolbtnSet,
            this.toolStripSeparator3,
            this.toolbtnFreeze,
            this.toolStripSeparator2,
            this.toolbtnExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(845, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolbtnSelect
            // 
            this.toolbtnSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnSelect.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnSelect.Image")));
            this.toolbtnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnSelect.Name = "toolbtnSelect";
            this.toolbtnSelect.Size = new System.Drawing.Size(33, 22);
            this.toolbtnSelect.Text = "查询";
            this.toolbtnSelect.Click += new System.EventHandler(this.toolbtnSelect_Click);
            // 
            // toolbtnCase
            // 
            this.toolbtnCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnCase.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnCase.Image")));
            this.toolbtnCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnCase.Name = "toolbtnCase";
            this.toolbtnCase.Size = new System.Drawing.Size(33, 22);
            this.toolbtnCase.Text = "条件";
            this.toolbtnCase.Click += new System.EventHandler(this.toolbtnCase_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbtnPrint
            // 
            this.toolbtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnPrint.Image")));
            this.toolbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnPrint.Name = "toolbtnPrint";
            this.toolbtnPrint.Size = new System.Drawing.Size(33, 22);
            this.toolbtnPrint.Text = "打印";
            this.toolbtnPrint.Click += new System.EventHandler(this.toolbtnPrint_Click);
            // 
            // toolbtnReview
            // 
            this.toolbtnReview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnReview.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnReview.Image")));
            this.toolbtnReview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnReview.Name = "toolbtnReview";
            this.toolbtnReview.Size = new System.Drawing.Size(33, 22);
            this.toolbtnReview.Text = "预览";
            this.toolbtnReview.Click += new System.EventHandler(this.toolbtnReview_Click);
            // 
            // toolbtnSet
            // 
            this.toolbtnSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnSet.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnSet.Image")));
            this.toolbtnSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnSet.Name = "toolbtnSet";
            this.toolbtnSet.Size = new System.Drawing.Size(33, 22);
            this.toolbtnSet.Text = "设置";
            this.toolbtnSet.Click += new System.EventHandler(this.toolbtnSet_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbtnFreeze
            // 
            this.toolbtnFreeze.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnFreeze.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnFreeze.Image")));
            this.toolbtnFreeze.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnFreeze.Name = "toolbtnFreeze";
            this.toolbtnFreeze.Size = new System.Drawing.Size(33, 22);
            this.toolbtnFreeze.Text = "冻结";
            this.toolbtnFreeze.Click += new System.EventHandler(this.toolbtnFreeze_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolbtnExit
            // 
            this.toolbtnExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolbtnExit.Image = ((System.Drawing.Image)(resources.GetObject("toolbtnExit.Image")));
            this.toolbtnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbtnExit.Name = "toolbtnExit";
            this.toolbtnExit.Size = new System.Drawing.Size(33, 22);
            this.toolbtnExit.Text = "退出";
            this.toolbtnExit.Click += new System.EventHandler(this.toolbtnExit_Click);
            // 
            // panTop
            // 
            this.panTop.Controls.Add(this.label1);
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(0, 25);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(845, 50);
            this.panTop.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(845, 50);
            this.label1.TabIndex = 0;
            this.label1.Text = "人员综合信息查询";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 537);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(845, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 75);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tvwTable);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panFill);
            this.splitContainer1.Size = new System.Drawing.Size(845, 462);
            this.splitContainer1.SplitterDistance = 171;
            this.splitContainer1.TabIndex = 4;
            // 
            // tvwTable
            // 
            this.tvwTable.CheckBoxes = true;
            this.tvwTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwTable.Location = new System.Drawing.Point(0, 0);
            this.tvwTable.Name = "tvwTable";
            this.tvwTable.Size = new System.Drawing.Size(171, 462);
            this.tvwTable.TabIndex = 0;
            this.tvwTable.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.tvwTable.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwTable_AfterCheck);
            this.tvwTable.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvwTable_AfterCollapse);
            // 
            // panFill
            // 
            this.panFill.Controls.Add(this.fpGrid);
            this.panFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panFill.Location = new System.Drawing.Point(0, 0);
            this.panFill.Name = "panFill";
            this.panFill.Size = new System.Drawing.Size(670, 462);
            this.panFill.TabIndex = 4;
            // 
            // fpGrid
            // 
            this.fpGrid.About = "3.0.2003.2005";
            this.fpGrid.AccessibleDescription = "fpGrid, Sheet1, Row 0, Column 0, ";
            this.fpGrid.BackColor = System.Drawing.SystemColors.Control;
            this.fpGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpGrid.Location = new System.Drawing.Point(0, 0);
            this.fpGrid.Name = "fpGrid";
            this.fpGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpGrid.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpGridSheetView});
            this.fpGrid.Size = new System.Drawing.Size(670, 462);
            this.fpGrid.TabIndex = 11;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.fpGrid.TextTipAppearance = tipAppearance1;
            // 
            // fpGridSheetView
            // 
            this.fpGridSheetView.Reset();
            this.fpGridSheetView.SheetName = "Sheet1";
            this.fpGridSheetView.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpGridSheetView.RowHeader.Columns.Default.Resizable = false;
            this.fpGridSheetView.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // FrmSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(845, 559);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panTop);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FrmSelect";
            this.Text = "人员综合信息查询";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmSelect_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panTop.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panFill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpGridSheetView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripButton toolbtnSelect;
        private System.Windows.Forms.ToolStripButton toolbtnCase;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolbtnPrint;
        private System.Windows.Forms.ToolStripButton toolbtnReview;
        private System.Windows.Forms.ToolStripButton toolbtnSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolbtnExit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolbtnFreeze;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvwTable;
        private System.Windows.Forms.Panel panFill;
        protected FarPoint.Win.Spread.FpSpread fpGrid;
        protected FarPoint.Win.Spread.SheetView fpGridSheetView;
    }
}
