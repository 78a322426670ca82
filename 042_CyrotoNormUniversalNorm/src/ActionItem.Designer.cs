namespace Cyroto.Norm.UniversalNorm
{
    partial class ActionItem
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
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.comboBox_Type = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_ToolTip = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label_CommTypeTip = new System.Windows.Forms.Label();
            this.buttonEdit_Para = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.numericUpDown_ExcuteTimes = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Para.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ExcuteTimes)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBox_Type
            // 
            this.comboBox_Type.FormattingEnabled = true;
            this.comboBox_Type.Location = new System.Drawing.Point(101, 12);
            this.comboBox_Type.Name = "comboBox_Type";
            this.comboBox_Type.Size = new System.Drawing.Size(370, 20);
            this.comboBox_Type.TabIndex = 20;
            this.comboBox_Type.SelectedIndexChanged += new System.EventHandler(this.comboBox_Type_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 19;
            this.label7.Text = "动作类型(&T):";
            // 
            // textBox_ToolTip
            // 
            this.textBox_ToolTip.Location = new System.Drawing.Point(101, 38);
            this.textBox_ToolTip.Name = "textBox_ToolTip";
            this.textBox_ToolTip.Size = new System.Drawing.Size(370, 21);
            this.textBox_ToolTip.TabIndex = 22;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 41);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(77, 12);
            this.label25.TabIndex = 21;
            this.label25.Text = "动作描述(&D):";
            // 
            // label_CommTypeTip
            // 
            this.label_CommTypeTip.AutoSize = true;
            this.label_CommTypeTip.Location = new System.Drawing.Point(99, 187);
            this.label_CommTypeTip.Name = "label_CommTypeTip";
            this.label_CommTypeTip.Size = new System.Drawing.Size(0, 12);
            this.label_CommTypeTip.TabIndex = 24;
            // 
            // buttonEdit_Para
            // 
            this.buttonEdit_Para.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_Para.EditValue = valueObject1;
            this.buttonEdit_Para.Location = new System.Drawing.Point(101, 92);
            this.buttonEdit_Para.Name = "buttonEdit_Para";
            this.buttonEdit_Para.Properties.AutoHeight = false;
            this.buttonEdit_Para.Properties.Enabled = false;
            this.buttonEdit_Para.Properties.ReadOnly = true;
            this.buttonEdit_Para.Properties.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((IS.VELVETO.WinUI.DataExpress.Common.StyleOptions)(833)), true, true, false, IS.VELVETO.WinUI.DataExpress.Common.HorzAlignment.Default, IS.VELVETO.WinUI.DataExpress.Common.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
            this.buttonEdit_Para.Size = new System.Drawing.Size(370, 80);
            this.buttonEdit_Para.TabIndex = 25;
            this.buttonEdit_Para.Value = "";
            this.buttonEdit_Para.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit_Para_ButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "动作参数(&P):";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(315, 216);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 28;
            this.button_OK.Text = "确定(&O)"; 
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(396, 216);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 27;
            this.button_Cancel.Text = "取消(&C)"; 
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // numericUpDown_ExcuteTimes
            // 
            this.numericUpDown_ExcuteTimes.Enabled = false;
            this.numericUpDown_ExcuteTimes.Location = new System.Drawing.Point(101, 65);
            this.numericUpDown_ExcuteTimes.Name = "numericUpDown_ExcuteTimes";
            this.numericUpDown_ExcuteTimes.Size = new System.Drawing.Size(370, 21);
            this.numericUpDown_ExcuteTimes.TabIndex = 29;
            this.numericUpDown_ExcuteTimes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "执行次数(&N):";
            // 
            // ActionItem
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(483, 251);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDown_ExcuteTimes);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonEdit_Para);
            this.Controls.Add(this.label_CommTypeTip);
            this.Controls.Add(this.textBox_ToolTip);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.comboBox_Type);
            this.Controls.Add(this.label7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "动作设计";
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_Para.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ExcuteTimes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox comboBox_Type;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox textBox_ToolTip;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label_CommTypeTip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit_Para;
        public System.Windows.Forms.NumericUpDown numericUpDown_ExcuteTimes;
        private System.Windows.Forms.Label label2;
    }
}
