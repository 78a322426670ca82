namespace Cyroto.Projects.Clients
{
    partial class ChartAsk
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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_ChartType = new System.Windows.Forms.ComboBox();
            this.dateTimePicker_EndTime = new System.Windows.Forms.DateTimePicker();
            this.label_end = new System.Windows.Forms.Label();
            this.radioButton_ByPlan = new System.Windows.Forms.RadioButton();
            this.radioButton_ByPct = new System.Windows.Forms.RadioButton();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_start = new System.Windows.Forms.Label();
            this.dateTimePicker_StartTime = new System.Windows.Forms.DateTimePicker();
            this.button1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "图表类型(&T):";
            // 
            // comboBox_ChartType
            // 
            this.comboBox_ChartType.FormattingEnabled = true;
            this.comboBox_ChartType.Location = new System.Drawing.Point(105, 15);
            this.comboBox_ChartType.Name = "comboBox_ChartType";
            this.comboBox_ChartType.Size = new System.Drawing.Size(305, 20);
            this.comboBox_ChartType.TabIndex = 1;
            this.comboBox_ChartType.SelectedIndexChanged += new System.EventHandler(this.comboBox_ChartType_SelectedIndexChanged);
            // 
            // dateTimePicker_EndTime
            // 
            this.dateTimePicker_EndTime.Location = new System.Drawing.Point(105, 68);
            this.dateTimePicker_EndTime.Name = "dateTimePicker_EndTime";
            this.dateTimePicker_EndTime.Size = new System.Drawing.Size(305, 21);
            this.dateTimePicker_EndTime.TabIndex = 5;
            // 
            // label_end
            // 
            this.label_end.AutoSize = true;
            this.label_end.Location = new System.Drawing.Point(22, 72);
            this.label_end.Name = "label_end";
            this.label_end.Size = new System.Drawing.Size(77, 12);
            this.label_end.TabIndex = 4;
            this.label_end.Text = "截止日期(&E):";
            this.label_end.Click += new System.EventHandler(this.label3_Click);
            // 
            // radioButton_ByPlan
            // 
            this.radioButton_ByPlan.AutoSize = true;
            this.radioButton_ByPlan.Location = new System.Drawing.Point(105, 106);
            this.radioButton_ByPlan.Name = "radioButton_ByPlan";
            this.radioButton_ByPlan.Size = new System.Drawing.Size(83, 16);
            this.radioButton_ByPlan.TabIndex = 6;
            this.radioButton_ByPlan.TabStop = true;
            this.radioButton_ByPlan.Text = "按计划分组";
            this.radioButton_ByPlan.UseVisualStyleBackColor = true;
            this.radioButton_ByPlan.Visible = false;
            // 
            // radioButton_ByPct
            // 
            this.radioButton_ByPct.AutoSize = true;
            this.radioButton_ByPct.Location = new System.Drawing.Point(203, 106);
            this.radioButton_ByPct.Name = "radioButton_ByPct";
            this.radioButton_ByPct.Size = new System.Drawing.Size(83, 16);
            this.radioButton_ByPct.TabIndex = 7;
            this.radioButton_ByPct.TabStop = true;
            this.radioButton_ByPct.Text = "按合同分组";
            this.radioButton_ByPct.UseVisualStyleBackColor = true;
            this.radioButton_ByPct.Visible = false;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(254, 145);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 8;
            this.button_OK.Text = "确定(&O)";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(335, 145);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 9;
            this.button_Cancel.Text = "取消(&C)";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label_start
            // 
            this.label_start.AutoSize = true;
            this.label_start.Location = new System.Drawing.Point(22, 45);
            this.label_start.Name = "label_start";
            this.label_start.Size = new System.Drawing.Size(77, 12);
            this.label_start.TabIndex = 2;
            this.label_start.Text = "开始日期(&S):";
            // 
            // dateTimePicker_StartTime
            // 
            this.dateTimePicker_StartTime.Location = new System.Drawing.Point(105, 41);
            this.dateTimePicker_StartTime.Name = "dateTimePicker_StartTime";
            this.dateTimePicker_StartTime.Size = new System.Drawing.Size(305, 21);
            this.dateTimePicker_StartTime.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 145);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "下载(&D)";
            this.toolTip1.SetToolTip(this.button1, "点击此按钮下载您所需的图表模板，如果您在“图表类型”下拉框中找不到图表时，请点击此按钮。\r\n");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // ChartAsk
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(422, 180);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.radioButton_ByPct);
            this.Controls.Add(this.radioButton_ByPlan);
            this.Controls.Add(this.dateTimePicker_EndTime);
            this.Controls.Add(this.label_end);
            this.Controls.Add(this.dateTimePicker_StartTime);
            this.Controls.Add(this.label_start);
            this.Controls.Add(this.comboBox_ChartType);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartAsk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图标对话框";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label_end;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        public System.Windows.Forms.ComboBox comboBox_ChartType;
        public System.Windows.Forms.DateTimePicker dateTimePicker_EndTime;
        public System.Windows.Forms.RadioButton radioButton_ByPlan;
        public System.Windows.Forms.RadioButton radioButton_ByPct;
        private System.Windows.Forms.Label label_start;
        public System.Windows.Forms.DateTimePicker dateTimePicker_StartTime;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
