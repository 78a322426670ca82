namespace Cyroto.Client.Doc.ThreeTreeAccredit
{
    partial class FormThreeTreAcctedit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView TreeUse;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tb_PrjSort;
        private System.Windows.Forms.TabPage tb_Mode;
        private System.Windows.Forms.TabPage tb_Sheet;
        private System.Windows.Forms.TreeView TreePrjSort;
        private System.Windows.Forms.TreeView TreeMode; 
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.TreeView TreeSheet;
        private System.Windows.Forms.Button btn_AllUnSel;
        private System.Windows.Forms.Button btn_AllSel;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TreeUse = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tb_PrjSort = new System.Windows.Forms.TabPage();
            this.TreePrjSort = new System.Windows.Forms.TreeView();
            this.tb_Mode = new System.Windows.Forms.TabPage();
            this.TreeMode = new System.Windows.Forms.TreeView();
            this.tb_Sheet = new System.Windows.Forms.TabPage();
            this.TreeSheet = new System.Windows.Forms.TreeView();
            this.btn_AllSel = new System.Windows.Forms.Button();
            this.btn_AllUnSel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tb_PrjSort.SuspendLayout();
            this.tb_Mode.SuspendLayout();
            this.tb_Sheet.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(698, 454);
            this.panel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TreeUse);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.tabControl);
            this.splitContainer1.Size = new System.Drawing.Size(698, 454);
            this.splitContainer1.SplitterDistance = 201;
            this.splitContainer1.TabIndex = 0;
            // 
            // TreeUse
            // 
            this.TreeUse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeUse.FullRowSelect = true;
            this.TreeUse.HideSelection = false;
            this.TreeUse.Location = new System.Drawing.Point(0, 0);
            this.TreeUse.Name = "TreeUse";
            this.TreeUse.Size = new System.Drawing.Size(201, 454);
            this.TreeUse.TabIndex = 0;
            this.TreeUse.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeUse_AfterSelect);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_AllUnSel);
            this.panel2.Controls.Add(this.btn_AllSel);
            this.panel2.Controls.Add(this.btn_Cancel);
            this.panel2.Controls.Add(this.btn_Save);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 421);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(493, 33);
            this.panel2.TabIndex = 1;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.Location = new System.Drawing.Point(406, 0);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(55, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Save.Location = new System.Drawing.Point(343, 0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(57, 23);
            this.btn_Save.TabIndex = 0;
            this.btn_Save.Text = "保存(&S)";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // tabControl
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tb_PrjSort);
            this.tabControl.Controls.Add(this.tb_Mode);
            this.tabControl.Controls.Add(this.tb_Sheet);
            this.tabControl.Location = new System.Drawing.Point(2, 4);
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(493, 413);
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 0;
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            // 
            // tb_PrjSort
            // 
            this.tb_PrjSort.Controls.Add(this.TreePrjSort);
            this.tb_PrjSort.Location = new System.Drawing.Point(4, 4);
            this.tb_PrjSort.Name = "tb_PrjSort";
            this.tb_PrjSort.Padding = new System.Windows.Forms.Padding(3);
            this.tb_PrjSort.Size = new System.Drawing.Size(383, 351);
            this.tb_PrjSort.TabIndex = 0;
            this.tb_PrjSort.Text = "分部分项";
            this.tb_PrjSort.UseVisualStyleBackColor = true;
            // 
            // TreePrjSort
            // 
            this.TreePrjSort.CheckBoxes = true;
            this.TreePrjSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreePrjSort.FullRowSelect = true;
            this.TreePrjSort.HideSelection = false;
            this.TreePrjSort.Location = new System.Drawing.Point(3, 3);
            this.TreePrjSort.Name = "TreePrjSort";
            this.TreePrjSort.Size = new System.Drawing.Size(377, 345);
            this.TreePrjSort.TabIndex = 1;
            // 
            // tb_Mode
            // 
            this.tb_Mode.Controls.Add(this.TreeMode);
            this.tb_Mode.Location = new System.Drawing.Point(4, 4);
            this.tb_Mode.Name = "tb_Mode";
            this.tb_Mode.Padding = new System.Windows.Forms.Padding(3);
            this.tb_Mode.Size = new System.Drawing.Size(485, 388);
            this.tb_Mode.TabIndex = 1;
            this.tb_Mode.Text = "模板树";
            this.tb_Mode.UseVisualStyleBackColor = true;
            // 
            // TreeMode
            // 
            this.TreeMode.CheckBoxes = true;
            this.TreeMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeMode.FullRowSelect = true;
            this.TreeMode.HideSelection = false;
            this.TreeMode.Location = new System.Drawing.Point(3, 3);
            this.TreeMode.Name = "TreeMode";
            this.TreeMode.Size = new System.Drawing.Size(479, 382);
            this.TreeMode.TabIndex = 1;
            // 
            // tb_Sheet
            // 
            this.tb_Sheet.Controls.Add(this.TreeSheet);
            this.tb_Sheet.Location = new System.Drawing.Point(4, 4);
            this.tb_Sheet.Name = "tb_Sheet";
            this.tb_Sheet.Size = new System.Drawing.Size(383, 351);
            this.tb_Sheet.TabIndex = 2;
            this.tb_Sheet.Text = "表单树";
            this.tb_Sheet.UseVisualStyleBackColor = true;
            // 
            // TreeSheet
            // 
            this.TreeSheet.CheckBoxes = true;
            this.TreeSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeSheet.FullRowSelect = true;
            this.TreeSheet.HideSelection = false;
            this.TreeSheet.Location = new System.Drawing.Point(0, 0);
            this.TreeSheet.Name = "TreeSheet";
            this.TreeSheet.Size = new System.Drawing.Size(383, 351);
            this.TreeSheet.TabIndex = 1;
            // 
            // btn_AllSel
            // 
            this.btn_AllSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AllSel.Location = new System.Drawing.Point(217, 0);
            this.btn_AllSel.Name = "btn_AllSel";
            this.btn_AllSel.Size = new System.Drawing.Size(57, 23);
            this.btn_AllSel.TabIndex = 2;
            this.btn_AllSel.Text = "全选(&A)";
            this.btn_AllSel.UseVisualStyleBackColor = true;
            this.btn_AllSel.Click += new System.EventHandler(this.btn_AllSel_Click);
            // 
            // btn_AllUnSel
            // 
            this.btn_AllUnSel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AllUnSel.Location = new System.Drawing.Point(280, 0);
            this.btn_AllUnSel.Name = "btn_AllUnSel";
            this.btn_AllUnSel.Size = new System.Drawing.Size(57, 23);
            this.btn_AllUnSel.TabIndex = 3;
            this.btn_AllUnSel.Text = "反选(&U)";
            this.btn_AllUnSel.UseVisualStyleBackColor = true;
            this.btn_AllUnSel.Click += new System.EventHandler(this.btn_AllUnSel_Click);
            // 
            // FormThreeTreAcctedit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 454);
            this.Controls.Add(this.panel1);
            this.GUID = "DCC25678-0306-4612-8F21-0B6209E63BBA";
            this.Name = "FormThreeTreAcctedit";
            this.Text = "三树功能授权";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormThreeTreAcctedit_Load);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tb_PrjSort.ResumeLayout(false);
            this.tb_Mode.ResumeLayout(false);
            this.tb_Sheet.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
