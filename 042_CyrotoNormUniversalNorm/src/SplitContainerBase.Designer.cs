#pragma warning disable 1591

namespace Cyroto.Norm.UniversalNorm
{
    partial class SplitContainerBase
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitContainerBase));
            this.imageList_2020 = new System.Windows.Forms.ImageList(this.components);
            this.panel_LayoutLeft = new System.Windows.Forms.Panel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.splitter_LiftSizeControl = new System.Windows.Forms.Splitter();
            this.panel_LayoutMiddle = new System.Windows.Forms.Panel();
            this.panel_LayoutRight = new System.Windows.Forms.Panel();
            this.splitter_RightSizeControl = new System.Windows.Forms.Splitter();
            this.ovalTabDrawer_TuoYuan = new Cyroto.UI.Controls.OvalTabDrawer();
            this.pictureBox_RightSizeControl = new System.Windows.Forms.PictureBox();
            this.pictureBox_LeftSizeControl = new System.Windows.Forms.PictureBox();
            this.Panel_Main.SuspendLayout();
            this.panel_LayoutLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_RightSizeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_LeftSizeControl)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel_LayoutMiddle);
            this.Panel_Main.Controls.Add(this.pictureBox_RightSizeControl);
            this.Panel_Main.Controls.Add(this.pictureBox_LeftSizeControl);
            this.Panel_Main.Controls.Add(this.splitter_RightSizeControl);
            this.Panel_Main.Controls.Add(this.panel_LayoutRight);
            this.Panel_Main.Controls.Add(this.splitter_LiftSizeControl);
            this.Panel_Main.Controls.Add(this.panel_LayoutLeft);
            this.Panel_Main.Size = new System.Drawing.Size(816, 457);
            // 
            // imageList_2020
            // 
            this.imageList_2020.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_2020.ImageStream")));
            this.imageList_2020.TransparentColor = System.Drawing.Color.White;
            this.imageList_2020.Images.SetKeyName(0, "Select.bmp");
            this.imageList_2020.Images.SetKeyName(1, "Remove.bmp");
            this.imageList_2020.Images.SetKeyName(2, "NewAdd.bmp");
            // 
            // panel_LayoutLeft
            // 
            this.panel_LayoutLeft.Controls.Add(this.splitter3);
            this.panel_LayoutLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel_LayoutLeft.Location = new System.Drawing.Point(0, 0);
            this.panel_LayoutLeft.Name = "panel_LayoutLeft";
            this.panel_LayoutLeft.Size = new System.Drawing.Size(212, 457);
            this.panel_LayoutLeft.TabIndex = 5;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 0);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(212, 3);
            this.splitter3.TabIndex = 1;
            this.splitter3.TabStop = false;
            // 
            // splitter_LiftSizeControl
            // 
            this.splitter_LiftSizeControl.Location = new System.Drawing.Point(212, 0);
            this.splitter_LiftSizeControl.Name = "splitter_LiftSizeControl";
            this.splitter_LiftSizeControl.Size = new System.Drawing.Size(12, 457);
            this.splitter_LiftSizeControl.TabIndex = 6;
            this.splitter_LiftSizeControl.TabStop = false;
            this.splitter_LiftSizeControl.Resize += new System.EventHandler(this.splitter_SizeControl_Resize);
            // 
            // panel_LayoutMiddle
            // 
            this.panel_LayoutMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_LayoutMiddle.Location = new System.Drawing.Point(224, 0);
            this.panel_LayoutMiddle.Name = "panel_LayoutMiddle";
            this.panel_LayoutMiddle.Size = new System.Drawing.Size(380, 457);
            this.panel_LayoutMiddle.TabIndex = 7;
            // 
            // panel_LayoutRight
            // 
            this.panel_LayoutRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel_LayoutRight.Location = new System.Drawing.Point(616, 0);
            this.panel_LayoutRight.Name = "panel_LayoutRight";
            this.panel_LayoutRight.Size = new System.Drawing.Size(200, 457);
            this.panel_LayoutRight.TabIndex = 8;
            // 
            // splitter_RightSizeControl
            // 
            this.splitter_RightSizeControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter_RightSizeControl.Location = new System.Drawing.Point(604, 0);
            this.splitter_RightSizeControl.Name = "splitter_RightSizeControl";
            this.splitter_RightSizeControl.Size = new System.Drawing.Size(12, 457);
            this.splitter_RightSizeControl.TabIndex = 9;
            this.splitter_RightSizeControl.TabStop = false;
            this.splitter_RightSizeControl.Resize += new System.EventHandler(this.splitter_SizeControl_Resize);
            // 
            // pictureBox_RightSizeControl
            // 
            this.pictureBox_RightSizeControl.Cursor = System.Windows.Forms.Cursors.PanEast;
            this.pictureBox_RightSizeControl.Image = global::Cyroto.Norm.UniversalNorm.Properties.Resources.right_Bar;
            this.pictureBox_RightSizeControl.Location = new System.Drawing.Point(604, 159);
            this.pictureBox_RightSizeControl.Name = "pictureBox_RightSizeControl";
            this.pictureBox_RightSizeControl.Size = new System.Drawing.Size(7, 228);
            this.pictureBox_RightSizeControl.TabIndex = 1;
            this.pictureBox_RightSizeControl.TabStop = false;
            this.pictureBox_RightSizeControl.Tag = "PanEast";
            this.pictureBox_RightSizeControl.Click += new System.EventHandler(this.pictureBox_RightSizeControl_Click);
            // 
            // pictureBox_LeftSizeControl
            // 
            this.pictureBox_LeftSizeControl.Cursor = System.Windows.Forms.Cursors.PanWest;
            this.pictureBox_LeftSizeControl.Image = global::Cyroto.Norm.UniversalNorm.Properties.Resources.left_Bar;
            this.pictureBox_LeftSizeControl.Location = new System.Drawing.Point(216, 159);
            this.pictureBox_LeftSizeControl.Name = "pictureBox_LeftSizeControl";
            this.pictureBox_LeftSizeControl.Size = new System.Drawing.Size(7, 228);
            this.pictureBox_LeftSizeControl.TabIndex = 0;
            this.pictureBox_LeftSizeControl.TabStop = false;
            this.pictureBox_LeftSizeControl.Tag = "PanWest";
            this.pictureBox_LeftSizeControl.Click += new System.EventHandler(this.pictureBox_LeftSizeControl_Click);
            // 
            // SplitContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SplitContainerBase";
            this.Size = new System.Drawing.Size(816, 506);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel_LayoutLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_RightSizeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_LeftSizeControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.Panel panel_LayoutMiddle;
        private System.Windows.Forms.Splitter splitter3;
        public System.Windows.Forms.Panel panel_LayoutRight;
        private Cyroto.UI.Controls.OvalTabDrawer ovalTabDrawer_TuoYuan;
        public System.Windows.Forms.Panel panel_LayoutLeft;
        private System.Windows.Forms.Splitter splitter_LiftSizeControl;
        private System.Windows.Forms.Splitter splitter_RightSizeControl;
        private System.Windows.Forms.PictureBox pictureBox_RightSizeControl;
        private System.Windows.Forms.PictureBox pictureBox_LeftSizeControl;
        public System.Windows.Forms.ImageList imageList_2020;
    }
}

#pragma warning restore 1591
