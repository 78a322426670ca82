/*
 * Shows a fixed dialog that ends the application, either directly or after a backup, and edits the
 * automatic-backup settings kept in BackSettingInfo.xml under the client's local start path. The
 * constructor builds the controls and then calls LoadSetXml to fill them from that file. Turning
 * on the check box enables the other setting controls and marks the settings as modified. When the
 * dialog closes, FormClosing writes the file through SaveAsXml only if it was modified, and
 * FormClosed then exits the application, so every way of closing this dialog ends the program.
 * LoadSetXml and SaveAsXml share one static lock.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Bases;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    public class AppExitForm : CyrotoForm
    {
        private IContainer components = null;

        /// <summary>
        /// Static, so loading and saving from any instance in this process take the same lock.
        /// </summary>
        private static object syncObj = new object();

        private GroupBox groupBox1;

        private Label label1;

        private RadioButton DayRadioButton;

        private Label label3;

        private Label label2;

        private FolderBrowserDialog folderBrowserDialog1;

        private Cyroto.Norm.UniversalNorm.Controls.BitmapButton BackExitButton;
        private Cyroto.Norm.UniversalNorm.Controls.BitmapButton ExitButton;
        private Panel panel1;

        private CheckBox IsStartUp;
        private NumericUpDown Backnumeric;

        private Cyroto.Norm.UniversalNorm.Controls.SaveFileDialogue BackPath;

        private Label label4;

        private Label label5;

        private NumericUpDown BackTime;

        //定义配置文件是否已修改的布尔变量
        private bool isModify = false;

        /// <summary>
        /// 重写本类的 dispose 方法
        /// </summary>
        /// <param name="disposing">释放资源</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyroto.Norm.UniversalNorm.AppExitForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.BackTime = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.BackPath = new Cyroto.Norm.UniversalNorm.Controls.SaveFileDialogue();
            this.Backnumeric = new System.Windows.Forms.NumericUpDown();
            this.IsStartUp = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.DayRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ExitButton = new Cyroto.Norm.UniversalNorm.Controls.BitmapButton();
            this.BackExitButton = new Cyroto.Norm.UniversalNorm.Controls.BitmapButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Backnumeric)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.BackTime);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.BackPath);
            this.groupBox1.Controls.Add(this.Backnumeric);
            this.groupBox1.Controls.Add(this.IsStartUp);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.DayRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 169);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(238, 71);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "时";
            // 
            // BackTime
            // 
            this.BackTime.Enabled = false;
            this.BackTime.Location = new System.Drawing.Point(99, 62);
            this.BackTime.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.BackTime.Name = "BackTime";
            this.BackTime.Size = new System.Drawing.Size(133, 21);
            this.BackTime.TabIndex = 7;
            this.BackTime.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "备份时间设置：";
            // 
            // BackPath
            // 
            this.BackPath.Enabled = false;
            this.BackPath.Location = new System.Drawing.Point(99, 126);
            this.BackPath.Name = "BackPath";
            this.BackPath.Size = new System.Drawing.Size(168, 23);
            this.BackPath.TabIndex = 5;
            this.BackPath.UserBackPath = @"C:\Program Files\Microsoft Visual Studio 9.0\Common7\IDE";
            // 
            // Backnumeric
            // 
            this.Backnumeric.Enabled = false;
            this.Backnumeric.Location = new System.Drawing.Point(99, 96);
            this.Backnumeric.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.Backnumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Backnumeric.Name = "Backnumeric";
            this.Backnumeric.Size = new System.Drawing.Size(168, 21);
            this.Backnumeric.TabIndex = 4;
            this.Backnumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // IsStartUp
            // 
            this.IsStartUp.AutoSize = true;
            this.IsStartUp.Location = new System.Drawing.Point(7, 0);
            this.IsStartUp.Name = "IsStartUp";
            this.IsStartUp.Size = new System.Drawing.Size(120, 16);
            this.IsStartUp.TabIndex = 3;
            this.IsStartUp.Text = "开启自动备份功能";
            this.IsStartUp.UseVisualStyleBackColor = true;
            this.IsStartUp.CheckedChanged += new System.EventHandler(this.IsStartUp_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "备份路径：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 105);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "保留最近备份：";
            // 
            // DayRadioButton
            // 
            this.DayRadioButton.AutoSize = true;
            this.DayRadioButton.Checked = true;
            this.DayRadioButton.Enabled = false;
            this.DayRadioButton.Location = new System.Drawing.Point(20, 36);
            this.DayRadioButton.Name = "DayRadioButton";
            this.DayRadioButton.Size = new System.Drawing.Size(191, 16);
            this.DayRadioButton.TabIndex = 0;
            this.DayRadioButton.TabStop = true;
            this.DayRadioButton.Text = "按天备份(每天备份一个新文件)";
            this.DayRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 100);
            this.label1.TabIndex = 3;
            this.label1.Text = "备份时,将自动清除多余的原始备份,重要的,请改名字或者复制到别的文件夹";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(307, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(85, 100);
            this.panel1.TabIndex = 6;
            // 
            // ExitButton
            //			
            this.ExitButton.BorderColor = System.Drawing.Color.DarkBlue;
            this.ExitButton.FocusRectangleEnabled = true;
            this.ExitButton.Image = null;
            this.ExitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ExitButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.ExitButton.ImageBorderEnabled = true;
            this.ExitButton.ImageDropShadow = true;
            this.ExitButton.ImageFocused = null;
            this.ExitButton.ImageInactive = null;
            this.ExitButton.ImageMouseOver = null;
            this.ExitButton.ImageNormal = null;
            this.ExitButton.ImagePressed = null;
            this.ExitButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.ExitButton.InnerBorderColor_Focus = System.Drawing.Color.LightCoral;
            this.ExitButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.ExitButton.Location = new System.Drawing.Point(307, 41);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.OffsetPressedContent = true;
            this.ExitButton.Size = new System.Drawing.Size(85, 23);
            this.ExitButton.StretchImage = false;
            this.ExitButton.TabIndex = 5;
            this.ExitButton.Text = "直接退出";
            this.ExitButton.TextDropShadow = true;
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // BackExitButton
            // 
            this.BackExitButton.BorderColor = System.Drawing.Color.DarkBlue;
            this.BackExitButton.FocusRectangleEnabled = true;
            this.BackExitButton.Image = null;
            this.BackExitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BackExitButton.ImageBorderColor = System.Drawing.Color.Chocolate;
            this.BackExitButton.ImageBorderEnabled = true;
            this.BackExitButton.ImageDropShadow = true;
            this.BackExitButton.ImageFocused = null;
            this.BackExitButton.ImageInactive = null;
            this.BackExitButton.ImageMouseOver = null;
            this.BackExitButton.ImageNormal = null;
            this.BackExitButton.ImagePressed = null;
            this.BackExitButton.InnerBorderColor = System.Drawing.Color.LightGray;
            this.BackExitButton.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
            this.BackExitButton.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
            this.BackExitButton.Location = new System.Drawing.Point(307, 12);
            this.BackExitButton.Name = "BackExitButton";
            this.BackExitButton.OffsetPressedContent = true;
            this.BackExitButton.Size = new System.Drawing.Size(85, 23);
            this.BackExitButton.StretchImage = false;
            this.BackExitButton.TabIndex = 4;
            this.BackExitButton.Text = "备份后退出";
            this.BackExitButton.TextDropShadow = true;
            this.BackExitButton.UseVisualStyleBackColor = true;
            this.BackExitButton.Click += new System.EventHandler(this.BackExitButton_Click);
            // 
            // AppExitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 189);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.BackExitButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppExitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关闭";
            this.Load += new System.EventHandler(this.AppExitForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AppExitForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppExitForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BackTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Backnumeric)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public AppExitForm()
        {
            // The controls must exist before LoadSetXml writes into them. A missing file leaves
            // the designer defaults: auto backup off, hour 12, one copy kept.
            this.InitializeComponent();
            this.LoadSetXml();

        }

        private void AppExitForm_Load(object sender, EventArgs e)
        {
            BackExitButton.Image = null;
            BackExitButton.ImageFocused = Cyroto.Client.Resources.IcoResource.Paste;
            BackExitButton.ImageMouseOver = Cyroto.Client.Resources.IcoResource.Paste;
            BackExitButton.ImageNormal = Cyroto.Client.Resources.IcoResource.Paste;
            BackExitButton.ImagePressed = Cyroto.Client.Resources.IcoResource.Paste;

            ExitButton.Image = null;
            ExitButton.ImageFocused = Cyroto.Client.Resources.IcoResource.exit;
            ExitButton.ImageMouseOver = Cyroto.Client.Resources.IcoResource.exit;
            ExitButton.ImageNormal = Cyroto.Client.Resources.IcoResource.exit;
            ExitButton.ImagePressed = Cyroto.Client.Resources.IcoResource.exit;

            // The handler lets the user pick the backup folder through folderBrowserDialog1.
            BackPath.SaveFileDiag += new Cyroto.Norm.UniversalNorm.Controls.SaveFileDiaHander(this.BackPath_SaveFileDiag);
        }

        /// <summary>
        /// Reads one node and then skips any end tags, so the reader lands on the next start
        /// element. With whitespace ignored, after SysBackUpSet this is AutoBackup, then its nested
        /// BackUpStyle.
        /// </summary>
        private void MoveToNextElement( XmlTextReader xmlIn )
        {
            xmlIn.Read( );
            while ( xmlIn.NodeType == XmlNodeType.EndElement ) xmlIn.Read( );
        }

        /// <summary>
        /// 加载配置文件意向集
        /// </summary>
        private void LoadSetXml() 
        {
            string filepath = ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\BackSettingInfo.xml";
            // No file means nothing to load, and no error is raised.
            if ( !System.IO.File.Exists( filepath ) )
                return ;

            FileStream fs = new FileStream( filepath , FileMode.Open , FileAccess.Read , FileShare.ReadWrite );
            XmlTextReader xmlIn = new XmlTextReader( fs );
            try
            {
            xmlIn.XmlResolver = null;
            xmlIn.WhitespaceHandling = WhitespaceHandling.None;
            lock ( syncObj )
            {
                // Skips the XML declaration so the reader is on the root element.
                xmlIn.MoveToContent( );

                if ( xmlIn.Name != "SysBackUpSet" )
                    throw new ArgumentException( "LoadFromXml.InvalidXmlFormat" );


                this.MoveToNextElement( xmlIn ); 
                if ( xmlIn.Name != "AutoBackup" ) throw new ArgumentException( "LoadFromXml.InvalidXmlFormat" );  
                // Setting Checked raises IsStartUp_CheckedChanged only when the value changes. A
                // stored True therefore enables the other controls and sets isModify, so the file
                // is rewritten on close.
                this.IsStartUp.Checked = Convert.ToBoolean( xmlIn.GetAttribute( "IsAuto" ) );

             
                this.MoveToNextElement( xmlIn ); 
                if ( xmlIn.Name != "BackUpStyle" ) throw new ArgumentException( "LoadFromXml.InvalidXmlFormat" ); 
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, which
                // is 0 to 24 here and 1 to 7 for Backnumeric. A missing attribute makes
                // decimal.Parse throw. These exceptions and the format exceptions above propagate
                // out of the constructor.
                this.BackTime.Value = decimal.Parse( xmlIn.GetAttribute( "BackHourTime" ) );
                this.DayRadioButton.Checked = Convert.ToBoolean( xmlIn.GetAttribute( "IsDay" ) );
                this.Backnumeric.Value =decimal.Parse( xmlIn.GetAttribute( "FileDeal" ) );
                this.BackPath.UserBackPath = xmlIn.GetAttribute( "FilePath" );

            }
            }
            finally
            {
                xmlIn.Close( );
                fs.Close( );
                fs.Dispose( );
            }
        }

        private void BackExitButton_Click(object sender, EventArgs e)
        {
            UpDownLoaderClass upDownLoader = new UpDownLoaderClass();
            // BackUp is called before the exit calls.
            upDownLoader.BackUp();
            Application.ExitThread();
            Application.Exit();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Application.ExitThread();
            Application.Exit();
        }

        private void AppExitForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes the settings before FormClosed ends the application, and skips the write
            // entirely when nothing marked them modified.
            if ( isModify )
            {
                string filepath = ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\BackSettingInfo.xml";
                this.SaveAsXml( filepath );
            }

        }

        private void IsStartUp_CheckedChanged( object sender , EventArgs e )
        {
            this.BackTime.Enabled = this.IsStartUp.Checked;
            this.BackPath.Enabled = this.Backnumeric.Enabled = this.DayRadioButton.Enabled =this.IsStartUp.Checked;
            // isModify is set only when the box turns on, including during LoadSetXml. Unchecking
            // it alone does not set it.
            if ( this.IsStartUp.Checked ) this.isModify = true;
        }

        private void BackPath_SaveFileDiag( object sender , EventArgs e )
        {
            DialogResult result = folderBrowserDialog1.ShowDialog();
            // Cancelling the folder dialog keeps the previous path.
            if ( result == DialogResult.OK )
            {
                BackPath.UserBackPath = folderBrowserDialog1.SelectedPath;
            }
        }

        public void SaveAsXml(string filename)
        {
            // FileMode.Create truncates an existing file, so the whole settings file is rewritten
            // each time.
            FileStream fs = new FileStream(filename, FileMode.Create);
            // Writes UTF-16. XmlTextReader in LoadSetXml detects the encoding from the byte order
            // mark.
            XmlTextWriter xmlOut = new XmlTextWriter(fs, System.Text.Encoding.Unicode);
            xmlOut.Formatting = Formatting.Indented;
            lock (syncObj)
            {
                xmlOut.WriteStartDocument();
                xmlOut.WriteStartElement("SysBackUpSet");
                // AutoBackup stays open so that BackUpStyle is written as its child, which is the
                // order LoadSetXml expects. Booleans are written as True or False, which
                // Convert.ToBoolean reads back.
                xmlOut.WriteStartElement("AutoBackup");
                xmlOut.WriteAttributeString("IsAuto", this.IsStartUp.Checked.ToString());
                xmlOut.WriteStartElement("BackUpStyle");
                xmlOut.WriteAttributeString("BackHourTime", this.BackTime.Value.ToString());
                xmlOut.WriteAttributeString("IsDay", this.DayRadioButton.Checked.ToString());
                xmlOut.WriteAttributeString("FileDeal", this.Backnumeric.Value.ToString());
                xmlOut.WriteAttributeString("FilePath", this.BackPath.UserBackPath);
                xmlOut.WriteEndElement();
                xmlOut.WriteEndElement();
              
                xmlOut.WriteEndDocument();
                xmlOut.Close();
            }
            fs.Close();
            fs.Dispose();
        }

        private void AppExitForm_FormClosed(object sender , FormClosedEventArgs e )
        {
            // Runs after any close, including the title-bar button, so dismissing the dialog
            // always exits the application.
            Application.ExitThread( );
            Application.Exit( );
        }
    }
}
