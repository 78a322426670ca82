namespace Cyroto.Projects.RailWay
{
    partial class FormSelectPersonnel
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
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject1 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject3 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject4 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tb_Age = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_Qualifications = new System.Windows.Forms.ComboBox();
            this.tb_Duty = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cb_Title = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cb_Gender = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnEditor_Sort = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnEditor_Subsct = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnEditor_Dep = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.btnEditor_Prj = new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Sort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Subsct.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Dep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Prj.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tb_Age);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.cb_Qualifications);
            this.groupBox1.Controls.Add(this.tb_Duty);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tb_Name);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cb_Title);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cb_Gender);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btnEditor_Sort);
            this.groupBox1.Controls.Add(this.btnEditor_Subsct);
            this.groupBox1.Controls.Add(this.btnEditor_Dep);
            this.groupBox1.Controls.Add(this.btnEditor_Prj);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(6, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(401, 259);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tb_Age
            // 
            this.tb_Age.Location = new System.Drawing.Point(104, 221);
            this.tb_Age.Name = "tb_Age";
            this.tb_Age.Size = new System.Drawing.Size(111, 21);
            this.tb_Age.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(53, 157);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 14;
            this.label10.Text = "姓名";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(221, 227);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "学历";
            // 
            // cb_Qualifications
            // 
            this.cb_Qualifications.FormattingEnabled = true;
            this.cb_Qualifications.Items.AddRange(new object[] {
            "",
            "博士研究生",
            "硕士研究生",
            "大学本科",
            "大学专科",
            "中专（中技）",
            "高职",
            "高中",
            "初中",
            "其它"});
            this.cb_Qualifications.Location = new System.Drawing.Point(264, 224);
            this.cb_Qualifications.Name = "cb_Qualifications";
            this.cb_Qualifications.Size = new System.Drawing.Size(111, 20);
            this.cb_Qualifications.TabIndex = 9;
            // 
            // tb_Duty
            // 
            this.tb_Duty.Location = new System.Drawing.Point(104, 188);
            this.tb_Duty.Name = "tb_Duty";
            this.tb_Duty.Size = new System.Drawing.Size(111, 21);
            this.tb_Duty.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(53, 194);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 10;
            this.label8.Text = "职务";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(104, 151);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(111, 21);
            this.tb_Name.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(221, 157);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "职称";
            // 
            // cb_Title
            // 
            this.cb_Title.FormattingEnabled = true;
            this.cb_Title.Items.AddRange(new object[] {
            "",
            "高级",
            "中级",
            "初级",
            "其它"});
            this.cb_Title.Location = new System.Drawing.Point(264, 152);
            this.cb_Title.Name = "cb_Title";
            this.cb_Title.Size = new System.Drawing.Size(111, 20);
            this.cb_Title.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(53, 227);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "年龄";
            // 
            // cb_Gender
            // 
            this.cb_Gender.FormattingEnabled = true;
            this.cb_Gender.Items.AddRange(new object[] {
            "",
            "女",
            "男",
            "其它"});
            this.cb_Gender.Location = new System.Drawing.Point(264, 189);
            this.cb_Gender.Name = "cb_Gender";
            this.cb_Gender.Size = new System.Drawing.Size(111, 20);
            this.cb_Gender.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(221, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "性别";
            // 
            // btnEditor_Sort
            // 
            this.btnEditor_Sort.AutoREF = false;
            this.btnEditor_Sort.ColDispType = Cyroto.Client.ColTypesEnum.ColRelationc;
            this.btnEditor_Sort.ColRefExpression = "";
            this.btnEditor_Sort.DisplayText = "";
            valueObject1.DisplayText = "";
            valueObject1.EditValue = "";
            this.btnEditor_Sort.EditValue = valueObject1;
            this.btnEditor_Sort.InitGuid = true;
            this.btnEditor_Sort.Location = new System.Drawing.Point(104, 117);
            this.btnEditor_Sort.Name = "btnEditor_Sort";
            this.btnEditor_Sort.NotInitButtons = false;
            this.btnEditor_Sort.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Sort.Properties.ReadOnly = true;
            this.btnEditor_Sort.RowID = null;
            this.btnEditor_Sort.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Sort.SourceView = null;
            this.btnEditor_Sort.TabIndex = 3;
            this.btnEditor_Sort.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";
            this.btnEditor_Sort.TabStop = false;
            this.btnEditor_Sort.UpLevelCode = "";
            this.btnEditor_Sort.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Sort.Value = "";
            this.btnEditor_Sort.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Sort_ButtonClicked);
            // 
            // btnEditor_Subsct
            // 
            this.btnEditor_Subsct.AutoREF = false;
            this.btnEditor_Subsct.ColDispType = Cyroto.Client.ColTypesEnum.ColRelationc;
            this.btnEditor_Subsct.ColRefExpression = "";
            this.btnEditor_Subsct.DisplayText = "";
            valueObject2.DisplayText = "";
            valueObject2.EditValue = "";
            this.btnEditor_Subsct.EditValue = valueObject2;
            this.btnEditor_Subsct.InitGuid = true;
            this.btnEditor_Subsct.Location = new System.Drawing.Point(104, 84);
            this.btnEditor_Subsct.Name = "btnEditor_Subsct";
            this.btnEditor_Subsct.NotInitButtons = false;
            this.btnEditor_Subsct.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Subsct.Properties.ReadOnly = true;
            this.btnEditor_Subsct.RowID = null;
            this.btnEditor_Subsct.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Subsct.SourceView = null;
            this.btnEditor_Subsct.TabIndex = 2;
            this.btnEditor_Subsct.TableNameAndColName = "BIZ_CDR_PRJDATA|CTNUM";
            this.btnEditor_Subsct.UpLevelCode = "";
            this.btnEditor_Subsct.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Subsct.Value = "";
            this.btnEditor_Subsct.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Subsct_ButtonClicked);
            // 
            // btnEditor_Dep
            // 
            this.btnEditor_Dep.AutoREF = false;
            this.btnEditor_Dep.ColDispType = Cyroto.Client.ColTypesEnum.ColRelationc;
            this.btnEditor_Dep.ColRefExpression = "";
            this.btnEditor_Dep.DisplayText = "";
            valueObject3.DisplayText = "";
            valueObject3.EditValue = "";
            this.btnEditor_Dep.EditValue = valueObject3;
            this.btnEditor_Dep.InitGuid = true;
            this.btnEditor_Dep.Location = new System.Drawing.Point(104, 51);
            this.btnEditor_Dep.Name = "btnEditor_Dep";
            this.btnEditor_Dep.NotInitButtons = false;
            this.btnEditor_Dep.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Dep.Properties.ReadOnly = true;
            this.btnEditor_Dep.RowID = null;
            this.btnEditor_Dep.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Dep.SourceView = null;
            this.btnEditor_Dep.TabIndex = 1;
            this.btnEditor_Dep.TableNameAndColName = "BIZ_CDR_PRJDATA|OFDEP";
            this.btnEditor_Dep.UpLevelCode = "";
            this.btnEditor_Dep.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Dep.Value = "";
            this.btnEditor_Dep.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Dep_ButtonClicked);
            // 
            // btnEditor_Prj
            // 
            this.btnEditor_Prj.AutoREF = false;
            this.btnEditor_Prj.ColDispType = Cyroto.Client.ColTypesEnum.ColRelationc;
            this.btnEditor_Prj.ColRefExpression = "";
            this.btnEditor_Prj.DisplayText = "";
            valueObject4.DisplayText = "";
            valueObject4.EditValue = "";
            this.btnEditor_Prj.EditValue = valueObject4;
            this.btnEditor_Prj.InitGuid = true;
            this.btnEditor_Prj.Location = new System.Drawing.Point(104, 18);
            this.btnEditor_Prj.Name = "btnEditor_Prj";
            this.btnEditor_Prj.NotInitButtons = false;
            this.btnEditor_Prj.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] {
            new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton()});
            this.btnEditor_Prj.Properties.ReadOnly = true;
            this.btnEditor_Prj.RowID = null;
            this.btnEditor_Prj.Size = new System.Drawing.Size(271, 19);
            this.btnEditor_Prj.SourceView = null;
            this.btnEditor_Prj.TabIndex = 0;
            this.btnEditor_Prj.TableNameAndColName = "BIZ_CDR_PRJDATA|OFPRJITEM";
            this.btnEditor_Prj.UpLevelCode = "";
            this.btnEditor_Prj.ValidateType = Cyroto.Client.BizUI.TreeListEdit.ValidateTypeEnum.None;
            this.btnEditor_Prj.Value = "";
            this.btnEditor_Prj.ButtonClicked += new Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor.ButtonClickedHandler(this.btnEditor_Prj_ButtonClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "所属合同";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "工程划分";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "创建单位";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "所属工程";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(322, 265);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(59, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消(&C)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(257, 265);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(59, 23);
            this.btn_Save.TabIndex = 1;
            this.btn_Save.Text = "确定(&S)";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // FormSelectPersonnel
            // 
            this.AcceptButton = this.btn_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(409, 296);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormSelectPersonnel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "人员查询";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Sort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Subsct.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Dep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditor_Prj.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        public Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor btnEditor_Sort;
        public Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor btnEditor_Subsct;
        public Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor btnEditor_Dep;
        public Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor btnEditor_Prj;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cb_Title;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cb_Gender;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.TextBox tb_Age;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cb_Qualifications;
        private System.Windows.Forms.TextBox tb_Duty;
        private System.Windows.Forms.Label label8;
    }
}
