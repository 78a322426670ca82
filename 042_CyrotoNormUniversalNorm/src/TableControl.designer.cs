namespace Cyroto.Norm.UniversalNorm
{
    partial class TableControl
    {
        public string OriginalFirstTblName
        {
            get { return _OriginalFirstTblName; }
            set { _OriginalFirstTblName = value; }
        }
        public string OriginalSecondTblName
        {
            get { return _OriginalSecondTblName; }
            set { _OriginalSecondTblName = value; }
        }  
        private string _OriginalFirstTblName = "";
        private string _OriginalSecondTblName = "";
       
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_DESCRIPTION = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_DEMOS = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.radioButton_NewTable = new System.Windows.Forms.RadioButton();
            this.radioButton_ExitTable = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonEdit_ExitTable = new IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_ViewType = new System.Windows.Forms.ComboBox();
            this.textBox_TableName = new Cyroto.Norm.UniversalNorm.Controls.TwoItem();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_ExitTable.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "编码(&C):";
            // 
            // textBox_DESCRIPTION
            // 
            this.textBox_DESCRIPTION.Location = new System.Drawing.Point(99, 42);
            this.textBox_DESCRIPTION.Name = "textBox_DESCRIPTION";
            this.textBox_DESCRIPTION.Size = new System.Drawing.Size(336, 21);
            this.textBox_DESCRIPTION.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "描述(&D):";
            // 
            // textBox_DEMOS
            // 
            this.textBox_DEMOS.Location = new System.Drawing.Point(99, 69);
            this.textBox_DEMOS.Multiline = true;
            this.textBox_DEMOS.Name = "textBox_DEMOS";
            this.textBox_DEMOS.Size = new System.Drawing.Size(336, 38);
            this.textBox_DEMOS.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "备注(&D):";
            // 
            // radioButton_NewTable
            // 
            this.radioButton_NewTable.AutoSize = true;
            this.radioButton_NewTable.Checked = true;
            this.radioButton_NewTable.Location = new System.Drawing.Point(100, 113);
            this.radioButton_NewTable.Name = "radioButton_NewTable";
            this.radioButton_NewTable.Size = new System.Drawing.Size(107, 16);
            this.radioButton_NewTable.TabIndex = 5;
            this.radioButton_NewTable.TabStop = true;
            this.radioButton_NewTable.Text = "自动产生新指标";
            this.radioButton_NewTable.UseVisualStyleBackColor = true;
            this.radioButton_NewTable.CheckedChanged += new System.EventHandler(this.radioButton_NewTable_CheckedChanged);
            // 
            // radioButton_ExitTable
            // 
            this.radioButton_ExitTable.AutoSize = true;
            this.radioButton_ExitTable.Location = new System.Drawing.Point(213, 113);
            this.radioButton_ExitTable.Name = "radioButton_ExitTable";
            this.radioButton_ExitTable.Size = new System.Drawing.Size(95, 16);
            this.radioButton_ExitTable.TabIndex = 7;
            this.radioButton_ExitTable.Text = "使用现有指标";
            this.radioButton_ExitTable.UseVisualStyleBackColor = true;
            this.radioButton_ExitTable.CheckedChanged += new System.EventHandler(this.radioButton_ExitTable_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 138);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "现有指标(&E):";
            // 
            // buttonEdit_ExitTable
            // 
            this.buttonEdit_ExitTable.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.buttonEdit_ExitTable.EditValue = valueObject1;
            this.buttonEdit_ExitTable.Location = new System.Drawing.Point(99, 134);
            this.buttonEdit_ExitTable.Name = "buttonEdit_ExitTable";
            this.buttonEdit_ExitTable.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo, "下拉选择"),
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Plus, "维护编辑")});
            this.buttonEdit_ExitTable.Properties.Enabled = false;
            this.buttonEdit_ExitTable.Size = new System.Drawing.Size(336, 21);
            this.buttonEdit_ExitTable.TabIndex = 21;
            this.buttonEdit_ExitTable.Value = "";
            this.buttonEdit_ExitTable.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.comboBox_Position_ButtonClick);
            this.buttonEdit_ExitTable.SelectedIndexChanged += new System.EventHandler(this.buttonEdit_ExitTable_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 22;
            this.label3.Text = "视图类型(&T):";
            // 
            // comboBox_ViewType
            // 
            this.comboBox_ViewType.FormattingEnabled = true;
            this.comboBox_ViewType.Items.AddRange(new object[] {
            "CELL",
            "GRID"});
            this.comboBox_ViewType.Location = new System.Drawing.Point(99, 161);
            this.comboBox_ViewType.Name = "comboBox_ViewType";
            this.comboBox_ViewType.Size = new System.Drawing.Size(336, 20);
            this.comboBox_ViewType.TabIndex = 23;
            this.comboBox_ViewType.Text = "CELL";
            // 
            // textBox_TableName
            // 
            this.textBox_TableName.FirstReadOnly = false;
            this.textBox_TableName.FirstValue = "";
            this.textBox_TableName.Location = new System.Drawing.Point(100, 14);
            this.textBox_TableName.Name = "textBox_TableName";
            this.textBox_TableName.SecondReadOnly = false;
            this.textBox_TableName.SecondValue = "";
            this.textBox_TableName.Size = new System.Drawing.Size(335, 22);
            this.textBox_TableName.TabIndex = 1;
            // 
            // TableControl
            // 
            this.Controls.Add(this.comboBox_ViewType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonEdit_ExitTable);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radioButton_ExitTable);
            this.Controls.Add(this.radioButton_NewTable);
            this.Controls.Add(this.textBox_TableName);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox_DEMOS);
            this.Controls.Add(this.textBox_DESCRIPTION);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "TableControl";
            this.Size = new System.Drawing.Size(447, 197);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit_ExitTable.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        public System.Windows.Forms.TextBox textBox_DESCRIPTION;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBox_DEMOS;
        private System.Windows.Forms.Label label6;
        public Cyroto.Norm.UniversalNorm.Controls.TwoItem textBox_TableName;
        public System.Windows.Forms.RadioButton radioButton_NewTable;
        public System.Windows.Forms.RadioButton radioButton_ExitTable;
        private System.Windows.Forms.Label label4;
        public IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit buttonEdit_ExitTable;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBox_ViewType;
    }
}
