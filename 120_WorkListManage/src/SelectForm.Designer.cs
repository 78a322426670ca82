namespace WorkListManage
{
    partial class SelectForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectForm));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripOk = new System.Windows.Forms.ToolStripButton();
            this.TreeView = new System.Windows.Forms.TreeView();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripCancle = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOk,
            this.toolStripSeparator2,
            this.toolStripCancle});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(514, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripOk
            // 
            this.toolStripOk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripOk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOk.Name = "toolStripOk";
            this.toolStripOk.Size = new System.Drawing.Size(57, 22);
            this.toolStripOk.Text = "  完成  ";
            this.toolStripOk.Click += new System.EventHandler(this.toolStripOk_Click);
            // 
            // TreeView
            // 
            this.TreeView.CheckBoxes = true;
            this.TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView.HideSelection = false;
            this.TreeView.Location = new System.Drawing.Point(0, 25);
            this.TreeView.Name = "TreeView";
            this.TreeView.Size = new System.Drawing.Size(514, 391);
            this.TreeView.TabIndex = 1;
            this.TreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterCheck);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripCancle
            // 
            this.toolStripCancle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripCancle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCancle.Image")));
            this.toolStripCancle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCancle.Name = "toolStripCancle";
            this.toolStripCancle.Size = new System.Drawing.Size(57, 22);
            this.toolStripCancle.Text = "  取消  ";
            this.toolStripCancle.Click += new System.EventHandler(this.toolStripCancle_Click);
            // 
            // SelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 416);
            this.Controls.Add(this.TreeView);
            this.Controls.Add(this.toolStrip);
            this.Name = "SelectForm";
            this.Text = "SelectForm";
            this.Load += new System.EventHandler(this.SelectForm_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.TreeView TreeView;
        private System.Windows.Forms.ToolStripButton toolStripOk;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripCancle;
    }
}
