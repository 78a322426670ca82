namespace WelnoZo.FormFold
{
    partial class frmNewPrj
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtEndCodeExt = new System.Windows.Forms.TextBox();
            this.txtBeginCodeExt = new System.Windows.Forms.TextBox();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtEndCode = new System.Windows.Forms.TextBox();
            this.txtPreEndCode = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btnSelect = new System.Windows.Forms.Button();
            this.numCount = new System.Windows.Forms.NumericUpDown();
            this.txtBeginCode = new System.Windows.Forms.TextBox();
            this.txtTotalMoney = new System.Windows.Forms.TextBox();
            this.txtTotalWay = new System.Windows.Forms.TextBox();
            this.txtPreBeginCode = new System.Windows.Forms.TextBox();
            this.txtRoalName = new System.Windows.Forms.TextBox();
            this.txtPrjName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnKCR = new System.Windows.Forms.Button();
            this.btnKC = new System.Windows.Forms.Button();
            this.btnJSR = new System.Windows.Forms.Button();
            this.btnJS = new System.Windows.Forms.Button();
            this.txtKanChaRen = new System.Windows.Forms.TextBox();
            this.txtKanCha = new System.Windows.Forms.TextBox();
            this.txtJianSheRen = new System.Windows.Forms.TextBox();
            this.txtJianShe = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCount)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Size = new System.Drawing.Size(528, 413);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCreate);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Location = new System.Drawing.Point(0, 413);
            this.panel2.Size = new System.Drawing.Size(528, 38);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtEndCodeExt);
            this.groupBox1.Controls.Add(this.txtBeginCodeExt);
            this.groupBox1.Controls.Add(this.cmbType);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtEndCode);
            this.groupBox1.Controls.Add(this.txtPreEndCode);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.btnSelect);
            this.groupBox1.Controls.Add(this.numCount);
            this.groupBox1.Controls.Add(this.txtBeginCode);
            this.groupBox1.Controls.Add(this.txtTotalMoney);
            this.groupBox1.Controls.Add(this.txtTotalWay);
            this.groupBox1.Controls.Add(this.txtPreBeginCode);
            this.groupBox1.Controls.Add(this.txtRoalName);
            this.groupBox1.Controls.Add(this.txtPrjName);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 265);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtEndCodeExt
            // 
            this.txtEndCodeExt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEndCodeExt.Location = new System.Drawing.Point(349, 93);
            this.txtEndCodeExt.Name = "txtEndCodeExt";
            this.txtEndCodeExt.Size = new System.Drawing.Size(54, 21);
            this.txtEndCodeExt.TabIndex = 5;
            this.txtEndCodeExt.TextChanged += new System.EventHandler(this.txtEndCodeExt_TextChanged);
            this.txtEndCodeExt.Leave += new System.EventHandler(this.txtBeginCode_Leave);
            this.txtEndCodeExt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBeginCode_KeyPress);
            // 
            // txtBeginCodeExt
            // 
            this.txtBeginCodeExt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBeginCodeExt.Location = new System.Drawing.Point(172, 93);
            this.txtBeginCodeExt.Name = "txtBeginCodeExt";
            this.txtBeginCodeExt.Size = new System.Drawing.Size(54, 21);
            this.txtBeginCodeExt.TabIndex = 3;
            this.txtBeginCodeExt.TextChanged += new System.EventHandler(this.txtEndCodeExt_TextChanged);
            this.txtBeginCodeExt.Leave += new System.EventHandler(this.txtBeginCode_Leave);
            this.txtBeginCodeExt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBeginCode_KeyPress);
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(83, 160);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(319, 20);
            this.cmbType.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 163);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 22;
            this.label5.Text = "铁路级别";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(408, 133);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(17, 12);
            this.label15.TabIndex = 21;
            this.label15.Text = "KM";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label14.Location = new System.Drawing.Point(233, 100);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 7);
            this.label14.TabIndex = 20;
            this.label14.Text = "~";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(337, 97);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(11, 12);
            this.label13.TabIndex = 19;
            this.label13.Text = "+";
            // 
            // txtEndCode
            // 
            this.txtEndCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEndCode.Location = new System.Drawing.Point(280, 93);
            this.txtEndCode.Name = "txtEndCode";
            this.txtEndCode.Size = new System.Drawing.Size(54, 21);
            this.txtEndCode.TabIndex = 4;
            this.txtEndCode.TextChanged += new System.EventHandler(this.txtEndCodeExt_TextChanged);
            this.txtEndCode.Leave += new System.EventHandler(this.txtBeginCode_Leave);
            this.txtEndCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBeginCode_KeyPress);
            // 
            // txtPreEndCode
            // 
            this.txtPreEndCode.BackColor = System.Drawing.Color.White;
            this.txtPreEndCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPreEndCode.Location = new System.Drawing.Point(262, 93);
            this.txtPreEndCode.Name = "txtPreEndCode";
            this.txtPreEndCode.ReadOnly = true;
            this.txtPreEndCode.Size = new System.Drawing.Size(15, 21);
            this.txtPreEndCode.TabIndex = 17;
            this.txtPreEndCode.TabStop = false;
            this.txtPreEndCode.Text = "K";
            this.txtPreEndCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(158, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(11, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "+";
            // 
            // btnSelect
            // 
            this.btnSelect.Enabled = false;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSelect.Location = new System.Drawing.Point(410, 226);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(101, 20);
            this.btnSelect.TabIndex = 10;
            this.btnSelect.Text = "选择工程划分";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // numCount
            // 
            this.numCount.Location = new System.Drawing.Point(83, 226);
            this.numCount.Name = "numCount";
            this.numCount.Size = new System.Drawing.Size(319, 21);
            this.numCount.TabIndex = 9;
            this.numCount.ValueChanged += new System.EventHandler(this.numCount_ValueChanged);
            this.numCount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numCount_KeyUp);
            // 
            // txtBeginCode
            // 
            this.txtBeginCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBeginCode.Location = new System.Drawing.Point(100, 93);
            this.txtBeginCode.Name = "txtBeginCode";
            this.txtBeginCode.Size = new System.Drawing.Size(54, 21);
            this.txtBeginCode.TabIndex = 2;
            this.txtBeginCode.TextChanged += new System.EventHandler(this.txtEndCodeExt_TextChanged);
            this.txtBeginCode.Leave += new System.EventHandler(this.txtBeginCode_Leave);
            this.txtBeginCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBeginCode_KeyPress);
            // 
            // txtTotalMoney
            // 
            this.txtTotalMoney.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalMoney.Location = new System.Drawing.Point(83, 189);
            this.txtTotalMoney.Name = "txtTotalMoney";
            this.txtTotalMoney.Size = new System.Drawing.Size(320, 21);
            this.txtTotalMoney.TabIndex = 8;
            this.txtTotalMoney.Leave += new System.EventHandler(this.txtBeginCode_Leave);
            this.txtTotalMoney.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBeginCode_KeyPress);
            // 
            // txtTotalWay
            // 
            this.txtTotalWay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalWay.Location = new System.Drawing.Point(83, 130);
            this.txtTotalWay.Name = "txtTotalWay";
            this.txtTotalWay.Size = new System.Drawing.Size(319, 21);
            this.txtTotalWay.TabIndex = 6;
            this.txtTotalWay.Leave += new System.EventHandler(this.txtBeginCode_Leave);
            this.txtTotalWay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBeginCode_KeyPress);
            // 
            // txtPreBeginCode
            // 
            this.txtPreBeginCode.BackColor = System.Drawing.Color.White;
            this.txtPreBeginCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPreBeginCode.Location = new System.Drawing.Point(83, 93);
            this.txtPreBeginCode.Name = "txtPreBeginCode";
            this.txtPreBeginCode.ReadOnly = true;
            this.txtPreBeginCode.Size = new System.Drawing.Size(15, 21);
            this.txtPreBeginCode.TabIndex = 9;
            this.txtPreBeginCode.TabStop = false;
            this.txtPreBeginCode.Text = "K";
            this.txtPreBeginCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtRoalName
            // 
            this.txtRoalName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRoalName.Location = new System.Drawing.Point(83, 56);
            this.txtRoalName.Name = "txtRoalName";
            this.txtRoalName.Size = new System.Drawing.Size(428, 21);
            this.txtRoalName.TabIndex = 1;
            // 
            // txtPrjName
            // 
            this.txtPrjName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPrjName.Location = new System.Drawing.Point(83, 19);
            this.txtPrjName.Name = "txtPrjName";
            this.txtPrjName.Size = new System.Drawing.Size(428, 21);
            this.txtPrjName.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 230);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "标段数量";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 192);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "总投资额";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 133);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "总里程";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "起讫桩号";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "路线名称";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "工程名称";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnKCR);
            this.groupBox2.Controls.Add(this.btnKC);
            this.groupBox2.Controls.Add(this.btnJSR);
            this.groupBox2.Controls.Add(this.btnJS);
            this.groupBox2.Controls.Add(this.txtKanChaRen);
            this.groupBox2.Controls.Add(this.txtKanCha);
            this.groupBox2.Controls.Add(this.txtJianSheRen);
            this.groupBox2.Controls.Add(this.txtJianShe);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 265);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(528, 148);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // btnKCR
            // 
            this.btnKCR.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnKCR.Location = new System.Drawing.Point(486, 110);
            this.btnKCR.Name = "btnKCR";
            this.btnKCR.Size = new System.Drawing.Size(25, 21);
            this.btnKCR.TabIndex = 18;
            this.btnKCR.Text = "…";
            this.btnKCR.UseVisualStyleBackColor = true;
            this.btnKCR.Click += new System.EventHandler(this.btnKCR_Click);
            // 
            // btnKC
            // 
            this.btnKC.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnKC.Location = new System.Drawing.Point(486, 77);
            this.btnKC.Name = "btnKC";
            this.btnKC.Size = new System.Drawing.Size(25, 21);
            this.btnKC.TabIndex = 16;
            this.btnKC.Text = "…";
            this.btnKC.UseVisualStyleBackColor = true;
            this.btnKC.Click += new System.EventHandler(this.btnKC_Click);
            // 
            // btnJSR
            // 
            this.btnJSR.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnJSR.Location = new System.Drawing.Point(486, 46);
            this.btnJSR.Name = "btnJSR";
            this.btnJSR.Size = new System.Drawing.Size(25, 21);
            this.btnJSR.TabIndex = 14;
            this.btnJSR.Text = "…";
            this.btnJSR.UseVisualStyleBackColor = true;
            this.btnJSR.Click += new System.EventHandler(this.btnJSR_Click);
            // 
            // btnJS
            // 
            this.btnJS.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnJS.Location = new System.Drawing.Point(486, 17);
            this.btnJS.Name = "btnJS";
            this.btnJS.Size = new System.Drawing.Size(25, 21);
            this.btnJS.TabIndex = 12;
            this.btnJS.Text = "…";
            this.btnJS.UseVisualStyleBackColor = true;
            this.btnJS.Click += new System.EventHandler(this.btnJS_Click);
            // 
            // txtKanChaRen
            // 
            this.txtKanChaRen.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtKanChaRen.Location = new System.Drawing.Point(148, 110);
            this.txtKanChaRen.Name = "txtKanChaRen";
            this.txtKanChaRen.ReadOnly = true;
            this.txtKanChaRen.Size = new System.Drawing.Size(338, 21);
            this.txtKanChaRen.TabIndex = 17;
            this.txtKanChaRen.TextChanged += new System.EventHandler(this.txtJianShe_TextChanged);
            this.txtKanChaRen.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.txtKanChaRen_MouseDoubleClick);
            // 
            // txtKanCha
            // 
            this.txtKanCha.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtKanCha.Location = new System.Drawing.Point(148, 77);
            this.txtKanCha.Name = "txtKanCha";
            this.txtKanCha.ReadOnly = true;
            this.txtKanCha.Size = new System.Drawing.Size(338, 21);
            this.txtKanCha.TabIndex = 15;
            this.txtKanCha.DoubleClick += new System.EventHandler(this.txtKanCha_DoubleClick);
            this.txtKanCha.TextChanged += new System.EventHandler(this.txtJianShe_TextChanged);
            // 
            // txtJianSheRen
            // 
            this.txtJianSheRen.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtJianSheRen.Location = new System.Drawing.Point(148, 46);
            this.txtJianSheRen.Name = "txtJianSheRen";
            this.txtJianSheRen.ReadOnly = true;
            this.txtJianSheRen.Size = new System.Drawing.Size(338, 21);
            this.txtJianSheRen.TabIndex = 13;
            this.txtJianSheRen.DoubleClick += new System.EventHandler(this.txtJianSheRen_DoubleClick);
            this.txtJianSheRen.TextChanged += new System.EventHandler(this.txtJianShe_TextChanged);
            // 
            // txtJianShe
            // 
            this.txtJianShe.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.txtJianShe.Location = new System.Drawing.Point(148, 17);
            this.txtJianShe.Name = "txtJianShe";
            this.txtJianShe.ReadOnly = true;
            this.txtJianShe.Size = new System.Drawing.Size(338, 21);
            this.txtJianShe.TabIndex = 11;
            this.txtJianShe.DoubleClick += new System.EventHandler(this.txtJianShe_DoubleClick);
            this.txtJianShe.TextChanged += new System.EventHandler(this.txtJianShe_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(27, 113);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(113, 12);
            this.label11.TabIndex = 7;
            this.label11.Text = "勘察设计单位负责人";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(63, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 6;
            this.label10.Text = "勘察设计单位";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(51, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 5;
            this.label9.Text = "建设单位负责人";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(87, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "建设单位";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(324, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(415, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "退出(&X)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(227, 8);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "创建(&C)";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // frmNewPrj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 451);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmNewPrj";
            this.Text = "新建建设项目";
            this.Load += new System.EventHandler(this.frmNewPrj_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCount)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.NumericUpDown numCount;
        private System.Windows.Forms.TextBox txtBeginCode;
        private System.Windows.Forms.TextBox txtTotalMoney;
        private System.Windows.Forms.TextBox txtTotalWay;
        private System.Windows.Forms.TextBox txtPreBeginCode;
        private System.Windows.Forms.TextBox txtRoalName;
        private System.Windows.Forms.TextBox txtPrjName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtEndCode;
        private System.Windows.Forms.TextBox txtPreEndCode;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnKCR;
        private System.Windows.Forms.Button btnKC;
        private System.Windows.Forms.Button btnJSR;
        private System.Windows.Forms.Button btnJS;
        private System.Windows.Forms.TextBox txtKanChaRen;
        private System.Windows.Forms.TextBox txtKanCha;
        private System.Windows.Forms.TextBox txtJianSheRen;
        private System.Windows.Forms.TextBox txtJianShe;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtEndCodeExt;
        private System.Windows.Forms.TextBox txtBeginCodeExt;
    }
}
