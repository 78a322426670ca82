namespace Cyroto.Client.StartAgent
{
    partial class LoginDialog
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginDialog));
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.text_Pass = new System.Windows.Forms.TextBox();
            this.com_User = new System.Windows.Forms.ComboBox();
            this.btn_NetWork = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_ClearUser = new System.Windows.Forms.LinkLabel();
            this.label_LoginProcess = new System.Windows.Forms.Label();
            this.contextMenuStrip_Config = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.启动配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.出厂配置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip_Config.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Cancel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_Cancel.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.button_Cancel.Location = new System.Drawing.Point(289, 194);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(67, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "关闭";
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_OK.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_OK.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.button_OK.Location = new System.Drawing.Point(216, 195);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(67, 23);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "登录";
            this.button_OK.UseVisualStyleBackColor = false;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // text_Pass
            // 
            this.text_Pass.BackColor = System.Drawing.Color.White;
            this.text_Pass.Location = new System.Drawing.Point(97, 71);
            this.text_Pass.Name = "text_Pass";
            this.text_Pass.PasswordChar = '●';
            this.text_Pass.Size = new System.Drawing.Size(170, 21);
            this.text_Pass.TabIndex = 5;
            // 
            // com_User
            // 
            this.com_User.BackColor = System.Drawing.Color.White;
            this.com_User.Location = new System.Drawing.Point(97, 32);
            this.com_User.Name = "com_User";
            this.com_User.Size = new System.Drawing.Size(170, 20);
            this.com_User.TabIndex = 3;
            // 
            // btn_NetWork
            // 
            this.btn_NetWork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_NetWork.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btn_NetWork.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_NetWork.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_NetWork.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.btn_NetWork.Location = new System.Drawing.Point(7, 194);
            this.btn_NetWork.Name = "btn_NetWork";
            this.btn_NetWork.Size = new System.Drawing.Size(86, 23);
            this.btn_NetWork.TabIndex = 7;
            this.btn_NetWork.Text = "网络配置向导";
            this.btn_NetWork.UseVisualStyleBackColor = false;
            this.btn_NetWork.Visible = false;
            this.btn_NetWork.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(39, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "用户名:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(38, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "密  码:";
            // 
            // button_ClearUser
            // 
            this.button_ClearUser.AutoSize = true;
            this.button_ClearUser.BackColor = System.Drawing.Color.Transparent;
            this.button_ClearUser.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_ClearUser.Location = new System.Drawing.Point(277, 34);
            this.button_ClearUser.Name = "button_ClearUser";
            this.button_ClearUser.Size = new System.Drawing.Size(53, 12);
            this.button_ClearUser.TabIndex = 4;
            this.button_ClearUser.TabStop = true;
            this.button_ClearUser.Text = "清除记录";
            this.button_ClearUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.button_ClearUser_LinkClicked);
            // 
            // label_LoginProcess
            // 
            this.label_LoginProcess.AutoSize = true;
            this.label_LoginProcess.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_LoginProcess.ForeColor = System.Drawing.Color.Navy;
            this.label_LoginProcess.Location = new System.Drawing.Point(98, 102);
            this.label_LoginProcess.Name = "label_LoginProcess";
            this.label_LoginProcess.Size = new System.Drawing.Size(0, 12);
            this.label_LoginProcess.TabIndex = 12;
            // 
            // contextMenuStrip_Config
            // 
            this.contextMenuStrip_Config.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.启动配置ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.出厂配置ToolStripMenuItem});
            this.contextMenuStrip_Config.Name = "contextMenuStrip_Config";
            this.contextMenuStrip_Config.Size = new System.Drawing.Size(137, 54);
            // 
            // 启动配置ToolStripMenuItem
            // 
            this.启动配置ToolStripMenuItem.Name = "启动配置ToolStripMenuItem";
            this.启动配置ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.启动配置ToolStripMenuItem.Text = "启动配置";
            this.启动配置ToolStripMenuItem.Visible = false;
            this.启动配置ToolStripMenuItem.Click += new System.EventHandler(this.启动配置ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(133, 6);
            this.toolStripMenuItem1.Visible = false;
            // 
            // 出厂配置ToolStripMenuItem
            // 
            this.出厂配置ToolStripMenuItem.Name = "出厂配置ToolStripMenuItem";
            this.出厂配置ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.出厂配置ToolStripMenuItem.Text = "出厂配置";
            this.出厂配置ToolStripMenuItem.Click += new System.EventHandler(this.出厂配置ToolStripMenuItem_Click);
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button3.Location = new System.Drawing.Point(11, 194);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(76, 23);
            this.button3.TabIndex = 6;
            this.button3.Text = "选择套";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.com_User);
            this.groupBox1.Controls.Add(this.text_Pass);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.button_ClearUser);
            this.groupBox1.Controls.Add(this.label_LoginProcess);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(7, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(354, 121);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(-1, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(371, 60);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(368, 227);
            this.ContextMenuStrip = this.contextMenuStrip_Config;
            this.Controls.Add(this.btn_NetWork);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button_OK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "LoginDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户登录";
            this.TransparencyKey = System.Drawing.Color.Maroon;
            this.Load += new System.EventHandler(this.LoginDialog_Load);
            this.DoubleClick += new System.EventHandler(this.LoginDialog_DoubleClick);
            this.contextMenuStrip_Config.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        public System.Windows.Forms.TextBox text_Pass;
        public System.Windows.Forms.ComboBox com_User;
        private System.Windows.Forms.Button btn_NetWork;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel button_ClearUser;
        private System.Windows.Forms.Label label_LoginProcess;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Config;
        private System.Windows.Forms.ToolStripMenuItem 启动配置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 出厂配置ToolStripMenuItem;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
