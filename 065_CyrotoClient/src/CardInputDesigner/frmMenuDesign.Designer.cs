namespace Cyroto.Client.CardInputDesigner
{
    partial class frmMenuDesign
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlAction = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbAction = new System.Windows.Forms.ComboBox();
            this.pnlFormula = new System.Windows.Forms.Panel();
            this.btnFormula = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtFormula = new System.Windows.Forms.TextBox();
            this.pnlDll = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDll = new System.Windows.Forms.TextBox();
            this.pnlBiz = new System.Windows.Forms.Panel();
            this.btnBiz = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtBiz = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbFunction = new System.Windows.Forms.ComboBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.pnlFormula.SuspendLayout();
            this.pnlDll.SuspendLayout();
            this.pnlBiz.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlAction);
            this.panel1.Controls.Add(this.pnlFormula);
            this.panel1.Controls.Add(this.pnlDll);
            this.panel1.Controls.Add(this.pnlBiz);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cmbFunction);
            this.panel1.Controls.Add(this.txtDesc);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(389, 251);
            this.panel1.TabIndex = 0;
            // 
            // pnlAction
            // 
            this.pnlAction.Controls.Add(this.label3);
            this.pnlAction.Controls.Add(this.cmbAction);
            this.pnlAction.Enabled = false;
            this.pnlAction.Location = new System.Drawing.Point(4, 87);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.Size = new System.Drawing.Size(381, 36);
            this.pnlAction.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 15);
            this.label3.TabIndex = 10;
            this.label3.Text = "动作标记";
            // 
            // cmbAction
            // 
            this.cmbAction.FormattingEnabled = true;
            this.cmbAction.Items.AddRange(new object[] {
            "@NEW",
            "@OPEN",
            "@SAVE",
            "@SAVEAS",
            "@DELETE",
            "@PRINT",
            "@PRINTVIEW",
            "@REDO",
            "@UNDO",
            "@COPY",
            "@CUT",
            "@PASTE"});
            this.cmbAction.Location = new System.Drawing.Point(99, 7);
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(264, 23);
            this.cmbAction.TabIndex = 9;
            // 
            // pnlFormula
            // 
            this.pnlFormula.Controls.Add(this.btnFormula);
            this.pnlFormula.Controls.Add(this.label6);
            this.pnlFormula.Controls.Add(this.txtFormula);
            this.pnlFormula.Enabled = false;
            this.pnlFormula.Location = new System.Drawing.Point(4, 213);
            this.pnlFormula.Name = "pnlFormula";
            this.pnlFormula.Size = new System.Drawing.Size(382, 35);
            this.pnlFormula.TabIndex = 16;
            // 
            // btnFormula
            // 
            this.btnFormula.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnFormula.Location = new System.Drawing.Point(333, 5);
            this.btnFormula.Name = "btnFormula";
            this.btnFormula.Size = new System.Drawing.Size(31, 24);
            this.btnFormula.TabIndex = 16;
            this.btnFormula.Text = "…";
            this.btnFormula.UseVisualStyleBackColor = true;
            this.btnFormula.Click += new System.EventHandler(this.btnFormula_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 15);
            this.label6.TabIndex = 15;
            this.label6.Text = "关联公式";
            // 
            // txtFormula
            // 
            this.txtFormula.Location = new System.Drawing.Point(100, 5);
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new System.Drawing.Size(234, 25);
            this.txtFormula.TabIndex = 14;
            // 
            // pnlDll
            // 
            this.pnlDll.Controls.Add(this.label5);
            this.pnlDll.Controls.Add(this.txtDll);
            this.pnlDll.Enabled = false;
            this.pnlDll.Location = new System.Drawing.Point(4, 173);
            this.pnlDll.Name = "pnlDll";
            this.pnlDll.Size = new System.Drawing.Size(383, 36);
            this.pnlDll.TabIndex = 15;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 15);
            this.label5.TabIndex = 12;
            this.label5.Text = "关联程序";
            // 
            // txtDll
            // 
            this.txtDll.Location = new System.Drawing.Point(100, 6);
            this.txtDll.Name = "txtDll";
            this.txtDll.Size = new System.Drawing.Size(264, 25);
            this.txtDll.TabIndex = 11;
            // 
            // pnlBiz
            // 
            this.pnlBiz.Controls.Add(this.btnBiz);
            this.pnlBiz.Controls.Add(this.label4);
            this.pnlBiz.Controls.Add(this.txtBiz);
            this.pnlBiz.Enabled = false;
            this.pnlBiz.Location = new System.Drawing.Point(3, 128);
            this.pnlBiz.Name = "pnlBiz";
            this.pnlBiz.Size = new System.Drawing.Size(385, 40);
            this.pnlBiz.TabIndex = 14;
            // 
            // btnBiz
            // 
            this.btnBiz.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBiz.Location = new System.Drawing.Point(334, 8);
            this.btnBiz.Name = "btnBiz";
            this.btnBiz.Size = new System.Drawing.Size(31, 23);
            this.btnBiz.TabIndex = 15;
            this.btnBiz.Text = "…";
            this.btnBiz.UseVisualStyleBackColor = true;
            this.btnBiz.Click += new System.EventHandler(this.btnBiz_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 15);
            this.label4.TabIndex = 14;
            this.label4.Text = "关联业务";
            // 
            // txtBiz
            // 
            this.txtBiz.Location = new System.Drawing.Point(101, 8);
            this.txtBiz.Name = "txtBiz";
            this.txtBiz.Size = new System.Drawing.Size(234, 25);
            this.txtBiz.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "功能类型";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "菜单描述";
            // 
            // cmbFunction
            // 
            this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunction.FormattingEnabled = true;
            this.cmbFunction.Location = new System.Drawing.Point(103, 61);
            this.cmbFunction.Name = "cmbFunction";
            this.cmbFunction.Size = new System.Drawing.Size(264, 23);
            this.cmbFunction.TabIndex = 4;
            this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
            // 
            // txtDesc
            // 
            this.txtDesc.Location = new System.Drawing.Point(103, 22);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(264, 25);
            this.txtDesc.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 251);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(389, 47);
            this.panel2.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(202, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmMenuDesign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(389, 298);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmMenuDesign";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "菜单设计器";
            this.Load += new System.EventHandler(this.frmMenuDesign_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            this.pnlFormula.ResumeLayout(false);
            this.pnlFormula.PerformLayout();
            this.pnlDll.ResumeLayout(false);
            this.pnlDll.PerformLayout();
            this.pnlBiz.ResumeLayout(false);
            this.pnlBiz.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbFunction;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel pnlAction;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbAction;
        private System.Windows.Forms.Panel pnlFormula;
        private System.Windows.Forms.Button btnFormula;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFormula;
        private System.Windows.Forms.Panel pnlDll;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDll;
        private System.Windows.Forms.Panel pnlBiz;
        private System.Windows.Forms.Button btnBiz;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtBiz;
    }
}
