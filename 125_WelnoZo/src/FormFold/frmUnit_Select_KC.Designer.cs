namespace WelnoZo.FormFold
{
    partial class frmUnit_Select_KC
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnit_Select_KC));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.ContextMenuStrip = null;
            this.ltvMain.LabelEdit = false;
            // 
            // tvMain
            // 
            this.tvMain.ContextMenuStrip = null;
            this.tvMain.ImageIndex = 0;
            this.tvMain.LabelEdit = false;
            this.tvMain.LineColor = System.Drawing.Color.Black;
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "TOPNODE";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = resources.GetObject("treeNode1.Tag");
            treeNode1.Text = "建设单位";
            treeNode2.ImageIndex = 0;
            treeNode2.Name = "TOPNODE";
            treeNode2.SelectedImageIndex = 0;
            treeNode2.Tag = resources.GetObject("treeNode2.Tag");
            treeNode2.Text = "建设单位";
            this.tvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.tvMain.SelectedImageIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "建设单位名称";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 75;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "建设单位编码";
            // 
            // frmUnit_Select_KC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 273);
            this.Name = "frmUnit_Select_KC";
            this.Text = "选择勘察设计单位";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
