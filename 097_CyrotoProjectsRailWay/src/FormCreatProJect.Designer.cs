namespace Cyroto.Projects.RailWay
{
    partial class FormCreatProJect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject4 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject5 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPLANINVEST = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtMILEAGE = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtRoadName = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtZhuangHao = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.txtPRJNAME = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.cbUnit = new System.Windows.Forms.CheckBox();
            this.txtROADRANK = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtPLANINVEST.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMILEAGE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRoadName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZhuangHao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPRJNAME.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(356, 215);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(60, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "取消(&C)";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSubmit.Location = new System.Drawing.Point(290, 215);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(60, 23);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = "确定(&O)";
            this.btnSubmit.UseVisualStyleBackColor = false;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(288, 96);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(28, 16);
            this.label11.TabIndex = 45;
            this.label11.Text = "KM";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(20, 149);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 13);
            this.label9.TabIndex = 36;
            this.label9.Text = "总投资额(万元)：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(20, 122);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "公路等级：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(20, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 13);
            this.label5.TabIndex = 34;
            this.label5.Text = "总里程(KM)：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(20, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 33;
            this.label4.Text = "路线名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(20, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 32;
            this.label2.Text = "起讫桩号：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("SimSun", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(20, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "工程名称：";
            // 
            // txtPLANINVEST
            // 
            this.txtPLANINVEST.AutoREF = false;
            this.txtPLANINVEST.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtPLANINVEST.ColRefExpression = "";
            this.txtPLANINVEST.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "0";
            this.txtPLANINVEST.EditValue = valueObject1;
            this.txtPLANINVEST.InitGuid = true;
            this.txtPLANINVEST.Location = new System.Drawing.Point(142, 147);
            this.txtPLANINVEST.Name = "txtPLANINVEST";
            this.txtPLANINVEST.NotInitButtons = false;
            this.txtPLANINVEST.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtPLANINVEST.RowID = null;
            this.txtPLANINVEST.Size = new System.Drawing.Size(267, 19);
            this.txtPLANINVEST.SourceView = null;
            this.txtPLANINVEST.TabIndex = 5;
            this.txtPLANINVEST.TableNameAndColName = "BIZ_CDR_PRJITEM|PLANINVEST";
            this.txtPLANINVEST.ToolTip = "0";
            this.txtPLANINVEST.UpLevelCode = "";
            this.txtPLANINVEST.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtPLANINVEST.Value = "0";
            // 
            // txtMILEAGE
            // 
            this.txtMILEAGE.AutoREF = false;
            this.txtMILEAGE.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtMILEAGE.ColRefExpression = "";
            this.txtMILEAGE.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.txtMILEAGE.EditValue = valueObject2;
            this.txtMILEAGE.InitGuid = true;
            this.txtMILEAGE.Location = new System.Drawing.Point(142, 92);
            this.txtMILEAGE.Name = "txtMILEAGE";
            this.txtMILEAGE.NotInitButtons = false;
            this.txtMILEAGE.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtMILEAGE.RowID = null;
            this.txtMILEAGE.Size = new System.Drawing.Size(267, 19);
            this.txtMILEAGE.SourceView = null;
            this.txtMILEAGE.TabIndex = 3;
            this.txtMILEAGE.TableNameAndColName = "BIZ_CDR_PRJITEM|MILEAGE";
            this.txtMILEAGE.UpLevelCode = "";
            this.txtMILEAGE.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtMILEAGE.Value = "";
            // 
            // txtRoadName
            // 
            this.txtRoadName.AutoREF = false;
            this.txtRoadName.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtRoadName.ColRefExpression = "";
            this.txtRoadName.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.txtRoadName.EditValue = valueObject3;
            this.txtRoadName.InitGuid = true;
            this.txtRoadName.Location = new System.Drawing.Point(142, 65);
            this.txtRoadName.Name = "txtRoadName";
            this.txtRoadName.NotInitButtons = false;
            this.txtRoadName.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtRoadName.RowID = null;
            this.txtRoadName.Size = new System.Drawing.Size(267, 19);
            this.txtRoadName.SourceView = null;
            this.txtRoadName.TabIndex = 2;
            this.txtRoadName.TableNameAndColName = "BIZ_CDR_PRJITEM|ROADNAME";
            this.txtRoadName.UpLevelCode = "";
            this.txtRoadName.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtRoadName.Value = "";
            // 
            // txtZhuangHao
            // 
            this.txtZhuangHao.AutoREF = false;
            this.txtZhuangHao.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtZhuangHao.ColRefExpression = "";
            this.txtZhuangHao.DisplayText = "";
            valueObject4.DisplayText = "";
            valueObject4.EditValue = "K0+000 ~ K0+000";
            this.txtZhuangHao.EditValue = valueObject4;
            this.txtZhuangHao.InitGuid = true;
            this.txtZhuangHao.Location = new System.Drawing.Point(142, 38);
            this.txtZhuangHao.Name = "txtZhuangHao";
            this.txtZhuangHao.NotInitButtons = false;
            this.txtZhuangHao.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtZhuangHao.RowID = null;
            this.txtZhuangHao.Size = new System.Drawing.Size(267, 19);
            this.txtZhuangHao.SourceView = null;
            this.txtZhuangHao.TabIndex = 1;
            this.txtZhuangHao.TableNameAndColName = "BIZ_CDR_PRJITEM|ENDNUM";
            this.txtZhuangHao.ToolTip = "K0+000 ~ K0+000";
            this.txtZhuangHao.UpLevelCode = "";
            this.txtZhuangHao.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtZhuangHao.Value = "K0+000 ~ K0+000";
            // 
            // txtPRJNAME
            // 
            this.txtPRJNAME.AutoREF = false;
            this.txtPRJNAME.ColDispType = default(Cyroto.Client.ColTypesEnum);
            this.txtPRJNAME.ColRefExpression = "";
            this.txtPRJNAME.DisplayText = "";
            valueObject5.DisplayText = "";
            valueObject5.EditValue = "";
            this.txtPRJNAME.EditValue = valueObject5;
            this.txtPRJNAME.InitGuid = true;
            this.txtPRJNAME.Location = new System.Drawing.Point(142, 11);
            this.txtPRJNAME.Name = "txtPRJNAME";
            this.txtPRJNAME.NotInitButtons = false;
            this.txtPRJNAME.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.txtPRJNAME.RowID = null;
            this.txtPRJNAME.Size = new System.Drawing.Size(267, 19);
            this.txtPRJNAME.SourceView = null;
            this.txtPRJNAME.TabIndex = 0;
            this.txtPRJNAME.TableNameAndColName = "BIZ_CDR_PRJITEM|PRJNAME";
            this.txtPRJNAME.UpLevelCode = "";
            this.txtPRJNAME.ValidateType = default(Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum);
            this.txtPRJNAME.Value = "";
            // 
            // cbUnit
            // 
            this.cbUnit.AutoSize = true;
            this.cbUnit.Location = new System.Drawing.Point(142, 178);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new System.Drawing.Size(156, 16);
            this.cbUnit.TabIndex = 6;
            this.cbUnit.Text = "是否添加监理及施工单位";
            this.cbUnit.UseVisualStyleBackColor = true;
            // 
            // txtROADRANK
            // 
            this.txtROADRANK.FormattingEnabled = true;
            this.txtROADRANK.Location = new System.Drawing.Point(142, 119);
            this.txtROADRANK.Name = "txtROADRANK";
            this.txtROADRANK.Size = new System.Drawing.Size(267, 20);
            this.txtROADRANK.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtROADRANK);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbUnit);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtPLANINVEST);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtMILEAGE);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtRoadName);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.txtZhuangHao);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txtPRJNAME);
            this.groupBox1.Location = new System.Drawing.Point(7, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(424, 204);
            this.groupBox1.TabIndex = 59;
            this.groupBox1.TabStop = false;
            // 
            // FormCreatProJect
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(438, 244);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormCreatProJect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新建工程";
            this.Load += new System.EventHandler(this.FormCreatProJect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtPLANINVEST.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMILEAGE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRoadName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZhuangHao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPRJNAME.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtPRJNAME;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtZhuangHao;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtRoadName;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtMILEAGE;
        private Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor txtPLANINVEST;
        private System.Windows.Forms.CheckBox cbUnit;
        private System.Windows.Forms.ComboBox txtROADRANK;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
