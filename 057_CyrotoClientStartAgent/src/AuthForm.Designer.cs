namespace Cyroto.Client.StartAgent
{
    partial class AuthForm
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox_Our = new System.Windows.Forms.TextBox();
            this.textBox1_MainPage = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_MSN = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_EMail = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_Phone = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_POST = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_Dep = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_Man = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_QQ = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_DetailAdd = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_MOBILE = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_ADD = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_Active = new System.Windows.Forms.TextBox();
            this.Label_Man = new System.Windows.Forms.Label();
            this.textBox_MachineCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_Buy = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Acitve = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.textBox1_MainPage);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.textBox_MSN);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.textBox_EMail);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.textBox_Phone);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.textBox_POST);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.textBox_Dep);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.textBox_Man);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.textBox_QQ);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.textBox_DetailAdd);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.textBox_MOBILE);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.textBox_ADD);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.textBox_Active);
            this.panel2.Controls.Add(this.Label_Man);
            this.panel2.Controls.Add(this.textBox_MachineCode);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(14, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(529, 247);
            this.panel2.TabIndex = 67;
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.Color.Red;
            this.label13.Location = new System.Drawing.Point(3, 209);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(511, 18);
            this.label13.TabIndex = 94;
            this.label13.Text = "若你无法连接外网,请与以下客户电话联系,以便进行人工激活！";
            // 
            // textBox_Our
            // 
            this.textBox_Our.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox_Our.ForeColor = System.Drawing.Color.Navy;
            this.textBox_Our.Location = new System.Drawing.Point(14, 261);
            this.textBox_Our.Multiline = true;
            this.textBox_Our.Name = "textBox_Our";
            this.textBox_Our.ReadOnly = true;
            this.textBox_Our.Size = new System.Drawing.Size(531, 54);
            this.textBox_Our.TabIndex = 93;
            this.textBox_Our.Text = "1\r\n2\r\n3\r\n4\r\n";
            // 
            // textBox1_MainPage
            // 
            this.textBox1_MainPage.Location = new System.Drawing.Point(81, 175);
            this.textBox1_MainPage.Name = "textBox1_MainPage";
            this.textBox1_MainPage.Size = new System.Drawing.Size(160, 21);
            this.textBox1_MainPage.TabIndex = 87;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 178);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 86;
            this.label12.Text = "您的主页：";
            // 
            // textBox_MSN
            // 
            this.textBox_MSN.Location = new System.Drawing.Point(354, 145);
            this.textBox_MSN.Name = "textBox_MSN";
            this.textBox_MSN.Size = new System.Drawing.Size(160, 21);
            this.textBox_MSN.TabIndex = 85;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(276, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 84;
            this.label6.Text = "您的MSN：";
            // 
            // textBox_EMail
            // 
            this.textBox_EMail.Location = new System.Drawing.Point(354, 118);
            this.textBox_EMail.Name = "textBox_EMail";
            this.textBox_EMail.Size = new System.Drawing.Size(160, 21);
            this.textBox_EMail.TabIndex = 83;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(276, 121);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 82;
            this.label7.Text = "电子邮箱(*)：";
            // 
            // textBox_Phone
            // 
            this.textBox_Phone.Location = new System.Drawing.Point(354, 91);
            this.textBox_Phone.Name = "textBox_Phone";
            this.textBox_Phone.Size = new System.Drawing.Size(160, 21);
            this.textBox_Phone.TabIndex = 81;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(276, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 80;
            this.label8.Text = "邮编：";
            // 
            // textBox_POST
            // 
            this.textBox_POST.Location = new System.Drawing.Point(354, 64);
            this.textBox_POST.Name = "textBox_POST";
            this.textBox_POST.Size = new System.Drawing.Size(160, 21);
            this.textBox_POST.TabIndex = 79;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(276, 94);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 78;
            this.label9.Text = "电话：";
            // 
            // textBox_Dep
            // 
            this.textBox_Dep.Location = new System.Drawing.Point(354, 37);
            this.textBox_Dep.Name = "textBox_Dep";
            this.textBox_Dep.Size = new System.Drawing.Size(160, 21);
            this.textBox_Dep.TabIndex = 77;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(276, 13);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(71, 12);
            this.label10.TabIndex = 76;
            this.label10.Text = "激活码(*)：";
            // 
            // textBox_Man
            // 
            this.textBox_Man.Location = new System.Drawing.Point(81, 40);
            this.textBox_Man.Name = "textBox_Man";
            this.textBox_Man.Size = new System.Drawing.Size(160, 21);
            this.textBox_Man.TabIndex = 75;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(276, 40);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 74;
            this.label11.Text = "注册单位：";
            // 
            // textBox_QQ
            // 
            this.textBox_QQ.Location = new System.Drawing.Point(81, 148);
            this.textBox_QQ.Name = "textBox_QQ";
            this.textBox_QQ.Size = new System.Drawing.Size(160, 21);
            this.textBox_QQ.TabIndex = 73;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 151);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 72;
            this.label5.Text = "您的QQ：";
            // 
            // textBox_DetailAdd
            // 
            this.textBox_DetailAdd.Location = new System.Drawing.Point(81, 121);
            this.textBox_DetailAdd.Name = "textBox_DetailAdd";
            this.textBox_DetailAdd.Size = new System.Drawing.Size(160, 21);
            this.textBox_DetailAdd.TabIndex = 71;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 124);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 70;
            this.label4.Text = "详细地址：";
            // 
            // textBox_MOBILE
            // 
            this.textBox_MOBILE.Location = new System.Drawing.Point(81, 94);
            this.textBox_MOBILE.Name = "textBox_MOBILE";
            this.textBox_MOBILE.Size = new System.Drawing.Size(160, 21);
            this.textBox_MOBILE.TabIndex = 69;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 68;
            this.label3.Text = "手机：";
            // 
            // textBox_ADD
            // 
            this.textBox_ADD.Location = new System.Drawing.Point(81, 67);
            this.textBox_ADD.Name = "textBox_ADD";
            this.textBox_ADD.Size = new System.Drawing.Size(160, 21);
            this.textBox_ADD.TabIndex = 67;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 66;
            this.label2.Text = "注册地址：";
            // 
            // textBox_Active
            // 
            this.textBox_Active.Location = new System.Drawing.Point(354, 10);
            this.textBox_Active.Name = "textBox_Active";
            this.textBox_Active.Size = new System.Drawing.Size(160, 21);
            this.textBox_Active.TabIndex = 65;
            // 
            // Label_Man
            // 
            this.Label_Man.AutoSize = true;
            this.Label_Man.Location = new System.Drawing.Point(7, 43);
            this.Label_Man.Name = "Label_Man";
            this.Label_Man.Size = new System.Drawing.Size(71, 12);
            this.Label_Man.TabIndex = 64;
            this.Label_Man.Text = "注册人(*)：";
            // 
            // textBox_MachineCode
            // 
            this.textBox_MachineCode.Location = new System.Drawing.Point(81, 13);
            this.textBox_MachineCode.Name = "textBox_MachineCode";
            this.textBox_MachineCode.ReadOnly = true;
            this.textBox_MachineCode.Size = new System.Drawing.Size(160, 21);
            this.textBox_MachineCode.TabIndex = 63;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 62;
            this.label1.Text = "机器码：";
            // 
            // button_Buy
            // 
            this.button_Buy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Buy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.button_Buy.Location = new System.Drawing.Point(404, 334);
            this.button_Buy.Name = "button_Buy";
            this.button_Buy.Size = new System.Drawing.Size(63, 23);
            this.button_Buy.TabIndex = 69;
            this.button_Buy.Text = "我想购买";
            this.button_Buy.UseVisualStyleBackColor = true;
            this.button_Buy.Click += new System.EventHandler(this.button_Buy_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.button_Cancel.Location = new System.Drawing.Point(480, 334);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(63, 23);
            this.button_Cancel.TabIndex = 68;
            this.button_Cancel.Text = "以后再说";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_Acitve
            // 
            this.button_Acitve.Location = new System.Drawing.Point(316, 334);
            this.button_Acitve.Name = "button_Acitve";
            this.button_Acitve.Size = new System.Drawing.Size(75, 23);
            this.button_Acitve.TabIndex = 94;
            this.button_Acitve.Text = "立即激活";
            this.button_Acitve.UseVisualStyleBackColor = true;
            this.button_Acitve.Click += new System.EventHandler(this.button_Acitve_Click);
            // 
            // AuthForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 364);
            this.ControlBox = false;
            this.Controls.Add(this.button_Acitve);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.textBox_Our);
            this.Controls.Add(this.button_Buy);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "激活";
            this.Load += new System.EventHandler(this.AuthForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AuthForm_KeyDown);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.TextBox textBox1_MainPage;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.TextBox textBox_MSN;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox textBox_EMail;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.TextBox textBox_Phone;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox textBox_POST;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.TextBox textBox_Dep;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox textBox_Man;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.TextBox textBox_QQ;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox textBox_DetailAdd;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox textBox_MOBILE;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBox_ADD;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBox_Active;
        private System.Windows.Forms.Label Label_Man;
        public System.Windows.Forms.TextBox textBox_MachineCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_Buy;
        private System.Windows.Forms.Button button_Cancel;
        public System.Windows.Forms.TextBox textBox_Our;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button button_Acitve;

    }
}
