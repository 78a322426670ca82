namespace Cyroto.Norm.UniversalNorm 
{
    partial class Commands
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
            this.components = new System.ComponentModel.Container();
            this.label_Num = new System.Windows.Forms.Label();
            this.listView_List = new System.Windows.Forms.ListView();
            this.columnHeader_Name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Type = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Level = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip_Edit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.增加AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.信息VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_GoDown = new System.Windows.Forms.Button();
            this.button_GoUpper = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.contextMenuStrip_Edit.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Num
            // 
            this.label_Num.AutoSize = true;
            this.label_Num.Location = new System.Drawing.Point(83, 9);
            this.label_Num.Name = "label_Num";
            this.label_Num.Size = new System.Drawing.Size(0, 12);
            this.label_Num.TabIndex = 1;
            // 
            // listView_List
            // 
            this.listView_List.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_List.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Name,
            this.columnHeader_Type,
            this.columnHeader_Level});
            this.listView_List.ContextMenuStrip = this.contextMenuStrip_Edit;
            this.listView_List.FullRowSelect = true;
            this.listView_List.HideSelection = false;
            this.listView_List.Location = new System.Drawing.Point(6, 20);
            this.listView_List.Name = "listView_List";
            this.listView_List.ShowItemToolTips = true;
            this.listView_List.Size = new System.Drawing.Size(562, 260);
            this.listView_List.TabIndex = 2;
            this.listView_List.UseCompatibleStateImageBehavior = false;
            this.listView_List.View = System.Windows.Forms.View.Details;
            this.listView_List.DoubleClick += new System.EventHandler(this.listView_List_DoubleClick);
            // 
            // columnHeader_Name
            // 
            this.columnHeader_Name.Text = "名称";
            this.columnHeader_Name.Width = 266;
            // 
            // columnHeader_Type
            // 
            this.columnHeader_Type.Text = "类型";
            this.columnHeader_Type.Width = 132;
            // 
            // columnHeader_Level
            // 
            this.columnHeader_Level.Text = "优先级";
            this.columnHeader_Level.Width = 81;
            // 
            // contextMenuStrip_Edit
            // 
            this.contextMenuStrip_Edit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.增加AToolStripMenuItem,
            this.修改MToolStripMenuItem,
            this.删除DToolStripMenuItem,
            this.toolStripMenuItem1,
            this.信息VToolStripMenuItem});
            this.contextMenuStrip_Edit.Name = "contextMenuStrip_Edit";
            this.contextMenuStrip_Edit.Size = new System.Drawing.Size(126, 98);
            this.contextMenuStrip_Edit.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip_Edit_ItemClicked);
            // 
            // 增加AToolStripMenuItem
            // 
            this.增加AToolStripMenuItem.Name = "增加AToolStripMenuItem";
            this.增加AToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.增加AToolStripMenuItem.Tag = "@ADD";
            this.增加AToolStripMenuItem.Text = "增加(&A)";
            // 
            // 修改MToolStripMenuItem
            // 
            this.修改MToolStripMenuItem.Name = "修改MToolStripMenuItem";
            this.修改MToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.修改MToolStripMenuItem.Tag = "@MODI";
            this.修改MToolStripMenuItem.Text = "修改(&M)";
            // 
            // 删除DToolStripMenuItem
            // 
            this.删除DToolStripMenuItem.Name = "删除DToolStripMenuItem";
            this.删除DToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.删除DToolStripMenuItem.Tag = "@DEL";
            this.删除DToolStripMenuItem.Text = "删除(&D)";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(122, 6);
            // 
            // 信息VToolStripMenuItem
            // 
            this.信息VToolStripMenuItem.Name = "信息VToolStripMenuItem";
            this.信息VToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.信息VToolStripMenuItem.Tag = "@INFO";
            this.信息VToolStripMenuItem.Text = "信息(&V)";
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(543, 311);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(462, 311);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 11;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_GoDown
            // 
            this.button_GoDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoDown.Location = new System.Drawing.Point(574, 185);
            this.button_GoDown.Name = "button_GoDown";
            this.button_GoDown.Size = new System.Drawing.Size(24, 64);
            this.button_GoDown.TabIndex = 13;
            this.button_GoDown.Text = "向下 ▽";
            this.button_GoDown.UseVisualStyleBackColor = true;
            // 
            // button_GoUpper
            // 
            this.button_GoUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_GoUpper.Location = new System.Drawing.Point(574, 94);
            this.button_GoUpper.Name = "button_GoUpper";
            this.button_GoUpper.Size = new System.Drawing.Size(24, 64);
            this.button_GoUpper.TabIndex = 12;
            this.button_GoUpper.Text = "△ 向上";
            this.button_GoUpper.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView_List);
            this.groupBox1.Controls.Add(this.button_GoDown);
            this.groupBox1.Controls.Add(this.button_GoUpper);
            this.groupBox1.Location = new System.Drawing.Point(14, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(604, 286);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "命令列表（右键菜单：增、删、改命令）：";
            // 
            // Commands
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(630, 346);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.label_Num);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Commands";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "命令管理";
            this.Load += new System.EventHandler(this.Commands_Load);
            this.contextMenuStrip_Edit.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Data.DataSet _MarkSet = null;
        
        private System.Collections.Generic.List<string> _Tables = null;
        private System.Windows.Forms.Label label_Num;
        private System.Windows.Forms.ColumnHeader columnHeader_Name;
        private System.Windows.Forms.ColumnHeader columnHeader_Type;
        private System.Windows.Forms.ColumnHeader columnHeader_Level;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        public System.Windows.Forms.ListView listView_List;
        private System.Windows.Forms.Button button_GoDown;
        private System.Windows.Forms.Button button_GoUpper;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Edit;
        private System.Windows.Forms.ToolStripMenuItem 增加AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改MToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除DToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 信息VToolStripMenuItem;

        public System.Data.DataSet MarkSet
        {
            get { return _MarkSet; }
            set { _MarkSet = value; }
        }

        public System.Collections.Generic.List<string> Tables
        {
            get { return _Tables; }
            set { _Tables = value; }
        }

    }
}
