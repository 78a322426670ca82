/*
 * Prepares the client's folders and shows a login form that gates the main application behind
 * activation checks and a remote login. The constructor creates working folders, moves staged
 * files out of the DllCache folder into the startup folder, and loads the first app key's cached
 * system settings into SysDic, which the Load handler, the activation checks and the OK handler
 * all read. Clicking OK runs in order: a machine-code comparison, a legacy or config-based
 * activation check, a connectivity check and user login through Agent, then either closes with OK
 * (LoginOnly) or hides the form and launches the design or runtime main form. Side work runs on
 * separate threads: a remote configuration probe, an update request, a daily-message launcher, an
 * automatic backup and a once-a-minute URL fetch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Machine.SerialNumber;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using System.Xml;
using System.IO;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Service;
using System.Net;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

namespace Cyroto.Client.StartAgent
{
    /// <summary>
    /// 登录窗口
    /// </summary>
    public partial class LoginDialog : Form
    {
        /// <summary>
        /// Static lock taken only around the XML parsing in LoadBackSetting; being static, it is
        /// shared by every LoginDialog instance.
        /// </summary>
        private static object syncObj = new object();
        /// <summary>
        /// 是否以平台名登录
        /// </summary>
        public bool LoginPlatForm
        {
            get { return _LoginPlatForm; }
            set { _LoginPlatForm = value; }
        }

        /// <summary>
        /// 当前的应用平台名
        /// </summary>
        public string AppKey
        {
            get { return _AppKey; }
            set { _AppKey = value; }
        }

        /// <summary>
        /// 登录课件的类型
        /// </summary>
        internal string AppType
        {
            get { return _AppType; }
            set
            {
                _AppType = value;
                // Any value other than "1" after trimming marks the session as runtime, and "1"
                // marks it as design mode. A null value throws from Trim. LoginDialog_Load later
                // overwrites ISRuntime from the platform activation code, so this setter's effect
                // lasts only until that point.
                ClientLoginInfo.ISRuntime = _AppType.Trim() != "1";
            }
        }

        private bool _LoginPlatForm = false;

        /// <summary>
        /// 只登录：登录成功后关闭登录窗口，不打开主程序（单独启动的程序用）
        /// </summary>
        private bool LoginOnly = false;

        /// <summary>
        /// Replaced in the constructor by ClientConfig.GetFirstAppKey(); every config read and
        /// write in this form is keyed by it.
        /// </summary>
        private string _AppKey = "";

        /// <summary>
        /// A field initializer does not run the AppType setter, so this default does not touch
        /// ClientLoginInfo.ISRuntime.
        /// </summary>
        private string _AppType = "2";


        public LoginDialog()
        {
            // Set before anything else because LoadBackSetting later builds the backup settings
            // path from LocalStartPath.
            ClientLoginInfo.LocalStartPath = Application.StartupPath;

            #region 处理DLLCACHE
            // DllCache is created first so that CopyFiles can call Directory.GetFiles on it
            // without throwing when the folder is missing.
            string dllCacheName = Application.StartupPath + "\\DllCache";
            if (!Directory.Exists(dllCacheName))
            {
                Directory.CreateDirectory(dllCacheName);
            }
            try
            {
                // Each working folder is created on its own, and a failure on one is swallowed so
                // the remaining folders are still tried.
                string[] dirs = new string[] {
                Application.StartupPath + "\\CacheData",
                Application.StartupPath + "\\Assembly\\temp",
                Application.StartupPath + "\\document",
                Application.StartupPath + "\\Face",
                Application.StartupPath + "\\log\\events",
                Application.StartupPath + "\\log\\exception",
                Application.StartupPath + "\\log\\updatafile",
                Application.StartupPath + "\\ServerDataCatch",
                Application.StartupPath + "\\temp",
                Application.StartupPath + "\\UpdateCab",
                Application.StartupPath + "\\upfiles",
                Application.StartupPath + "\\zh-CN",
                Application.StartupPath + "\\Data",
                Application.StartupPath + "\\Module"
                };
                for (int i = 0; i < dirs.Length; i++)
                {
                    if (!Directory.Exists(dirs[i]))
                    {
                        try
                        {
                            Directory.CreateDirectory(dirs[i]);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // Moves staged files into place only when the update_finished.txt marker exists in
            // DllCache; otherwise CopyFiles returns at once.
            CopyFiles(dllCacheName);
            #endregion

            // Runs before InitializeComponent, which never sets Icon, so the icon from
            // ClientConfig stays on the form.
            GetDefaultIcon();

            InitializeComponent();

            //加载缓存的系统配置数据
            string key = ClientConfig.GetFirstAppKey();
            // The app key must be set before SysDic is loaded, because the cached settings are
            // looked up per key.
            AppKey = key;
            Dictionary<string, string> dic = ClientConfig.GetSysConfigValue(AppKey);
            // SysDic must be non-null before the Load and OK handlers run, since both call
            // ContainsKey on it without a null check.
            SysDic = dic;
        }

        /// <summary>
        /// 单独启动的程序先经授权检查和登录：登录成功（已载入客户端缓存）返回true
        /// </summary>
        public static bool LoginAlone()
        {
            // The constructor runs the full folder preparation here as well. LoginOnly makes the
            // OK handler load the client cache and return OK instead of starting the main form, so
            // the result is false on Cancel or when the dialog is closed; Cancel also calls
            // Application.Exit. The using block disposes the form after ShowDialog returns.
            using (LoginDialog login = new LoginDialog())
            {
                login.LoginOnly = true;
                return login.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Recursively moves files from DllCache into the startup folder, keeping each file's path
        /// relative to DllCache. Only the top-level call (topPath equal to DllCache) is gated by
        /// the marker, so subfolders are processed once the marker has been seen. The marker sits
        /// in DllCache itself and is moved out like any other file, so the next start finds no
        /// marker and skips the whole move.
        /// </summary>
        private void CopyFiles(string topPath)
        {
            string dllCacheName = Application.StartupPath + "\\DllCache";
            string filePath = dllCacheName + "\\update_finished.txt";
            if (topPath == dllCacheName && !File.Exists(filePath))
            {
                return;
            }
            string[] files = Directory.GetFiles(topPath);//获取指定路径下面的所有的文件(不包含文件夹)的路径
            for (int j = 0; j < files.Length; j++)
            {
                try
                {
                    // The relative name is cut against DllCache, not topPath, so nested files keep
                    // their folders. For example, DllCache\Module\a.dll becomes Module\a.dll and
                    // is moved to StartupPath\Module\a.dll.
                    string fileName = files[j].Substring(dllCacheName.Length + 1, files[j].Length - dllCacheName.Length - 1);
                    string curName = Application.StartupPath + "\\" + fileName;
                    if (File.Exists(curName))
                    {
                        FileInfo fileInfo = new FileInfo(curName);
                        // Clearing the read-only flag first lets the following File.Delete succeed
                        // on a read-only target.
                        fileInfo.IsReadOnly = false;
                    }
                    if (File.Exists(curName))
                    {
                        File.Delete(curName);
                    }
                    string cdir = Path.GetDirectoryName(curName);
                    if (!Directory.Exists(cdir))
                    {
                        Directory.CreateDirectory(cdir);
                    }
                    // A move, not a copy, so after a successful pass DllCache keeps its subfolders
                    // but no files. A file whose move fails is left in DllCache, and the loop goes
                    // on with the next one.
                    File.Move(files[j], curName);
                }
                catch
                {
                }
            }
            // Subfolders are handled after the files of the current folder, and each recursive
            // call skips the marker gate because its path differs from DllCache.
            string[] Temdirs = Directory.GetDirectories(topPath);//获取全部文件夹
            for (int i = 0; i < Temdirs.Length; i++)
            {
                CopyFiles(Temdirs[i]);
            }
        }

        /// <summary>
        /// Logs in through two remote calls: first a connectivity check with the fixed account
        /// "DownLoader" and the remote password held for AppKey, then the real check with the typed
        /// user name and password. Each failure shows a warning and returns false, and the OK
        /// handler then reports a wrong user name or password.
        /// </summary>
        protected virtual bool Login()
        {
            //调用WEBSERVICE接口进行登录
            string loginName = com_User.Text;
            string loginCode = text_Pass.Text;

            ClientLoginInfo.LocalStartPath = Application.StartupPath;

            // SetHttpUrl returns the service address for AppKey. It is stored in NetworkStartPath,
            // where Download later builds its version URL from it.
            string filePath = ClientConfig.SetHttpUrl(AppKey);
            ClientLoginInfo.NetworkStartPath = filePath;

            try
            {
                string remotePass = ClientConfig.GetRemotePassWord(AppKey);
                bool connected = Services.Agent.CheckUser(AppKey, "DownLoader", remotePass, false, filePath);
                if (!connected)
                {
                    MessageBox.Show("数据库连接失败，请您联系管理员！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("数据库连接失败，请检查是否数据库连接配置错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            try
            {
                if (filePath.ToLower().IndexOf("http://") != -1)
                {
                    this.StartJudgeRemote();
                }
                else
                {
                }
            }
            catch
            {
            }

            // This is the actual user check; the earlier call only proves the service can be
            // reached with the fixed account.
            bool loggedIn = Services.Agent.LoginProcess(AppKey, loginName, loginCode, false, filePath);
            if (!loggedIn)
            {
                MessageBox.Show("登录失败，请重新登录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts JudgeRemote on a new thread. It is a foreground thread by default, so it keeps
        /// the process alive until the remote call and any prompt it shows are done.
        /// </summary>
        private void StartJudgeRemote()
        {
            try
            {
                Thread th = new Thread(JudgeRemote);
                th.Start();
            }
            catch
            {
            }
        }

        private void JudgeRemote()
        {
            try
            {
                // The remote service is called with an empty first argument and a fixed
                // identifier. Only a Boolean result counts as a correct configuration, whatever
                // its value; any other result or any exception shows the same timed warning.
                object bl = Cyroto.Services.Agent.CallRemoteService("", "8eb9584c-714f-44f2-b312-d09e54afdc71", new object[] { });
                Boolean baseBl = bl is Boolean;
                if (!baseBl)
                {
                    TimeForm at = new TimeForm();
                    at.ShowDialog("提示", "远程配置不正确，可能无法正确升级！", MessageBoxButtons.OK, MessageBoxIcon.Warning, 15);
                }
            }
            catch (Exception)
            {
                TimeForm at = new TimeForm();
                at.ShowDialog("提示", "远程配置不正确，可能无法正确升级！", MessageBoxButtons.OK, MessageBoxIcon.Warning, 15);
            }
        }

        /// <summary>
        /// Runs the version comparison in Download on a separate thread so the network call does
        /// not block the caller.
        /// </summary>
        private void StartUpdate()
        {
            try
            {
                System.Threading.Thread th = new System.Threading.Thread(Download);
                th.Start();
            }
            catch
            {
            }
        }

        private void Download()
        {
            try
            {
                string url = ClientLoginInfo.NetworkStartPath.TrimEnd("/".ToCharArray()) + "/MaxServerVesion.aspx";
                string result = Agent.ReadWebData(url, "");

                // Both versions are parsed as doubles, and a parse or network failure ends the
                // method silently. For example, server "1.5" and local "1.4" open
                // update.aspx?NOWVERSION=1.4; compared as decimals, "1.10" counts as lower than
                // "1.9".
                double ServerVesion = double.Parse(result);
                string ClientVer = ClientConfig.GetClientVersion();
                double LocalVesion = double.Parse(ClientVer);

                if (ServerVesion > LocalVesion)
                {
                    string updateUrl = ClientLoginInfo.NetworkStartPath.TrimEnd("/".ToCharArray()) + "/update.aspx?NOWVERSION=" + LocalVesion.ToString();
                    MessageBox.Show("服务器有新的版本,请下载并升级", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Passing a URL to Process.Start opens it with the system's default handler
                    // for that address.
                    System.Diagnostics.Process.Start(updateUrl);
                }
            }
            catch (Exception)
            {
            }
        }

        private void GetDefaultIcon()
        {
            Icon = ClientConfig.GetDefaultIcon();
        }

        /// <summary>
        /// 处理激活验证码控制
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckSerialize()
        {
            #region 序列化机器码
            // Legacy activation check on the encrypted auth.cfg, a serialized DataSet of
            // NAME/VALUE rows. The first run stores today's date under DATETIME. For 30 days after
            // that date nothing more is checked; after that, the stored ACTIVECODE must equal the
            // code derived from the machine code, or the activation form loops until a correct
            // code is entered or it is cancelled. A missing file, cancel or any exception calls
            // Application.Exit and returns false.
            try
            {
                // This empty table only gives myds a starting value; the deserialized file
                // contents replace it a few lines later.
                DataTable mytab = new DataTable("AUTHTABLE");
                mytab.Columns.Add("NAME", typeof(string));
                mytab.Columns.Add("VALUE", typeof(string));
                DataSet myds = new DataSet("AUTHSET");
                myds.Tables.Add(mytab);

                string randomStr = GetValue("RADOMNUM");
                // RADOMNUM defaults to 1 and stays 1 when it does not parse. The same counter
                // feeds GetMachineCode, so changing it changes the machine code and the activation
                // code expected for it.
                int countValue = 1;
                if (!string.IsNullOrEmpty(randomStr))
                {
                    try
                    {
                        countValue = int.Parse(randomStr);
                    }
                    catch
                    {
                    }
                }
                string activeFrom = SerialNumber.GetMachineCode(ClientConfig.GetFirstAppKey(), true, false, false, countValue);

                string filePath = Application.StartupPath + "\\cfg\\auth\\auth.cfg";
                if (!System.IO.File.Exists(filePath))
                {
                    // Application.Exit does not stop this method, so the explicit return false
                    // keeps the caller from going on.
                    MessageBox.Show("找不到验证码信息，程序非法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.Exit();
                    return false;
                }
                byte[] bys = System.IO.File.ReadAllBytes(filePath);
                // The same key decrypts here and encrypts on both write-backs below, so each saved
                // file can be read again on the next start.
                byte[] resBys = Encrypt.DecryptBytes(bys, "AUTH_ENCRYPTION_KEY");
                string baseBody = System.Text.Encoding.UTF8.GetString(resBys);
                myds = DataSetCoder.DeSerializeDataSetFromXml(baseBody);
                Object firstDate = DataSetCoder.GetProperty(myds, 0, "NAME", "DATETIME", "VALUE"); //获得对应数据行TABLE(0).ROWS(0)
                string firstStr = "";
                if (firstDate != null)
                {
                    firstStr = firstDate.ToString();
                }
                // No stored date means a first run: today's date is written back so the 30-day
                // window starts now.
                if (firstStr == "")
                {
                    DataSetCoder.SetProperty(ref myds, 0, "NAME", "DATETIME", "VALUE", DateTime.Today);
                    baseBody = DataSetCoder.SerializeDataSetToXml(myds);
                    resBys = System.Text.Encoding.UTF8.GetBytes(baseBody);
                    bys = Encrypt.EncryptBytes(resBys, "AUTH_ENCRYPTION_KEY");
                    System.IO.File.WriteAllBytes(filePath, bys);
                }
                else
                {
                    // For example, a stored date 10 days ago gives ts.Days = 10 and passes; 31
                    // days ago leads to the activation code check.
                    TimeSpan ts = DateTime.Today - DateTime.Parse(firstStr);
                    if (ts.Days <= 30)
                    {

                    }
                    else
                    {
                        firstDate = DataSetCoder.GetProperty(myds, 0, "NAME", "ACTIVECODE", "VALUE");
                        string firstactive = "";
                        if (firstDate != null)
                        {
                            firstactive = firstDate.ToString();
                        }
                        string trueActive = SerialNumber.GetActiveCode(activeFrom);
                        if (firstactive == trueActive)
                        {
                        }
                        else
                        {
                            AuthForm_Old au;
                            // OK with a wrong code shows the form again, and OK with the right
                            // code leaves the loop. Any other result exits the application, so the
                            // dialog can only be left with a valid code or by quitting.
                            while (true)
                            {
                                #region 非购买产品，提醒进行激活
                                au = new AuthForm_Old();
                                au.StartPosition = FormStartPosition.CenterScreen;
                                au.textBox_MachineCode.Text = activeFrom;
                                au.ShowDialog();
                                if (au.DialogResult == DialogResult.OK)
                                {
                                    if (au.textBox_Active.Text != trueActive)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    Application.Exit();
                                    return false;
                                }
                                #endregion
                                break;
                            }
                            // After the loop the typed code equals trueActive, so saving it makes
                            // the next start pass the ACTIVECODE check.
                            DataSetCoder.SetProperty(ref myds, 0, "NAME", "ACTIVECODE", "VALUE", au.textBox_Active.Text);
                            baseBody = DataSetCoder.SerializeDataSetToXml(myds);
                            resBys = System.Text.Encoding.UTF8.GetBytes(baseBody);
                            bys = Encrypt.EncryptBytes(resBys, "AUTH_ENCRYPTION_KEY");
                            System.IO.File.WriteAllBytes(filePath, bys);
                        }
                    }
                }
                #endregion
            }
            catch
            {
                Application.Exit();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string for a missing key; callers treat that empty string as "use the
        /// default".
        /// </summary>
        private string GetValue(string Key)
        {
            string value = "";
            if (SysDic.ContainsKey(Key))
            {
                value = SysDic[Key];
            }
            return value;
        }

        /// <summary>
        /// 处理激活验证码控制
        /// </summary>
        /// <returns></returns>
        private int NewCheckSerialize()
        {
            // Config-based activation check with three results: 1 allows login, 0 means a
            // dismissable reminder was closed, and -1 blocks it. The OK handler exits only on -1.
            // Every value comes from SysDic, and some changes are written back through
            // ClientConfig.SetSysConfigValue.
            try
            {
                //注册控制策略开始
                string randomStr = GetValue("RADOMNUM");
                int countValue = 1;
                if (!string.IsNullOrEmpty(randomStr))
                {
                    try
                    {
                        countValue = int.Parse(randomStr);
                    }
                    catch
                    {
                    }
                }
                // RESERNUM "1" records that the RADOMNUM counter has already been raised once
                // after an expiry, so later expiries keep the same machine code.
                string resetNum = GetValue("RESERNUM");
                string firstDayStr = "";
                if (SysDic.ContainsKey("FIRSTDAY"))
                {
                    firstDayStr = SysDic["FIRSTDAY"];
                }
                // On first use today's date is written to the config. The local variable already
                // holds it, so this run does not need SysDic to be reloaded.
                if (string.IsNullOrEmpty(firstDayStr))
                {
                    firstDayStr = DateTime.Today.ToShortDateString();
                    ClientConfig.SetSysConfigValue(AppKey, "FIRSTDAY", firstDayStr);  //处理第一天使用的时间
                }
                string NotExp = "";
                if (SysDic.ContainsKey("NEEDREG"))
                {
                    NotExp = SysDic["NEEDREG"];
                }
                string VerType = "";
                if (SysDic.ContainsKey("VERTYPE"))
                {
                    VerType = SysDic["VERTYPE"];
                }
                string HaveRegStr = "";         //是否已经激活
                if (SysDic.ContainsKey("HAVEREG"))
                {
                    HaveRegStr = SysDic["HAVEREG"];
                }
                string RegDateStr = "";
                if (SysDic.ContainsKey("REGDATE"))     //当前激活的时间
                {
                    RegDateStr = SysDic["REGDATE"];
                }
                // Registration lasts 365 days when REGDAYS is missing or empty.
                string RegDays = "365";
                if (SysDic.ContainsKey("REGDAYS"))     //激活的时间限制
                {
                    RegDays = SysDic["REGDAYS"];
                    if (string.IsNullOrEmpty(RegDays))
                    {
                        RegDays = "365";
                    }
                }
                // The trial lasts 60 days when TRYDAYS is missing or empty.
                string TRYDAYS = "60"; //试用期限制时间
                if (SysDic.ContainsKey("TRYDAYS"))
                {
                    TRYDAYS = SysDic["TRYDAYS"];
                    if (string.IsNullOrEmpty(TRYDAYS))
                    {
                        TRYDAYS = "60";
                    }
                }
                string machineCodeSave = "";
                if (SysDic.ContainsKey("MASHINECODE"))
                {
                    machineCodeSave = SysDic["MASHINECODE"];
                }
                string trueActiveS = "";
                if (SysDic.ContainsKey("REGCODE"))
                {
                    trueActiveS = SysDic["REGCODE"];
                }
                // The machine code is recomputed on every check and saved only when it differs
                // from the stored one.
                string machineCode = SerialNumber.GetMachineCode(ClientConfig.GetFirstAppKey(), true, false, false, countValue);
                if (machineCode != machineCodeSave)
                {
                    ClientConfig.SetSysConfigValue(AppKey, "MASHINECODE", machineCode);
                }
                string trueActive = SerialNumber.GetNewActiveCode(machineCode);
                // NEEDREG "-1" skips all checks, but only after the current machine code has been
                // saved.
                if (NotExp == "-1")
                {
                    return 1;
                }
                // For a registered copy, the time since REGDATE is compared with REGDAYS. For
                // example, a REGDATE 400 days ago with REGDAYS 365 is expired. An empty or
                // unparsable REGDATE makes DateTime.Parse throw, and the outer catch returns -1.
                if (HaveRegStr == "1")
                {
                    TimeSpan ts = DateTime.Today - DateTime.Parse(RegDateStr);
                    int regDays = 365;
                    try
                    {
                        regDays = int.Parse(RegDays);
                    }
                    catch
                    {
                    }
                    if (ts.Days <= regDays)
                    {
                        return 1;
                    }
                    else
                    {
                        // Only on the first expiry is RADOMNUM raised and the new machine code
                        // saved; RESERNUM is then set so later expiries reuse that code.
                        if (resetNum != "1")   //重置机器码的随机数
                        {
                            countValue++;
                            ClientConfig.SetSysConfigValue(AppKey, "RADOMNUM", countValue.ToString());
                            machineCode = SerialNumber.GetMachineCode(ClientConfig.GetFirstAppKey(), true, false, false, countValue);
                            ClientConfig.SetSysConfigValue(AppKey, "MASHINECODE", machineCode);
                            ClientConfig.SetSysConfigValue(AppKey, "RESERNUM", "1");
                        }
                        trueActive = SerialNumber.GetNewActiveCode(machineCode);
                        RegTypeEnum t = RegTypeEnum.REREG;
                        // NotExp false means the re-registration form cannot be dismissed:
                        // cancelling returns -1 and login stops.
                        int back = RegUser(machineCode, t, trueActive, false);
                        return back;
                    }
                }
                else
                {
                    // Unregistered copies with VERTYPE 2 or higher pass silently until close to
                    // the end of the trial. With TRYDAYS 60: day 58 returns 1, days 59 and 60 give
                    // a dismissable reminder because (59+2) > 60, and day 61 forces registration.
                    // Below 2, a dismissable reminder is shown every time within the trial and
                    // registration is forced after it. A parse failure returns -1.
                    if (!string.IsNullOrEmpty(VerType))
                    {
                        try
                        {
                            int vt = int.Parse(VerType);
                            TimeSpan ts = DateTime.Today - DateTime.Parse(firstDayStr);
                            int tds = int.Parse(TRYDAYS);
                            if (vt >= 2)
                            {
                                if (ts.Days > tds)
                                {
                                    RegTypeEnum t = RegTypeEnum.TRYREG;
                                    int back = RegUser(machineCode, t, trueActive, false);
                                    return back;
                                }
                                else
                                {
                                    if ((ts.Days + 2) > tds)
                                    {
                                        RegTypeEnum t = RegTypeEnum.TRYREG;
                                        int back = RegUser(machineCode, t, trueActive, true);
                                        return back;
                                    }

                                    return 1;
                                }
                            }
                            else
                            {
                                if (ts.Days <= tds)
                                {
                                    RegTypeEnum t = RegTypeEnum.TRYREG;
                                    int back = RegUser(machineCode, t, trueActive, true);
                                    return back;
                                }
                                RegTypeEnum t1 = RegTypeEnum.TRYREG;
                                int back1 = RegUser(machineCode, t1, trueActive, false);
                                return back1;
                            }
                        }
                        catch
                        {
                            return -1;
                        }
                    }
                }
                // Reached by an unregistered copy with an empty VERTYPE, which is blocked.
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Shows AuthForm until the code typed in it matches trueAct; a wrong code shows the form
        /// again. Cancelling returns 0 when the prompt is dismissable (NotExp) and -1 otherwise,
        /// and a correct code returns 1. The code is not saved here; the form receives SysDic and
        /// AppKey.
        /// </summary>
        private int RegUser(string machineCode, RegTypeEnum t, string trueAct, bool NotExp)
        {
            while (true)
            {
                #region 非购买产品，提醒进行激活
                AuthForm au = new AuthForm(t, SysDic, trueAct, AppKey);
                au.NotExp = NotExp;
                au.StartPosition = FormStartPosition.CenterScreen;
                au.textBox_MachineCode.Text = machineCode;
                au.ShowDialog();
                if (au.DialogResult == DialogResult.OK)
                {
                    if (au.textBox_Active.Text != trueAct)
                    {
                        continue;
                    }
                }
                else
                {
                    if (NotExp)
                    {
                        return 0;
                    }
                    return -1;
                }
                #endregion
                break;
            }
            return 1;
        }
        /// <summary>
        /// Same loop as the other overload, except that MachineCodeInvalid is passed to the
        /// AuthForm constructor; the OK handler uses this one when the stored machine code no
        /// longer matches.
        /// </summary>
        private int RegUser(string machineCode, RegTypeEnum t, string trueAct, bool NotExp, bool MachineCodeInvalid)
        {
            while (true)
            {
                #region 非购买产品，提醒进行激活
                AuthForm au = new AuthForm(t, SysDic, trueAct, AppKey, MachineCodeInvalid);
                au.NotExp = NotExp;
                au.StartPosition = FormStartPosition.CenterScreen;
                au.textBox_MachineCode.Text = machineCode;
                au.ShowDialog();
                if (au.DialogResult == DialogResult.OK)
                {
                    if (au.textBox_Active.Text != trueAct)
                    {
                        continue;
                    }
                }
                else
                {
                    if (NotExp)
                    {
                        return 0;
                    }
                    return -1;
                }
                #endregion
                break;
            }
            return 1;
        }

        /// <summary>
        /// ISRuntime picks which assembly and form type Agent instantiates. If the instance is
        /// null, no main form is shown. Because the login form is hidden at this point, the
        /// FormClosed handler's Application.Exit is what ends the process when the main form is
        /// closed. If the Process.Start below throws, the exception reaches the OK handler's catch,
        /// and the daily message and backup steps are skipped.
        /// </summary>
        private void LoginApplication()
        {
            if (!ClientLoginInfo.ISRuntime)  //检查是否为设计版本
            {
                //调用设计的应用程序
                Object instance = Agent.GetCellMthdInstance("Cyroto.Client.IDEUI.dll", "Cyroto.Client.IDEUI.Forms.MainForm");
                if (instance != null)
                {
                    Form frm = instance as Form;
                    frm.FormClosed += new FormClosedEventHandler(f_FormClosed);
                    frm.Show();
                }
            }
            else
            {
                //调用运行的应用程序
                Object instance = Agent.GetCellMthdInstance("Cyroto.Client.RunTimeUI.dll", "Cyroto.Client.RunTimeUI.MainForm");
                if (instance != null)
                {
                    Form frm = instance as Form;
                    frm.FormClosed += new FormClosedEventHandler(f_FormClosed);
                    frm.Show();
                }
            }
            System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "advertising.exe"));
            this.LoadEveryDay();//启动每日电子报
            LoadBackSetting();
        }
        /// <summary>
        /// Reads one node and then skips any end elements, so the reader lands on the next start
        /// element. This works because LoadBackSetting sets WhitespaceHandling to None.
        /// </summary>
        private void MoveToNextElement(XmlTextReader xmlIn)
        {
            xmlIn.Read();
            while (xmlIn.NodeType == XmlNodeType.EndElement)
                xmlIn.Read();
        }
        /// <summary>
        /// Expects the elements SysBackUpSet, then AutoBackup with IsAuto, then BackUpStyle with
        /// BackHourTime, IsDay, FileDeal and FilePath, in that order; any other element name throws
        /// ArgumentException. After reading, it stops if today's backup file exists. Otherwise it
        /// starts the backup thread when IsAuto is true, then deletes the oldest .YBK files beyond
        /// the FileDeal limit.
        /// </summary>
        private void LoadBackSetting()
        {
            bool IsAuto = false;//自动备份       
            string Path = ClientLoginInfo.LocalStartPath + @"\BackSettingInfo.xml";
            if (!File.Exists(Path))
                return;
            FileStream reader = new FileStream(Path, FileMode.Open);
            XmlTextReader xmlIn = new XmlTextReader(reader);
            xmlIn.WhitespaceHandling = WhitespaceHandling.None;
            lock (syncObj)
            {
                xmlIn.MoveToContent();
                if (xmlIn.Name != "SysBackUpSet")
                    throw new ArgumentException("LoadFromXml.InvalidXmlFormat");
                MoveToNextElement(xmlIn);
                if (xmlIn.Name != "AutoBackup")
                    throw new ArgumentException("LoadFromXml.InvalidXmlFormat");

                // Convert.ToBoolean of a missing (null) attribute gives false, so automatic backup
                // is off unless IsAuto is present and true.
                IsAuto = Convert.ToBoolean(xmlIn.GetAttribute("IsAuto"));
                MoveToNextElement(xmlIn);
                if (xmlIn.Name != "BackUpStyle")
                    throw new ArgumentException("LoadFromXml.InvalidXmlFormat");

                // Defaults are hour 1 and 12 kept files; each is replaced only when its attribute
                // parses as an integer.
                BackHourTime = 1;//默认备份时间
                int hour;
                if (int.TryParse(xmlIn.GetAttribute("BackHourTime"), out hour))
                    BackHourTime = hour;


                bool IsDay = Convert.ToBoolean(xmlIn.GetAttribute("IsDay"));

                FileDeal = 12;
                int deal;
                if (int.TryParse(xmlIn.GetAttribute("FileDeal"), out deal))
                    FileDeal = deal;
                BackFilePath = xmlIn.GetAttribute("FilePath");
            }
            xmlIn.Close();
            reader.Close();
            reader.Dispose();

            // Backup files are named after the current day in yyyyMMdd form with a .YBK extension,
            // so there is at most one per day.
            string Day = DateTime.Now.ToString("yyyyMMdd");
            string FilePath = BackFilePath + "\\" + Day + ".YBK";
            if (File.Exists(FilePath))
                return;
            // The backup runs on its own thread, and the pruning below continues at the same time
            // on this thread.
            if (IsAuto)
            {
                System.Threading.Thread thd = new System.Threading.Thread(LoadBackSettings);
                thd.Start();
            }
            // Sorted by creation time, oldest first. Two files with exactly the same creation time
            // keep only the first one found, so the other is neither counted nor deleted.
            SortedDictionary<DateTime, string> FileTime = new SortedDictionary<DateTime, string>();
            if (Directory.Exists(BackFilePath))
            {
                string[] Files = Directory.GetFiles(BackFilePath, "*.YBK", SearchOption.TopDirectoryOnly);
                foreach (string Fl in Files)
                {
                    DateTime dt = File.GetCreationTime(System.IO.Path.GetFullPath(Fl));
                    if (!FileTime.ContainsKey(dt))
                    {
                        FileTime.Add(dt, Fl);
                    }
                }
                // For example, 15 files with FileDeal 12 delete the three oldest entries,
                // TimeArray[0] to TimeArray[2].
                if (FileTime.Count > FileDeal)
                {
                    string[] TimeArray = new string[FileTime.Count];
                    FileTime.Values.CopyTo(TimeArray, 0);
                    for (int i = 1; i <= FileTime.Count - FileDeal; i++)
                    {
                        if (!string.IsNullOrEmpty(TimeArray[i - 1]))
                        {
                            File.Delete(System.IO.Path.GetFullPath(TimeArray[i - 1]));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs the backup only once the current hour is at least BackHourTime. For example, with
        /// BackHourTime 1 a start at 00:30 skips the backup and a start at 01:00 or later runs it.
        /// Today's file is checked again because this thread runs separately from the caller's
        /// check.
        /// </summary>
        private void LoadBackSettings()
        {
            DateTime now = DateTime.Now;
            int Second = now.Hour;

            if (Second.CompareTo(BackHourTime) < 0)
                return;
            else
            {
                #region 启动数据备份线程
                if (BackFilePath != null)
                {
                    string Day = System.DateTime.Now.ToString("yyyyMMdd");
                    string FilePath = BackFilePath + "\\" + Day + ".YBK";
                    if (File.Exists(FilePath))
                        return;

                    UpDownLoaderClass myClass = new UpDownLoaderClass();
                    Dictionary<string, TableProperty> tables = new Dictionary<string, TableProperty>();
                    // BackUp_SetTables fills the dictionary through ref, and the export runs only
                    // when it comes back non-null.
                    myClass.BackUp_SetTables(ref tables);
                    if (tables != null)
                    {
                        UpDownLoader myDown = new UpDownLoader();
                        string RuleName = "";
                        myDown.ExportDataToFile(tables, FilePath, false, false, ref RuleName);
                    }
                }
                #endregion
            }
        }

        private void f_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the main form ends the application, since the hidden login form would
            // otherwise keep the message loop running.
            Application.Exit();//平台正常退出
        }

        private void LoadEveryDay()
        {
            // The launch switch is read on a separate thread so a slow file read does not delay
            // the main form.
            System.Threading.Thread thd = new System.Threading.Thread(LoadEverydDayMessage);
            thd.Start();
        }

        private void LoadEverydDayMessage()
        {

            #region "读取启动开关配置文件"
            String strStartFormFileLoc = Application.StartupPath + @"\EverydayPaste\startupfrom";
            strStartFormFileLoc = strStartFormFileLoc + @"\startupfile.txt";
            string register = FileIO.ReadFileToString(strStartFormFileLoc, "utf-8");
            // An empty switch file or "true" in any letter case starts the daily message program;
            // any other content, such as "false", skips it.
            if (string.IsNullOrEmpty(register) || register.ToLower() == "true")
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "EverydayPaste.exe"));
            }
            else { }
            #endregion

        }

        private void UpdateApplication()
        {
            // Upgrade runs on its own thread because its web request can wait up to 60 seconds.
            Thread thd = new Thread(Upgrade);
            thd.Start();
        }

        /// <summary>
        /// 处理增量更新
        /// </summary>
        private void Upgrade()
        {
            string OurUpdateService = ClientLoginInfo.OURUPDATEADD.Trim();
            string para = GetParameter();
            if (OurUpdateService.StartsWith("http://"))
            {
                HttpWebRequest RegHwr;
                try
                {
                    RegHwr = (HttpWebRequest)HttpWebRequest.Create(OurUpdateService);
                    RegHwr.ContentType = "application/x-www-form-urlencoded";
                    // Redirects are not followed, so a redirect response is handled as the final
                    // reply.
                    RegHwr.AllowAutoRedirect = false;
                    RegHwr.UserAgent = "Mozilla/4.0 (compatible; MSIE 5.01; Windows NT 5.0)";
                    RegHwr.Timeout = 60000;
                    RegHwr.KeepAlive = true;

                    // The body is "MYPARA=" plus Base64 with '+' replaced, all ASCII characters,
                    // so Encoding.Default gives the same bytes as UTF-8 here.
                    byte[] sendBytes = System.Text.Encoding.Default.GetBytes(para);
                    RegHwr.ContentLength = sendBytes.Length;
                    RegHwr.Method = "POST";
                    System.IO.Stream reqStream = RegHwr.GetRequestStream();
                    reqStream.Write(sendBytes, 0, sendBytes.Length);
                    reqStream.Close();
                }
                catch
                {
                    MessageBox.Show("请检查你的网络配置情况,确保可以正常上网\r\n若配置正常,请与软件发布商联系", "测试网络");
                    return;
                }
                //获取并处理响应结果
                try
                {
                    HttpWebResponse RegHwResponse = (HttpWebResponse)RegHwr.GetResponse();
                    System.IO.Stream RegreceiveStream = RegHwResponse.GetResponseStream();

                    // Only text replies of at most 4 MiB (4,194,304 bytes) are read. A reply with
                    // no declared length reports -1 and still passes the size test.
                    if (!RegHwResponse.ContentType.ToLower().StartsWith("text/") || RegHwResponse.ContentLength > 1024 * 1024 * 4)
                    {
                        RegHwResponse.Close();
                        return;
                    }

                    string Reghtml = new System.IO.StreamReader(RegreceiveStream, System.Text.Encoding.UTF8).ReadToEnd();

                    RegHwResponse.Close();
                    try
                    {
                        // A reply containing the error-page path means the address is wrong and
                        // the user is told to check it. An empty reply or one containing the
                        // refusal phrase "对不起" does nothing; any other reply is treated as update
                        // data.
                        if (!Reghtml.Contains(@"/service/ErrorMsg.aspx?aspxerrorpath=/service/Update.aspx"))
                        {
                            if (!(Reghtml.Contains("对不起") || string.IsNullOrEmpty(Reghtml)))
                            {
                                string auto = ClientLoginInfo.AUTODOWN.Trim();
                                // AUTODOWN "0" shows a 60-second notice instead of starting the
                                // updater.
                                if (auto == "0")
                                {
                                    TimeForm at = new TimeForm();
                                    at.ShowDialog("自动升级提示！", "程序已有最新版本,请你付费后即可自动更新,谢谢！", 60);
                                }
                                else
                                {
                                    System.Diagnostics.Process ps = new System.Diagnostics.Process();
                                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                                    psi.FileName = "ApplicationUpdate.exe";
                                    psi.WorkingDirectory = Application.StartupPath;
                                    psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                                    // The reply and the service address are written to one line
                                    // joined by "&&&", and the path of that file is the updater's
                                    // only argument.
                                    using (StreamWriter sts = File.CreateText(Application.StartupPath + "\\TempUpdateServicePath.txt"))
                                    {
                                        sts.WriteLine(Reghtml + "&&&" + OurUpdateService);
                                    }
                                    psi.Arguments = Application.StartupPath + "\\TempUpdateServicePath.txt";
                                    ps.StartInfo = psi;
                                    ps.Start();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("请先检查" + OurUpdateService + "此链接地址");
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies the registration fields from ClientLoginInfo into the config structure DataSet,
        /// then serializes it, encodes it as UTF-8 and then Base64. Each '+' is replaced with
        /// "&lt;**&gt;" so that it is not read as a space in the form-urlencoded body; for example,
        /// "ab+c" becomes "ab&lt;**&gt;c". The result is "MYPARA=" followed by that text.
        /// </summary>
        private string GetParameter()
        {
            DataSet configDs = Cyroto.ClientConfig.GetConfigStruct();
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGMAN", "VALUE", ClientLoginInfo.REGMAN);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGDEP", "VALUE", ClientLoginInfo.REGDEP);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGADD", "VALUE", ClientLoginInfo.REGADD);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGPOST", "VALUE", ClientLoginInfo.REGPOST);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGMPHONE", "VALUE", ClientLoginInfo.REGMPHONE);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGPHONE", "VALUE", ClientLoginInfo.REGPHONE);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGDADD", "VALUE", ClientLoginInfo.REGDADD);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGDEMAIL", "VALUE", ClientLoginInfo.REGDEMAIL);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGQQ", "VALUE", ClientLoginInfo.REGQQ);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGMSN", "VALUE", ClientLoginInfo.REGMSN);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "REGMPAGE", "VALUE", ClientLoginInfo.REGMPAGE);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "PRODUCT", "VALUE", ClientLoginInfo.PRODUCT);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "VERSION", "VALUE", ClientLoginInfo.VERSION);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "APPFLAG", "VALUE", ClientLoginInfo.APPFLAG);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "MASHINECODE", "VALUE", ClientLoginInfo.MASHINECODE);
            DataSetCoder.SetProperty(ref configDs, 0, "NAME", "VERTYPE", "VALUE", ClientLoginInfo.VERTYPE);

            string pp = DataSetCoder.Serialize(configDs);
            byte[] pbytes = System.Text.Encoding.UTF8.GetBytes(pp);
            string mpp = System.Convert.ToBase64String(pbytes);
            mpp = mpp.Replace("+", "<**>");
            pp = "MYPARA=" + mpp;
            return pp;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // This button is also the form's CancelButton, so pressing Esc takes the same path and
            // exits the application.
            this.DialogResult = DialogResult.Cancel;
            Application.Exit();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Refresh repaints the status label at once, since the checks below block the UI
            // thread before the next paint.
            label_LoginProcess.Text = "检查序列号...";
            label_LoginProcess.Refresh();
            //处理序列号控制
            string MachineCodeSave = "";
            if (SysDic.ContainsKey("MASHINECODE"))
            {
                MachineCodeSave = SysDic["MASHINECODE"];
            }

            // Runs only when a machine code was stored earlier. If the current code differs, a
            // re-registration form opens with NotExp true, so it can be dismissed and returns 0
            // and login continues. After it, SysDic is reloaded because registration may have
            // changed the stored settings.
            if (!string.IsNullOrEmpty(MachineCodeSave))
            {
                string randomStr = GetValue("RADOMNUM");
                int countValue = 1;
                if (!string.IsNullOrEmpty(randomStr))
                {
                    try
                    {
                        countValue = int.Parse(randomStr);
                    }
                    catch
                    {
                    }
                }
                string machineCode = SerialNumber.GetMachineCode(ClientConfig.GetFirstAppKey(), true, false, false, countValue);
                if (!string.Equals(machineCode, MachineCodeSave))
                {
                    string trueActive = SerialNumber.GetNewActiveCode(machineCode);
                    RegTypeEnum t = RegTypeEnum.REREG;
                    int back = RegUser(machineCode, t, trueActive, true, true);
                    if (back == -1)
                    {
                        MessageBox.Show("激活不对,请重新激活！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    SysDic.Clear();
                    SysDic = ClientConfig.GetSysConfigValue(AppKey);
                }
            }
            // The presence of NEWMACHINECODEBEGIN selects the config-based check. Without it the
            // legacy auth.cfg check runs, and the value "-1" skips activation checks entirely.
            bool isFirst = true;
            if (SysDic.ContainsKey("NEWMACHINECODEBEGIN"))
            {
                isFirst = false;
            }
            if (isFirst)
            {
                if (!CheckSerialize())
                {
                    Application.Exit();
                    return;
                }
            }
            else
            {
                string firstAC = SysDic["NEWMACHINECODEBEGIN"];
                if (firstAC != "-1")
                {
                    // Only -1 stops login; 0 (reminder dismissed) and 1 both continue.
                    int bak = NewCheckSerialize();
                    if (bak == -1)
                    {
                        Application.Exit();
                        return;
                    }
                }
            }


            label_LoginProcess.Text = "判断用户...";
            label_LoginProcess.Refresh();
            // Only the user name must be non-empty; an empty password is passed on to the remote
            // login.
            if (com_User.Text == "")
            {
                MessageBox.Show("请输入用户名！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (!Login())
                {
                    label_LoginProcess.Text = "用户名或密码不正确";
                    label_LoginProcess.Refresh();
                }
                else
                {
                    label_LoginProcess.Text = "密码验证成功";
                    label_LoginProcess.Refresh();
                    // In LoginOnly mode the client cache is loaded and DialogResult OK closes the
                    // modal dialog, so LoginAlone returns true. No main form or side program is
                    // started.
                    if (LoginOnly)
                    {
                        Agent.LoadCache();
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                    //登录正确隐藏窗体
                    this.Visible = false;
                    // Holds the helper process started before the slow steps; it is killed after
                    // the main form is launched or when a step fails.
                    System.Diagnostics.Process p = null;
                    try
                    {
                        try
                        {
                            p = System.Diagnostics.Process.Start(Application.StartupPath + "\\StartFirst.exe");
                        }
                        catch
                        {
                            if (p != null)
                            {
                                p.Kill();
                            }
                        }

                        try
                        {
                            // Adds the user name to the saved list; a failure here does not stop
                            // startup.
                            MemberUser();
                        }
                        catch
                        {
                        }

                        #region "自动检查是否需要升级"
                        label_LoginProcess.Text = "自动检查最新程序...";
                        label_LoginProcess.Refresh();
                        // The update request is made only when both AUTODOWN and HAVEREG are "1".
                        if (ClientLoginInfo.AUTODOWN == "1" && ClientLoginInfo.HAVEREG == "1")
                        {
                            try
                            {
                                UpdateApplication();
                            }
                            catch
                            {
                                if (p != null)
                                {
                                    p.Kill();
                                }
                            }
                        }
                        #endregion
                        label_LoginProcess.Text = "正在启动主程序...";
                        label_LoginProcess.Refresh();
                        try
                        {
                            LoginApplication();
                        }
                        catch
                        {
                            if (p != null)
                            {
                                p.Kill();
                            }
                        }
                        // The helper process is killed once more, whether or not the main form
                        // launch succeeded.
                        try
                        {
                            if (p != null)
                            {
                                p.Kill();
                            }
                            this.Visible = false;
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads the first line of LoginType.txt into AppType; a read error sets AppType to "",
        /// which marks runtime through the setter. VERTYPE "3" shows the network wizard button.
        /// ISRuntime is then recomputed: design mode applies only when the platform activation code
        /// derived from the machine code equals AppType. Last, the saved user names are loaded and
        /// the URL timer is started.
        /// </summary>
        protected virtual void LoginDialog_Load(object sender, EventArgs e)
        {
            #region 
            try
            {
                string filePath = Application.StartupPath + "\\cfg\\LoginType\\LoginType.txt";
                if (System.IO.File.Exists(filePath))
                {
                    string str = System.IO.File.ReadAllText(filePath);
                    // Only the first line counts; text after the first CRLF is ignored.
                    string[] vs = Spliter.SplitString(str, "\r\n");
                    if (vs.Length >= 1)
                    {
                        AppType = vs[0];
                    }
                }
            }
            catch
            {
                AppType = "";
            }

            string VerType = "";
            if (SysDic.ContainsKey("VERTYPE"))
            {
                VerType = SysDic["VERTYPE"];
            }
            if (VerType == "3")
            {
                btn_NetWork.Visible = true;
            }
            bool runtime = (SerialNumber.GetPlatActiveCode(SerialNumber.GetMachineCode(ClientConfig.GetFirstAppKey())).Equals(AppType));
            ClientLoginInfo.ISRuntime = runtime ? false : true;
            #endregion

            LoadUsers();
            RefreshURL();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens the network setup wizard for the current AppKey; the button that calls this is
            // shown only when VERTYPE is "3".
            NetWorkSetWizard mnws = new NetWorkSetWizard();
            mnws.AppKey = AppKey;
            mnws.ShowDialog();
        }

        private void LoginDialog_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empties the saved user name table and writes it back, then clears the combo box list.
        /// The text already typed in the box is left as it is.
        /// </summary>
        private void button_ClearUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DataSet ds = ClientConfig.GetUserNames();
            ds.Tables[0].Clear();
            ds.AcceptChanges();
            ClientConfig.SetUserNames(ds);
            com_User.Items.Clear();
        }

        /// <summary>
        /// Completes the typed text to the first list item starting with it, ignoring letter case.
        /// Navigation and deletion keys are skipped so that backspace does not complete the text
        /// again. For example, with item "admin", typing "AD" gives "ADmin" with "min" selected, so
        /// the next key typed replaces the suggestion.
        /// </summary>
        public static void AutoCompleteCombo(System.Windows.Forms.ComboBox cbo, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                    break;
                case Keys.Left:
                    break;
                case Keys.Right:
                    break;
                case Keys.Tab:
                    break;
                case Keys.Up:
                    break;
                case Keys.Delete:
                    break;
                case Keys.Down:
                    break;
                default:
                    string txttyped = cbo.Text;
                    int index = cbo.FindString(txttyped);
                    //If we find a match for the characters
                    if (index >= 0)
                    {
                        //Get the item from the combobox list
                        object item = cbo.Items[index];
                        //Get the text representation of the object
                        string fulltext = cbo.GetItemText(item);
                        //Find only the text we need
                        string autotext = fulltext.Substring(txttyped.Length);
                        //Insert the auto complete text
                        cbo.Text = txttyped.ToString() + autotext.ToString();
                        //Select the text that we just auto-inserted
                        //This way, if the user continues typing, then the text gets replaced
                        cbo.SelectionStart = txttyped.Length;
                        cbo.SelectionLength = autotext.Length;
                    }
                    break;
            }
        }

        private void comboBox_Apps_KeyUp(object sender, KeyEventArgs e)
        {
            // Applies auto-completion to the user name combo box on each key release.
            AutoCompleteCombo(com_User, e);
        }

        /// <summary>
        /// Adds the current user name to the saved list when it is not already there. Single quotes
        /// are doubled in the filter so a name such as a'b becomes 'a''b' and does not break the
        /// Select expression.
        /// </summary>
        private void MemberUser()
        {
            DataSet ds = Cyroto.ClientConfig.GetUserNames();
            string name = this.com_User.Text;
            DataRow[] rs = ds.Tables[0].Select("NAME = '" + name.Replace("'", "''") + "'");
            if (rs.Length == 0)
            {
                DataRow td = ds.Tables[0].NewRow();
                td[0] = name;
                ds.Tables[0].Rows.Add(td);
            }
            else
            { }
            ds.AcceptChanges();
            Cyroto.ClientConfig.SetUserNames(ds);
        }

        /// <summary>
        /// Fills the combo box from the first column of each saved row and selects the first name
        /// when there is at least one.
        /// </summary>
        private void LoadUsers()
        {
            DataSet ds = Cyroto.ClientConfig.GetUserNames();
            com_User.Items.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string tName = ds.Tables[0].Rows[i][0].ToString();
                com_User.Items.Add(tName);
            }
            if (com_User.Items.Count > 0)
            {
                com_User.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Cached settings for AppKey, loaded in the constructor and reloaded in the OK handler
        /// after re-registration.
        /// </summary>
        private Dictionary<string, string> SysDic;

        /// <summary>
        /// Created only when first needed, in OpenRefresh.
        /// </summary>
        private System.Windows.Forms.Timer tm;

        private string[] urls;

        /// <summary>
        /// -1 means no URL has been fetched yet; OpenUrl then starts at index 0.
        /// </summary>
        private int pageIndex = -1;

        /// <summary>
        /// Number of .YBK backup files kept; older files beyond this count are deleted.
        /// </summary>
        private int FileDeal;
        private string BackFilePath;
        /// <summary>
        /// Static, and read by the backup thread in LoadBackSettings after LoadBackSetting sets it.
        /// </summary>
        private static int BackHourTime;
        /// <summary>
        /// AUTOURL holds URLs separated by semicolons; for example, "a;b" gives two entries. The
        /// timer starts only when the key exists, because urls stays null otherwise.
        /// </summary>
        private void RefreshURL()
        {
            if (SysDic.ContainsKey("AUTOURL"))
            {
                string pos = SysDic["AUTOURL"];
                urls = Spliter.SplitString(pos, ";");
            }
            if (urls == null)
            {
                return;
            }
            else
            {
                OpenRefresh();
            }
        }

        private void OpenRefresh()
        {
            if (tm == null)
            {
                tm = new System.Windows.Forms.Timer();
                // 60 × 1000 ms means one fetch per minute. The -= before += leaves exactly one
                // Tick handler attached.
                tm.Interval = 60 * 1000;
                tm.Tick -= new EventHandler(tm_Tick);
                tm.Tick += new EventHandler(tm_Tick);
            }
            tm.Start();
        }

        private void tm_Tick(object sender, EventArgs e)
        {
            // Each tick runs on a new thread so that the remote fetch does not block the UI thread
            // that fires the timer.
            System.Threading.Thread th = new System.Threading.Thread(OpenUrl);
            th.Start();
        }

        private void OpenUrl()
        {
            if (urls == null || urls.Length == 0)
            {
                return;
            }
            else
            {
                // Cycles through the URLs in order. With three URLs the index goes -1→0, 0→1, 1→2,
                // then 2→0.
                if (pageIndex == -1)
                {
                    pageIndex = 0;
                }
                else
                {
                    if (pageIndex < urls.Length - 1)
                    {
                        pageIndex++;
                    }
                    else
                    {
                        pageIndex = 0;
                    }
                }
                string url = urls[pageIndex];
                byte[] temp = Cyroto.Services.Transfer.GetRemoteUrl(url);
            }
        }

        private void 启动配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the login configuration for the current AppKey; the menu item that calls this
            // starts hidden.
            LoginConfig lc = new LoginConfig();
            lc.AppKey = AppKey;
            lc.ShowDialog();
        }

        private void 出厂配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens system configuration only after the password typed in ChekPass matches the
            // remote password for the first app key. The form opens without blocking the login
            // form.
            ChekPass cp = new ChekPass();
            cp.ShowDialog();
            if (cp.DialogResult != DialogResult.OK)
            {
                return;
            }
            string pass = cp.textBox_Password.Text;
            string key = Cyroto.ClientConfig.GetFirstAppKey();
            string trPass = Cyroto.ClientConfig.GetRemotePassWord(key);
            if (pass != trPass)
            {
                MessageBox.Show("密码不正确", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                //进入系统参数配置
                SysConfigs sc = new SysConfigs();
                sc.AppKey = key;
                sc.Show();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // The list is placed at screen point (260, 260) and owned by this form; the button
            // that opens it starts hidden.
            SystemList lts = new SystemList();
            lts.StartPosition = FormStartPosition.Manual;
            lts.Location = new Point(220 + 40, 260);
            lts.Owner = this;
            lts.ShowDialog();
        }

        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            // Passes a picture double-click on to the form's double-click handler, so both act the
            // same way.
            LoginDialog_DoubleClick(this, e);
        }
    }
}
