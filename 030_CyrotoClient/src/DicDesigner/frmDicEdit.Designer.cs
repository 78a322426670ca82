namespace Cyroto.Client.DicDesigner
{
    partial class frmDicEdit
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtType = new System.Windows.Forms.TextBox();
            this.txtEncode = new System.Windows.Forms.TextBox();
            this.dupEncodeLength = new System.Windows.Forms.DomainUpDown();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtSpell = new System.Windows.Forms.TextBox();
            this.chkInput = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCanel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "字典类别(&T):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "编码(&C):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "编码长度(&L):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "描述(&D):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 127);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "简拼(&S):";
            // 
            // txtType
            // 
            this.txtType.Enabled = false;
            this.txtType.Location = new System.Drawing.Point(95, 12);
            this.txtType.Name = "txtType";
            this.txtType.Size = new System.Drawing.Size(324, 21);
            this.txtType.TabIndex = 5;
            // 
            // txtEncode
            // 
            this.txtEncode.Enabled = false;
            this.txtEncode.Location = new System.Drawing.Point(95, 40);
            this.txtEncode.Name = "txtEncode";
            this.txtEncode.Size = new System.Drawing.Size(324, 21);
            this.txtEncode.TabIndex = 6;
            // 
            // dupEncodeLength
            // 
            this.dupEncodeLength.Enabled = false;
            this.dupEncodeLength.Location = new System.Drawing.Point(95, 68);
            this.dupEncodeLength.Name = "dupEncodeLength";
            this.dupEncodeLength.Size = new System.Drawing.Size(324, 21);
            this.dupEncodeLength.TabIndex = 7;
            this.dupEncodeLength.Text = "0";
            this.dupEncodeLength.SelectedItemChanged += new System.EventHandler(this.dupEncodeLength_SelectedItemChanged);
            // 
            // txtDescription
            // 
            this.txtDescription.Enabled = false;
            this.txtDescription.Location = new System.Drawing.Point(95, 96);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(324, 21);
            this.txtDescription.TabIndex = 8;
            this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
            // 
            // txtSpell
            // 
            this.txtSpell.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtSpell.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSpell.Location = new System.Drawing.Point(95, 124);
            this.txtSpell.Name = "txtSpell";
            this.txtSpell.Size = new System.Drawing.Size(324, 21);
            this.txtSpell.TabIndex = 9;
            // 
            // chkInput
            // 
            this.chkInput.AutoSize = true;
            this.chkInput.Enabled = false;
            this.chkInput.Location = new System.Drawing.Point(95, 162);
            this.chkInput.Name = "chkInput";
            this.chkInput.Size = new System.Drawing.Size(132, 16);
            this.chkInput.TabIndex = 10;
            this.chkInput.Text = "是否允许任意层录入";
            this.chkInput.UseVisualStyleBackColor = true;
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(263, 221);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 11;
            this.cmdOk.Text = "确定(&O)";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCanel
            // 
            this.cmdCanel.Location = new System.Drawing.Point(344, 221);
            this.cmdCanel.Name = "cmdCanel";
            this.cmdCanel.Size = new System.Drawing.Size(75, 23);
            this.cmdCanel.TabIndex = 12;
            this.cmdCanel.Text = "取消(&C)";
            this.cmdCanel.UseVisualStyleBackColor = true;
            this.cmdCanel.Click += new System.EventHandler(this.cmdCanel_Click);
            // 
            // frmDicEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 256);
            this.Controls.Add(this.cmdCanel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.chkInput);
            this.Controls.Add(this.txtSpell);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.dupEncodeLength);
            this.Controls.Add(this.txtEncode);
            this.Controls.Add(this.txtType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDicEdit";
            this.Text = "字典设计";
            this.Load += new System.EventHandler(this.frmDicEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.TextBox txtEncode;
        private System.Windows.Forms.DomainUpDown dupEncodeLength;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtSpell;
        private System.Windows.Forms.CheckBox chkInput;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCanel;
    }
}
