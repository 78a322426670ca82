using System;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class FilterForm 
    {
        protected System.Windows.Forms.Panel panel_Container;
        protected System.Windows.Forms.Timer timer1;
        protected System.Windows.Forms.ComboBox comboBox_Conditions;
        protected System.Windows.Forms.CheckBox checkBox_Default;
        protected System.Windows.Forms.Button button_Save;
        protected System.Windows.Forms.Button button_Load;
        protected System.Windows.Forms.Button button_Delete;
        protected System.Windows.Forms.Panel panel_TopContainer;
        protected System.Windows.Forms.Panel panel_TableColumns;
        public System.Windows.Forms.Button button_Add;
        public System.Windows.Forms.ComboBox comboBox_Columns;
        protected System.Windows.Forms.GroupBox groupBox1;
        protected System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.Button button_OK;
        public System.Windows.Forms.Button button_Cancel;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        protected System.ComponentModel.IContainer components = null;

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
            this.panel_Container = new System.Windows.Forms.Panel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.comboBox_Conditions = new System.Windows.Forms.ComboBox();
            this.checkBox_Default = new System.Windows.Forms.CheckBox();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Load = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.panel_TopContainer = new System.Windows.Forms.Panel();
            this.panel_TableColumns = new System.Windows.Forms.Panel();
            this.button_Add = new System.Windows.Forms.Button();
            this.comboBox_Columns = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel_TopContainer.SuspendLayout();
            this.panel_TableColumns.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Container
            // 
            this.panel_Container.AutoScroll = true;
            this.panel_Container.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Container.Location = new System.Drawing.Point(0, 26);
            this.panel_Container.Name = "panel_Container";
            this.panel_Container.Size = new System.Drawing.Size(224, 183);
            this.panel_Container.TabIndex = 0;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_OK.Location = new System.Drawing.Point(12, 40);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(37, 20);
            this.button_OK.TabIndex = 8;
            this.button_OK.Text = "查询";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_Cancel.Location = new System.Drawing.Point(12, 15);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(37, 20);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "移除";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Visible = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // comboBox_Conditions
            // 
            this.comboBox_Conditions.FormattingEnabled = true;
            this.comboBox_Conditions.Location = new System.Drawing.Point(6, 16);
            this.comboBox_Conditions.Name = "comboBox_Conditions";
            this.comboBox_Conditions.Size = new System.Drawing.Size(125, 20);
            this.comboBox_Conditions.TabIndex = 9;
            this.comboBox_Conditions.SelectedIndexChanged += new System.EventHandler(this.comboBox_Conditions_SelectedIndexChanged);
            // 
            // checkBox_Default
            // 
            this.checkBox_Default.AutoSize = true;
            this.checkBox_Default.Location = new System.Drawing.Point(104, 44);
            this.checkBox_Default.Name = "checkBox_Default";
            this.checkBox_Default.Size = new System.Drawing.Size(48, 16);
            this.checkBox_Default.TabIndex = 10;
            this.checkBox_Default.Text = "默认";
            this.checkBox_Default.UseVisualStyleBackColor = true;
            this.checkBox_Default.CheckedChanged += new System.EventHandler(this.checkBox_Default_CheckedChanged);
            // 
            // button_Save
            // 
            this.button_Save.Location = new System.Drawing.Point(6, 40);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(37, 23);
            this.button_Save.TabIndex = 11;
            this.button_Save.Text = "保存";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_Load
            // 
            this.button_Load.Location = new System.Drawing.Point(132, 16);
            this.button_Load.Name = "button_Load";
            this.button_Load.Size = new System.Drawing.Size(20, 20);
            this.button_Load.TabIndex = 12;
            this.button_Load.Text = "↑";
            this.button_Load.UseVisualStyleBackColor = true;
            this.button_Load.Click += new System.EventHandler(this.button_Load_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.Location = new System.Drawing.Point(51, 40);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(37, 23);
            this.button_Delete.TabIndex = 13;
            this.button_Delete.Text = "删除";
            this.button_Delete.UseVisualStyleBackColor = true;
            this.button_Delete.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel_TopContainer
            // 
            this.panel_TopContainer.Controls.Add(this.panel_Container);
            this.panel_TopContainer.Controls.Add(this.panel_TableColumns);
            this.panel_TopContainer.Location = new System.Drawing.Point(4, 2);
            this.panel_TopContainer.Name = "panel_TopContainer";
            this.panel_TopContainer.Size = new System.Drawing.Size(224, 209);
            this.panel_TopContainer.TabIndex = 14;
            // 
            // panel_TableColumns
            // 
            this.panel_TableColumns.Controls.Add(this.button_Add);
            this.panel_TableColumns.Controls.Add(this.comboBox_Columns);
            this.panel_TableColumns.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_TableColumns.Location = new System.Drawing.Point(0, 0);
            this.panel_TableColumns.Name = "panel_TableColumns";
            this.panel_TableColumns.Size = new System.Drawing.Size(224, 26);
            this.panel_TableColumns.TabIndex = 1;
            // 
            // button_Add
            // 
            this.button_Add.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_Add.Location = new System.Drawing.Point(204, 3);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(20, 20);
            this.button_Add.TabIndex = 11;
            this.button_Add.Text = "↓";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // comboBox_Columns
            // 
            this.comboBox_Columns.FormattingEnabled = true;
            this.comboBox_Columns.Location = new System.Drawing.Point(0, 3);
            this.comboBox_Columns.Name = "comboBox_Columns";
            this.comboBox_Columns.Size = new System.Drawing.Size(198, 20);
            this.comboBox_Columns.TabIndex = 10;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox_Conditions);
            this.groupBox1.Controls.Add(this.button_Save);
            this.groupBox1.Controls.Add(this.button_Delete);
            this.groupBox1.Controls.Add(this.button_Load);
            this.groupBox1.Controls.Add(this.checkBox_Default);
            this.groupBox1.Location = new System.Drawing.Point(4, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(158, 68);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "条件元";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button_OK);
            this.groupBox2.Controls.Add(this.button_Cancel);
            this.groupBox2.Location = new System.Drawing.Point(168, 217);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(60, 67);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "查询";
            // 
            // FilterForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 287);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel_TopContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterForm";
            this.Text = "筛选窗口";
            this.VisibleChanged += new System.EventHandler(this.FilterForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterForm_FormClosing);
            this.panel_TopContainer.ResumeLayout(false);
            this.panel_TableColumns.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
