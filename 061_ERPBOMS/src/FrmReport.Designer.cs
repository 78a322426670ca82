using System.ComponentModel;
using System.Windows.Forms;

namespace ERPBOMS
{

    partial class FrmReport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReport));
            FarPoint.Win.Spread.TipAppearance tipAppearance1 = new FarPoint.Win.Spread.TipAppearance();
            this.cmdUpdate = new System.Windows.Forms.Button();
            this.cmdDel = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tb_Save = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.tb_Calu = new System.Windows.Forms.ToolStripButton();
            this.orderToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tb_print = new System.Windows.Forms.ToolStripButton();
            this.tb_privew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.tb_import = new System.Windows.Forms.ToolStripButton();
            this.tb_export = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.lockToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tb_exit = new System.Windows.Forms.ToolStripButton();
            this.unlockToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_Date = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblTip = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.fpGrid = new FarPoint.Win.Spread.FpSpread();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.OthMonthToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Location = new System.Drawing.Point(351, 613);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(75, 23);
            this.cmdUpdate.TabIndex = 5;
            this.cmdUpdate.Text = "(&U)修改";
            this.cmdUpdate.UseVisualStyleBackColor = true;
            this.cmdUpdate.Visible = false;
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            // 
            // cmdDel
            // 
            this.cmdDel.Location = new System.Drawing.Point(270, 613);
            this.cmdDel.Name = "cmdDel";
            this.cmdDel.Size = new System.Drawing.Size(75, 23);
            this.cmdDel.TabIndex = 4;
            this.cmdDel.Text = "(&D)删除";
            this.cmdDel.UseVisualStyleBackColor = true;
            this.cmdDel.Visible = false;
            this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Location = new System.Drawing.Point(189, 613);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdAdd.TabIndex = 3;
            this.cmdAdd.Text = "(&A)增加";
            this.cmdAdd.UseVisualStyleBackColor = true;
            this.cmdAdd.Visible = false;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tb_Save,
            this.toolStripButton1,
            this.tb_Calu,
            this.orderToolStripButton,
            this.toolStripButton2,
            this.toolStripSeparator2,
            this.tb_print,
            this.tb_privew,
            this.toolStripButton5,
            this.tb_import,
            this.tb_export,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolStripSeparator3,
            this.OthMonthToolStripButton,
            this.lockToolStripButton,
            this.tb_exit,
            this.unlockToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(886, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tb_Save
            // 
            this.tb_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_Save.Image = ((System.Drawing.Image)(resources.GetObject("tb_Save.Image")));
            this.tb_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Save.Name = "tb_Save";
            this.tb_Save.Size = new System.Drawing.Size(33, 22);
            this.tb_Save.Text = "保存";
            this.tb_Save.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(57, 22);
            this.toolStripButton1.Text = "公式设置";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click_1);
            // 
            // tb_Calu
            // 
            this.tb_Calu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_Calu.Image = ((System.Drawing.Image)(resources.GetObject("tb_Calu.Image")));
            this.tb_Calu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_Calu.Name = "tb_Calu";
            this.tb_Calu.Size = new System.Drawing.Size(33, 22);
            this.tb_Calu.Text = "重算";
            this.tb_Calu.Click += new System.EventHandler(this.tb_Calu_Click);
            // 
            // orderToolStripButton
            // 
            this.orderToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.orderToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("orderToolStripButton.Image")));
            this.orderToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.orderToolStripButton.Name = "orderToolStripButton";
            this.orderToolStripButton.Size = new System.Drawing.Size(57, 22);
            this.orderToolStripButton.Text = "刷新顺序";
            this.orderToolStripButton.Click += new System.EventHandler(this.orderToolStripButton_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(81, 22);
            this.toolStripButton2.Text = "刷新人员信息";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tb_print
            // 
            this.tb_print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_print.Image = ((System.Drawing.Image)(resources.GetObject("tb_print.Image")));
            this.tb_print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_print.Name = "tb_print";
            this.tb_print.Size = new System.Drawing.Size(33, 22);
            this.tb_print.Text = "打印";
            this.tb_print.Click += new System.EventHandler(this.tb_print_Click);
            // 
            // tb_privew
            // 
            this.tb_privew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_privew.Image = ((System.Drawing.Image)(resources.GetObject("tb_privew.Image")));
            this.tb_privew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_privew.Name = "tb_privew";
            this.tb_privew.Size = new System.Drawing.Size(33, 22);
            this.tb_privew.Text = "预览";
            this.tb_privew.Click += new System.EventHandler(this.tb_privew_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(57, 22);
            this.toolStripButton5.Text = "打印设置";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // tb_import
            // 
            this.tb_import.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_import.Image = ((System.Drawing.Image)(resources.GetObject("tb_import.Image")));
            this.tb_import.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_import.Name = "tb_import";
            this.tb_import.Size = new System.Drawing.Size(57, 22);
            this.tb_import.Text = "导入考勤";
            this.tb_import.Click += new System.EventHandler(this.tb_import_Click);
            // 
            // tb_export
            // 
            this.tb_export.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_export.Image = ((System.Drawing.Image)(resources.GetObject("tb_export.Image")));
            this.tb_export.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_export.Name = "tb_export";
            this.tb_export.Size = new System.Drawing.Size(33, 22);
            this.tb_export.Text = "导出";
            this.tb_export.Click += new System.EventHandler(this.tb_export_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(33, 22);
            this.toolStripButton3.Text = "冻结";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(33, 22);
            this.toolStripButton4.Text = "设置";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // lockToolStripButton
            // 
            this.lockToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lockToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("lockToolStripButton.Image")));
            this.lockToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lockToolStripButton.Name = "lockToolStripButton";
            this.lockToolStripButton.Size = new System.Drawing.Size(33, 22);
            this.lockToolStripButton.Text = "封账";
            this.lockToolStripButton.Click += new System.EventHandler(this.lockToolStripButton_Click);
            // 
            // tb_exit
            // 
            this.tb_exit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tb_exit.Image = ((System.Drawing.Image)(resources.GetObject("tb_exit.Image")));
            this.tb_exit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tb_exit.Name = "tb_exit";
            this.tb_exit.Size = new System.Drawing.Size(33, 22);
            this.tb_exit.Text = "退出";
            this.tb_exit.Visible = false;
            this.tb_exit.Click += new System.EventHandler(this.tb_exit_Click);
            // 
            // unlockToolStripButton
            // 
            this.unlockToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.unlockToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("unlockToolStripButton.Image")));
            this.unlockToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unlockToolStripButton.Name = "unlockToolStripButton";
            this.unlockToolStripButton.Size = new System.Drawing.Size(45, 22);
            this.unlockToolStripButton.Text = "反封账";
            this.unlockToolStripButton.Click += new System.EventHandler(this.unlockToolStripButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 381);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(886, 22);
            this.statusStrip1.TabIndex = 8;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 44);
            this.panel1.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.lbl_Date);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(768, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(118, 39);
            this.panel3.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "日期:";
            // 
            // lbl_Date
            // 
            this.lbl_Date.AutoSize = true;
            this.lbl_Date.Location = new System.Drawing.Point(50, 17);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(59, 12);
            this.lbl_Date.TabIndex = 8;
            this.lbl_Date.Text = "2007年3月";
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("SimSun", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(886, 39);
            this.label1.TabIndex = 1;
            this.label1.Text = "工资计算表";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblTip);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 39);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(886, 5);
            this.panel2.TabIndex = 0;
            // 
            // lblTip
            // 
            this.lblTip.Location = new System.Drawing.Point(12, 12);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(100, 13);
            this.lblTip.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 69);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.fpGrid);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeView1);
            this.splitContainer1.Size = new System.Drawing.Size(886, 312);
            this.splitContainer1.SplitterDistance = 697;
            this.splitContainer1.TabIndex = 13;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // fpGrid
            // 
            this.fpGrid.About = "3.0.2003.2005";
            this.fpGrid.AccessibleDescription = "fpGrid, Sheet1, Row 0, Column 0, ";
            this.fpGrid.BackColor = System.Drawing.SystemColors.Control;
            this.fpGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpGrid.Location = new System.Drawing.Point(0, 0);
            this.fpGrid.Name = "fpGrid";
            this.fpGrid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpGrid.Size = new System.Drawing.Size(697, 312);
            this.fpGrid.TabIndex = 12;
            tipAppearance1.BackColor = System.Drawing.SystemColors.Info;
            tipAppearance1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            tipAppearance1.ForeColor = System.Drawing.SystemColors.InfoText;
            this.fpGrid.TextTipAppearance = tipAppearance1;
            this.fpGrid.ActiveSheetIndex = -1;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(185, 312);
            this.treeView1.TabIndex = 13;
            // 
            // OthMonthToolStripButton
            // 
            this.OthMonthToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.OthMonthToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("OthMonthToolStripButton.Image")));
            this.OthMonthToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OthMonthToolStripButton.Name = "OthMonthToolStripButton";
            this.OthMonthToolStripButton.Size = new System.Drawing.Size(57, 22);
            this.OthMonthToolStripButton.Text = "其它月份";
            this.OthMonthToolStripButton.Click += new System.EventHandler(this.OthMonthToolStripButton_Click);
            // 
            // FrmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 403);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.cmdUpdate);
            this.Controls.Add(this.cmdDel);
            this.Controls.Add(this.cmdAdd);
            this.Name = "FrmReport";
            this.Text = "工资计算表";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmReport_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmReport_Paint);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }


}
