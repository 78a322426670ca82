namespace Cyroto.Client.RollCallRintime
{
    partial class RollCall
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RollCall));
            this.Panel_Content.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // Cell
            // 
            this.Cell.CurrentCellBackColor = System.Drawing.Color.White;
            this.Cell.CurrentCellForeColor = System.Drawing.Color.Black;
            this.Cell.ShowFormularBar = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
            this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
            // 
            // RollCall
            // 
            this.containerControl.Controls.SetChildIndex(this.Panel_Content, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(673, 439);
            this.Name = "RollCall";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.Panel_Content.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion



    }
}
