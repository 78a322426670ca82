namespace Cyroto.Norm.UniversalNorm {
    using System;
    
    
    public partial class SaveStructDialog {
        
        private System.ComponentModel.IContainer components = null;
        
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Checks;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全不选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 反选ToolStripMenuItem;
        public System.Windows.Forms.Button button_OK;
        public System.Windows.Forms.Button button_Cancel;
        public System.Windows.Forms.TextBox textBox_Info;
        public System.Windows.Forms.ProgressBar progressBar_Main;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label_Now;
        public System.Windows.Forms.CheckedListBox checkedListBox_Tbls;
        public System.Windows.Forms.CheckBox checkBox_TableCreateOptions;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.textBox_Info = new System.Windows.Forms.TextBox();
            this.progressBar_Main = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label_Now = new System.Windows.Forms.Label();
            this.checkedListBox_Tbls = new System.Windows.Forms.CheckedListBox();
            this.contextMenuStrip_Checks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.全选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全不选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.反选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBox_TableCreateOptions = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip_Checks.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(472, 311);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "同步(&S)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(553, 311);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "关闭(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // textBox_Info
            // 
            this.textBox_Info.Location = new System.Drawing.Point(12, 157);
            this.textBox_Info.MaxLength = 999999999;
            this.textBox_Info.Multiline = true;
            this.textBox_Info.Name = "textBox_Info";
            this.textBox_Info.ReadOnly = true;
            this.textBox_Info.Size = new System.Drawing.Size(614, 117);
            this.textBox_Info.TabIndex = 5;
            // 
            // progressBar_Main
            // 
            this.progressBar_Main.Location = new System.Drawing.Point(12, 280);
            this.progressBar_Main.Name = "progressBar_Main";
            this.progressBar_Main.Size = new System.Drawing.Size(614, 25);
            this.progressBar_Main.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "操作报告(&R):";
            // 
            // label_Now
            // 
            this.label_Now.AutoSize = true;
            this.label_Now.Location = new System.Drawing.Point(77, 9);
            this.label_Now.Name = "label_Now";
            this.label_Now.Size = new System.Drawing.Size(0, 12);
            this.label_Now.TabIndex = 8;
            // 
            // checkedListBox_Tbls
            // 
            this.checkedListBox_Tbls.ContextMenuStrip = this.contextMenuStrip_Checks;
            this.checkedListBox_Tbls.FormattingEnabled = true;
            this.checkedListBox_Tbls.Location = new System.Drawing.Point(12, 9);
            this.checkedListBox_Tbls.MultiColumn = true;
            this.checkedListBox_Tbls.Name = "checkedListBox_Tbls";
            this.checkedListBox_Tbls.Size = new System.Drawing.Size(614, 116);
            this.checkedListBox_Tbls.TabIndex = 9;
            // 
            // contextMenuStrip_Checks
            // 
            this.contextMenuStrip_Checks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全选ToolStripMenuItem,
            this.全不选ToolStripMenuItem,
            this.反选ToolStripMenuItem});
            this.contextMenuStrip_Checks.Name = "contextMenuStrip_Checks";
            this.contextMenuStrip_Checks.Size = new System.Drawing.Size(122, 70);
            this.contextMenuStrip_Checks.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip_Checks_ItemClicked);
            // 
            // 全选ToolStripMenuItem
            // 
            this.全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            this.全选ToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.全选ToolStripMenuItem.Tag = "@SELECTALL";
            this.全选ToolStripMenuItem.Text = "全选";
            // 
            // 全不选ToolStripMenuItem
            // 
            this.全不选ToolStripMenuItem.Name = "全不选ToolStripMenuItem";
            this.全不选ToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.全不选ToolStripMenuItem.Tag = "@SELECTNONE";
            this.全不选ToolStripMenuItem.Text = "全不选";
            // 
            // 反选ToolStripMenuItem
            // 
            this.反选ToolStripMenuItem.Name = "反选ToolStripMenuItem";
            this.反选ToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.反选ToolStripMenuItem.Tag = "@REVERSELECT";
            this.反选ToolStripMenuItem.Text = "反选";
            // 
            // checkBox_TableCreateOptions
            // 
            this.checkBox_TableCreateOptions.AutoSize = true;
            this.checkBox_TableCreateOptions.ForeColor = System.Drawing.Color.Red;
            this.checkBox_TableCreateOptions.Location = new System.Drawing.Point(12, 315);
            this.checkBox_TableCreateOptions.Name = "checkBox_TableCreateOptions";
            this.checkBox_TableCreateOptions.Size = new System.Drawing.Size(120, 16);
            this.checkBox_TableCreateOptions.TabIndex = 10;
            this.checkBox_TableCreateOptions.Text = "先删除后新建模式";
            this.checkBox_TableCreateOptions.UseVisualStyleBackColor = true;
            this.checkBox_TableCreateOptions.CheckedChanged += new System.EventHandler(this.checkBox_TableCreateOptions_CheckedChanged);
            // 
            // SaveStructDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(638, 344);
            this.Controls.Add(this.checkBox_TableCreateOptions);
            this.Controls.Add(this.checkedListBox_Tbls);
            this.Controls.Add(this.label_Now);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar_Main);
            this.Controls.Add(this.textBox_Info);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveStructDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "后台同步对话框";
            this.Load += new System.EventHandler(this.SaveStructDialog_Load);
            this.contextMenuStrip_Checks.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
