namespace Cyroto.Client.BizUI.TreeListEdit
{
    partial class FrmSelectInSingleTable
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
            this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
            this.toolTipController1 = new IS.VELVETO.WinUI.DataExpress.Common.ToolTipController();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.simpleButton1 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
            this.simpleButton2 = new IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // styleController1
            // 
            this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.NoBorder;
            this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.NoBorder;
            this.styleController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)((((((((((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.StyleEnabled | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseBackColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawEndEllipsis) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseDrawFocusRect) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseFont) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseForeColor) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseHorzAlignment) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseImage) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseWordWrap) | IS.VELVETO.WinUI.DataExpress.Common.StyleOptions.UseVertAlignment))), true, false, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Center, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
            // 
            // toolTipController1
            // 
            this.toolTipController1.Rounded = true;
            this.toolTipController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ToolTip style");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(674, 25);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            this.toolTipController1.SetToolTip(this.toolStrip1, "工具栏");
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.LoadAll;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(97, 22);
            this.toolStripButton1.Text = "添加查询条件";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.Delete;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(97, 22);
            this.toolStripButton2.Text = "删除查询条件";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.ExpandToExcell;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(97, 22);
            this.toolStripButton3.Text = "校验查询条件";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 279);
            this.panel1.TabIndex = 10;
            // 
            // simpleButton1
            // 
            this.simpleButton1.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.NoBorder;
            this.simpleButton1.Location = new System.Drawing.Point(464, 317);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.StyleController = this.styleController1;
            this.simpleButton1.TabIndex = 13;
            this.simpleButton1.Text = "确定";
            this.simpleButton1.ToolTip = "执行窗体操作，执行完成后将关闭本窗体";
            this.simpleButton1.ToolTipController = this.toolTipController1;
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.ButtonStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.NoBorder;
            this.simpleButton2.Location = new System.Drawing.Point(558, 317);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.StyleController = this.styleController1;
            this.simpleButton2.TabIndex = 14;
            this.simpleButton2.Text = "取消";
            this.simpleButton2.ToolTip = "取消执行窗体操作，人后关闭本窗体";
            this.simpleButton2.ToolTipController = this.toolTipController1;
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // FrmSelectInSingleTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 349);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FrmSelectInSingleTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "公式与条件生成器";
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController1;
        private IS.VELVETO.WinUI.DataExpress.Common.ToolTipController toolTipController1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton1;
        private IS.VELVETO.WinUI.DataExpress.Editors.SimpleButton simpleButton2;
    }
}
