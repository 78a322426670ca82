namespace Cyroto.Client.DOC.DataBackup
{
    partial class FormUpdateDownloadData
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdateDownloadData));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Upload = new System.Windows.Forms.Button();
            this.ck_PrjsortUpdate = new System.Windows.Forms.CheckBox();
            this.ck_ModeUpdate = new System.Windows.Forms.CheckBox();
            this.ck_ActionUpdate = new System.Windows.Forms.CheckBox();
            this.ck_DataUpdate = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tbn_Exit = new System.Windows.Forms.Button();
            this.btn_Download = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.ck_PrjsortDownload = new System.Windows.Forms.CheckBox();
            this.ck_BaseDataDownload = new System.Windows.Forms.CheckBox();
            this.ck_ModeDownload = new System.Windows.Forms.CheckBox();
            this.ck_ActionDownload = new System.Windows.Forms.CheckBox();
            this.ck_DataDownload = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cgAnimation = new CG.Animation.CGAnimation();
            this.cgAnimation1 = new CG.Animation.CGAnimation();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(493, 164);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(485, 139);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "资源上传";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(415, 96);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(56, 23);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "退出(C)";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Upload
            // 
            this.btn_Upload.Location = new System.Drawing.Point(349, 96);
            this.btn_Upload.Name = "btn_Upload";
            this.btn_Upload.Size = new System.Drawing.Size(60, 23);
            this.btn_Upload.TabIndex = 7;
            this.btn_Upload.Text = "上传(U)";
            this.btn_Upload.UseVisualStyleBackColor = true;
            this.btn_Upload.Click += new System.EventHandler(this.btn_Upload_Click);
            // 
            // ck_PrjsortUpdate
            // 
            this.ck_PrjsortUpdate.AutoSize = true;
            this.ck_PrjsortUpdate.Location = new System.Drawing.Point(106, 24);
            this.ck_PrjsortUpdate.Name = "ck_PrjsortUpdate";
            this.ck_PrjsortUpdate.Size = new System.Drawing.Size(96, 16);
            this.ck_PrjsortUpdate.TabIndex = 6;
            this.ck_PrjsortUpdate.Text = "分部分项上传";
            this.ck_PrjsortUpdate.UseVisualStyleBackColor = true;
            // 
            // ck_ModeUpdate
            // 
            this.ck_ModeUpdate.AutoSize = true;
            this.ck_ModeUpdate.Location = new System.Drawing.Point(283, 62);
            this.ck_ModeUpdate.Name = "ck_ModeUpdate";
            this.ck_ModeUpdate.Size = new System.Drawing.Size(96, 16);
            this.ck_ModeUpdate.TabIndex = 3;
            this.ck_ModeUpdate.Text = "表单模板上传";
            this.ck_ModeUpdate.UseVisualStyleBackColor = true;
            // 
            // ck_ActionUpdate
            // 
            this.ck_ActionUpdate.AutoSize = true;
            this.ck_ActionUpdate.Location = new System.Drawing.Point(106, 60);
            this.ck_ActionUpdate.Name = "ck_ActionUpdate";
            this.ck_ActionUpdate.Size = new System.Drawing.Size(84, 16);
            this.ck_ActionUpdate.TabIndex = 5;
            this.ck_ActionUpdate.Text = "权限包上传";
            this.ck_ActionUpdate.UseVisualStyleBackColor = true;
            // 
            // ck_DataUpdate
            // 
            this.ck_DataUpdate.AutoSize = true;
            this.ck_DataUpdate.Location = new System.Drawing.Point(283, 24);
            this.ck_DataUpdate.Name = "ck_DataUpdate";
            this.ck_DataUpdate.Size = new System.Drawing.Size(72, 16);
            this.ck_DataUpdate.TabIndex = 4;
            this.ck_DataUpdate.Text = "数据上传";
            this.ck_DataUpdate.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(485, 139);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "资源下载";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cgAnimation1);
            this.panel5.Controls.Add(this.ck_ActionDownload);
            this.panel5.Controls.Add(this.ck_BaseDataDownload);
            this.panel5.Controls.Add(this.ck_PrjsortDownload);
            this.panel5.Controls.Add(this.tbn_Exit);
            this.panel5.Controls.Add(this.btn_Download);
            this.panel5.Controls.Add(this.ck_ModeDownload);
            this.panel5.Controls.Add(this.ck_DataDownload);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(479, 133);
            this.panel5.TabIndex = 8;
            // 
            // tbn_Exit
            // 
            this.tbn_Exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.tbn_Exit.Location = new System.Drawing.Point(415, 96);
            this.tbn_Exit.Name = "tbn_Exit";
            this.tbn_Exit.Size = new System.Drawing.Size(56, 23);
            this.tbn_Exit.TabIndex = 26;
            this.tbn_Exit.Text = "退出(C)";
            this.tbn_Exit.UseVisualStyleBackColor = true;
            this.tbn_Exit.Click += new System.EventHandler(this.tbn_Exit_Click);
            // 
            // btn_Download
            // 
            this.btn_Download.Location = new System.Drawing.Point(349, 96);
            this.btn_Download.Name = "btn_Download";
            this.btn_Download.Size = new System.Drawing.Size(60, 23);
            this.btn_Download.TabIndex = 25;
            this.btn_Download.Text = "下载(D)";
            this.btn_Download.UseVisualStyleBackColor = true;
            this.btn_Download.Click += new System.EventHandler(this.btn_Download_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.pictureBox2);
            this.panel6.Location = new System.Drawing.Point(4, 21);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(72, 64);
            this.panel6.TabIndex = 15;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(4, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(61, 55);
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            // 
            // ck_PrjsortDownload
            // 
            this.ck_PrjsortDownload.AutoSize = true;
            this.ck_PrjsortDownload.Location = new System.Drawing.Point(219, 60);
            this.ck_PrjsortDownload.Name = "ck_PrjsortDownload";
            this.ck_PrjsortDownload.Size = new System.Drawing.Size(96, 16);
            this.ck_PrjsortDownload.TabIndex = 7;
            this.ck_PrjsortDownload.Text = "分部分项下载";
            this.ck_PrjsortDownload.UseVisualStyleBackColor = true;
            // 
            // ck_BaseDataDownload
            // 
            this.ck_BaseDataDownload.AutoSize = true;
            this.ck_BaseDataDownload.Location = new System.Drawing.Point(219, 24);
            this.ck_BaseDataDownload.Name = "ck_BaseDataDownload";
            this.ck_BaseDataDownload.Size = new System.Drawing.Size(96, 16);
            this.ck_BaseDataDownload.TabIndex = 6;
            this.ck_BaseDataDownload.Text = "基础数据下载";
            this.ck_BaseDataDownload.UseVisualStyleBackColor = true;
            // 
            // ck_ModeDownload
            // 
            this.ck_ModeDownload.AutoSize = true;
            this.ck_ModeDownload.Location = new System.Drawing.Point(106, 60);
            this.ck_ModeDownload.Name = "ck_ModeDownload";
            this.ck_ModeDownload.Size = new System.Drawing.Size(96, 16);
            this.ck_ModeDownload.TabIndex = 3;
            this.ck_ModeDownload.Text = "表单模板下载";
            this.ck_ModeDownload.UseVisualStyleBackColor = true;
            // 
            // ck_ActionDownload
            // 
            this.ck_ActionDownload.AutoSize = true;
            this.ck_ActionDownload.Location = new System.Drawing.Point(339, 60);
            this.ck_ActionDownload.Name = "ck_ActionDownload";
            this.ck_ActionDownload.Size = new System.Drawing.Size(84, 16);
            this.ck_ActionDownload.TabIndex = 5;
            this.ck_ActionDownload.Text = "权限包下载";
            this.ck_ActionDownload.UseVisualStyleBackColor = true;
            // 
            // ck_DataDownload
            // 
            this.ck_DataDownload.AutoSize = true;
            this.ck_DataDownload.Location = new System.Drawing.Point(106, 24);
            this.ck_DataDownload.Name = "ck_DataDownload";
            this.ck_DataDownload.Size = new System.Drawing.Size(72, 16);
            this.ck_DataDownload.TabIndex = 4;
            this.ck_DataDownload.Text = "数据下载";
            this.ck_DataDownload.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 166);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cgAnimation);
            this.panel2.Controls.Add(this.btn_Cancel);
            this.panel2.Controls.Add(this.ck_ModeUpdate);
            this.panel2.Controls.Add(this.btn_Upload);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.ck_PrjsortUpdate);
            this.panel2.Controls.Add(this.ck_DataUpdate);
            this.panel2.Controls.Add(this.ck_ActionUpdate);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(479, 133);
            this.panel2.TabIndex = 6;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Location = new System.Drawing.Point(4, 21);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(72, 64);
            this.panel4.TabIndex = 17;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(62, 54);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // cgAnimation
            // 
            this.cgAnimation.AutoPlay = false;
            this.cgAnimation.AVIFileType = CG.Animation.CGAVIFileType.Copy;
            this.cgAnimation.Location = new System.Drawing.Point(106, 91);
            this.cgAnimation.Name = "cgAnimation";
            this.cgAnimation.Size = new System.Drawing.Size(232, 28);
            this.cgAnimation.TabIndex = 21;
            this.cgAnimation.TabStop = false;
            this.cgAnimation.Text = "cgAnimation1";
            // 
            // cgAnimation1
            // 
            this.cgAnimation1.AutoPlay = false;
            this.cgAnimation1.AVIFileType = CG.Animation.CGAVIFileType.Copy;
            this.cgAnimation1.Location = new System.Drawing.Point(106, 91);
            this.cgAnimation1.Name = "cgAnimation1";
            this.cgAnimation1.Size = new System.Drawing.Size(237, 28);
            this.cgAnimation1.TabIndex = 27;
            this.cgAnimation1.TabStop = false;
            this.cgAnimation1.Text = "cgAnimation1";
            // 
            // FormUpdateDownloadData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 166);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FormUpdateDownloadData";
            this.Text = "资源上传下载";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox ck_ActionUpdate;
        private System.Windows.Forms.CheckBox ck_DataUpdate;
        private System.Windows.Forms.CheckBox ck_ModeUpdate;
        private System.Windows.Forms.CheckBox ck_ModeDownload;
        private System.Windows.Forms.CheckBox ck_ActionDownload;
        private System.Windows.Forms.CheckBox ck_DataDownload;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Upload;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckBox ck_BaseDataDownload;
        private System.Windows.Forms.Button tbn_Exit;
        private System.Windows.Forms.Button btn_Download;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.CheckBox ck_PrjsortUpdate;
        private System.Windows.Forms.CheckBox ck_PrjsortDownload;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private CG.Animation.CGAnimation cgAnimation;
        private CG.Animation.CGAnimation cgAnimation1;
        private System.Data.DataTable dt_DownTable;
        private System.Data.DataTable dt_UpTable;
    }
}
