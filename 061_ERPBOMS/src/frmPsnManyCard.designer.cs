namespace ERPBOMS
{
    partial class frmPsnManyCard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPsnManyCard));
            this.t = new System.Windows.Forms.TreeView();
            this.pl_Lift.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pl_Mid.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl_Lift
            // 
            this.pl_Lift.Size = new System.Drawing.Size(150, 438);
            // 
            // GridTree
            // 
            this.GridTree.AllowDrop = true;
            this.GridTree.LineColor = System.Drawing.Color.Black;
            this.GridTree.Size = new System.Drawing.Size(150, 438);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(154, 0);
            this.panel2.Size = new System.Drawing.Size(694, 464);
            // 
            // panel4
            // 
            this.panel4.Size = new System.Drawing.Size(694, 61);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(694, 61);
            // 
            // splitter1
            // 
            this.splitter1.Size = new System.Drawing.Size(694, 3);
            // 
            // pl_Mid
            // 
            this.pl_Mid.Controls.Add(this.t);
            this.pl_Mid.Size = new System.Drawing.Size(694, 400);
            this.pl_Mid.Controls.SetChildIndex(this.t, 0);
            this.pl_Mid.Controls.SetChildIndex(this.gridControl, 0);
            // 
            // gridControl
            // 
            this.gridControl.Size = new System.Drawing.Size(694, 400);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
            this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.panel2, 0);
            // 
            // t
            // 
            this.t.Location = new System.Drawing.Point(8, 8);
            this.t.Name = "t";
            this.t.Size = new System.Drawing.Size(121, 97);
            this.t.TabIndex = 3;
            // 
            // frmPsnManyCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 535);
            this.Name = "frmPsnManyCard";
            this.Text = "frmPsnManyCard";
            this.Load += new System.EventHandler(this.frmPsnManyCard_Load);
            this.pl_Lift.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pl_Mid.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView t;
    }
}
