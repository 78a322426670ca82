namespace MireRia
{
    partial class ChatControl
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
            ExitChatSession();
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cBoxWhisper = new System.Windows.Forms.CheckBox();
            this.cBoxFace = new System.Windows.Forms.ComboBox();
            this.cBoxAnimate = new System.Windows.Forms.ComboBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.AUTHOBJ = new System.Windows.Forms.TreeView();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ContentViewTextBox = new SelnoVex.Windows.Forms.HTMLTextBox();
            this.SendTextBox = new SelnoVex.Windows.Forms.HTMLTextBox();
            this.ChatMenus = new System.Windows.Forms.MenuStrip();
            this.menuLogon = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.ChatMenus.SuspendLayout();
            this.SuspendLayout();
            // 
            // cBoxWhisper
            // 
            this.cBoxWhisper.AutoSize = true;
            this.cBoxWhisper.Checked = true;
            this.cBoxWhisper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBoxWhisper.Location = new System.Drawing.Point(17, 463);
            this.cBoxWhisper.Name = "cBoxWhisper";
            this.cBoxWhisper.Size = new System.Drawing.Size(66, 16);
            this.cBoxWhisper.TabIndex = 1;
            this.cBoxWhisper.Text = "私聊(&W)";
            this.cBoxWhisper.UseVisualStyleBackColor = true;
            // 
            // cBoxFace
            // 
            this.cBoxFace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxFace.FormattingEnabled = true;
            this.cBoxFace.Location = new System.Drawing.Point(97, 463);
            this.cBoxFace.Name = "cBoxFace";
            this.cBoxFace.Size = new System.Drawing.Size(88, 20);
            this.cBoxFace.TabIndex = 2;
            this.cBoxFace.Visible = false;
            // 
            // cBoxAnimate
            // 
            this.cBoxAnimate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxAnimate.FormattingEnabled = true;
            this.cBoxAnimate.Location = new System.Drawing.Point(212, 463);
            this.cBoxAnimate.Name = "cBoxAnimate";
            this.cBoxAnimate.Size = new System.Drawing.Size(88, 20);
            this.cBoxAnimate.TabIndex = 3;
            this.cBoxAnimate.Visible = false;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(352, 460);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "发送(&S)";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // AUTHOBJ
            // 
            this.AUTHOBJ.CheckBoxes = true;
            this.AUTHOBJ.Dock = System.Windows.Forms.DockStyle.Right;
            this.AUTHOBJ.Location = new System.Drawing.Point(422, 41);
            this.AUTHOBJ.Name = "AUTHOBJ";
            this.AUTHOBJ.Size = new System.Drawing.Size(177, 396);
            this.AUTHOBJ.TabIndex = 9;
            this.AUTHOBJ.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AUTHOBJ_MouseClick);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Location = new System.Drawing.Point(420, 41);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(2, 396);
            this.splitter2.TabIndex = 13;
            this.splitter2.TabStop = false;
            // 
            // splitter1
            // 
            this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 313);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(417, 2);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = false;
            this.groupBox1.Controls.Add(this.ContentViewTextBox);
            this.groupBox1.Controls.Add(this.splitter1);
            this.groupBox1.Controls.Add(this.SendTextBox);
            this.groupBox1.Controls.Add(this.splitter2);
            this.groupBox1.Controls.Add(this.AUTHOBJ);
            this.groupBox1.Controls.Add(this.ChatMenus);
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(602, 440);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // ContentViewTextBox
            // 
            this.ContentViewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ContentViewTextBox.Content = "";
            this.ContentViewTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentViewTextBox.IsDisplayToolbar = false;
            this.ContentViewTextBox.Location = new System.Drawing.Point(3, 41);
            this.ContentViewTextBox.Name = "ContentViewTextBox";
            this.ContentViewTextBox.Size = new System.Drawing.Size(417, 272);
            this.ContentViewTextBox.TabIndex = 18;
            this.ContentViewTextBox.TabStop = false;
            // 
            // SendTextBox
            // 
            this.SendTextBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SendTextBox.Content = "";
            this.SendTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SendTextBox.Location = new System.Drawing.Point(3, 315);
            this.SendTextBox.Name = "SendTextBox";
            this.SendTextBox.Size = new System.Drawing.Size(417, 122);
            this.SendTextBox.TabIndex = 14;
            this.SendTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SendTextBox_KeyPress);
            this.SendTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SendTextBox_KeyDown);
            // 
            // ChatMenus
            // 
            this.ChatMenus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLogon,
            this.menuLogout});
            this.ChatMenus.Location = new System.Drawing.Point(3, 17);
            this.ChatMenus.Name = "ChatMenus";
            this.ChatMenus.Size = new System.Drawing.Size(596, 24);
            this.ChatMenus.TabIndex = 17;
            this.ChatMenus.Text = "菜单栏";
            this.ChatMenus.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ChatMenus_ItemClicked);
            // 
            // menuLogon
            // 
            this.menuLogon.Name = "menuLogon";
            this.menuLogon.Size = new System.Drawing.Size(41, 20);
            this.menuLogon.Text = "登录";
            // 
            // menuLogout
            // 
            this.menuLogout.Name = "menuLogout";
            this.menuLogout.Size = new System.Drawing.Size(41, 20);
            this.menuLogout.Text = "下线";
            // 
            // ChatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.cBoxAnimate);
            this.Controls.Add(this.cBoxFace);
            this.Controls.Add(this.cBoxWhisper);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChatControl";
            this.Size = new System.Drawing.Size(616, 493);
            this.Load += new System.EventHandler(this.ChatControl_Load);
            this.Resize += new System.EventHandler(this.ChatControl_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ChatMenus.ResumeLayout(false);
            this.ChatMenus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cBoxWhisper;
        private System.Windows.Forms.ComboBox cBoxFace;
        private System.Windows.Forms.ComboBox cBoxAnimate;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TreeView AUTHOBJ;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox groupBox1;
        public SelnoVex.Windows.Forms.HTMLTextBox SendTextBox;
        private System.Windows.Forms.MenuStrip ChatMenus;
        private System.Windows.Forms.ToolStripMenuItem menuLogon;
        private System.Windows.Forms.ToolStripMenuItem menuLogout;
        private SelnoVex.Windows.Forms.HTMLTextBox ContentViewTextBox;
    }
}
