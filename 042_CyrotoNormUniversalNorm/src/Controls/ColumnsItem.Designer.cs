namespace Cyroto.Norm.UniversalNorm.Controls
{
    partial class ColumnsItem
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_TblName = new System.Windows.Forms.Label();
            this.comboBox_Columns = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label_TblName
            // 
            this.label_TblName.AutoSize = true;
            this.label_TblName.Location = new System.Drawing.Point(116, 3);
            this.label_TblName.Name = "label_TblName";
            this.label_TblName.Size = new System.Drawing.Size(0, 12);
            this.label_TblName.TabIndex = 0;
            this.label_TblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_TblName.Resize -= new System.EventHandler(this.label_TblName_Resize);
            this.label_TblName.Resize += new System.EventHandler(this.label_TblName_Resize);
            // 
            // comboBox_Columns
            // 
            this.comboBox_Columns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Columns.FormattingEnabled = true;
            this.comboBox_Columns.Location = new System.Drawing.Point(122, 0);
            this.comboBox_Columns.Name = "comboBox_Columns";
            this.comboBox_Columns.Size = new System.Drawing.Size(168, 20);
            this.comboBox_Columns.TabIndex = 1;
            // 
            // ColumnsItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox_Columns);
            this.Controls.Add(this.label_TblName);
            this.Name = "ColumnsItem";
            this.Size = new System.Drawing.Size(290, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_TblName;
        private System.Windows.Forms.ComboBox comboBox_Columns;
    }
}
