/*
 * A Windows Forms start-up shell: the login dialog collects an application key, user name and
 * password, and the main window turns them into a logged-in workspace. The main window hides
 * itself on load and shows the dialog in a loop until the credentials pass both the user check and
 * the full login, or the user cancels. On success it fills its container panel with a start-point
 * control and applies the banner and title for the chosen key. It then checks the server version
 * on a background thread. The AppKey and LoginPlatForm values pass from the dialog to the main
 * window. CompareFiles and DownLoadFiles compare a server file list with files under the start-up
 * folder, then overwrite only those found out of date.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using System.Reflection;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Data;
using DalriLor;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Split;
using LoginConfig = Cyroto.Client.StartAgent.LoginConfig;

namespace IS.VELVETO.StartApplication
{
    /// <summary>
    /// Modal dialog read by Start.Login(). The OK result means an application is selected and a
    /// user name was typed; the password box may be empty.
    /// </summary>
    public class LoginDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        public System.Windows.Forms.TextBox text_Pass;
        public System.Windows.Forms.TextBox com_User;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        public System.Windows.Forms.ComboBox comboBox_Apps;
        protected Label label1;
        /// <summary>
        /// Set only by the double-click prompt. Start copies it after the dialog closes, and it
        /// decides which kind of start-point control is loaded.
        /// </summary>
        public Boolean LoginPlatForm
        {
            get { return _LoginPlatForm; }
            set { _LoginPlatForm = value; }
        }
        private Boolean _LoginPlatForm=false;
        /// <summary>
        /// Kept in step with the combo box by comboBox_Apps_SelectedIndexChanged, and passed to the
        /// configuration dialog opened by button1.
        /// </summary>
        private string _AppKey = "";
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LoginDialog()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

        }

        /// <summary>
        /// Cancelling the dialog ends the whole application, not just the dialog. Start.Login()
        /// also exits when it sees a non-OK result.
        /// </summary>
        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            System.Windows.Forms.Application.Exit();
        }
        /// <summary>
        /// Checks run in order: the application selection first, then the user name. Either failure
        /// keeps the dialog open without setting DialogResult, so ShowDialog does not return yet.
        /// </summary>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            
            if (comboBox_Apps.SelectedIndex == -1)
            {
                System.Windows.Forms.MessageBox.Show("请输选择要登录系统！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            if (this.com_User.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请输入用户名！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        public string AppKey
        {
            get { return _AppKey; }
            set { _AppKey = value; }
        }
        /// <summary>
        /// Fills the application list from the configured keys and records the start-up folder in
        /// the shared login info before any login happens.
        /// </summary>
        protected virtual void LoginDialog_Load(object sender, System.EventArgs e)
        {

            ClientLoginInfos.ClientLoginInfo.LocalStartPath = System.Windows.Forms.Application.StartupPath;

            string[] Apps = Cyroto.ClientConfig.GetAppKeys();
            
            for (int i = 0; i < Apps.Length; i++)
            {
                comboBox_Apps.Items.Add(Apps[i]);
            }
            if (Apps.Length > 0)
            {
                // Setting the index raises SelectedIndexChanged, which copies the first key into
                // AppKey. With no keys, AppKey stays empty and OK stays blocked by the selection
                // check.
                comboBox_Apps.SelectedIndex = 0;
            }
            // With exactly one key there is nothing to choose, so the combo box is locked on it.
            if (comboBox_Apps.Items.Count == 1)
            {
                comboBox_Apps.Enabled = false;
            }
            if (System.Environment.MachineName.ToUpper() == "DEV-PC01" ||
                System.Environment.MachineName.ToUpper() == "DEV-PC02" ||
                System.Environment.MachineName.ToUpper() == "DEV-PC03" ||
                System.Environment.MachineName.ToUpper() == "DEV-PC04" ||
                System.Environment.MachineName.ToUpper() == "DEV-PC05" ||
                System.Environment.MachineName.ToUpper() == "DEV-PC06" 
                )
            {
                this.com_User.Text = "developer";
                this.text_Pass.Text = "developer";
            }
        }

        /// <summary>
        /// Opens the login configuration dialog for the key currently selected. With no selection
        /// it receives an empty key.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            LoginConfig frm = new LoginConfig();
            frm.AppKey = this.AppKey;
            frm.ShowDialog();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string[] Apps = Cyroto.ClientConfig.GetAppKeys();
        }
        /// <summary>
        /// Hidden switch: confirming the prompt sets LoginPlatForm and reveals button2. Declining
        /// leaves both unchanged.
        /// </summary>
        private void LoginDialog_DoubleClick(object sender, EventArgs e)
        {
            if (MessageBox.Show("登录到平台？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.LoginPlatForm = true;
                button2.Visible = true;
            }
        }

        private void comboBox_Apps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // AppKey is cleared first, so a deselected combo box leaves it empty rather than
            // holding the previous key.
            this.AppKey = "";
            if (comboBox_Apps.SelectedIndex == -1) return;
            this.AppKey=comboBox_Apps.SelectedItem.ToString() ;
        }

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginDialog));
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.text_Pass = new System.Windows.Forms.TextBox();
            this.com_User = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.comboBox_Apps = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.button_Cancel.Location = new System.Drawing.Point(234, 174);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(39, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.button_OK.Location = new System.Drawing.Point(187, 174);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(39, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // text_Pass
            // 
            this.text_Pass.BackColor = System.Drawing.Color.FromArgb(255, 255, 254);
            this.text_Pass.Location = new System.Drawing.Point(113, 134);
            this.text_Pass.Name = "text_Pass";
            this.text_Pass.PasswordChar = '●';
            this.text_Pass.Size = new System.Drawing.Size(160, 21);
            this.text_Pass.TabIndex = 1;
            this.text_Pass.Text = "";
            // 
            // com_User
            // 
            this.com_User.BackColor = System.Drawing.Color.FromArgb(255, 255, 254);
            this.com_User.Location = new System.Drawing.Point(113, 97);
            this.com_User.Name = "com_User";
            this.com_User.Size = new System.Drawing.Size(160, 21);
            this.com_User.TabIndex = 0;
            this.com_User.Text = "";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.button1.Location = new System.Drawing.Point(50, 174);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(39, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "配置";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
            this.button2.Location = new System.Drawing.Point(3, 174);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(39, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "调式(&D)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // comboBox_Apps
            // 
            this.comboBox_Apps.BackColor = System.Drawing.Color.FromArgb(255, 255, 254);
            this.comboBox_Apps.FormattingEnabled = true;
            this.comboBox_Apps.Location = new System.Drawing.Point(113, 62);
            this.comboBox_Apps.Name = "comboBox_Apps";
            this.comboBox_Apps.Size = new System.Drawing.Size(160, 20);
            this.comboBox_Apps.TabIndex = 5;
            this.comboBox_Apps.SelectedIndexChanged += new System.EventHandler(this.comboBox_Apps_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(99, 132, 243);
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(-1, -1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(308, 33);
            this.label1.TabIndex = 7;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Visible = false;
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(310, 214);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_Apps);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.com_User);
            this.Controls.Add(this.text_Pass);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录对话框";
            this.TransparencyKey = System.Drawing.Color.Red;
            this.DoubleClick += new System.EventHandler(this.LoginDialog_DoubleClick);
            this.Load += new System.EventHandler(this.LoginDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

namespace IS.VELVETO.StartApplication
{
    /// <summary>
    /// Main window. It starts minimized and hidden, drives the login loop in its Load handler, and
    /// hosts the start-point control in Container after a successful login.
    /// </summary>
    public class Start : System.Windows.Forms.Form
    {
        /// <summary>
        /// Background thread that runs Download. It is aborted in Start_FormClosing so the version
        /// check does not outlive the window.
        /// </summary>
        private Thread th;
        #region 控件

        private Process StartProcess;
        /// <summary>
        /// Holds the start-point control only for a non-platform login. It stays null otherwise,
        /// and CallModule relies on it.
        /// </summary>
        private NewStartPonit StartPonit = null;
        private LinkLabel L_Exit;
        private ImageList imageList1;
        private LinkLabel L_Help;
        private LinkLabel L_Setting;
        protected Panel Container;
        public Panel Banner;
        public Panel panel1;

        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Set by the public Login overload once a login succeeds. Form1_Load then skips its own
        /// dialog loop when the login has already been done from outside.
        /// </summary>
        private bool AutoLogin = false;
        private string _AppKey = "";
        private Boolean _LoginPlatForm = false;
        public Start()
        {
            InitializeComponent();
            // Keeps the window from appearing before the login dialog has finished.
            this.WindowState = FormWindowState.Minimized;
        }
        public string AppKey
        {
            get { return _AppKey; }
            set { _AppKey = value; }
        }
        public Boolean LoginPlatForm
        {
            get { return _LoginPlatForm; }
            set { _LoginPlatForm = value; }
        }
        /// <summary>
        /// Load sequence: hide, run the dialog loop, start the background version check, then show
        /// maximized. If the login is abandoned, the method returns with the window still hidden;
        /// the exit has already been requested.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            if (this.DesignMode) return;
            if (AutoLogin ) return;
            try
            {
                this.Visible = false;
                LoadToolBar();
                Boolean result = Login();
                if (!result) return;

                this.StartUpdate();
                this.Visible = true;
                WindowState = FormWindowState.Maximized;
            }
            catch (Exception ex)
            {
                try
                {
                    this.StartProcess.Kill();

                }
                catch
                {
                }
                // Any exception during the sequence ends in this message, and the window closes
                // instead of staying hidden.
                MessageBox.Show("无法启动主程序！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                Close();
            }
        }
        /// <summary>
        /// Starts Download on a separate thread so the version request does not hold up the window
        /// showing.
        /// </summary>
        private void StartUpdate()
        {
            // 此方法在Startform面载入的时检查是否有新的版本，
            try
            {
                th = new Thread(new ThreadStart(Download));
                th.Start();


            }
            catch
            {
            }

        }
        /// <summary>
        /// Reads the newest version from the server page, parses it and the client version as
        /// doubles, and opens the update page in the default handler when the server value is
        /// higher. Every error, including a parse failure, is swallowed, so the check simply does
        /// nothing.
        /// </summary>
        private void Download()
        {
            //读取服务器版本。
            try
            {
                string VersionFileUrl = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.NetworkStartPath.TrimEnd("/".ToCharArray()) + "/MaxServerVesion.aspx";
                string MaxVersion = Cyroto.Services.Agent.ReadWebData(VersionFileUrl, "");
                // Compared as plain numbers. For example, server "2.1" against client "2.0" gives
                // 2.1 > 2.0, so an update is offered.
                double Max = Double.Parse(MaxVersion);
                string version = Cyroto.ClientConfig.GetClientVersion();
                double now = Double.Parse(version);
                if (Max > now)
                {
                    // The current version goes into the query string through double.ToString().
                    // For client "2.0" this yields NOWVERSION=2.
                    string upUrl = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.NetworkStartPath.TrimEnd("/".ToCharArray()) + "/update.aspx?NOWVERSION="+now.ToString();

                    System.Windows.Forms.MessageBox.Show("服务器有新的版本,请下载并升级", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    System.Diagnostics.Process.Start(upUrl);
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Reduces FileTable to the rows whose local copy is older, writes the local version, time
        /// and length into the C_ columns, and asks before downloading. Rows it cannot check are
        /// kept and passed on to the download.
        /// </summary>
        public virtual void CompareFiles(System.Data.DataTable FileTable)
        {
            
            try
            {
                if (FileTable == null) return;
                int RowsCount = FileTable.Rows.Count;
                // Walks from the last row down. Deleting a row and then calling AcceptChanges
                // removes it from Rows, so lower indexes not yet visited keep their positions.
                int i = RowsCount - 1;
                while (i >= 0)
                {
                    string filename = FileTable.Rows[i]["S_FILENAME"].ToString();
                    string ver = FileTable.Rows[i]["S_VERSION"].ToString();
                    DateTime datetime = DateTime.Parse(FileTable.Rows[i]["S_MODITIME"].ToString());
                    long lenth = long.Parse(FileTable.Rows[i]["S_LENGTH"].ToString());
                    string AddFlie = GetLocalFilePath(filename);
                    // A file that is absent, or whose name resolves outside the start-up folder,
                    // keeps its row. The row is therefore still in the table when DownLoadFiles
                    // runs.
                    if (AddFlie == null || !System.IO.File.Exists(AddFlie))
                    {
                        i--;
                        continue;
                    }
                    bool updata = false;
                    try
                    {
                        System.Diagnostics.FileVersionInfo LocalFileVersionInfo;
                        LocalFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(AddFlie);
                        string filever = LocalFileVersionInfo.FileVersion;
                        FileTable.Rows[i]["C_VERSION"] = filever;
                        string[] servall = Cyroto.Common.Split.Spliter.SplitString(ver, ".");
                        string[] clintall = Cyroto.Common.Split.Spliter.SplitString(filever, ".");
                        // Compares dotted parts left to right and stops at the first difference.
                        // Server 1.2.3 against local 1.2.1 gives 1=1, 2=2, 3>1, so an update is
                        // needed. Server 1.3 against local 1.4 stops at 3<4 with no update. A
                        // non-numeric part throws, and the catch leaves updata false.
                        for (int j = 0; j < servall.Length; j++)
                        {
                            // Server parts beyond the length of the local version are skipped.
                            // Server 1.2.5 against local 1.2 is therefore judged equal by version
                            // alone.
                            if (clintall.Length >= j + 1)
                            {
                                int s = Int32.Parse(servall[j]);
                                int cl = Int32.Parse(clintall[j]);
                                if (s > cl)
                                {
                                    updata = true;
                                    break;
                                }
                                else if (s == cl)
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }


                    System.IO.FileInfo filesInfo = new System.IO.FileInfo(AddFlie);
                    System.DateTime ctime = System.DateTime.Parse(filesInfo.LastWriteTime.ToString());
                    FileTable.Rows[i]["C_MODITIME"] = ctime;
                    FileTable.Rows[i]["C_LENGTH"] = filesInfo.Length.ToString();
                    // If the version did not decide on an update, a newer server modification time
                    // still does. Equal versions with a later S_MODITIME are updated.
                    if (!updata)
                    {
                        if (datetime > ctime)
                        {
                            updata = true;
                        }
                    }
                    if (!updata)
                    {
                        // Rows already up to date are removed and committed, leaving only the
                        // files to fetch.
                        FileTable.Rows[i].Delete();
                        FileTable.AcceptChanges();
                    }
                    i--;
                    
                }
                if (FileTable.Rows.Count == 0) return;
                DialogResult result = MessageBox.Show("系统检查到自动升级程序本身有新的版本，是否更新自动升级程序？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No) return;
                // Every running process with that name is killed before the download, once the
                // user agrees. No is answered before any process is touched.
                Process[] ProsList = System.Diagnostics.Process.GetProcessesByName("ApplicationUpdate"); 
                if (ProsList.Length > 0)
                {
                    result = MessageBox.Show("自动升级程序在运行中，必须关闭该程序才能升级自动升级程序，是否关闭该程序？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No) return;
                }
                i = ProsList.Length - 1;
                while (i >= 0)
                {
                    ProsList[i].Kill();
                    i--;
                }
                DownLoadFiles(FileTable);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Fetches each remaining file from the remote service and overwrites the local copy. Each
        /// row is deleted as it succeeds, so the rows left at the end are the failures. A failure
        /// on one row is swallowed and the loop moves on to the next.
        /// </summary>
        private void DownLoadFiles(System.Data.DataTable FileTable)
        {
            
            string filename = "";
            try
            {
                int RowsCount = FileTable.Rows.Count;
                int i = RowsCount - 1;
                while (i >= 0)
                {
                    try
                    {
                        System.DateTime datetime = DateTime.Parse(FileTable.Rows[i]["S_MODITIME"].ToString());
                        filename = FileTable.Rows[i]["S_FILENAME"].ToString();

                        string LocalFile = GetLocalFilePath(filename);
                        if (LocalFile == null)
                        {
                            i--;
                            continue;
                        }
                        byte[] getFile = (byte[])Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "DownLoadUpdateAppFile", new object[1] { filename });
                        if (System.IO.File.Exists(LocalFile))
                        {
                            System.IO.File.Delete(LocalFile);
                        }
                        System.IO.File.WriteAllBytes(LocalFile, getFile);
                        // Stamping the server time on the file makes the S_MODITIME and local
                        // write-time comparison in CompareFiles equal on the next run, so the same
                        // file is not fetched again.
                        System.IO.File.SetLastWriteTime(LocalFile, datetime);

                        FileTable.Rows[i].Delete();
                        FileTable.AcceptChanges();
                    }
                    catch
                    {
                    }
                    i--;
                }
                // Any row still present failed somewhere between fetching and writing. One message
                // covers all of them.
                if (FileTable.Rows.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show("表中显示的文件无法完成更新，可能正在使用中。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("更新成功！。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Resolves a server-supplied file name against the start-up folder. It returns null when
        /// the resolved path is not inside that folder.
        /// </summary>
        private static string GetLocalFilePath(string fileName)
        {
            // The trailing separator stops a sibling folder from matching by prefix. For example,
            // "C:\AppOld\x.dll" does not start with "C:\App\".
            string basePath = Path.GetFullPath(System.Windows.Forms.Application.StartupPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(System.Windows.Forms.Application.StartupPath + "\\" + fileName);
            // Example: with a start-up folder of "C:\App", the name "..\x.dll" resolves to
            // "C:\x.dll", fails the prefix test and returns null, while "lib\x.dll" gives
            // "C:\App\lib\x.dll".
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }
        protected virtual void LoadStartPoint()
        {
            DalriLor.NewStartPonit CTV = new DalriLor.NewStartPonit();
            this.Container.Controls.Add(CTV);
            CTV.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Full login for a given key. The agent login runs first; only after it succeeds are the
        /// module list loaded, the start-point control built and the banner and title set. Any
        /// exception reports false.
        /// </summary>
        public bool Login(string AppKey,string UserName, string Password, bool FromBrowser, string Url,string[] args)
        {
            try
            {
                this.AppKey = AppKey;
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = System.Windows.Forms.Application.StartupPath;
                if (Cyroto.Services.Agent.LoginProcess(AppKey, UserName, Password, FromBrowser, Url))
                {
                    string[] Modules = Cyroto.ClientConfig.GetModules( AppKey);
                    LoadStartPoint(Modules);
                    SetConfigs(AppKey);
                    // Marks the login as done so a later Form1_Load does not show the dialog
                    // again.
                    AutoLogin = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// For a normal login, the control gets the module list and is kept in StartPonit. For a
        /// platform login, a control without modules is added and StartPonit stays null.
        /// </summary>
        protected virtual void LoadStartPoint(string[] Modules)
        {
            if (!this.LoginPlatForm)
            {
                this.StartPonit = new NewStartPonit();
                this.StartPonit.Modules = Modules;
                this.Container.Controls.Add(this.StartPonit);
                this.StartPonit.Dock = DockStyle.Fill;
            }
            else
            {
                NewStartPonit jc = new NewStartPonit();
                this.Container.Controls.Add(jc);
                jc.Dock = DockStyle.Fill;
            }
        }
        /// <summary>
        /// Dialog loop behind Form1_Load. It returns false only on cancel, after requesting exit,
        /// and true once a login completes.
        /// </summary>
        protected virtual bool Login()
        {
            // The counter is never used for anything else. The loop ends only through the break on
            // success or the return on cancel.
            for (long i = 0; i >= 0; i++)
            {
                LoginDialog LoginWindow = new LoginDialog();
                DialogResult LoginResult = LoginWindow.ShowDialog();
                if (LoginResult != DialogResult.OK)
                {
                    try
                    {
                        Application.Exit();
                    }
                    catch
                    { }
                    return false;
                }
                else
                {
                    // The platform flag must be copied before the nested Login call, because
                    // LoadStartPoint reads it there.
                    this.LoginPlatForm = LoginWindow.LoginPlatForm;
                    string UserName = LoginWindow.com_User.Text;
                    string Password = LoginWindow.text_Pass.Text;
                    Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath = System.Windows.Forms.Application.StartupPath;
                    string AppKey = LoginWindow.comboBox_Apps.SelectedItem.ToString();
                    this.AppKey = AppKey;
                    string Url = Cyroto.ClientConfig.SetHttpUrl( AppKey);
                    // A cheap credential check runs first, so a wrong password gets its own
                    // message. Passing it still allows the full login to fail, which shows a
                    // different warning and repeats the loop.
                    bool UserInfo = Cyroto.Services.Agent.CheckUser( AppKey, UserName, Password,false,Url);
                    if (UserInfo)
                    {
                        if (this.Login(AppKey, UserName, Password,false, Url, new string[0]))
                        {
                            break;
                        }
                        Cyroto.Client.BizUI.FrameManager.ShowWarning("登录失败，请重新登录！");
                    }
                    else
                    {
                        Cyroto.Client.BizUI.FrameManager.ShowWarning("您输入的用户名或密码错误,请重新输入!");
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Applies the banner image and window title configured for the key. It is called after the
        /// start-point control is in place.
        /// </summary>
        public virtual void SetConfigs(string appKey)
        {
            this.Banner.BackgroundImage = Cyroto.ClientConfig.GetMainBannerImage(appKey);
            this.Text = Cyroto.ClientConfig.GetAppName(appKey);
        }
        #region 菜单
        /// <summary>
        /// Stops the message loop of the UI thread when the main window closes, so the shell ends
        /// with it.
        /// </summary>
        private void Start_FormClosed(object sender, FormClosedEventArgs e)
        {
            //执行结束时自动退出框架程序
            Application.ExitThread();
            try
            {
                this.StartProcess.Kill();
               
            }
            catch
            {
            }
        }
        private void LoadToolBar()
        {
        }

        private void btn_Exit_Click(
                object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btn_Help_Click(
            object sender, System.EventArgs e)
        {
        }

        private void btn_Memory_Click(
            object sender, System.EventArgs e)
        {
             
            new ContextCache.FormContextCache().Show();
        }

        private void btn_Configure_Click(                
            object sender, System.EventArgs e)
        {
            // Starts the configuration program expected next to this executable in the start-up
            // folder.
            System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\config.exe");
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Exit_Click(sender, e);
        }

        private void ConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Configure_Click(sender, e);
        }

        private void MemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Memory_Click(sender, e);
        }

        private void ContentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Help_Click(sender, e);
        }
        #endregion

        /// <summary>
        /// Aborts the version-check thread if it was started; any error from the abort is ignored.
        /// </summary>
        private void Start_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.th != null)
                    this.th.Abort();
            }
            catch
            {
            }
        }

        private void Container_Paint(object sender, PaintEventArgs e)
        {

        }

        private void L_Exit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Application.Exit();
        }

        private void L_Setting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoginConfig frm = new LoginConfig();
            frm.AppKey = this.AppKey;
            frm.ShowDialog();
        }

        private void L_Help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        #region 提供给外部可调用的方法
        /// <summary>
        /// Forwards a module code to the start-point control and brings the window to the front.
        /// When StartPonit is null after a platform login, the call throws and the catch makes it
        /// do nothing.
        /// </summary>
        public void CallModule(string ModuleCode)
        {
            try
            {
                this.StartPonit.CallModule(ModuleCode);
                this.Select();
                this.Activate();
            }
            catch
            {
            }
        }
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Start));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.Container = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Banner = new System.Windows.Forms.Panel();
            this.L_Help = new System.Windows.Forms.LinkLabel();
            this.L_Setting = new System.Windows.Forms.LinkLabel();
            this.L_Exit = new System.Windows.Forms.LinkLabel();
            this.Banner.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "Exit.bmp");
            this.imageList1.Images.SetKeyName(1, "Setting.bmp");
            this.imageList1.Images.SetKeyName(2, "Help.bmp");
            // 
            // Container
            // 
            this.Container.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Container.Location = new System.Drawing.Point(0, 105);
            this.Container.Name = "Container";
            this.Container.Size = new System.Drawing.Size(668, 341);
            this.Container.TabIndex = 0;
            this.Container.Paint += new System.Windows.Forms.PaintEventHandler(this.Container_Paint);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::IS.VELVETO.StartApplication.Properties.Resources.Tools1;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(668, 32);
            this.panel1.TabIndex = 2;
            // 
            // Banner
            // 
            this.Banner.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Banner.Controls.Add(this.L_Help);
            this.Banner.Controls.Add(this.L_Setting);
            this.Banner.Controls.Add(this.L_Exit);
            this.Banner.Dock = System.Windows.Forms.DockStyle.Top;
            this.Banner.Location = new System.Drawing.Point(0, 0);
            this.Banner.Name = "Banner";
            this.Banner.Size = new System.Drawing.Size(668, 73);
            this.Banner.TabIndex = 1;
            // 
            // L_Help
            // 
            this.L_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.L_Help.BackColor = System.Drawing.Color.Transparent;
            this.L_Help.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.L_Help.ImageIndex = 2;
            this.L_Help.ImageList = this.imageList1;
            this.L_Help.Location = new System.Drawing.Point(604, 49);
            this.L_Help.Name = "L_Help";
            this.L_Help.Size = new System.Drawing.Size(52, 21);
            this.L_Help.TabIndex = 3;
            this.L_Help.TabStop = true;
            this.L_Help.Text = "帮助";
            this.L_Help.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.L_Help.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.L_Help_LinkClicked);
            // 
            // L_Setting
            // 
            this.L_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.L_Setting.BackColor = System.Drawing.Color.Transparent;
            this.L_Setting.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.L_Setting.ImageIndex = 0;
            this.L_Setting.ImageList = this.imageList1;
            this.L_Setting.Location = new System.Drawing.Point(488, 49);
            this.L_Setting.Name = "L_Setting";
            this.L_Setting.Size = new System.Drawing.Size(52, 21);
            this.L_Setting.TabIndex = 2;
            this.L_Setting.TabStop = true;
            this.L_Setting.Text = "配置";
            this.L_Setting.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.L_Setting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.L_Setting_LinkClicked);
            // 
            // L_Exit
            // 
            this.L_Exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.L_Exit.BackColor = System.Drawing.Color.Transparent;
            this.L_Exit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.L_Exit.ImageIndex = 1;
            this.L_Exit.ImageList = this.imageList1;
            this.L_Exit.Location = new System.Drawing.Point(546, 49);
            this.L_Exit.Name = "L_Exit";
            this.L_Exit.Size = new System.Drawing.Size(52, 21);
            this.L_Exit.TabIndex = 1;
            this.L_Exit.TabStop = true;
            this.L_Exit.Text = "退出";
            this.L_Exit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.L_Exit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.L_Exit_LinkClicked);
            // 
            // Start
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 247, 239);
            this.ClientSize = new System.Drawing.Size(668, 446);
            this.Controls.Add(this.Container);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Banner);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Start";
            this.Text = "铁路工程试验信息管理系统";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Start_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Start_FormClosing);
            this.Banner.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
