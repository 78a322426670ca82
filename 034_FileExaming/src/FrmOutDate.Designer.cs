namespace FileExaming
{
    partial class FrmOutDate
    {
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAudit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnCancle;
        private System.Windows.Forms.ColumnHeader columnWorkListNum;
        private System.Windows.Forms.ColumnHeader columnWorkListName;
        private System.Windows.Forms.ColumnHeader columnPRj;
        private System.Windows.Forms.ColumnHeader columnFirst;
        private System.Windows.Forms.ColumnHeader columnPERIOD;
        private System.Windows.Forms.ColumnHeader columnAHEADOF;
        private System.Windows.Forms.ColumnHeader columnLISTAMOUNT;
        private System.Windows.Forms.ColumnHeader columnALLFINISH;
        private System.Windows.Forms.ColumnHeader columnLeave;

        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOutDate));
            this.listView = new System.Windows.Forms.ListView();
            this.columnPRj = new System.Windows.Forms.ColumnHeader();
            this.columnWorkListNum = new System.Windows.Forms.ColumnHeader();
            this.columnWorkListName = new System.Windows.Forms.ColumnHeader();
            this.columnFirst = new System.Windows.Forms.ColumnHeader();
            this.columnPERIOD = new System.Windows.Forms.ColumnHeader();
            this.columnAHEADOF = new System.Windows.Forms.ColumnHeader();
            this.columnLISTAMOUNT = new System.Windows.Forms.ColumnHeader();
            this.columnALLFINISH = new System.Windows.Forms.ColumnHeader();
            this.columnLeave = new System.Windows.Forms.ColumnHeader();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAudit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancle = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnPRj,
            this.columnWorkListNum,
            this.columnWorkListName,
            this.columnFirst,
            this.columnPERIOD,
            this.columnAHEADOF,
            this.columnLISTAMOUNT,
            this.columnALLFINISH,
            this.columnLeave});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 25);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(773, 318);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // columnPRj
            // 
            this.columnPRj.Text = "关联项目";
            this.columnPRj.Width = 90;
            // 
            // columnWorkListNum
            // 
            this.columnWorkListNum.Text = "清单编号";
            this.columnWorkListNum.Width = 79;
            // 
            // columnWorkListName
            // 
            this.columnWorkListName.Text = "清单名称";
            this.columnWorkListName.Width = 110;
            // 
            // columnFirst
            // 
            this.columnFirst.Text = "初报日期";
            this.columnFirst.Width = 88;
            // 
            // columnPERIOD
            // 
            this.columnPERIOD.Text = "上报周期";
            this.columnPERIOD.Width = 82;
            // 
            // columnAHEADOF
            // 
            this.columnAHEADOF.Text = "提前提示天数";
            this.columnAHEADOF.Width = 99;
            // 
            // columnLISTAMOUNT
            // 
            this.columnLISTAMOUNT.Text = "清单数量";
            this.columnLISTAMOUNT.Width = 63;
            // 
            // columnALLFINISH
            // 
            this.columnALLFINISH.Text = "累计完成";
            this.columnALLFINISH.Width = 85;
            // 
            // columnLeave
            // 
            this.columnLeave.Text = "逾期未报";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAudit,
            this.toolStripSeparator1,
            this.btnCancle});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(773, 25);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAudit
            // 
            this.btnAudit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAudit.Image = ((System.Drawing.Image)(resources.GetObject("btnAudit.Image")));
            this.btnAudit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAudit.Name = "btnAudit";
            this.btnAudit.Size = new System.Drawing.Size(51, 22);
            this.btnAudit.Text = "处理(&A)";
            this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnCancle
            // 
            this.btnCancle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnCancle.Image = ((System.Drawing.Image)(resources.GetObject("btnCancle.Image")));
            this.btnCancle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(51, 22);
            this.btnCancle.Text = "取消(&C)";
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // FrmOutDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 343);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.toolStrip);
            this.Name = "FrmOutDate";
            this.Text = "逾期未报文件";
            this.Load += new System.EventHandler(this.FrmOutDate_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
