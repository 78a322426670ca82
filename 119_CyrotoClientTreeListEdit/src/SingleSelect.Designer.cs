namespace Cyroto.Client.BizUI.TreeListEdit
{
    partial class SingleSelect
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject4 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.bizCommonButtonEditor1 = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
            this.toolTipController1 = new IS.VELVETO.WinUI.DataExpress.Common.ToolTipController();
            this.comboBoxEdit2 = new IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit();
            this.comboBoxEdit1 = new IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit();
            this.buttonEdit1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bizCommonButtonEditor1
            // 
            this.bizCommonButtonEditor1.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.bizCommonButtonEditor1.EditValue = valueObject1;
            this.bizCommonButtonEditor1.InitGuid = false;
            this.bizCommonButtonEditor1.Location = new System.Drawing.Point(352, 3);
            this.bizCommonButtonEditor1.Name = "bizCommonButtonEditor1";
            this.bizCommonButtonEditor1.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.bizCommonButtonEditor1.Size = new System.Drawing.Size(183, 19);
            this.bizCommonButtonEditor1.StyleController = this.styleController1;
            this.bizCommonButtonEditor1.TabIndex = 11;
            this.bizCommonButtonEditor1.TableNameAndColName = "";
            this.bizCommonButtonEditor1.ToolTip = "请输入查询条件";
            this.bizCommonButtonEditor1.ToolTipController = this.toolTipController1;
            this.bizCommonButtonEditor1.UpLevelCode = "";
            this.bizCommonButtonEditor1.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.没有格式限制;
            this.bizCommonButtonEditor1.Value = "";
            this.bizCommonButtonEditor1.TextChanged += new System.EventHandler(this.bizCommonButtonEditor1_TextChanged);
            // 
            // styleController1
            // 
            this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.NoBorder;
            this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.NoBorder;
            this.styleController1.PopupBorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.PopupBorderStyles.UltraFlat;
            // 
            // toolTipController1
            // 
            this.toolTipController1.Rounded = true;
            this.toolTipController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ToolTip style");
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.comboBoxEdit2.EditValue = valueObject2;
            this.comboBoxEdit2.Location = new System.Drawing.Point(552, 3);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] {
            "",
            "并且",
            "或者"});
            this.comboBoxEdit2.Size = new System.Drawing.Size(75, 19);
            this.comboBoxEdit2.StyleController = this.styleController1;
            this.comboBoxEdit2.TabIndex = 10;
            this.comboBoxEdit2.ToolTip = "选择查询关键字";
            this.comboBoxEdit2.ToolTipController = this.toolTipController1;
            this.comboBoxEdit2.Value = "";
            this.comboBoxEdit2.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit2_SelectedIndexChanged);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.comboBoxEdit1.EditValue = valueObject3;
            this.comboBoxEdit1.Location = new System.Drawing.Point(247, 2);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton(IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "等于",
            "大于",
            "小于",
            "大于等于",
            "小于等于",
            "不等于",
            "左匹配",
            "右匹配",
            "任意匹配",
            "空",
            "非空"});
            this.comboBoxEdit1.Size = new System.Drawing.Size(91, 19);
            this.comboBoxEdit1.StyleController = this.styleController1;
            this.comboBoxEdit1.TabIndex = 9;
            this.comboBoxEdit1.ToolTip = "请选择查询条件";
            this.comboBoxEdit1.ToolTipController = this.toolTipController1;
            this.comboBoxEdit1.Value = "";
            this.comboBoxEdit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.DisplayText = "";
            valueObject4.DisplayText = "";
            valueObject4.EditValue = "";
            this.buttonEdit1.EditValue = valueObject4;
            this.buttonEdit1.Location = new System.Drawing.Point(3, 3);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.buttonEdit1.Size = new System.Drawing.Size(232, 19);
            this.buttonEdit1.StyleController = this.styleController1;
            this.buttonEdit1.TabIndex = 8;
            this.buttonEdit1.ToolTip = "请选择查询字段";
            this.buttonEdit1.ToolTipController = this.toolTipController1;
            this.buttonEdit1.Value = "";
            this.buttonEdit1.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            this.buttonEdit1.TextChanged += new System.EventHandler(this.buttonEdit1_TextChanged);
            // 
            // SingleSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bizCommonButtonEditor1);
            this.Controls.Add(this.comboBoxEdit2);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.buttonEdit1);
            this.Name = "SingleSelect";
            this.Size = new System.Drawing.Size(647, 24);
            ((System.ComponentModel.ISupportInitialize)(this.bizCommonButtonEditor1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        public IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit buttonEdit1;
        public IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit comboBoxEdit1;
        public IS.VELVETO.WinUI.DataExpress.Editors.ComboBoxEdit comboBoxEdit2;
        private IS.VELVETO.WinUI.DataExpress.Editors.StyleController styleController1;
        private IS.VELVETO.WinUI.DataExpress.Common.ToolTipController toolTipController1;
        public BizCommonButtonEditor bizCommonButtonEditor1;
    }
}
