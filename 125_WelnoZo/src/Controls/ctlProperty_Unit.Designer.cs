namespace WelnoZo.Controls
{
    partial class ctlProperty_Unit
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

        #region Component Designer generated code

        /// <summary> 
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProperty_Unit));
            this.txtKCR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox22 = new System.Windows.Forms.TextBox();
            this.txtXMZLFZR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox24 = new System.Windows.Forms.TextBox();
            this.txtXMJSFZR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.txtXMFZR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.txtGCL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.txtUnit = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.txtLCZH = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.txtName = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtMemo = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.txtCode = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox20 = new System.Windows.Forms.TextBox();
            this.txtZHJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox26 = new System.Windows.Forms.TextBox();
            this.txtGGZLJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox28 = new System.Windows.Forms.TextBox();
            this.txtAQJG = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.txtZLJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox32 = new System.Windows.Forms.TextBox();
            this.txtSGXCJG = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox34 = new System.Windows.Forms.TextBox();
            this.txtJSR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox36 = new System.Windows.Forms.TextBox();
            this.dtpBegin = new WelnoZo.Controls.CommonCtlEx.DateTimePickerEx();
            this.dtpEnd = new WelnoZo.Controls.CommonCtlEx.DateTimePickerEx();
            this.SuspendLayout();
            // 
            // txtKCR
            // 
            this.txtKCR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtKCR.Location = new System.Drawing.Point(212, 187);
            this.txtKCR.Name = "txtKCR";
            this.txtKCR.Size = new System.Drawing.Size(277, 21);
            this.txtKCR.TabIndex = 73;
            this.txtKCR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue")));
            this.txtKCR.UserOperator.IDColName = "ID";
            this.txtKCR.UserOperator.ModifyColName = "KCSJDWXMFZR";
            this.txtKCR.UserOperator.RefreshNodeText = false;
            this.txtKCR.UserOperator.RelationField = null;
            this.txtKCR.UserOperator.RelationField_Description = null;
            this.txtKCR.UserOperator.RelationNode = null;
            this.txtKCR.UserOperator.RelationTable = null;
            this.txtKCR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtKCR.UserOperator.TableName = null;
            this.txtKCR.UserOperator.UpdateMsg = null;
            this.txtKCR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtKCR.ValueEx")));
            // 
            // textBox22
            // 
            this.textBox22.BackColor = System.Drawing.SystemColors.Control;
            this.textBox22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox22.Location = new System.Drawing.Point(10, 187);
            this.textBox22.Name = "textBox22";
            this.textBox22.ReadOnly = true;
            this.textBox22.Size = new System.Drawing.Size(203, 21);
            this.textBox22.TabIndex = 72;
            this.textBox22.TabStop = false;
            this.textBox22.Text = "勘察设计单位项目负责人";
            // 
            // txtXMZLFZR
            // 
            this.txtXMZLFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtXMZLFZR.Location = new System.Drawing.Point(212, 167);
            this.txtXMZLFZR.Name = "txtXMZLFZR";
            this.txtXMZLFZR.Size = new System.Drawing.Size(277, 21);
            this.txtXMZLFZR.TabIndex = 71;
            this.txtXMZLFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue1")));
            this.txtXMZLFZR.UserOperator.IDColName = "ID";
            this.txtXMZLFZR.UserOperator.ModifyColName = "XMZLFZR";
            this.txtXMZLFZR.UserOperator.RefreshNodeText = false;
            this.txtXMZLFZR.UserOperator.RelationField = null;
            this.txtXMZLFZR.UserOperator.RelationField_Description = null;
            this.txtXMZLFZR.UserOperator.RelationNode = null;
            this.txtXMZLFZR.UserOperator.RelationTable = null;
            this.txtXMZLFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtXMZLFZR.UserOperator.TableName = null;
            this.txtXMZLFZR.UserOperator.UpdateMsg = null;
            this.txtXMZLFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtXMZLFZR.ValueEx")));
            // 
            // textBox24
            // 
            this.textBox24.BackColor = System.Drawing.SystemColors.Control;
            this.textBox24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox24.Location = new System.Drawing.Point(10, 167);
            this.textBox24.Name = "textBox24";
            this.textBox24.ReadOnly = true;
            this.textBox24.Size = new System.Drawing.Size(203, 21);
            this.textBox24.TabIndex = 70;
            this.textBox24.TabStop = false;
            this.textBox24.Text = "项目质量负责人";
            // 
            // txtXMJSFZR
            // 
            this.txtXMJSFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtXMJSFZR.Location = new System.Drawing.Point(212, 147);
            this.txtXMJSFZR.Name = "txtXMJSFZR";
            this.txtXMJSFZR.Size = new System.Drawing.Size(277, 21);
            this.txtXMJSFZR.TabIndex = 69;
            this.txtXMJSFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue2")));
            this.txtXMJSFZR.UserOperator.IDColName = "ID";
            this.txtXMJSFZR.UserOperator.ModifyColName = "XMJSFZR";
            this.txtXMJSFZR.UserOperator.RefreshNodeText = false;
            this.txtXMJSFZR.UserOperator.RelationField = null;
            this.txtXMJSFZR.UserOperator.RelationField_Description = null;
            this.txtXMJSFZR.UserOperator.RelationNode = null;
            this.txtXMJSFZR.UserOperator.RelationTable = null;
            this.txtXMJSFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtXMJSFZR.UserOperator.TableName = null;
            this.txtXMJSFZR.UserOperator.UpdateMsg = null;
            this.txtXMJSFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtXMJSFZR.ValueEx")));
            // 
            // textBox10
            // 
            this.textBox10.BackColor = System.Drawing.SystemColors.Control;
            this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox10.Location = new System.Drawing.Point(10, 147);
            this.textBox10.Name = "textBox10";
            this.textBox10.ReadOnly = true;
            this.textBox10.Size = new System.Drawing.Size(203, 21);
            this.textBox10.TabIndex = 68;
            this.textBox10.TabStop = false;
            this.textBox10.Text = "项目技术负责人";
            // 
            // txtXMFZR
            // 
            this.txtXMFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtXMFZR.Location = new System.Drawing.Point(212, 127);
            this.txtXMFZR.Name = "txtXMFZR";
            this.txtXMFZR.Size = new System.Drawing.Size(277, 21);
            this.txtXMFZR.TabIndex = 67;
            this.txtXMFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue3")));
            this.txtXMFZR.UserOperator.IDColName = "ID";
            this.txtXMFZR.UserOperator.ModifyColName = "XMFZR";
            this.txtXMFZR.UserOperator.RefreshNodeText = false;
            this.txtXMFZR.UserOperator.RelationField = null;
            this.txtXMFZR.UserOperator.RelationField_Description = null;
            this.txtXMFZR.UserOperator.RelationNode = null;
            this.txtXMFZR.UserOperator.RelationTable = null;
            this.txtXMFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtXMFZR.UserOperator.TableName = null;
            this.txtXMFZR.UserOperator.UpdateMsg = null;
            this.txtXMFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtXMFZR.ValueEx")));
            // 
            // textBox12
            // 
            this.textBox12.BackColor = System.Drawing.SystemColors.Control;
            this.textBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox12.Location = new System.Drawing.Point(10, 127);
            this.textBox12.Name = "textBox12";
            this.textBox12.ReadOnly = true;
            this.textBox12.Size = new System.Drawing.Size(203, 21);
            this.textBox12.TabIndex = 66;
            this.textBox12.TabStop = false;
            this.textBox12.Text = "项目负责人";
            // 
            // txtGCL
            // 
            this.txtGCL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGCL.Location = new System.Drawing.Point(212, 109);
            this.txtGCL.Name = "txtGCL";
            this.txtGCL.Size = new System.Drawing.Size(277, 21);
            this.txtGCL.TabIndex = 65;
            this.txtGCL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue4")));
            this.txtGCL.UserOperator.IDColName = "ID";
            this.txtGCL.UserOperator.ModifyColName = "GCL";
            this.txtGCL.UserOperator.RefreshNodeText = false;
            this.txtGCL.UserOperator.RelationField = null;
            this.txtGCL.UserOperator.RelationField_Description = null;
            this.txtGCL.UserOperator.RelationNode = null;
            this.txtGCL.UserOperator.RelationTable = null;
            this.txtGCL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtGCL.UserOperator.TableName = null;
            this.txtGCL.UserOperator.UpdateMsg = null;
            this.txtGCL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtGCL.ValueEx")));
            // 
            // textBox14
            // 
            this.textBox14.BackColor = System.Drawing.SystemColors.Control;
            this.textBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox14.Location = new System.Drawing.Point(10, 109);
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.Size = new System.Drawing.Size(203, 21);
            this.textBox14.TabIndex = 64;
            this.textBox14.TabStop = false;
            this.textBox14.Text = "工程量";
            // 
            // txtUnit
            // 
            this.txtUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUnit.Location = new System.Drawing.Point(212, 89);
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Size = new System.Drawing.Size(277, 21);
            this.txtUnit.TabIndex = 63;
            this.txtUnit.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue5")));
            this.txtUnit.UserOperator.IDColName = "ID";
            this.txtUnit.UserOperator.ModifyColName = "Unit";
            this.txtUnit.UserOperator.RefreshNodeText = false;
            this.txtUnit.UserOperator.RelationField = null;
            this.txtUnit.UserOperator.RelationField_Description = null;
            this.txtUnit.UserOperator.RelationNode = null;
            this.txtUnit.UserOperator.RelationTable = null;
            this.txtUnit.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtUnit.UserOperator.TableName = null;
            this.txtUnit.UserOperator.UpdateMsg = null;
            this.txtUnit.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtUnit.ValueEx")));
            // 
            // textBox16
            // 
            this.textBox16.BackColor = System.Drawing.SystemColors.Control;
            this.textBox16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox16.Location = new System.Drawing.Point(10, 89);
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.Size = new System.Drawing.Size(203, 21);
            this.textBox16.TabIndex = 62;
            this.textBox16.TabStop = false;
            this.textBox16.Text = "单位";
            // 
            // txtLCZH
            // 
            this.txtLCZH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLCZH.Location = new System.Drawing.Point(212, 69);
            this.txtLCZH.Name = "txtLCZH";
            this.txtLCZH.Size = new System.Drawing.Size(277, 21);
            this.txtLCZH.TabIndex = 61;
            this.txtLCZH.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue6")));
            this.txtLCZH.UserOperator.IDColName = "ID";
            this.txtLCZH.UserOperator.ModifyColName = "LCZH";
            this.txtLCZH.UserOperator.RefreshNodeText = false;
            this.txtLCZH.UserOperator.RelationField = null;
            this.txtLCZH.UserOperator.RelationField_Description = null;
            this.txtLCZH.UserOperator.RelationNode = null;
            this.txtLCZH.UserOperator.RelationTable = null;
            this.txtLCZH.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtLCZH.UserOperator.TableName = null;
            this.txtLCZH.UserOperator.UpdateMsg = null;
            this.txtLCZH.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtLCZH.ValueEx")));
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.SystemColors.Control;
            this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox8.Location = new System.Drawing.Point(10, 69);
            this.textBox8.Name = "textBox8";
            this.textBox8.ReadOnly = true;
            this.textBox8.Size = new System.Drawing.Size(203, 21);
            this.textBox8.TabIndex = 60;
            this.textBox8.TabStop = false;
            this.textBox8.Text = "里程桩号";
            // 
            // textBox6
            // 
            this.textBox6.BackColor = System.Drawing.SystemColors.Control;
            this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox6.Location = new System.Drawing.Point(10, 49);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new System.Drawing.Size(203, 21);
            this.textBox6.TabIndex = 58;
            this.textBox6.TabStop = false;
            this.textBox6.Text = "竣工日期";
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Control;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox4.Location = new System.Drawing.Point(10, 31);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(203, 21);
            this.textBox4.TabIndex = 56;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "开工日期";
            // 
            // txtName
            // 
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Location = new System.Drawing.Point(212, 11);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(277, 21);
            this.txtName.TabIndex = 55;
            this.txtName.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue7")));
            this.txtName.UserOperator.IDColName = "ID";
            this.txtName.UserOperator.ModifyColName = "Description";
            this.txtName.UserOperator.RefreshNodeText = true;
            this.txtName.UserOperator.RelationField = null;
            this.txtName.UserOperator.RelationField_Description = null;
            this.txtName.UserOperator.RelationNode = null;
            this.txtName.UserOperator.RelationTable = null;
            this.txtName.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtName.UserOperator.TableName = null;
            this.txtName.UserOperator.UpdateMsg = null;
            this.txtName.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtName.ValueEx")));
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(10, 11);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(203, 21);
            this.textBox1.TabIndex = 54;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "工程名称";
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Location = new System.Drawing.Point(212, 345);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(277, 21);
            this.txtMemo.TabIndex = 89;
            this.txtMemo.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue8")));
            this.txtMemo.UserOperator.IDColName = "ID";
            this.txtMemo.UserOperator.ModifyColName = "Memo";
            this.txtMemo.UserOperator.RefreshNodeText = false;
            this.txtMemo.UserOperator.RelationField = null;
            this.txtMemo.UserOperator.RelationField_Description = null;
            this.txtMemo.UserOperator.RelationNode = null;
            this.txtMemo.UserOperator.RelationTable = null;
            this.txtMemo.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtMemo.UserOperator.TableName = null;
            this.txtMemo.UserOperator.UpdateMsg = null;
            this.txtMemo.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtMemo.ValueEx")));
            // 
            // textBox18
            // 
            this.textBox18.BackColor = System.Drawing.SystemColors.Control;
            this.textBox18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox18.Location = new System.Drawing.Point(10, 345);
            this.textBox18.Name = "textBox18";
            this.textBox18.ReadOnly = true;
            this.textBox18.Size = new System.Drawing.Size(203, 21);
            this.textBox18.TabIndex = 88;
            this.textBox18.TabStop = false;
            this.textBox18.Text = "备注";
            // 
            // txtCode
            // 
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCode.Location = new System.Drawing.Point(212, 325);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(277, 21);
            this.txtCode.TabIndex = 87;
            this.txtCode.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue9")));
            this.txtCode.UserOperator.IDColName = "ID";
            this.txtCode.UserOperator.ModifyColName = "Code";
            this.txtCode.UserOperator.RefreshNodeText = false;
            this.txtCode.UserOperator.RelationField = null;
            this.txtCode.UserOperator.RelationField_Description = null;
            this.txtCode.UserOperator.RelationNode = null;
            this.txtCode.UserOperator.RelationTable = null;
            this.txtCode.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtCode.UserOperator.TableName = null;
            this.txtCode.UserOperator.UpdateMsg = null;
            this.txtCode.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtCode.ValueEx")));
            // 
            // textBox20
            // 
            this.textBox20.BackColor = System.Drawing.SystemColors.Control;
            this.textBox20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox20.Location = new System.Drawing.Point(10, 325);
            this.textBox20.Name = "textBox20";
            this.textBox20.ReadOnly = true;
            this.textBox20.Size = new System.Drawing.Size(203, 21);
            this.textBox20.TabIndex = 86;
            this.textBox20.TabStop = false;
            this.textBox20.Text = "编号";
            // 
            // txtZHJL
            // 
            this.txtZHJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZHJL.Location = new System.Drawing.Point(212, 305);
            this.txtZHJL.Name = "txtZHJL";
            this.txtZHJL.Size = new System.Drawing.Size(277, 21);
            this.txtZHJL.TabIndex = 85;
            this.txtZHJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue10")));
            this.txtZHJL.UserOperator.IDColName = "ID";
            this.txtZHJL.UserOperator.ModifyColName = "DWGCZHYSJL";
            this.txtZHJL.UserOperator.RefreshNodeText = false;
            this.txtZHJL.UserOperator.RelationField = null;
            this.txtZHJL.UserOperator.RelationField_Description = null;
            this.txtZHJL.UserOperator.RelationNode = null;
            this.txtZHJL.UserOperator.RelationTable = null;
            this.txtZHJL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtZHJL.UserOperator.TableName = null;
            this.txtZHJL.UserOperator.UpdateMsg = null;
            this.txtZHJL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtZHJL.ValueEx")));
            // 
            // textBox26
            // 
            this.textBox26.BackColor = System.Drawing.SystemColors.Control;
            this.textBox26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox26.Location = new System.Drawing.Point(10, 305);
            this.textBox26.Name = "textBox26";
            this.textBox26.ReadOnly = true;
            this.textBox26.Size = new System.Drawing.Size(203, 21);
            this.textBox26.TabIndex = 84;
            this.textBox26.TabStop = false;
            this.textBox26.Text = "单位工程综合验收结论";
            // 
            // txtGGZLJL
            // 
            this.txtGGZLJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGGZLJL.Location = new System.Drawing.Point(212, 285);
            this.txtGGZLJL.Name = "txtGGZLJL";
            this.txtGGZLJL.Size = new System.Drawing.Size(277, 21);
            this.txtGGZLJL.TabIndex = 83;
            this.txtGGZLJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue11")));
            this.txtGGZLJL.UserOperator.IDColName = "ID";
            this.txtGGZLJL.UserOperator.ModifyColName = "GGZLYSJL";
            this.txtGGZLJL.UserOperator.RefreshNodeText = false;
            this.txtGGZLJL.UserOperator.RelationField = null;
            this.txtGGZLJL.UserOperator.RelationField_Description = null;
            this.txtGGZLJL.UserOperator.RelationNode = null;
            this.txtGGZLJL.UserOperator.RelationTable = null;
            this.txtGGZLJL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtGGZLJL.UserOperator.TableName = null;
            this.txtGGZLJL.UserOperator.UpdateMsg = null;
            this.txtGGZLJL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtGGZLJL.ValueEx")));
            // 
            // textBox28
            // 
            this.textBox28.BackColor = System.Drawing.SystemColors.Control;
            this.textBox28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox28.Location = new System.Drawing.Point(10, 285);
            this.textBox28.Name = "textBox28";
            this.textBox28.ReadOnly = true;
            this.textBox28.Size = new System.Drawing.Size(203, 21);
            this.textBox28.TabIndex = 82;
            this.textBox28.TabStop = false;
            this.textBox28.Text = "观感质量验收结论";
            // 
            // txtAQJG
            // 
            this.txtAQJG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAQJG.Location = new System.Drawing.Point(212, 267);
            this.txtAQJG.Name = "txtAQJG";
            this.txtAQJG.Size = new System.Drawing.Size(277, 21);
            this.txtAQJG.TabIndex = 81;
            this.txtAQJG.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue12")));
            this.txtAQJG.UserOperator.IDColName = "ID";
            this.txtAQJG.UserOperator.ModifyColName = "AQHZYSYGNHCHCCJG";
            this.txtAQJG.UserOperator.RefreshNodeText = false;
            this.txtAQJG.UserOperator.RelationField = null;
            this.txtAQJG.UserOperator.RelationField_Description = null;
            this.txtAQJG.UserOperator.RelationNode = null;
            this.txtAQJG.UserOperator.RelationTable = null;
            this.txtAQJG.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtAQJG.UserOperator.TableName = null;
            this.txtAQJG.UserOperator.UpdateMsg = null;
            this.txtAQJG.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtAQJG.ValueEx")));
            // 
            // textBox30
            // 
            this.textBox30.BackColor = System.Drawing.SystemColors.Control;
            this.textBox30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox30.Location = new System.Drawing.Point(10, 267);
            this.textBox30.Name = "textBox30";
            this.textBox30.ReadOnly = true;
            this.textBox30.Size = new System.Drawing.Size(203, 21);
            this.textBox30.TabIndex = 80;
            this.textBox30.TabStop = false;
            this.textBox30.Text = "安全和主要使用功能核查和抽查结果";
            // 
            // txtZLJL
            // 
            this.txtZLJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtZLJL.Location = new System.Drawing.Point(212, 247);
            this.txtZLJL.Name = "txtZLJL";
            this.txtZLJL.Size = new System.Drawing.Size(277, 21);
            this.txtZLJL.TabIndex = 79;
            this.txtZLJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue13")));
            this.txtZLJL.UserOperator.IDColName = "ID";
            this.txtZLJL.UserOperator.ModifyColName = "ZLKZZLHCJL";
            this.txtZLJL.UserOperator.RefreshNodeText = false;
            this.txtZLJL.UserOperator.RelationField = null;
            this.txtZLJL.UserOperator.RelationField_Description = null;
            this.txtZLJL.UserOperator.RelationNode = null;
            this.txtZLJL.UserOperator.RelationTable = null;
            this.txtZLJL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtZLJL.UserOperator.TableName = null;
            this.txtZLJL.UserOperator.UpdateMsg = null;
            this.txtZLJL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtZLJL.ValueEx")));
            // 
            // textBox32
            // 
            this.textBox32.BackColor = System.Drawing.SystemColors.Control;
            this.textBox32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox32.Location = new System.Drawing.Point(10, 247);
            this.textBox32.Name = "textBox32";
            this.textBox32.ReadOnly = true;
            this.textBox32.Size = new System.Drawing.Size(203, 21);
            this.textBox32.TabIndex = 78;
            this.textBox32.TabStop = false;
            this.textBox32.Text = "质量控制资料核查结论";
            // 
            // txtSGXCJG
            // 
            this.txtSGXCJG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSGXCJG.Location = new System.Drawing.Point(212, 227);
            this.txtSGXCJG.Name = "txtSGXCJG";
            this.txtSGXCJG.Size = new System.Drawing.Size(277, 21);
            this.txtSGXCJG.TabIndex = 77;
            this.txtSGXCJG.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue14")));
            this.txtSGXCJG.UserOperator.IDColName = "ID";
            this.txtSGXCJG.UserOperator.ModifyColName = "SGXCJCJG";
            this.txtSGXCJG.UserOperator.RefreshNodeText = false;
            this.txtSGXCJG.UserOperator.RelationField = null;
            this.txtSGXCJG.UserOperator.RelationField_Description = null;
            this.txtSGXCJG.UserOperator.RelationNode = null;
            this.txtSGXCJG.UserOperator.RelationTable = null;
            this.txtSGXCJG.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtSGXCJG.UserOperator.TableName = null;
            this.txtSGXCJG.UserOperator.UpdateMsg = null;
            this.txtSGXCJG.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtSGXCJG.ValueEx")));
            // 
            // textBox34
            // 
            this.textBox34.BackColor = System.Drawing.SystemColors.Control;
            this.textBox34.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox34.Location = new System.Drawing.Point(10, 227);
            this.textBox34.Name = "textBox34";
            this.textBox34.ReadOnly = true;
            this.textBox34.Size = new System.Drawing.Size(203, 21);
            this.textBox34.TabIndex = 76;
            this.textBox34.TabStop = false;
            this.textBox34.Text = "施工现场检查结果";
            // 
            // txtJSR
            // 
            this.txtJSR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJSR.Location = new System.Drawing.Point(212, 207);
            this.txtJSR.Name = "txtJSR";
            this.txtJSR.Size = new System.Drawing.Size(277, 21);
            this.txtJSR.TabIndex = 75;
            this.txtJSR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue15")));
            this.txtJSR.UserOperator.IDColName = "ID";
            this.txtJSR.UserOperator.ModifyColName = "JSDWXMFZR";
            this.txtJSR.UserOperator.RefreshNodeText = false;
            this.txtJSR.UserOperator.RelationField = null;
            this.txtJSR.UserOperator.RelationField_Description = null;
            this.txtJSR.UserOperator.RelationNode = null;
            this.txtJSR.UserOperator.RelationTable = null;
            this.txtJSR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtJSR.UserOperator.TableName = null;
            this.txtJSR.UserOperator.UpdateMsg = null;
            this.txtJSR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtJSR.ValueEx")));
            // 
            // textBox36
            // 
            this.textBox36.BackColor = System.Drawing.SystemColors.Control;
            this.textBox36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox36.Location = new System.Drawing.Point(10, 207);
            this.textBox36.Name = "textBox36";
            this.textBox36.ReadOnly = true;
            this.textBox36.Size = new System.Drawing.Size(203, 21);
            this.textBox36.TabIndex = 74;
            this.textBox36.TabStop = false;
            this.textBox36.Text = "建设单位项目负责人";
            // 
            // dtpBegin
            // 
            this.dtpBegin.Location = new System.Drawing.Point(212, 31);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(277, 21);
            this.dtpBegin.TabIndex = 90;
            this.dtpBegin.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue16")));
            this.dtpBegin.UserOperator.IDColName = "ID";
            this.dtpBegin.UserOperator.ModifyColName = "BeginDate";
            this.dtpBegin.UserOperator.RefreshNodeText = false;
            this.dtpBegin.UserOperator.RelationField = null;
            this.dtpBegin.UserOperator.RelationField_Description = null;
            this.dtpBegin.UserOperator.RelationNode = null;
            this.dtpBegin.UserOperator.RelationTable = null;
            this.dtpBegin.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.dtpBegin.UserOperator.TableName = null;
            this.dtpBegin.UserOperator.UpdateMsg = null;
            this.dtpBegin.Value = new System.DateTime(2008, 3, 20, 20, 40, 9, 0);
            this.dtpBegin.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("dtpBegin.ValueEx")));
            // 
            // dtpEnd
            // 
            this.dtpEnd.Location = new System.Drawing.Point(212, 48);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(277, 21);
            this.dtpEnd.TabIndex = 91;
            this.dtpEnd.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue17")));
            this.dtpEnd.UserOperator.IDColName = "ID";
            this.dtpEnd.UserOperator.ModifyColName = "EndDate";
            this.dtpEnd.UserOperator.RefreshNodeText = false;
            this.dtpEnd.UserOperator.RelationField = null;
            this.dtpEnd.UserOperator.RelationField_Description = null;
            this.dtpEnd.UserOperator.RelationNode = null;
            this.dtpEnd.UserOperator.RelationTable = null;
            this.dtpEnd.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.dtpEnd.UserOperator.TableName = null;
            this.dtpEnd.UserOperator.UpdateMsg = null;
            this.dtpEnd.Value = new System.DateTime(2008, 3, 20, 20, 40, 9, 0);
            this.dtpEnd.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("dtpEnd.ValueEx")));
            // 
            // ctlProperty_Unit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.dtpBegin);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.textBox18);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.textBox20);
            this.Controls.Add(this.txtZHJL);
            this.Controls.Add(this.textBox26);
            this.Controls.Add(this.txtGGZLJL);
            this.Controls.Add(this.textBox28);
            this.Controls.Add(this.txtAQJG);
            this.Controls.Add(this.textBox30);
            this.Controls.Add(this.txtZLJL);
            this.Controls.Add(this.textBox32);
            this.Controls.Add(this.txtSGXCJG);
            this.Controls.Add(this.textBox34);
            this.Controls.Add(this.txtJSR);
            this.Controls.Add(this.textBox36);
            this.Controls.Add(this.txtKCR);
            this.Controls.Add(this.textBox22);
            this.Controls.Add(this.txtXMZLFZR);
            this.Controls.Add(this.textBox24);
            this.Controls.Add(this.txtXMJSFZR);
            this.Controls.Add(this.textBox10);
            this.Controls.Add(this.txtXMFZR);
            this.Controls.Add(this.textBox12);
            this.Controls.Add(this.txtGCL);
            this.Controls.Add(this.textBox14);
            this.Controls.Add(this.txtUnit);
            this.Controls.Add(this.textBox16);
            this.Controls.Add(this.txtLCZH);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.textBox1);
            this.Name = "ctlProperty_Unit";
            this.Size = new System.Drawing.Size(501, 379);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TextBox textBox18;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtCode;
        private System.Windows.Forms.TextBox textBox20;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtZHJL;
        private System.Windows.Forms.TextBox textBox26;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtGGZLJL;
        private System.Windows.Forms.TextBox textBox28;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtAQJG;
        private System.Windows.Forms.TextBox textBox30;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtZLJL;
        private System.Windows.Forms.TextBox textBox32;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtSGXCJG;
        private System.Windows.Forms.TextBox textBox34;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtJSR;
        private System.Windows.Forms.TextBox textBox36;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtMemo;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtKCR;
        private System.Windows.Forms.TextBox textBox22;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtXMZLFZR;
        private System.Windows.Forms.TextBox textBox24;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtXMJSFZR;
        private System.Windows.Forms.TextBox textBox10;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtXMFZR;
        private System.Windows.Forms.TextBox textBox12;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtGCL;
        private System.Windows.Forms.TextBox textBox14;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtUnit;
        private System.Windows.Forms.TextBox textBox16;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtLCZH;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.TextBox textBox4;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtName;
        private System.Windows.Forms.TextBox textBox1;
        private CommonCtlEx.DateTimePickerEx dtpBegin;
        private CommonCtlEx.DateTimePickerEx dtpEnd;
    }
}
