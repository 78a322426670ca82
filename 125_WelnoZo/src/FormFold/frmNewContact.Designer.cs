namespace WelnoZo.FormFold
{
    partial class frmNewContact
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
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnJLR = new System.Windows.Forms.Button();
            this.btnJL = new System.Windows.Forms.Button();
            this.btnSGR = new System.Windows.Forms.Button();
            this.btnSG = new System.Windows.Forms.Button();
            this.txtJianLiRen = new System.Windows.Forms.TextBox();
            this.txtJianLi = new System.Windows.Forms.TextBox();
            this.txtShiGongRen = new System.Windows.Forms.TextBox();
            this.txtShiGong = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(335, 7);
            this.btnCancel.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(248, 7);
            this.btnOK.TabIndex = 2;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnModify
            // 
            this.btnModify.Size = new System.Drawing.Size(141, 23);
            this.btnModify.Text = "工程划分维护...(&H)";
            // 
            // tvMain
            // 
            this.tvMain.LineColor = System.Drawing.Color.Black;
            this.tvMain.Size = new System.Drawing.Size(499, 242);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(499, 242);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCreate);
            this.panel2.Location = new System.Drawing.Point(0, 411);
            this.panel2.Controls.SetChildIndex(this.btnCreate, 0);
            this.panel2.Controls.SetChildIndex(this.btnCancel, 0);
            this.panel2.Controls.SetChildIndex(this.btnOK, 0);
            this.panel2.Controls.SetChildIndex(this.btnModify, 0);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 242);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(499, 169);
            this.panel3.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnJLR);
            this.groupBox1.Controls.Add(this.btnJL);
            this.groupBox1.Controls.Add(this.btnSGR);
            this.groupBox1.Controls.Add(this.btnSG);
            this.groupBox1.Controls.Add(this.txtJianLiRen);
            this.groupBox1.Controls.Add(this.txtJianLi);
            this.groupBox1.Controls.Add(this.txtShiGongRen);
            this.groupBox1.Controls.Add(this.txtShiGong);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(499, 169);
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(122, 16);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(363, 21);
            this.txtName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(53, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 28;
            this.label1.Text = "合同名称";
            // 
            // btnJLR
            // 
            this.btnJLR.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnJLR.Location = new System.Drawing.Point(460, 138);
            this.btnJLR.Name = "btnJLR";
            this.btnJLR.Size = new System.Drawing.Size(25, 21);
            this.btnJLR.TabIndex = 8;
            this.btnJLR.Text = "…";
            this.btnJLR.UseVisualStyleBackColor = true;
            this.btnJLR.Click += new System.EventHandler(this.btnJLR_Click);
            // 
            // btnJL
            // 
            this.btnJL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnJL.Location = new System.Drawing.Point(460, 105);
            this.btnJL.Name = "btnJL";
            this.btnJL.Size = new System.Drawing.Size(25, 21);
            this.btnJL.TabIndex = 6;
            this.btnJL.Text = "…";
            this.btnJL.UseVisualStyleBackColor = true;
            this.btnJL.Click += new System.EventHandler(this.btnJL_Click);
            // 
            // btnSGR
            // 
            this.btnSGR.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSGR.Location = new System.Drawing.Point(460, 74);
            this.btnSGR.Name = "btnSGR";
            this.btnSGR.Size = new System.Drawing.Size(25, 21);
            this.btnSGR.TabIndex = 4;
            this.btnSGR.Text = "…";
            this.btnSGR.UseVisualStyleBackColor = true;
            this.btnSGR.Click += new System.EventHandler(this.btnSGR_Click);
            // 
            // btnSG
            // 
            this.btnSG.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSG.Location = new System.Drawing.Point(460, 45);
            this.btnSG.Name = "btnSG";
            this.btnSG.Size = new System.Drawing.Size(25, 21);
            this.btnSG.TabIndex = 2;
            this.btnSG.Text = "…";
            this.btnSG.UseVisualStyleBackColor = true;
            this.btnSG.Click += new System.EventHandler(this.btnSG_Click);
            // 
            // txtJianLiRen
            // 
            this.txtJianLiRen.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtJianLiRen.Location = new System.Drawing.Point(122, 138);
            this.txtJianLiRen.Name = "txtJianLiRen";
            this.txtJianLiRen.ReadOnly = true;
            this.txtJianLiRen.Size = new System.Drawing.Size(338, 21);
            this.txtJianLiRen.TabIndex = 7;
            this.txtJianLiRen.DoubleClick += new System.EventHandler(this.txtJianLiRen_DoubleClick);
            this.txtJianLiRen.TextChanged += new System.EventHandler(this.txtShiGong_TextChanged);
            // 
            // txtJianLi
            // 
            this.txtJianLi.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtJianLi.Location = new System.Drawing.Point(122, 105);
            this.txtJianLi.Name = "txtJianLi";
            this.txtJianLi.ReadOnly = true;
            this.txtJianLi.Size = new System.Drawing.Size(338, 21);
            this.txtJianLi.TabIndex = 5;
            this.txtJianLi.DoubleClick += new System.EventHandler(this.txtJianLi_DoubleClick);
            this.txtJianLi.TextChanged += new System.EventHandler(this.txtShiGong_TextChanged);
            // 
            // txtShiGongRen
            // 
            this.txtShiGongRen.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtShiGongRen.Location = new System.Drawing.Point(122, 74);
            this.txtShiGongRen.Name = "txtShiGongRen";
            this.txtShiGongRen.ReadOnly = true;
            this.txtShiGongRen.Size = new System.Drawing.Size(338, 21);
            this.txtShiGongRen.TabIndex = 3;
            this.txtShiGongRen.DoubleClick += new System.EventHandler(this.txtShiGongRen_DoubleClick);
            this.txtShiGongRen.TextChanged += new System.EventHandler(this.txtShiGong_TextChanged);
            // 
            // txtShiGong
            // 
            this.txtShiGong.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtShiGong.Location = new System.Drawing.Point(122, 45);
            this.txtShiGong.Name = "txtShiGong";
            this.txtShiGong.ReadOnly = true;
            this.txtShiGong.Size = new System.Drawing.Size(338, 21);
            this.txtShiGong.TabIndex = 1;
            this.txtShiGong.DoubleClick += new System.EventHandler(this.txtShiGong_DoubleClick);
            this.txtShiGong.TextChanged += new System.EventHandler(this.txtShiGong_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(29, 141);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 19;
            this.label11.Text = "总监理工程师";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(53, 108);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "监理单位";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(17, 77);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 17;
            this.label9.Text = "施工单位负责人";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(53, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 16;
            this.label8.Text = "施工单位";
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(161, 7);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.Text = "新建(&A)";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // frmNewContact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 449);
            this.Controls.Add(this.panel3);
            this.Name = "frmNewContact";
            this.Text = "新建合同段";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnJLR;
        private System.Windows.Forms.Button btnJL;
        private System.Windows.Forms.Button btnSGR;
        private System.Windows.Forms.Button btnSG;
        private System.Windows.Forms.TextBox txtJianLiRen;
        private System.Windows.Forms.TextBox txtJianLi;
        private System.Windows.Forms.TextBox txtShiGongRen;
        private System.Windows.Forms.TextBox txtShiGong;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnCreate;
    }
}
