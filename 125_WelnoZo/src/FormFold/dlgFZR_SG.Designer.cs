namespace WelnoZo.FormFold
{
    partial class dlgFZR_SG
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
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(30, 57);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(30, 18);
            // 
            // groupBox1
            // 
            this.groupBox1.Size = new System.Drawing.Size(393, 83);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(393, 83);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 83);
            this.panel2.Size = new System.Drawing.Size(393, 38);
            // 
            // dlgFZR_SG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 121);
            this.Name = "dlgFZR_SG";
            this.Text = "施工单位负责人";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
