namespace IS.VELVETO.UI.Dialogs.BizControls
{
    partial class ConditionCtrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionCtrl));
            this.HereToolStrip = new System.Windows.Forms.ToolStrip();
            this.tool1 = new System.Windows.Forms.ToolStripButton();
            this.tool2 = new System.Windows.Forms.ToolStripButton();
            this.tool3 = new System.Windows.Forms.ToolStripButton();
            this.tool4 = new System.Windows.Forms.ToolStripButton();
            this.tool5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripSeparator();
            this.tool6 = new System.Windows.Forms.ToolStripButton();
            this.tool7 = new System.Windows.Forms.ToolStripButton();
            this.tool8 = new System.Windows.Forms.ToolStripButton();
            this.tool11 = new System.Windows.Forms.ToolStripButton();
            this.tool9 = new System.Windows.Forms.ToolStripButton();
            this.tool10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool12 = new System.Windows.Forms.ToolStripButton();
            this.tool13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tool14 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton14 = new System.Windows.Forms.ToolStripButton();
            this.conditionDockCtrl1 = new ConditionDockCtrl();
            this.HereToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // HereToolStrip
            // 
            this.HereToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool1,
            this.tool2,
            this.tool3,
            this.tool4,
            this.tool5,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton12,
            this.tool6,
            this.tool7,
            this.tool8,
            this.tool11,
            this.tool9,
            this.tool10,
            this.toolStripSeparator1,
            this.tool12,
            this.tool13,
            this.toolStripSeparator2,
            this.tool14,
            this.toolStripSeparator6,
            this.toolStripButton11,
            this.toolStripButton13,
            this.toolStripButton14});
            this.HereToolStrip.Location = new System.Drawing.Point(0, 0);
            this.HereToolStrip.Name = "HereToolStrip";
            this.HereToolStrip.Size = new System.Drawing.Size(563, 25);
            this.HereToolStrip.TabIndex = 0;
            this.HereToolStrip.Text = "toolStrip1";
            this.HereToolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.HereToolStrip_ItemClicked);
            // 
            // tool1
            // 
            this.tool1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool1.Image = ((System.Drawing.Image)(resources.GetObject("tool1.Image")));
            this.tool1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool1.Name = "tool1";
            this.tool1.Size = new System.Drawing.Size(23, 22);
            this.tool1.Tag = "+";
            this.tool1.Text = "＋";
            this.tool1.ToolTipText = "加号\"+\"";
            // 
            // tool2
            // 
            this.tool2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool2.Image = ((System.Drawing.Image)(resources.GetObject("tool2.Image")));
            this.tool2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool2.Name = "tool2";
            this.tool2.Size = new System.Drawing.Size(23, 22);
            this.tool2.Tag = "-";
            this.tool2.Text = "－";
            this.tool2.ToolTipText = "减号\"-\"";
            // 
            // tool3
            // 
            this.tool3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool3.Image = ((System.Drawing.Image)(resources.GetObject("tool3.Image")));
            this.tool3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool3.Name = "tool3";
            this.tool3.Size = new System.Drawing.Size(23, 22);
            this.tool3.Tag = "*";
            this.tool3.Text = "×";
            this.tool3.ToolTipText = "乘号\"*\"";
            // 
            // tool4
            // 
            this.tool4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool4.Image = ((System.Drawing.Image)(resources.GetObject("tool4.Image")));
            this.tool4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool4.Name = "tool4";
            this.tool4.Size = new System.Drawing.Size(23, 22);
            this.tool4.Tag = "/";
            this.tool4.Text = "÷";
            this.tool4.ToolTipText = "除号\"/\"";
            // 
            // tool5
            // 
            this.tool5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool5.Image = ((System.Drawing.Image)(resources.GetObject("tool5.Image")));
            this.tool5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool5.Name = "tool5";
            this.tool5.Size = new System.Drawing.Size(23, 22);
            this.tool5.Tag = "%";
            this.tool5.Text = "%";
            this.tool5.ToolTipText = "余号\"%\"";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Tag = "(";
            this.toolStripButton1.Text = "(";
            this.toolStripButton1.ToolTipText = "左括号\"(\"";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Tag = ")";
            this.toolStripButton2.Text = ")";
            this.toolStripButton2.ToolTipText = "右括号\")\"";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(6, 25);
            // 
            // tool6
            // 
            this.tool6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool6.Image = ((System.Drawing.Image)(resources.GetObject("tool6.Image")));
            this.tool6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool6.Name = "tool6";
            this.tool6.Size = new System.Drawing.Size(23, 22);
            this.tool6.Tag = "=";
            this.tool6.Text = "=";
            this.tool6.ToolTipText = "等于号\"=\"";
            // 
            // tool7
            // 
            this.tool7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool7.Image = ((System.Drawing.Image)(resources.GetObject("tool7.Image")));
            this.tool7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool7.Name = "tool7";
            this.tool7.Size = new System.Drawing.Size(23, 22);
            this.tool7.Tag = ">";
            this.tool7.Text = ">";
            this.tool7.ToolTipText = "大于号\">\"";
            // 
            // tool8
            // 
            this.tool8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool8.Image = ((System.Drawing.Image)(resources.GetObject("tool8.Image")));
            this.tool8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool8.Name = "tool8";
            this.tool8.Size = new System.Drawing.Size(23, 22);
            this.tool8.Tag = "<";
            this.tool8.Text = "<";
            this.tool8.ToolTipText = "小于号\"<\"";
            // 
            // tool11
            // 
            this.tool11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool11.Image = ((System.Drawing.Image)(resources.GetObject("tool11.Image")));
            this.tool11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool11.Name = "tool11";
            this.tool11.Size = new System.Drawing.Size(27, 22);
            this.tool11.Tag = "<>";
            this.tool11.Text = "<>";
            this.tool11.ToolTipText = "不等于号\"<>\"";
            // 
            // tool9
            // 
            this.tool9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool9.Image = ((System.Drawing.Image)(resources.GetObject("tool9.Image")));
            this.tool9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool9.Name = "tool9";
            this.tool9.Size = new System.Drawing.Size(27, 22);
            this.tool9.Tag = ">=";
            this.tool9.Text = ">=";
            this.tool9.ToolTipText = "大于等于号\">=\"";
            // 
            // tool10
            // 
            this.tool10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool10.Image = ((System.Drawing.Image)(resources.GetObject("tool10.Image")));
            this.tool10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool10.Name = "tool10";
            this.tool10.Size = new System.Drawing.Size(27, 22);
            this.tool10.Tag = "<=";
            this.tool10.Text = "<=";
            this.tool10.ToolTipText = "小于等于号\"<=\"";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tool12
            // 
            this.tool12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool12.Image = ((System.Drawing.Image)(resources.GetObject("tool12.Image")));
            this.tool12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool12.Name = "tool12";
            this.tool12.Size = new System.Drawing.Size(35, 22);
            this.tool12.Tag = "AND";
            this.tool12.Text = "并且";
            this.tool12.ToolTipText = "并且号\"AND\"";
            // 
            // tool13
            // 
            this.tool13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool13.Image = ((System.Drawing.Image)(resources.GetObject("tool13.Image")));
            this.tool13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool13.Name = "tool13";
            this.tool13.Size = new System.Drawing.Size(35, 22);
            this.tool13.Tag = "OR";
            this.tool13.Text = "或者";
            this.tool13.ToolTipText = "或者号\"OR\"";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tool14
            // 
            this.tool14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tool14.Image = ((System.Drawing.Image)(resources.GetObject("tool14.Image")));
            this.tool14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tool14.Name = "tool14";
            this.tool14.Size = new System.Drawing.Size(32, 22);
            this.tool14.Tag = "LIKE";
            this.tool14.Text = "LIKE";
            this.tool14.ToolTipText = "LIKE";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(35, 22);
            this.toolStripButton11.Tag = "Check";
            this.toolStripButton11.Text = "校验";
            this.toolStripButton11.ToolTipText = "校验定义的公式或条件是否正确";
            this.toolStripButton11.Visible = false;
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton13.Image")));
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(35, 22);
            this.toolStripButton13.Tag = "Undo";
            this.toolStripButton13.Text = "撤销";
            // 
            // toolStripButton14
            // 
            this.toolStripButton14.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton14.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton14.Image")));
            this.toolStripButton14.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton14.Name = "toolStripButton14";
            this.toolStripButton14.Size = new System.Drawing.Size(35, 22);
            this.toolStripButton14.Tag = "Redo";
            this.toolStripButton14.Text = "重复";
            // 
            // conditionDockCtrl1
            // 
            this.conditionDockCtrl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(239)))));
            this.conditionDockCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conditionDockCtrl1.Location = new System.Drawing.Point(0, 25);
            this.conditionDockCtrl1.Name = "conditionDockCtrl1";
            this.conditionDockCtrl1.Size = new System.Drawing.Size(563, 268);
            this.conditionDockCtrl1.TabIndex = 1;
            // 
            // ConditionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.conditionDockCtrl1);
            this.Controls.Add(this.HereToolStrip);
            this.Name = "ConditionCtrl";
            this.Size = new System.Drawing.Size(563, 293);
            this.Load += new System.EventHandler(this.ConditionCtrl_Load);
            this.HereToolStrip.ResumeLayout(false);
            this.HereToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripButton tool1;
        private System.Windows.Forms.ToolStripButton tool2;
        private System.Windows.Forms.ToolStripButton tool3;
        private System.Windows.Forms.ToolStripButton tool4;
        private System.Windows.Forms.ToolStripButton tool5;
        private System.Windows.Forms.ToolStripButton tool8;
        private System.Windows.Forms.ToolStripButton tool9;
        private System.Windows.Forms.ToolStripSeparator toolStripButton12;
        private System.Windows.Forms.ToolStripButton tool6;
        private System.Windows.Forms.ToolStripButton tool7;
        private System.Windows.Forms.ToolStripButton tool10;
        private System.Windows.Forms.ToolStripButton tool11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tool12;
        private System.Windows.Forms.ToolStripButton tool13;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tool14;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        public ConditionDockCtrl conditionDockCtrl1;
        public System.Windows.Forms.ToolStrip HereToolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripButton toolStripButton13;
        private System.Windows.Forms.ToolStripButton toolStripButton14;
    }
}
