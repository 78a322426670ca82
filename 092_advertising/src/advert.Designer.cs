namespace advertising
{
    partial class advert
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(advert));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_TIP = new System.Windows.Forms.TabPage();
            this.tabPage_FreeMethod = new System.Windows.Forms.TabPage();
            this.webBrowser_Free = new System.Windows.Forms.WebBrowser();
            this.tabPage_Ad = new System.Windows.Forms.TabPage();
            this.webBrowser_Service = new System.Windows.Forms.WebBrowser();
            this.panel_buys = new System.Windows.Forms.Panel();
            this.button_Buy = new System.Windows.Forms.Label();
            this.button_REG = new System.Windows.Forms.Label();
            this.button_allTip = new System.Windows.Forms.TextBox();
            this.label_NowVer = new System.Windows.Forms.Label();
            this.panel_Producs = new System.Windows.Forms.Panel();
            this.tabControl1.SuspendLayout();
            this.tabPage_TIP.SuspendLayout();
            this.tabPage_FreeMethod.SuspendLayout();
            this.tabPage_Ad.SuspendLayout();
            this.panel_buys.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_TIP);
            this.tabControl1.Controls.Add(this.tabPage_Ad);
            this.tabControl1.Controls.Add(this.tabPage_FreeMethod);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(654, 359);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage_TIP
            // 
            this.tabPage_TIP.Controls.Add(this.panel_Producs);
            this.tabPage_TIP.Controls.Add(this.panel_buys);
            this.tabPage_TIP.Location = new System.Drawing.Point(4, 21);
            this.tabPage_TIP.Name = "tabPage_TIP";
            this.tabPage_TIP.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_TIP.Size = new System.Drawing.Size(646, 334);
            this.tabPage_TIP.TabIndex = 0;
            this.tabPage_TIP.Text = "温馨提示";
            this.tabPage_TIP.UseVisualStyleBackColor = true;
            // 
            // tabPage_FreeMethod
            // 
            this.tabPage_FreeMethod.Controls.Add(this.webBrowser_Free);
            this.tabPage_FreeMethod.Location = new System.Drawing.Point(4, 21);
            this.tabPage_FreeMethod.Name = "tabPage_FreeMethod";
            this.tabPage_FreeMethod.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_FreeMethod.Size = new System.Drawing.Size(646, 334);
            this.tabPage_FreeMethod.TabIndex = 1;
            this.tabPage_FreeMethod.Text = "网上帮助";
            this.tabPage_FreeMethod.UseVisualStyleBackColor = true;
            // 
            // webBrowser_Free
            // 
            this.webBrowser_Free.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_Free.Location = new System.Drawing.Point(3, 3);
            this.webBrowser_Free.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_Free.Name = "webBrowser_Free";
            this.webBrowser_Free.Size = new System.Drawing.Size(640, 328);
            this.webBrowser_Free.TabIndex = 0;
            // 
            // tabPage_Ad
            // 
            this.tabPage_Ad.Controls.Add(this.webBrowser_Service);
            this.tabPage_Ad.Location = new System.Drawing.Point(4, 21);
            this.tabPage_Ad.Name = "tabPage_Ad";
            this.tabPage_Ad.Size = new System.Drawing.Size(646, 334);
            this.tabPage_Ad.TabIndex = 2;
            this.tabPage_Ad.Text = "服务一览";
            this.tabPage_Ad.UseVisualStyleBackColor = true;
            // 
            // webBrowser_Service
            // 
            this.webBrowser_Service.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_Service.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_Service.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_Service.Name = "webBrowser_Service";
            this.webBrowser_Service.Size = new System.Drawing.Size(646, 334);
            this.webBrowser_Service.TabIndex = 1;
            // 
            // panel_buys
            // 
            this.panel_buys.Controls.Add(this.button_Buy);
            this.panel_buys.Controls.Add(this.button_REG);
            this.panel_buys.Controls.Add(this.button_allTip);
            this.panel_buys.Controls.Add(this.label_NowVer);
            this.panel_buys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_buys.Location = new System.Drawing.Point(3, 3);
            this.panel_buys.Name = "panel_buys";
            this.panel_buys.Size = new System.Drawing.Size(640, 328);
            this.panel_buys.TabIndex = 0;
            // 
            // button_Buy
            // 
            this.button_Buy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Buy.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Buy.ForeColor = System.Drawing.Color.Navy;
            this.button_Buy.Location = new System.Drawing.Point(5, 96);
            this.button_Buy.Name = "button_Buy";
            this.button_Buy.Size = new System.Drawing.Size(632, 82);
            this.button_Buy.TabIndex = 8;
            this.button_Buy.Text = "\r\n购买";
            // 
            // button_REG
            // 
            this.button_REG.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_REG.Location = new System.Drawing.Point(5, 38);
            this.button_REG.Name = "button_REG";
            this.button_REG.Size = new System.Drawing.Size(632, 52);
            this.button_REG.TabIndex = 7;
            this.button_REG.Text = "注册";
            // 
            // button_allTip
            // 
            this.button_allTip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_allTip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.button_allTip.Location = new System.Drawing.Point(5, 184);
            this.button_allTip.Multiline = true;
            this.button_allTip.Name = "button_allTip";
            this.button_allTip.ReadOnly = true;
            this.button_allTip.Size = new System.Drawing.Size(632, 137);
            this.button_allTip.TabIndex = 6;
            this.button_allTip.Text = resources.GetString("button_allTip.Text");
            // 
            // label_NowVer
            // 
            this.label_NowVer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_NowVer.ForeColor = System.Drawing.Color.Red;
            this.label_NowVer.Location = new System.Drawing.Point(3, 8);
            this.label_NowVer.Name = "label_NowVer";
            this.label_NowVer.Size = new System.Drawing.Size(632, 27);
            this.label_NowVer.TabIndex = 5;
            this.label_NowVer.Text = "label1";
            // 
            // panel_Producs
            // 
            this.panel_Producs.Location = new System.Drawing.Point(313, 132);
            this.panel_Producs.Name = "panel_Producs";
            this.panel_Producs.Size = new System.Drawing.Size(200, 100);
            this.panel_Producs.TabIndex = 1;
            this.panel_Producs.Visible = false;
            // 
            // advert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 359);
            this.Controls.Add(this.tabControl1);
            this.Name = "advert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例迷你网页";
            this.Load += new System.EventHandler(this.advert_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_TIP.ResumeLayout(false);
            this.tabPage_FreeMethod.ResumeLayout(false);
            this.tabPage_Ad.ResumeLayout(false);
            this.panel_buys.ResumeLayout(false);
            this.panel_buys.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_TIP;
        private System.Windows.Forms.TabPage tabPage_FreeMethod;
        private System.Windows.Forms.TabPage tabPage_Ad;
        private System.Windows.Forms.WebBrowser webBrowser_Free;
        private System.Windows.Forms.WebBrowser webBrowser_Service;
        private System.Windows.Forms.Panel panel_Producs;
        private System.Windows.Forms.Panel panel_buys;
        private System.Windows.Forms.Label button_Buy;
        private System.Windows.Forms.Label button_REG;
        private System.Windows.Forms.TextBox button_allTip;
        private System.Windows.Forms.Label label_NowVer;
    }
}
