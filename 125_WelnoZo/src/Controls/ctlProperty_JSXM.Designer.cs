using WelnoZo.Controls.CommonCtlEx;

namespace WelnoZo.Controls
{
    partial class ctlProperty_JSXM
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProperty_JSXM));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtName = new TextBoxEx();
            this.txtRoal = new TextBoxEx();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.txtBegin = new TextBoxEx();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.txtTotalMoney = new TextBoxEx();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.txtTotalWay = new TextBoxEx();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.txtBeginToEnd = new System.Windows.Forms.TextBox();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.txtEnd = new TextBoxEx();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.textBox18 = new System.Windows.Forms.TextBox();
            this.textBox20 = new System.Windows.Forms.TextBox();
            this.textBox22 = new System.Windows.Forms.TextBox();
            this.textBox24 = new System.Windows.Forms.TextBox();
            this.txtPageFooter = new TextBoxEx();
            this.textBox26 = new System.Windows.Forms.TextBox();
            this.txtPageHeader = new TextBoxEx();
            this.textBox28 = new System.Windows.Forms.TextBox();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.textBox32 = new System.Windows.Forms.TextBox();
            this.txtMemo = new TextBoxEx();
            this.textBox34 = new System.Windows.Forms.TextBox();
            this.cmbType = new ComboBoxEx();
            this.dtpBegin = new DateTimePickerEx();
            this.dtpEnd = new DateTimePickerEx();
            this.txtJS = new ButtonEdit_OnlyForPrj();
            this.txtJSFZR = new ButtonEdit_OnlyForPrj();
            this.txtKC = new ButtonEdit_OnlyForPrj();
            this.txtKCFZR = new ButtonEdit_OnlyForPrj();
            this.txtEnd_Show = new TextBoxEx();
            this.txtBegin_Show = new TextBoxEx();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Control;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(11, 9);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(117, 21);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "工程名称";
            // 
            // txtName
            // 
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Location = new System.Drawing.Point(127, 9);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(183, 21);
            this.txtName.TabIndex = 1;
            this.txtName.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue")));
            this.txtName.UserOperator.IDColName = "ID";
            this.txtName.UserOperator.ModifyColName = "GCMC";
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
            // txtRoal
            // 
            this.txtRoal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRoal.Location = new System.Drawing.Point(127, 29);
            this.txtRoal.Name = "txtRoal";
            this.txtRoal.Size = new System.Drawing.Size(183, 21);
            this.txtRoal.TabIndex = 3;
            this.txtRoal.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue1")));
            this.txtRoal.UserOperator.IDColName = "ID";
            this.txtRoal.UserOperator.ModifyColName = "LXMC";
            this.txtRoal.UserOperator.RefreshNodeText = false;
            this.txtRoal.UserOperator.RelationField = null;
            this.txtRoal.UserOperator.RelationField_Description = null;
            this.txtRoal.UserOperator.RelationNode = null;
            this.txtRoal.UserOperator.RelationTable = null;
            this.txtRoal.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtRoal.UserOperator.TableName = null;
            this.txtRoal.UserOperator.UpdateMsg = null;
            this.txtRoal.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtRoal.ValueEx")));
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Control;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox4.Location = new System.Drawing.Point(11, 29);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(117, 21);
            this.textBox4.TabIndex = 2;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "路线名称";
            // 
            // textBox6
            // 
            this.textBox6.BackColor = System.Drawing.SystemColors.Control;
            this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox6.Location = new System.Drawing.Point(11, 47);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new System.Drawing.Size(117, 21);
            this.textBox6.TabIndex = 4;
            this.textBox6.TabStop = false;
            this.textBox6.Text = "铁路级别";
            // 
            // txtBegin
            // 
            this.txtBegin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBegin.Location = new System.Drawing.Point(127, 67);
            this.txtBegin.Name = "txtBegin";
            this.txtBegin.Size = new System.Drawing.Size(183, 21);
            this.txtBegin.TabIndex = 7;
            this.txtBegin.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue2")));
            this.txtBegin.UserOperator.IDColName = "ID";
            this.txtBegin.UserOperator.ModifyColName = "KSZH";
            this.txtBegin.UserOperator.RefreshNodeText = false;
            this.txtBegin.UserOperator.RelationField = null;
            this.txtBegin.UserOperator.RelationField_Description = null;
            this.txtBegin.UserOperator.RelationNode = null;
            this.txtBegin.UserOperator.RelationTable = null;
            this.txtBegin.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtBegin.UserOperator.TableName = null;
            this.txtBegin.UserOperator.UpdateMsg = null;
            this.txtBegin.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtBegin.ValueEx")));
            this.txtBegin.Visible = false;
            this.txtBegin.TextChanged += new System.EventHandler(this.txtBegin_TextChanged);
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.SystemColors.Control;
            this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox8.Location = new System.Drawing.Point(11, 67);
            this.textBox8.Name = "textBox8";
            this.textBox8.ReadOnly = true;
            this.textBox8.Size = new System.Drawing.Size(117, 21);
            this.textBox8.TabIndex = 6;
            this.textBox8.TabStop = false;
            this.textBox8.Text = "起桩号";
            // 
            // txtTotalMoney
            // 
            this.txtTotalMoney.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalMoney.Location = new System.Drawing.Point(127, 145);
            this.txtTotalMoney.Name = "txtTotalMoney";
            this.txtTotalMoney.Size = new System.Drawing.Size(183, 21);
            this.txtTotalMoney.TabIndex = 15;
            this.txtTotalMoney.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue3")));
            this.txtTotalMoney.UserOperator.IDColName = "ID";
            this.txtTotalMoney.UserOperator.ModifyColName = "ZTZE";
            this.txtTotalMoney.UserOperator.RefreshNodeText = false;
            this.txtTotalMoney.UserOperator.RelationField = null;
            this.txtTotalMoney.UserOperator.RelationField_Description = null;
            this.txtTotalMoney.UserOperator.RelationNode = null;
            this.txtTotalMoney.UserOperator.RelationTable = null;
            this.txtTotalMoney.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtTotalMoney.UserOperator.TableName = null;
            this.txtTotalMoney.UserOperator.UpdateMsg = null;
            this.txtTotalMoney.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtTotalMoney.ValueEx")));
            // 
            // textBox10
            // 
            this.textBox10.BackColor = System.Drawing.SystemColors.Control;
            this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox10.Location = new System.Drawing.Point(11, 145);
            this.textBox10.Name = "textBox10";
            this.textBox10.ReadOnly = true;
            this.textBox10.Size = new System.Drawing.Size(117, 21);
            this.textBox10.TabIndex = 14;
            this.textBox10.TabStop = false;
            this.textBox10.Text = "总投资额(元)";
            // 
            // txtTotalWay
            // 
            this.txtTotalWay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalWay.Location = new System.Drawing.Point(127, 125);
            this.txtTotalWay.Name = "txtTotalWay";
            this.txtTotalWay.Size = new System.Drawing.Size(183, 21);
            this.txtTotalWay.TabIndex = 13;
            this.txtTotalWay.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue4")));
            this.txtTotalWay.UserOperator.IDColName = "ID";
            this.txtTotalWay.UserOperator.ModifyColName = "ZLC";
            this.txtTotalWay.UserOperator.RefreshNodeText = false;
            this.txtTotalWay.UserOperator.RelationField = null;
            this.txtTotalWay.UserOperator.RelationField_Description = null;
            this.txtTotalWay.UserOperator.RelationNode = null;
            this.txtTotalWay.UserOperator.RelationTable = null;
            this.txtTotalWay.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtTotalWay.UserOperator.TableName = null;
            this.txtTotalWay.UserOperator.UpdateMsg = null;
            this.txtTotalWay.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtTotalWay.ValueEx")));
            // 
            // textBox12
            // 
            this.textBox12.BackColor = System.Drawing.SystemColors.Control;
            this.textBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox12.Location = new System.Drawing.Point(11, 125);
            this.textBox12.Name = "textBox12";
            this.textBox12.ReadOnly = true;
            this.textBox12.Size = new System.Drawing.Size(117, 21);
            this.textBox12.TabIndex = 12;
            this.textBox12.TabStop = false;
            this.textBox12.Text = "总里程(KM)";
            // 
            // txtBeginToEnd
            // 
            this.txtBeginToEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBeginToEnd.Location = new System.Drawing.Point(127, 107);
            this.txtBeginToEnd.Name = "txtBeginToEnd";
            this.txtBeginToEnd.ReadOnly = true;
            this.txtBeginToEnd.Size = new System.Drawing.Size(183, 21);
            this.txtBeginToEnd.TabIndex = 11;
            // 
            // textBox14
            // 
            this.textBox14.BackColor = System.Drawing.SystemColors.Control;
            this.textBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox14.Location = new System.Drawing.Point(11, 107);
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.Size = new System.Drawing.Size(117, 21);
            this.textBox14.TabIndex = 10;
            this.textBox14.TabStop = false;
            this.textBox14.Text = "讫止桩号";
            // 
            // txtEnd
            // 
            this.txtEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEnd.Location = new System.Drawing.Point(127, 87);
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.Size = new System.Drawing.Size(183, 21);
            this.txtEnd.TabIndex = 9;
            this.txtEnd.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue5")));
            this.txtEnd.UserOperator.IDColName = "ID";
            this.txtEnd.UserOperator.ModifyColName = "JSZH";
            this.txtEnd.UserOperator.RefreshNodeText = false;
            this.txtEnd.UserOperator.RelationField = null;
            this.txtEnd.UserOperator.RelationField_Description = null;
            this.txtEnd.UserOperator.RelationNode = null;
            this.txtEnd.UserOperator.RelationTable = null;
            this.txtEnd.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtEnd.UserOperator.TableName = null;
            this.txtEnd.UserOperator.UpdateMsg = null;
            this.txtEnd.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtEnd.ValueEx")));
            this.txtEnd.Visible = false;
            this.txtEnd.TextChanged += new System.EventHandler(this.txtBegin_TextChanged);
            // 
            // textBox16
            // 
            this.textBox16.BackColor = System.Drawing.SystemColors.Control;
            this.textBox16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox16.Location = new System.Drawing.Point(11, 87);
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.Size = new System.Drawing.Size(117, 21);
            this.textBox16.TabIndex = 8;
            this.textBox16.TabStop = false;
            this.textBox16.Text = "止桩号";
            // 
            // textBox18
            // 
            this.textBox18.BackColor = System.Drawing.SystemColors.Control;
            this.textBox18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox18.Location = new System.Drawing.Point(11, 223);
            this.textBox18.Name = "textBox18";
            this.textBox18.ReadOnly = true;
            this.textBox18.Size = new System.Drawing.Size(117, 21);
            this.textBox18.TabIndex = 22;
            this.textBox18.TabStop = false;
            this.textBox18.Text = "建设单位负责人";
            // 
            // textBox20
            // 
            this.textBox20.BackColor = System.Drawing.SystemColors.Control;
            this.textBox20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox20.Location = new System.Drawing.Point(11, 203);
            this.textBox20.Name = "textBox20";
            this.textBox20.ReadOnly = true;
            this.textBox20.Size = new System.Drawing.Size(117, 21);
            this.textBox20.TabIndex = 20;
            this.textBox20.TabStop = false;
            this.textBox20.Text = "建设单位";
            // 
            // textBox22
            // 
            this.textBox22.BackColor = System.Drawing.SystemColors.Control;
            this.textBox22.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox22.Location = new System.Drawing.Point(11, 185);
            this.textBox22.Name = "textBox22";
            this.textBox22.ReadOnly = true;
            this.textBox22.Size = new System.Drawing.Size(117, 21);
            this.textBox22.TabIndex = 18;
            this.textBox22.TabStop = false;
            this.textBox22.Text = "竣工日期";
            // 
            // textBox24
            // 
            this.textBox24.BackColor = System.Drawing.SystemColors.Control;
            this.textBox24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox24.Location = new System.Drawing.Point(11, 165);
            this.textBox24.Name = "textBox24";
            this.textBox24.ReadOnly = true;
            this.textBox24.Size = new System.Drawing.Size(117, 21);
            this.textBox24.TabIndex = 16;
            this.textBox24.TabStop = false;
            this.textBox24.Text = "开工日期";
            // 
            // txtPageFooter
            // 
            this.txtPageFooter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPageFooter.Location = new System.Drawing.Point(127, 303);
            this.txtPageFooter.Name = "txtPageFooter";
            this.txtPageFooter.Size = new System.Drawing.Size(183, 21);
            this.txtPageFooter.TabIndex = 31;
            this.txtPageFooter.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue6")));
            this.txtPageFooter.UserOperator.IDColName = "ID";
            this.txtPageFooter.UserOperator.ModifyColName = "ReportFooter";
            this.txtPageFooter.UserOperator.RefreshNodeText = false;
            this.txtPageFooter.UserOperator.RelationField = null;
            this.txtPageFooter.UserOperator.RelationField_Description = null;
            this.txtPageFooter.UserOperator.RelationNode = null;
            this.txtPageFooter.UserOperator.RelationTable = null;
            this.txtPageFooter.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtPageFooter.UserOperator.TableName = null;
            this.txtPageFooter.UserOperator.UpdateMsg = null;
            this.txtPageFooter.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtPageFooter.ValueEx")));
            // 
            // textBox26
            // 
            this.textBox26.BackColor = System.Drawing.SystemColors.Control;
            this.textBox26.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox26.Location = new System.Drawing.Point(11, 303);
            this.textBox26.Name = "textBox26";
            this.textBox26.ReadOnly = true;
            this.textBox26.Size = new System.Drawing.Size(117, 21);
            this.textBox26.TabIndex = 30;
            this.textBox26.TabStop = false;
            this.textBox26.Text = "报表页脚";
            // 
            // txtPageHeader
            // 
            this.txtPageHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPageHeader.Location = new System.Drawing.Point(127, 283);
            this.txtPageHeader.Name = "txtPageHeader";
            this.txtPageHeader.Size = new System.Drawing.Size(183, 21);
            this.txtPageHeader.TabIndex = 29;
            this.txtPageHeader.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue7")));
            this.txtPageHeader.UserOperator.IDColName = "ID";
            this.txtPageHeader.UserOperator.ModifyColName = "ReportHeader";
            this.txtPageHeader.UserOperator.RefreshNodeText = false;
            this.txtPageHeader.UserOperator.RelationField = null;
            this.txtPageHeader.UserOperator.RelationField_Description = null;
            this.txtPageHeader.UserOperator.RelationNode = null;
            this.txtPageHeader.UserOperator.RelationTable = null;
            this.txtPageHeader.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtPageHeader.UserOperator.TableName = null;
            this.txtPageHeader.UserOperator.UpdateMsg = null;
            this.txtPageHeader.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtPageHeader.ValueEx")));
            // 
            // textBox28
            // 
            this.textBox28.BackColor = System.Drawing.SystemColors.Control;
            this.textBox28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox28.Location = new System.Drawing.Point(11, 283);
            this.textBox28.Name = "textBox28";
            this.textBox28.ReadOnly = true;
            this.textBox28.Size = new System.Drawing.Size(117, 21);
            this.textBox28.TabIndex = 28;
            this.textBox28.TabStop = false;
            this.textBox28.Text = "报表页眉";
            // 
            // textBox30
            // 
            this.textBox30.BackColor = System.Drawing.SystemColors.Control;
            this.textBox30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox30.Location = new System.Drawing.Point(11, 263);
            this.textBox30.Name = "textBox30";
            this.textBox30.ReadOnly = true;
            this.textBox30.Size = new System.Drawing.Size(117, 21);
            this.textBox30.TabIndex = 26;
            this.textBox30.TabStop = false;
            this.textBox30.Text = "勘察设计单位负责人";
            // 
            // textBox32
            // 
            this.textBox32.BackColor = System.Drawing.SystemColors.Control;
            this.textBox32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox32.Location = new System.Drawing.Point(11, 243);
            this.textBox32.Name = "textBox32";
            this.textBox32.ReadOnly = true;
            this.textBox32.Size = new System.Drawing.Size(117, 21);
            this.textBox32.TabIndex = 24;
            this.textBox32.TabStop = false;
            this.textBox32.Text = "勘察设计单位";
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Location = new System.Drawing.Point(127, 323);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(183, 21);
            this.txtMemo.TabIndex = 33;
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
            // textBox34
            // 
            this.textBox34.BackColor = System.Drawing.SystemColors.Control;
            this.textBox34.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox34.Location = new System.Drawing.Point(11, 323);
            this.textBox34.Name = "textBox34";
            this.textBox34.ReadOnly = true;
            this.textBox34.Size = new System.Drawing.Size(117, 21);
            this.textBox34.TabIndex = 32;
            this.textBox34.TabStop = false;
            this.textBox34.Text = "备注";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(127, 48);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(183, 20);
            this.cmbType.TabIndex = 4;
            this.cmbType.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue9")));
            this.cmbType.UserOperator.IDColName = "ID";
            this.cmbType.UserOperator.ModifyColName = "TLJB";
            this.cmbType.UserOperator.RefreshNodeText = false;
            this.cmbType.UserOperator.RelationField = null;
            this.cmbType.UserOperator.RelationField_Description = null;
            this.cmbType.UserOperator.RelationNode = null;
            this.cmbType.UserOperator.RelationTable = null;
            this.cmbType.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.Code;
            this.cmbType.UserOperator.TableName = "BIZ_RWY_PROJECT";
            this.cmbType.UserOperator.UpdateMsg = "确认要修改该项目的路线级别吗?";
            this.cmbType.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("cmbType.ValueEx")));
            // 
            // dtpBegin
            // 
            this.dtpBegin.Checked = false;
            this.dtpBegin.Location = new System.Drawing.Point(127, 164);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(183, 21);
            this.dtpBegin.TabIndex = 16;
            this.dtpBegin.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue10")));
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
            this.dtpBegin.Value = new System.DateTime(2008, 3, 20, 17, 52, 12, 0);
            this.dtpBegin.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("dtpBegin.ValueEx")));
            // 
            // dtpEnd
            // 
            this.dtpEnd.Checked = false;
            this.dtpEnd.Location = new System.Drawing.Point(127, 183);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(183, 21);
            this.dtpEnd.TabIndex = 17;
            this.dtpEnd.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue11")));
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
            this.dtpEnd.Value = new System.DateTime(2008, 3, 20, 17, 52, 12, 0);
            this.dtpEnd.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("dtpEnd.ValueEx")));
            // 
            // txtJS
            // 
            this.txtJS.BackColor = System.Drawing.Color.White;
            this.txtJS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.txtJS.InnerButton.BackColor = System.Drawing.Color.LightGray;
            this.txtJS.InnerButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.txtJS.InnerButton.Location = new System.Drawing.Point(168, 0);
            this.txtJS.InnerButton.Name = "";
            this.txtJS.InnerButton.Size = new System.Drawing.Size(15, 21);
            this.txtJS.InnerButton.TabIndex = 0;
            this.txtJS.InnerButton.Text = "…";
            this.txtJS.InnerButton.UseVisualStyleBackColor = false;
            this.txtJS.Location = new System.Drawing.Point(127, 203);
            this.txtJS.Name = "txtJS";
            this.txtJS.ReadOnly = true;
            this.txtJS.RelationEdit = null;
            this.txtJS.ShowType = WelnoZo.Controls.CommonCtlEx.ButtonEdit_OnlyForPrj.ShowTypes.Unit;
            this.txtJS.Size = new System.Drawing.Size(183, 21);
            this.txtJS.TabIndex = 34;
            this.txtJS.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue12")));
            this.txtJS.UserOperator.IDColName = "ID";
            this.txtJS.UserOperator.ModifyColName = "JSDW";
            this.txtJS.UserOperator.RefreshNodeText = false;
            this.txtJS.UserOperator.RelationField = "ID";
            this.txtJS.UserOperator.RelationField_Description = "Description";
            this.txtJS.UserOperator.RelationNode = null;
            this.txtJS.UserOperator.RelationTable = "BIZ_RWY_JIANSHE";
            this.txtJS.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtJS.UserOperator.TableName = null;
            this.txtJS.UserOperator.UpdateMsg = null;
            this.txtJS.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtJS.ValueEx")));
            // 
            // txtJSFZR
            // 
            this.txtJSFZR.BackColor = System.Drawing.Color.White;
            this.txtJSFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.txtJSFZR.InnerButton.BackColor = System.Drawing.Color.LightGray;
            this.txtJSFZR.InnerButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.txtJSFZR.InnerButton.Location = new System.Drawing.Point(168, 0);
            this.txtJSFZR.InnerButton.Name = "";
            this.txtJSFZR.InnerButton.Size = new System.Drawing.Size(15, 21);
            this.txtJSFZR.InnerButton.TabIndex = 0;
            this.txtJSFZR.InnerButton.Text = "…";
            this.txtJSFZR.InnerButton.UseVisualStyleBackColor = false;
            this.txtJSFZR.Location = new System.Drawing.Point(127, 223);
            this.txtJSFZR.Name = "txtJSFZR";
            this.txtJSFZR.ReadOnly = true;
            this.txtJSFZR.RelationEdit = this.txtJS;
            this.txtJSFZR.ShowType = WelnoZo.Controls.CommonCtlEx.ButtonEdit_OnlyForPrj.ShowTypes.UnitFZR;
            this.txtJSFZR.Size = new System.Drawing.Size(183, 21);
            this.txtJSFZR.TabIndex = 35;
            this.txtJSFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue13")));
            this.txtJSFZR.UserOperator.IDColName = "ID";
            this.txtJSFZR.UserOperator.ModifyColName = "JSDWFZR";
            this.txtJSFZR.UserOperator.RefreshNodeText = false;
            this.txtJSFZR.UserOperator.RelationField = "ID";
            this.txtJSFZR.UserOperator.RelationField_Description = "Description";
            this.txtJSFZR.UserOperator.RelationNode = null;
            this.txtJSFZR.UserOperator.RelationTable = "BIZ_RWY_JIANSHE_FZR";
            this.txtJSFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtJSFZR.UserOperator.TableName = null;
            this.txtJSFZR.UserOperator.UpdateMsg = null;
            this.txtJSFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtJSFZR.ValueEx")));
            // 
            // txtKC
            // 
            this.txtKC.BackColor = System.Drawing.Color.White;
            this.txtKC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.txtKC.InnerButton.BackColor = System.Drawing.Color.LightGray;
            this.txtKC.InnerButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.txtKC.InnerButton.Location = new System.Drawing.Point(168, 0);
            this.txtKC.InnerButton.Name = "";
            this.txtKC.InnerButton.Size = new System.Drawing.Size(15, 21);
            this.txtKC.InnerButton.TabIndex = 0;
            this.txtKC.InnerButton.Text = "…";
            this.txtKC.InnerButton.UseVisualStyleBackColor = false;
            this.txtKC.Location = new System.Drawing.Point(127, 243);
            this.txtKC.Name = "txtKC";
            this.txtKC.ReadOnly = true;
            this.txtKC.RelationEdit = null;
            this.txtKC.ShowType = WelnoZo.Controls.CommonCtlEx.ButtonEdit_OnlyForPrj.ShowTypes.KC;
            this.txtKC.Size = new System.Drawing.Size(183, 21);
            this.txtKC.TabIndex = 36;
            this.txtKC.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue14")));
            this.txtKC.UserOperator.IDColName = "ID";
            this.txtKC.UserOperator.ModifyColName = "KCSJDW";
            this.txtKC.UserOperator.RefreshNodeText = false;
            this.txtKC.UserOperator.RelationField = "ID";
            this.txtKC.UserOperator.RelationField_Description = "Description";
            this.txtKC.UserOperator.RelationNode = null;
            this.txtKC.UserOperator.RelationTable = "BIZ_RWY_KANCHASHEJI";
            this.txtKC.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtKC.UserOperator.TableName = null;
            this.txtKC.UserOperator.UpdateMsg = null;
            this.txtKC.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtKC.ValueEx")));
            // 
            // txtKCFZR
            // 
            this.txtKCFZR.BackColor = System.Drawing.Color.White;
            this.txtKCFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.txtKCFZR.InnerButton.BackColor = System.Drawing.Color.LightGray;
            this.txtKCFZR.InnerButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.txtKCFZR.InnerButton.Location = new System.Drawing.Point(168, 0);
            this.txtKCFZR.InnerButton.Name = "";
            this.txtKCFZR.InnerButton.Size = new System.Drawing.Size(15, 21);
            this.txtKCFZR.InnerButton.TabIndex = 0;
            this.txtKCFZR.InnerButton.Text = "…";
            this.txtKCFZR.InnerButton.UseVisualStyleBackColor = false;
            this.txtKCFZR.Location = new System.Drawing.Point(127, 263);
            this.txtKCFZR.Name = "txtKCFZR";
            this.txtKCFZR.ReadOnly = true;
            this.txtKCFZR.RelationEdit = this.txtKC;
            this.txtKCFZR.ShowType = WelnoZo.Controls.CommonCtlEx.ButtonEdit_OnlyForPrj.ShowTypes.KCFZR;
            this.txtKCFZR.Size = new System.Drawing.Size(183, 21);
            this.txtKCFZR.TabIndex = 37;
            this.txtKCFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue15")));
            this.txtKCFZR.UserOperator.IDColName = "ID";
            this.txtKCFZR.UserOperator.ModifyColName = "KCSJDWFZR";
            this.txtKCFZR.UserOperator.RefreshNodeText = false;
            this.txtKCFZR.UserOperator.RelationField = "ID";
            this.txtKCFZR.UserOperator.RelationField_Description = "Description";
            this.txtKCFZR.UserOperator.RelationNode = null;
            this.txtKCFZR.UserOperator.RelationTable = "BIZ_RWY_KANCHASHEJI_FZR";
            this.txtKCFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtKCFZR.UserOperator.TableName = null;
            this.txtKCFZR.UserOperator.UpdateMsg = null;
            this.txtKCFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtKCFZR.ValueEx")));
            // 
            // txtEnd_Show
            // 
            this.txtEnd_Show.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEnd_Show.Location = new System.Drawing.Point(127, 87);
            this.txtEnd_Show.Name = "txtEnd_Show";
            this.txtEnd_Show.Size = new System.Drawing.Size(183, 21);
            this.txtEnd_Show.TabIndex = 39;
            this.txtEnd_Show.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue16")));
            this.txtEnd_Show.UserOperator.IDColName = "";
            this.txtEnd_Show.UserOperator.ModifyColName = "";
            this.txtEnd_Show.UserOperator.RefreshNodeText = false;
            this.txtEnd_Show.UserOperator.RelationField = null;
            this.txtEnd_Show.UserOperator.RelationField_Description = null;
            this.txtEnd_Show.UserOperator.RelationNode = null;
            this.txtEnd_Show.UserOperator.RelationTable = null;
            this.txtEnd_Show.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtEnd_Show.UserOperator.TableName = null;
            this.txtEnd_Show.UserOperator.UpdateMsg = null;
            this.txtEnd_Show.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtEnd_Show.ValueEx")));
            this.txtEnd_Show.TextChanged += new System.EventHandler(this.txtBegin_Show_TextChanged);
            // 
            // txtBegin_Show
            // 
            this.txtBegin_Show.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBegin_Show.Location = new System.Drawing.Point(127, 67);
            this.txtBegin_Show.Name = "txtBegin_Show";
            this.txtBegin_Show.Size = new System.Drawing.Size(183, 21);
            this.txtBegin_Show.TabIndex = 38;
            this.txtBegin_Show.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue17")));
            this.txtBegin_Show.UserOperator.IDColName = "";
            this.txtBegin_Show.UserOperator.ModifyColName = "";
            this.txtBegin_Show.UserOperator.RefreshNodeText = false;
            this.txtBegin_Show.UserOperator.RelationField = null;
            this.txtBegin_Show.UserOperator.RelationField_Description = null;
            this.txtBegin_Show.UserOperator.RelationNode = null;
            this.txtBegin_Show.UserOperator.RelationTable = null;
            this.txtBegin_Show.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtBegin_Show.UserOperator.TableName = null;
            this.txtBegin_Show.UserOperator.UpdateMsg = null;
            this.txtBegin_Show.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtBegin_Show.ValueEx")));
            this.txtBegin_Show.TextChanged += new System.EventHandler(this.txtBegin_Show_TextChanged);
            // 
            // ctlProperty_JSXM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtEnd_Show);
            this.Controls.Add(this.txtBegin_Show);
            this.Controls.Add(this.txtKCFZR);
            this.Controls.Add(this.txtKC);
            this.Controls.Add(this.txtJSFZR);
            this.Controls.Add(this.txtJS);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.dtpBegin);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.textBox34);
            this.Controls.Add(this.txtPageFooter);
            this.Controls.Add(this.textBox26);
            this.Controls.Add(this.txtPageHeader);
            this.Controls.Add(this.textBox28);
            this.Controls.Add(this.textBox30);
            this.Controls.Add(this.textBox32);
            this.Controls.Add(this.textBox18);
            this.Controls.Add(this.textBox20);
            this.Controls.Add(this.textBox22);
            this.Controls.Add(this.textBox24);
            this.Controls.Add(this.txtTotalMoney);
            this.Controls.Add(this.textBox10);
            this.Controls.Add(this.txtTotalWay);
            this.Controls.Add(this.textBox12);
            this.Controls.Add(this.txtBeginToEnd);
            this.Controls.Add(this.textBox14);
            this.Controls.Add(this.txtEnd);
            this.Controls.Add(this.textBox16);
            this.Controls.Add(this.txtBegin);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.txtRoal);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.textBox1);
            this.Name = "ctlProperty_JSXM";
            this.Size = new System.Drawing.Size(322, 454);
            this.TableName = "BIZ_RWY_PROJECT";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.TextBox textBox6;
        public TextBoxEx txtName;
        public TextBoxEx txtRoal;
        private System.Windows.Forms.TextBox textBox8;
        public TextBoxEx txtBegin;
        public TextBoxEx txtTotalMoney;
        private System.Windows.Forms.TextBox textBox10;
        public TextBoxEx txtTotalWay;
        private System.Windows.Forms.TextBox textBox12;
        public System.Windows.Forms.TextBox txtBeginToEnd;
        private System.Windows.Forms.TextBox textBox14;
        public TextBoxEx txtEnd;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.TextBox textBox20;
        private System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.TextBox textBox24;
        public TextBoxEx txtPageFooter;
        private System.Windows.Forms.TextBox textBox26;
        public TextBoxEx txtPageHeader;
        private System.Windows.Forms.TextBox textBox28;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.TextBox textBox32;
        public TextBoxEx txtMemo;
        private System.Windows.Forms.TextBox textBox34;
        private ComboBoxEx cmbType;
        private DateTimePickerEx dtpBegin;
        private DateTimePickerEx dtpEnd;
        private ButtonEdit_OnlyForPrj txtJS;
        private ButtonEdit_OnlyForPrj txtJSFZR;
        private ButtonEdit_OnlyForPrj txtKC;
        private ButtonEdit_OnlyForPrj txtKCFZR;

        public TextBoxEx txtEnd_Show;
        public TextBoxEx txtBegin_Show;

    }
}
