namespace WelnoZo.Controls
{
    public class ctlProperty_Item : ctlBase_Property
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ctlProperty_Item()
        {
            InitializeComponent();
            
            this.TableName = "BIZ_RWY_ITEM";
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProperty_Item));
            this.txtCode = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.txtJLJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.txtSGJG = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.txtJCY = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.txtFXJSFZR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.txtFXFZR = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.txtName = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.txtMemo = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtCode
            // 
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCode.Location = new System.Drawing.Point(144, 127);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(301, 21);
            this.txtCode.TabIndex = 117;
            this.txtCode.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue")));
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
            // textBox12
            // 
            this.textBox12.BackColor = System.Drawing.SystemColors.Control;
            this.textBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox12.Location = new System.Drawing.Point(10, 127);
            this.textBox12.Name = "textBox12";
            this.textBox12.ReadOnly = true;
            this.textBox12.Size = new System.Drawing.Size(135, 21);
            this.textBox12.TabIndex = 116;
            this.textBox12.TabStop = false;
            this.textBox12.Text = "编号";
            // 
            // txtJLJL
            // 
            this.txtJLJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJLJL.Location = new System.Drawing.Point(144, 109);
            this.txtJLJL.Name = "txtJLJL";
            this.txtJLJL.ReadOnly = true;
            this.txtJLJL.Size = new System.Drawing.Size(301, 21);
            this.txtJLJL.TabIndex = 115;
            this.txtJLJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue1")));
            this.txtJLJL.UserOperator.IDColName = "ID";
            this.txtJLJL.UserOperator.ModifyColName = "JLDWYSJL";
            this.txtJLJL.UserOperator.RefreshNodeText = false;
            this.txtJLJL.UserOperator.RelationField = null;
            this.txtJLJL.UserOperator.RelationField_Description = null;
            this.txtJLJL.UserOperator.RelationNode = null;
            this.txtJLJL.UserOperator.RelationTable = null;
            this.txtJLJL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtJLJL.UserOperator.TableName = null;
            this.txtJLJL.UserOperator.UpdateMsg = null;
            this.txtJLJL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtJLJL.ValueEx")));
            // 
            // textBox14
            // 
            this.textBox14.BackColor = System.Drawing.SystemColors.Control;
            this.textBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox14.Location = new System.Drawing.Point(10, 109);
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.Size = new System.Drawing.Size(135, 21);
            this.textBox14.TabIndex = 114;
            this.textBox14.TabStop = false;
            this.textBox14.Text = "监理单位验收结论";
            // 
            // txtSGJG
            // 
            this.txtSGJG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSGJG.Location = new System.Drawing.Point(144, 89);
            this.txtSGJG.Name = "txtSGJG";
            this.txtSGJG.ReadOnly = true;
            this.txtSGJG.Size = new System.Drawing.Size(301, 21);
            this.txtSGJG.TabIndex = 113;
            this.txtSGJG.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue2")));
            this.txtSGJG.UserOperator.IDColName = "ID";
            this.txtSGJG.UserOperator.ModifyColName = "SGDWJCPDJG";
            this.txtSGJG.UserOperator.RefreshNodeText = false;
            this.txtSGJG.UserOperator.RelationField = null;
            this.txtSGJG.UserOperator.RelationField_Description = null;
            this.txtSGJG.UserOperator.RelationNode = null;
            this.txtSGJG.UserOperator.RelationTable = null;
            this.txtSGJG.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtSGJG.UserOperator.TableName = null;
            this.txtSGJG.UserOperator.UpdateMsg = null;
            this.txtSGJG.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtSGJG.ValueEx")));
            // 
            // textBox16
            // 
            this.textBox16.BackColor = System.Drawing.SystemColors.Control;
            this.textBox16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox16.Location = new System.Drawing.Point(10, 89);
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.Size = new System.Drawing.Size(135, 21);
            this.textBox16.TabIndex = 112;
            this.textBox16.TabStop = false;
            this.textBox16.Text = "施工单位检查评定结果";
            // 
            // txtJCY
            // 
            this.txtJCY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJCY.Location = new System.Drawing.Point(144, 69);
            this.txtJCY.Name = "txtJCY";
            this.txtJCY.Size = new System.Drawing.Size(301, 21);
            this.txtJCY.TabIndex = 111;
            this.txtJCY.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue3")));
            this.txtJCY.UserOperator.IDColName = "ID";
            this.txtJCY.UserOperator.ModifyColName = "ZZZLJCY";
            this.txtJCY.UserOperator.RefreshNodeText = false;
            this.txtJCY.UserOperator.RelationField = null;
            this.txtJCY.UserOperator.RelationField_Description = null;
            this.txtJCY.UserOperator.RelationNode = null;
            this.txtJCY.UserOperator.RelationTable = null;
            this.txtJCY.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtJCY.UserOperator.TableName = null;
            this.txtJCY.UserOperator.UpdateMsg = null;
            this.txtJCY.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtJCY.ValueEx")));
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.SystemColors.Control;
            this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox8.Location = new System.Drawing.Point(10, 69);
            this.textBox8.Name = "textBox8";
            this.textBox8.ReadOnly = true;
            this.textBox8.Size = new System.Drawing.Size(135, 21);
            this.textBox8.TabIndex = 110;
            this.textBox8.TabStop = false;
            this.textBox8.Text = "专职质量检查员";
            // 
            // txtFXJSFZR
            // 
            this.txtFXJSFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFXJSFZR.Location = new System.Drawing.Point(144, 49);
            this.txtFXJSFZR.Name = "txtFXJSFZR";
            this.txtFXJSFZR.Size = new System.Drawing.Size(301, 21);
            this.txtFXJSFZR.TabIndex = 109;
            this.txtFXJSFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue4")));
            this.txtFXJSFZR.UserOperator.IDColName = "ID";
            this.txtFXJSFZR.UserOperator.ModifyColName = "FXGCJSFZR";
            this.txtFXJSFZR.UserOperator.RefreshNodeText = false;
            this.txtFXJSFZR.UserOperator.RelationField = null;
            this.txtFXJSFZR.UserOperator.RelationField_Description = null;
            this.txtFXJSFZR.UserOperator.RelationNode = null;
            this.txtFXJSFZR.UserOperator.RelationTable = null;
            this.txtFXJSFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtFXJSFZR.UserOperator.TableName = null;
            this.txtFXJSFZR.UserOperator.UpdateMsg = null;
            this.txtFXJSFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtFXJSFZR.ValueEx")));
            // 
            // textBox6
            // 
            this.textBox6.BackColor = System.Drawing.SystemColors.Control;
            this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox6.Location = new System.Drawing.Point(10, 49);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new System.Drawing.Size(135, 21);
            this.textBox6.TabIndex = 108;
            this.textBox6.TabStop = false;
            this.textBox6.Text = "分项工程技术负责人";
            // 
            // txtFXFZR
            // 
            this.txtFXFZR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFXFZR.Location = new System.Drawing.Point(144, 31);
            this.txtFXFZR.Name = "txtFXFZR";
            this.txtFXFZR.Size = new System.Drawing.Size(301, 21);
            this.txtFXFZR.TabIndex = 107;
            this.txtFXFZR.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue5")));
            this.txtFXFZR.UserOperator.IDColName = "ID";
            this.txtFXFZR.UserOperator.ModifyColName = "FXGCFZR";
            this.txtFXFZR.UserOperator.RefreshNodeText = false;
            this.txtFXFZR.UserOperator.RelationField = null;
            this.txtFXFZR.UserOperator.RelationField_Description = null;
            this.txtFXFZR.UserOperator.RelationNode = null;
            this.txtFXFZR.UserOperator.RelationTable = null;
            this.txtFXFZR.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtFXFZR.UserOperator.TableName = null;
            this.txtFXFZR.UserOperator.UpdateMsg = null;
            this.txtFXFZR.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtFXFZR.ValueEx")));
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Control;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox4.Location = new System.Drawing.Point(10, 31);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(135, 21);
            this.textBox4.TabIndex = 106;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "分项工程负责人";
            // 
            // txtName
            // 
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Location = new System.Drawing.Point(144, 11);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(301, 21);
            this.txtName.TabIndex = 105;
            this.txtName.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue6")));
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
            this.textBox1.Size = new System.Drawing.Size(135, 21);
            this.textBox1.TabIndex = 104;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "工程名称";
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Location = new System.Drawing.Point(144, 147);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(301, 21);
            this.txtMemo.TabIndex = 119;
            this.txtMemo.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue7")));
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
            // textBox10
            // 
            this.textBox10.BackColor = System.Drawing.SystemColors.Control;
            this.textBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox10.Location = new System.Drawing.Point(10, 147);
            this.textBox10.Name = "textBox10";
            this.textBox10.ReadOnly = true;
            this.textBox10.Size = new System.Drawing.Size(135, 21);
            this.textBox10.TabIndex = 118;
            this.textBox10.TabStop = false;
            this.textBox10.Text = "备注";
            // 
            // ctlProperty_Item
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.textBox10);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.textBox12);
            this.Controls.Add(this.txtJLJL);
            this.Controls.Add(this.textBox14);
            this.Controls.Add(this.txtSGJG);
            this.Controls.Add(this.textBox16);
            this.Controls.Add(this.txtJCY);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.txtFXJSFZR);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.txtFXFZR);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.textBox1);
            this.Name = "ctlProperty_Item";
            this.Size = new System.Drawing.Size(457, 180);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtCode;
        private System.Windows.Forms.TextBox textBox12;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtJLJL;
        private System.Windows.Forms.TextBox textBox14;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtSGJG;
        private System.Windows.Forms.TextBox textBox16;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtJCY;
        private System.Windows.Forms.TextBox textBox8;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtFXJSFZR;
        private System.Windows.Forms.TextBox textBox6;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtFXFZR;
        private System.Windows.Forms.TextBox textBox4;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtName;
        private System.Windows.Forms.TextBox textBox1;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtMemo;
        private System.Windows.Forms.TextBox textBox10;
    }
}
