namespace Cyroto.Norm.UniversalNorm
{
    partial class NewDataInputRuntime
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
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDataInputRuntime));
            this.TabControl_Trees.SuspendLayout();
            this.TabControl_Datas.SuspendLayout();
            this.Panel_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl_Datas
            // 
            this.TabControl_Datas.Size = new System.Drawing.Size(212, 189);
            // 
            // TabPage_ComboData
            // 
            this.TabPage_ComboData.Size = new System.Drawing.Size(179, 181);
            // 
            // TabPage_DetailData
            // 
            this.TabPage_DetailData.Size = new System.Drawing.Size(179, 181);
            // 
            // panel_LayoutMiddle
            // 
            this.panel_LayoutMiddle.Location = new System.Drawing.Point(220, 36);
            this.panel_LayoutMiddle.Size = new System.Drawing.Size(209, 395);
            // 
            // panel_LayoutRight
            // 
            this.panel_LayoutRight.Location = new System.Drawing.Point(437, 36);
            this.panel_LayoutRight.Size = new System.Drawing.Size(200, 395);
            // 
            // panel_LayoutLeft
            // 
            this.panel_LayoutLeft.Location = new System.Drawing.Point(0, 36);
            this.panel_LayoutLeft.Size = new System.Drawing.Size(212, 395);
            // 
            // imageList_2020
            // 
            this.imageList_2020.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_2020.ImageStream")));
            this.imageList_2020.Images.SetKeyName(0, "Select.bmp");
            this.imageList_2020.Images.SetKeyName(1, "Remove.bmp");
            this.imageList_2020.Images.SetKeyName(2, "1111-2222-3333-4444-KEY");
            this.imageList_2020.Images.SetKeyName(3, "2222-23333-4444-5555-KEY");
            // 
            // Panel_Main
            // 
            this.Panel_Main.Size = new System.Drawing.Size(637, 431);
            // 
            // NewDataInputRuntime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "NewDataInputRuntime";
            this.Size = new System.Drawing.Size(637, 480);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.TabControl_Trees.ResumeLayout(false);
            this.TabControl_Datas.ResumeLayout(false);
            this.Panel_Main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
