/*
 * Builds a fixed two-column panel: read-only caption boxes on the left and extended text boxes on
 * the right. Each right-hand box is keyed by the "ID" column and targets one column of the record.
 * The constructor builds the controls first and then sets the panel's table name.
 */
namespace WelnoZo.Controls
{
    public class ctlProperty_Dept : WelnoZo.Controls.ctlBase_Property  
    {
        private System.ComponentModel.IContainer components = null;

        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtMemo;
        private System.Windows.Forms.TextBox textBox12;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtCode;
        private System.Windows.Forms.TextBox textBox14;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtJLJL;
        private System.Windows.Forms.TextBox textBox16;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtKCJL;
        private System.Windows.Forms.TextBox textBox8;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtSGJL;
        private System.Windows.Forms.TextBox textBox6;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtJLGCS;
        private System.Windows.Forms.TextBox textBox4;
        private WelnoZo.Controls.CommonCtlEx.TextBoxEx txtName;
        private System.Windows.Forms.TextBox textBox1;

        protected override void Dispose(bool disposing)
        {
            // Nothing here assigns components, so it can stay null, and the check skips it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Only txtMemo and txtJLGCS are left editable. Only txtName sets RefreshNodeText to true.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProperty_Dept));
            this.txtMemo = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox12 = new System.Windows.Forms.TextBox();
            this.txtCode = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.txtJLJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox16 = new System.Windows.Forms.TextBox();
            this.txtKCJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.txtSGJL = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.txtJLGCS = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.txtName = new WelnoZo.Controls.CommonCtlEx.TextBoxEx();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtMemo
            // 
            this.txtMemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMemo.Location = new System.Drawing.Point(146, 127);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(311, 21);
            this.txtMemo.TabIndex = 103;
            this.txtMemo.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue")));
            this.txtMemo.UserOperator.IDColName = "ID";
            this.txtMemo.UserOperator.ModifyColName = "MEMO";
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
            // textBox12
            // 
            this.textBox12.BackColor = System.Drawing.SystemColors.Control;
            this.textBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox12.Location = new System.Drawing.Point(12, 127);
            this.textBox12.Name = "textBox12";
            this.textBox12.ReadOnly = true;
            this.textBox12.Size = new System.Drawing.Size(135, 21);
            this.textBox12.TabIndex = 102;
            this.textBox12.TabStop = false;
            this.textBox12.Text = "备注";
            // 
            // txtCode
            // 
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCode.Location = new System.Drawing.Point(146, 109);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(311, 21);
            this.txtCode.TabIndex = 101;
            this.txtCode.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue1")));
            this.txtCode.UserOperator.IDColName = "ID";
            this.txtCode.UserOperator.ModifyColName = "CODE";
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
            // textBox14
            // 
            this.textBox14.BackColor = System.Drawing.SystemColors.Control;
            this.textBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox14.Location = new System.Drawing.Point(12, 109);
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.Size = new System.Drawing.Size(135, 21);
            this.textBox14.TabIndex = 100;
            this.textBox14.TabStop = false;
            this.textBox14.Text = "编号";
            // 
            // txtJLJL
            // 
            this.txtJLJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJLJL.Location = new System.Drawing.Point(146, 89);
            this.txtJLJL.Name = "txtJLJL";
            this.txtJLJL.ReadOnly = true;
            this.txtJLJL.Size = new System.Drawing.Size(311, 21);
            this.txtJLJL.TabIndex = 99;
            this.txtJLJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue2")));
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
            // textBox16
            // 
            this.textBox16.BackColor = System.Drawing.SystemColors.Control;
            this.textBox16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox16.Location = new System.Drawing.Point(12, 89);
            this.textBox16.Name = "textBox16";
            this.textBox16.ReadOnly = true;
            this.textBox16.Size = new System.Drawing.Size(135, 21);
            this.textBox16.TabIndex = 98;
            this.textBox16.TabStop = false;
            this.textBox16.Text = "监理单位验收结论";
            // 
            // txtKCJL
            // 
            this.txtKCJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtKCJL.Location = new System.Drawing.Point(146, 69);
            this.txtKCJL.Name = "txtKCJL";
            this.txtKCJL.ReadOnly = true;
            this.txtKCJL.Size = new System.Drawing.Size(311, 21);
            this.txtKCJL.TabIndex = 97;
            this.txtKCJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue3")));
            this.txtKCJL.UserOperator.IDColName = "ID";
            this.txtKCJL.UserOperator.ModifyColName = "KCSJDWYSJL";
            this.txtKCJL.UserOperator.RefreshNodeText = false;
            this.txtKCJL.UserOperator.RelationField = null;
            this.txtKCJL.UserOperator.RelationField_Description = null;
            this.txtKCJL.UserOperator.RelationNode = null;
            this.txtKCJL.UserOperator.RelationTable = null;
            this.txtKCJL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtKCJL.UserOperator.TableName = null;
            this.txtKCJL.UserOperator.UpdateMsg = null;
            this.txtKCJL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtKCJL.ValueEx")));
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.SystemColors.Control;
            this.textBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox8.Location = new System.Drawing.Point(12, 69);
            this.textBox8.Name = "textBox8";
            this.textBox8.ReadOnly = true;
            this.textBox8.Size = new System.Drawing.Size(135, 21);
            this.textBox8.TabIndex = 96;
            this.textBox8.TabStop = false;
            this.textBox8.Text = "勘察设计单位验收结论";
            // 
            // txtSGJL
            // 
            this.txtSGJL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSGJL.Location = new System.Drawing.Point(146, 49);
            this.txtSGJL.Name = "txtSGJL";
            this.txtSGJL.ReadOnly = true;
            this.txtSGJL.Size = new System.Drawing.Size(311, 21);
            this.txtSGJL.TabIndex = 95;
            this.txtSGJL.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue4")));
            this.txtSGJL.UserOperator.IDColName = "ID";
            this.txtSGJL.UserOperator.ModifyColName = "SGDWYSJL";
            this.txtSGJL.UserOperator.RefreshNodeText = false;
            this.txtSGJL.UserOperator.RelationField = null;
            this.txtSGJL.UserOperator.RelationField_Description = null;
            this.txtSGJL.UserOperator.RelationNode = null;
            this.txtSGJL.UserOperator.RelationTable = null;
            this.txtSGJL.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtSGJL.UserOperator.TableName = null;
            this.txtSGJL.UserOperator.UpdateMsg = null;
            this.txtSGJL.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtSGJL.ValueEx")));
            // 
            // textBox6
            // 
            this.textBox6.BackColor = System.Drawing.SystemColors.Control;
            this.textBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox6.Location = new System.Drawing.Point(12, 49);
            this.textBox6.Name = "textBox6";
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new System.Drawing.Size(135, 21);
            this.textBox6.TabIndex = 94;
            this.textBox6.TabStop = false;
            this.textBox6.Text = "施工单位验收结论";
            // 
            // txtJLGCS
            // 
            this.txtJLGCS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJLGCS.Location = new System.Drawing.Point(146, 31);
            this.txtJLGCS.Name = "txtJLGCS";
            this.txtJLGCS.Size = new System.Drawing.Size(311, 21);
            this.txtJLGCS.TabIndex = 93;
            this.txtJLGCS.UserOperator.ControlValue = ((Cyroto.Client.Selection)(resources.GetObject("resource.ControlValue5")));
            this.txtJLGCS.UserOperator.IDColName = "ID";
            this.txtJLGCS.UserOperator.ModifyColName = "JLGCS";
            this.txtJLGCS.UserOperator.RefreshNodeText = false;
            this.txtJLGCS.UserOperator.RelationField = null;
            this.txtJLGCS.UserOperator.RelationField_Description = null;
            this.txtJLGCS.UserOperator.RelationNode = null;
            this.txtJLGCS.UserOperator.RelationTable = null;
            this.txtJLGCS.UserOperator.RelationType = WelnoZo.Controls.CommonCtlEx.clsCommonCtlEx.RelationTypes.ID;
            this.txtJLGCS.UserOperator.TableName = null;
            this.txtJLGCS.UserOperator.UpdateMsg = null;
            this.txtJLGCS.ValueEx = ((Cyroto.Client.Selection)(resources.GetObject("txtJLGCS.ValueEx")));
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Control;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox4.Location = new System.Drawing.Point(12, 31);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(135, 21);
            this.textBox4.TabIndex = 92;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "监理工程师";
            // 
            // txtName
            // 
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Location = new System.Drawing.Point(146, 11);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(311, 21);
            this.txtName.TabIndex = 91;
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
            this.textBox1.Location = new System.Drawing.Point(12, 11);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(135, 21);
            this.textBox1.TabIndex = 90;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "工程名称";
            // 
            // ctlProperty_Dept
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMemo);
            this.Controls.Add(this.textBox12);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.textBox14);
            this.Controls.Add(this.txtJLJL);
            this.Controls.Add(this.textBox16);
            this.Controls.Add(this.txtKCJL);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.txtSGJL);
            this.Controls.Add(this.textBox6);
            this.Controls.Add(this.txtJLGCS);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.textBox1);
            this.Name = "ctlProperty_Dept";
            this.Size = new System.Drawing.Size(469, 160);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public ctlProperty_Dept()
        {
            InitializeComponent();

            // Set after InitializeComponent, which leaves each box's own TableName null.
            this.TableName = "BIZ_RWY_DEPT";
        }
    }
}
