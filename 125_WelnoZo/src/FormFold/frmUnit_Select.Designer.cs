namespace WelnoZo.FormFold
{
    partial class frmUnit_Select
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
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("铁路工程施工质量验收标准", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnit_Select));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(389, 210);
            // 
            // tvMain
            // 
            this.tvMain.ImageIndex = 0;
            this.tvMain.LineColor = System.Drawing.Color.Black;
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "TOPNODE";
            treeNode3.SelectedImageIndex = 0;
            treeNode3.Tag = resources.GetObject("treeNode1.Tag");
            treeNode3.Text = "铁路工程施工质量验收标准";
            this.tvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] { treeNode3});
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new System.Drawing.Size(161, 210);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(556, 235);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 235);
            this.panel2.Size = new System.Drawing.Size(556, 38);
            // 
            // frmUnit_Select
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 273);
            this.Name = "frmUnit_Select";
            this.Text = "选择建设单位";
            this.Load += new System.EventHandler(this.dlgUnit_Load);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
