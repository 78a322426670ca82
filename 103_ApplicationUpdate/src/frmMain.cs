/*
 * Checks a server's file list against the local install, shows the changed files and downloads
 * them on request. Load or the check button calls Start, which calls VesionControl. That method
 * gets a DataSet from a local service through GetAssList, and CompareFiles prunes its table 1 down
 * to the rows that need updating. The accepted DataSet is kept in panel_Files.Tag, with one
 * FileItem per row. The download button runs DownLoad, which closes the main program and fetches
 * each file in blocks through RemoteGetBinaryData and PostWebSiteData. It stages the files in
 * DllCache, writes a finished marker, then starts the IAutoRun classes listed in table 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using System.Diagnostics;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Services;
using Cyroto;
using Cyroto.Interfaces;
using TimeFormer = Cyroto.Client.StartAgent.TimeForm;
using System.Text;

namespace ApplicationUpdate
{
    public partial class frmMain : Form
    {
        #region 初始化引用模块
        string _WebSiteUrl; //文件服务器
        /// <summary>
        /// topURL及XML结构更新信息，目的是为了方便互联网用户。
        /// </summary>
        string _UpdateXmlInfo;//Xml更新信息
        /// <summary>
        /// Set by DownLoad from the VALUE column of table 0 row 0 and prefixed to every relative
        /// file name requested.
        /// </summary>
        private string ServerPath;//远程文件路径
        /// <summary>
        /// Set by DownLoad to the already pruned table 1 of the DataSet kept in panel_Files.Tag.
        /// </summary>
        DataTable FileTable;

        public frmMain()
        {
            InitializeComponent();
            try
            {
                //设置Icon
                string IcoPath = Application.StartupPath + "\\FormIco.ico";
                // A missing or unreadable FormIco.ico is swallowed, so the form keeps its default
                // icon.
                this.Icon = Icon.ExtractAssociatedIcon(IcoPath);
            }
            catch
            {

            }
        }
        /// <summary>
        /// 客户端自动更新
        /// </summary>
        /// <param name="ShowUserMessage"></param>
        /// <param name="UpdateInfo"></param>
        /// <param name="WebSiteServerUrl"></param>
        public frmMain(bool ShowUserMessage, string UpdateInfo, string WebSiteServerUrl)
            : this()
        {
            //允许提示
            this.UpdateXmlInfo = UpdateInfo;
            this.WebSiteUrl = WebSiteServerUrl;
            // When true, the "cannot get update info" and "already up to date" notices are shown
            // before closing; when false the form closes without them. The "download now?"
            // question is asked in both modes.
            this.bool_ShowUserMessage = ShowUserMessage;
        }

        bool _bool_ShowUserMessage = false;//是否展示给用户的更新信息
        public bool bool_ShowUserMessage
        {
            get
            {
                return _bool_ShowUserMessage;
            }
            set
            {
                _bool_ShowUserMessage = value;
            }
        }

        Thread th = null;

        #region  Properities

        /// <summary>
        /// 文件服务器URL属性
        /// </summary>
        public string WebSiteUrl
        {
            set { _WebSiteUrl = value; }
            get { return _WebSiteUrl; }
        }

        /// <summary>
        /// Xm属性版本更新信息
        /// </summary>
        public string UpdateXmlInfo
        {
            set { _UpdateXmlInfo = value; }
            get { return _UpdateXmlInfo; }
        }
        #endregion
        #endregion

        #region 组装区

        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                Start();
            }
            catch
            {

            }
        }


        /// <summary>
        /// Shared by Load and the check button; any exception that escapes VesionControl closes the
        /// form.
        /// </summary>
        public void Start()
        {
            try
            {
                VesionControl();
            }
            catch
            {
                this.Close();
            }
        }

        /// <summary>
        /// Returns true when none of the listed processes runs. If one runs and the user answers
        /// No, it returns false and kills nothing. On Yes it kills every instance, last to first,
        /// and waits for each to exit so their files are no longer held open.
        /// </summary>
        public virtual bool CheckProcess()
        {
            string[] ModuleProcKey = new string[] 
            {       
                     "Cyroto.Client.StartAgent",
            };

            foreach (string ModuleName in ModuleProcKey)
            {
                Process[] procs = Process.GetProcessesByName(ModuleName);//不需要处理后缀，比如.exe

                if (procs.Length > 0)
                {
                    DialogResult dr = MessageBox.Show("主程序在运行中，必须关闭主程序才能升级，是否关闭主程序？", "询问",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.No)
                    {
                        return false;
                    }

                    for (int i = procs.Length - 1; i >= 0; i--)
                    {
                        procs[i].Kill();
                        procs[i].WaitForExit();
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// 版本控制及加载新版本文件列表
        /// 
        /// </summary>
        private void VesionControl()
        {
            //获取差异文件列表
            DataSet xds = null;
            try
            {

                // CompareFiles and DownLoad build all local paths from LocalStartPath, so
                // VesionControl must run before either of them.
                ClientLoginInfo.LocalStartPath = Application.StartupPath;
                string ApplicationKey = "";
                //获取软件主键
                string[] AppKeys = ClientConfig.GetAppKeys();
                // An empty key array throws here; the catch below then closes the form.
                ApplicationKey = AppKeys[0];
                Agent.SetLocalDefaultContext(ApplicationKey);

                StatusLabel.Text = "正在获取版本信息...";
                // Refresh repaints the label at once, because the update checks that follow run on
                // the UI thread and the form could not repaint until they finish.
                StatusLabel.Refresh();
                // GetAssList returns null when UpdateXmlInfo is empty or the service call fails;
                // both cases lead to the branch that closes the form.
                DataSet ds = GetAssList();//从数据服务器获取本地列表
                if (ds == null)
                {
                    if (bool_ShowUserMessage)
                    {
                        TimeFormer tf = new TimeFormer();
                        tf.ShowDialog("提示", "无法获取服务器程序升级信息！", MessageBoxButtons.OK, MessageBoxIcon.Warning, 15);
                    }
                    this.Close();
                    return;
                }
                else
                {
                    xds = ds;
                }

            }
            catch
            {
                this.Close();
                return;
            }

            StatusLabel.Text = "正在检查新版本...";
            StatusLabel.Refresh();
            // CompareFiles deletes the rows of xds.Tables[1] that need no update, in place. Its
            // bool result is not checked, so after an exception the table may be only partly
            // pruned.
            CompareFiles(ref xds);

            StatusLabel.Text = "检查完毕。";
            StatusLabel.Refresh();

            // This is the same table object that CompareFiles pruned, so the row count covers only
            // files that need updating.
            DataTable dt = xds.Tables[1];
            if (dt.Rows.Count == 0)
            {
                if (bool_ShowUserMessage)
                {
                    TimeFormer tf = new TimeFormer();
                    tf.ShowDialog("提示", "程序没有更新，您的程序是最新版本。", MessageBoxButtons.OK, MessageBoxIcon.Information, 15);
                }
                this.Close();
            }//程序无更新
            else
            {//有更新

                //xds是服务器在线文件列表--现在要下载他
                TimeFormer tf = new TimeFormer();
                DialogResult dr = tf.ShowDialog("询问", "程序已经更新，是否立即下载最新程序？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, 60);
                if (dr == DialogResult.Yes)
                {
                    // The form is only made visible here, after the user agrees to download, so
                    // the list is shown only in this case.
                    this.Visible = true;
                    panel_Files.Controls.Clear();
                    // DownLoad reads this DataSet back and refuses to run until it is set.
                    panel_Files.Tag = xds;
                    //显示服务器在线文件
                    for (int i = 0; i < xds.Tables[1].Rows.Count; i++)
                    {
                        string filename = dt.Rows[i]["FILENAME"].ToString();//文件相对路径及名字
                        // FileUpdateInfo.xml gets no FileItem; DownLoad later skips it because it
                        // finds no control with its ID.
                        if (filename.Equals("FileUpdateInfo.xml")) continue;//此文件不要

                        string id = dt.Rows[i]["ID"].ToString();//服务器ID
                        string ver = dt.Rows[i]["VERSION"].ToString();//服务器版本
                        string length = dt.Rows[i]["LENGTH"].ToString();
                        if (length == "") length = "0";
                        string solution = dt.Rows[i]["SOLUTION"].ToString();//解决方案

                        FileItem item = new FileItem();
                        // The row ID becomes the control name, which DownLoad uses as the key in
                        // panel_Files.Controls[id] to find the matching progress bar.
                        item.Name = id;
                        item.TextBox_FileName.Text = filename;//一个文件更新
                        long lth = 0;
                        try
                        {
                            // A length that cannot be parsed leaves lth at 0 for the size display;
                            // Tag still keeps the original text.
                            lth = long.Parse(length); //文件大小
                        }
                        catch
                        {
                        }
                        double kb = lth / 1024d;
                        // The ".##" format prints no leading zero: 2560 bytes gives 2.5 and
                        // "2.5KB", 512 gives ".5KB", and 0 gives just "KB".
                        string s_kb = kb.ToString(".##");
                        item.TextBox_Size.Text = s_kb + "KB";
                        item.TextBox_Size.Tag = length;
                        item.TextBox_Solution.Text = solution;
                        item.Left = 0;
                        // Items are stacked by how many are already in the panel: the first at Top
                        // 4, the second at Height + 4, and so on.
                        item.Top = panel_Files.Controls.Count * item.Height + 4;
                        panel_Files.Controls.Add(item);
                    }
                }
                else
                {
                    this.Close();
                }
            }
        }
        /// <summary>
        /// 获取服务器Xml文件信息集
        /// </summary>
        /// <returns></returns>
        private DataSet GetAssList()
        {
            try
            {
                DataSet ds = null;
                // The service is called only with non-empty update info; otherwise ds stays null.
                if (UpdateXmlInfo != "" && UpdateXmlInfo != null)
                {
                    #region 远程网址更新
                    try
                    {
                        //获取网址版本信息
                        ds = (DataSet)Cyroto.Services.Agent.CallLocalService(
                            "Cyroto.Client.NewPlatFormBO.dll",
                            "GetAssblyInfo",
                            new object[] { UpdateXmlInfo });
                    }
                    catch (Exception ex)
                    {

                    }
                    #endregion
                }
                // Exceptions from the service call are swallowed by the inner catch, so a failed
                // call also returns null.
                return ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 比较服务器信息及本地文件信息
        /// 存在一个问题。配置文件的版本不能简单的通过版本信息，不想重启客户端修改配置
        /// ，所以只有通过修改修改时间来解决
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private bool CompareFiles(ref DataSet d)
        {
            try
            {
                DataTable dt = d.Tables[1];//服务器信息
                int len = dt.Rows.Count;
                // The loop runs from the last row to the first because AcceptChanges removes a
                // deleted row at once; rows with lower indices keep their positions.
                for (int i = len - 1; i >= 0; i--)
                {
                    string fi = dt.Rows[i]["FILENAME"].ToString();

                    string fv = dt.Rows[i]["VERSION"].ToString();
                    DateTime wt;
                    long fl;
                    // Rows whose LASTWRITEDATE or LENGTH cannot be parsed, and rows whose local
                    // file is missing, are never deleted, so they stay in the download list.
                    if (!DateTime.TryParse(dt.Rows[i]["LASTWRITEDATE"].ToString(), out wt)
                        || !long.TryParse(dt.Rows[i]["LENGTH"].ToString(), out fl)) continue;//无法解析时保留该文件，按需更新处理
                    string fileName =
                        ClientLoginInfo.LocalStartPath.TrimEnd('\\') + "\\" + fi;
                    if (!File.Exists(fileName)) continue;//本地文件已经没有了，这里不处理
                    bool bl = false;//true更新
                    #region 检查版本
                    try
                    {
                        // Versions are compared part by part. For server "2.1.0" against local
                        // "2.0.5", the first parts are equal, then 1 > 0 marks the file for
                        // update. For "1.9" against "2.0", 1 < 2 stops the check with no update. A
                        // non-numeric part throws, leaving bl false so the size check decides.
                        string[] vers1 = Spliter.SplitString(fv, ".");
                        FileVersionInfo info = FileVersionInfo.GetVersionInfo(fileName);
                        string ver = info.FileVersion;

                        string[] vers2 = Spliter.SplitString(ver, ".");
                        for (int j = 0; j < vers1.Length; j++)
                        {
                            // When the local version has fewer parts, the comparison stops at its
                            // last part, so "1.0.1" against "1.0" is treated as equal so far.
                            if (vers2.Length < (j + 1))
                            {
                                break;
                            }
                            int v1 = int.Parse(vers1[j]);
                            int v2 = int.Parse(vers2[j]);
                            if (v1 > v2)
                            {
                                bl = true;
                                break;
                            }
                            if (v1 == v2)
                                continue;
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                    #endregion
                    #region 检查文件大小
                    if (!bl)
                    {
                        FileInfo fii = new FileInfo(fileName);
                        long till = fii.Length;
                        // A size different from the server's LENGTH, larger or smaller, marks the
                        // file for update.
                        if (till != fl)
                        {
                            bl = true;
                        }
                    }
                    #endregion
                    #region 检查最后更新时间
                    FileInfo fin = new FileInfo(fileName);
                    // Converting the time to a string and parsing it back drops the sub-second
                    // part, so a local time that differs from the server's only by milliseconds is
                    // not counted as older.
                    DateTime ftx = DateTime.Parse(fin.LastWriteTime.ToString());
                    if (!bl)
                    {
                        // The file is updated only when the server time is strictly later than the
                        // local write time.
                        if (wt > ftx)
                        {
                            //该文件需要更新
                            bl = true;
                        }
                    }
                    #endregion
                    if (!bl)
                        dt.Rows[i].Delete();//无须更新时删除，筛选出需要更新的文件列表
                    // Accepting changes after each row removes that row from the table, so rows
                    // marked Deleted are never left in the table that DownLoad and the panel read.
                    d.AcceptChanges();//修改成真是记录
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 
        /// 下载源码改为使用新的通信框架
        /// </summary>
        private void DownLoad()
        {
            try
            {
                //检查相关进程是否关闭
                bool b = CheckProcess();
                if (!b)
                {
                    //检查相关进程未关闭
                    return;
                }
                StatusLabel.Text = "下载开始";
                StatusLabel.Refresh(); int l = panel_Files.Controls.Count;
                progressBar1.Maximum = l;

                // The Tag is set only after the user accepted the download in VesionControl.
                if (!(panel_Files.Tag is DataSet))
                {
                    MessageBox.Show("尚未获取服务器程序信息！不能下载", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DataSet ds = panel_Files.Tag as DataSet;

                // DllCache is the staging folder; every downloaded file is written here first.
                string DownLoadPath =
                    ClientLoginInfo.LocalStartPath.TrimEnd('\\') + "\\DllCache";
                if (!Directory.Exists(DownLoadPath)) Directory.CreateDirectory(DownLoadPath);//检查目录
                //临时下载目录
                string updatePath =
                    ClientLoginInfo.LocalStartPath.TrimEnd('\\');
                //更新完成标记
                string updateFinPath = DownLoadPath + "\\update_finished.txt";
                // The marker is removed before the loop and written again only after it, so it
                // exists only once a full download pass has finished.
                if (File.Exists(updateFinPath))
                {
                    try
                    {
                        File.Delete(updateFinPath);
                    }
                    catch
                    {
                    }
                }
                ServerPath = ds.Tables[0].Rows[0]["VALUE"].ToString();
                FileTable = ds.Tables[1];
                progressBar1.Maximum = FileTable.Rows.Count;
                bool hasError = false;
                for (int i = 0; i < FileTable.Rows.Count; i++)
                {
                    try
                    {
                        string id = FileTable.Rows[i]["ID"].ToString().Trim();
                        //文件相对路径及名字2012-02-04更新
                        string name = FileTable.Rows[i]["FILENAME"].ToString().Trim();
                        string VERSION = FileTable.Rows[i]["VERSION"].ToString();

                        // A date or length that cannot be parsed throws into the outer catch,
                        // which skips the row without setting hasError; the overall progress bar
                        // still advances.
                        DateTime CREATEDATE = DateTime.Parse(FileTable.Rows[i]["CREATEDATE"].ToString());//文件创建日期
                        DateTime LASTWRITEDATE = DateTime.Parse(FileTable.Rows[i]["LASTWRITEDATE"].ToString());//文件修改日期
                        DateTime LASTACCESSDATE = DateTime.Parse(FileTable.Rows[i]["LASTACCESSDATE"].ToString());//文件修改日期

                        long length = long.Parse(FileTable.Rows[i]["LENGTH"].ToString());//文件大小
                        if (!(panel_Files.Controls[id] is FileItem))
                        {
                            continue;
                        }
                        FileItem item = panel_Files.Controls[id] as FileItem;
                        #region 下载数据
                        try
                        {
                            panel_Files.ScrollControlIntoView(item);
                            // For ServerPath "Upd" and name "\bin\a.dll", the leading backslash is
                            // trimmed and the request path becomes "Upd\bin\a.dll".
                            string relatepath = ServerPath + "\\" + name.TrimStart('\\');
                            byte[] dlldata =
                                RemoteGetBinaryData(
                                    length,//文件长度
                                        relatepath,//相对路径
                                        1024 * 5,//每次传输数据量
                                        item.progressBar_progress);//进度条
                            // RemoteGetBinaryData returns null both for a zero-length file and for
                            // any failed block, so only a non-zero length counts as an error.
                            if (dlldata == null)//没有数据：长度不为0时是没取到
                            {
                                if (length != 0) hasError = true;
                                continue;
                            }
                            string temp_path = DownLoadPath + "\\" + name;
                            string down_path = updatePath + "\\" + name;
                            // Both resolved paths must lie inside their base folder; a name such
                            // as "..\x.dll" resolves outside, and its row is skipped without
                            // setting hasError.
                            if (!IsPathInsideFolder(DownLoadPath, temp_path) || !IsPathInsideFolder(updatePath, down_path))
                            {
                                continue;//文件路径超出程序目录
                            }
                            //判断文件目录,如果没有，看看是否要创建
                            int index = temp_path.LastIndexOf("\\");
                            if (index != -1)
                            {
                                string pathlast = temp_path.Substring(0, index);
                                if (!Directory.Exists(pathlast))
                                {
                                    Directory.CreateDirectory(pathlast);
                                }
                            }
                            //判断文件目录,如果没有，看看是否要创建
                            index = down_path.LastIndexOf("\\");
                            if (index != -1)
                            {
                                string pathlast = down_path.Substring(0, index);
                                if (!Directory.Exists(pathlast))
                                {
                                    Directory.CreateDirectory(pathlast);
                                }
                            }
                            File.WriteAllBytes(temp_path, dlldata);
                            #region 处理文件时间

                            //设置成与服务器相同
                            if (File.Exists(temp_path))
                            {
                                FileInfo tfi = new FileInfo(temp_path);
                                tfi.CreationTime = CREATEDATE;
                                tfi.LastWriteTime = LASTWRITEDATE;
                                tfi.LastAccessTime = LASTACCESSDATE;
                            }
                            #endregion
                            #region 处理文件结果
                            if (File.Exists(down_path))
                            {
                                //可能需要重启才能删除也可能可以删除，我们无法确切知道。
                                FileInfo fi = new FileInfo(down_path);
                                // Clearing the read-only flag lets File.Delete remove the
                                // installed copy.
                                fi.IsReadOnly = false;
                            }
                            if (File.Exists(down_path))
                            {
                                // The installed file is deleted for every row. Only the
                                // start-agent executable is moved from DllCache into place here;
                                // the other files stay staged.
                                File.Delete(down_path);
                            }

                            //更新程序文件需要特殊处理
                            if (Path.GetFileName(temp_path).ToLower() == "cyroto.client.startagent.exe")
                            {
                                #region
                                //cyroto.需要重命名
                                File.Move(temp_path, down_path);
                                #endregion
                            }
                        }
                        catch
                        {
                            // Any failure while downloading, writing, deleting or moving marks the
                            // run as partly failed, and the loop goes on to the next file.
                            hasError = true;
                        }
                        #endregion
                        #endregion
                    }
                    catch
                    {
                    }
                    // Every row advances the overall bar, whether it was downloaded, skipped or
                    // failed.
                    progressBar1.Value = i + 1;
                }
                if (File.Exists(updateFinPath))
                {
                    try
                    {
                        File.Delete(updateFinPath);
                    }
                    catch
                    {
                    }
                }
                //已下载文件的原文件已删除，有文件出错也写标记，下次启动才把已下载的移入
                FileIO.WriteFile("DOWNLOAD FINISHED", "utf-8", updateFinPath);
                // Each row of table 2 names an assembly and class. The created object gets the
                // startup path and the whole DataSet before Start is called. An object that does
                // not implement IAutoRun gives null, and the exception on the next line is
                // swallowed, so only that row is skipped.
                System.Data.DataTable AssblyTable = ds.Tables[2];
                for (int i = 0; i < AssblyTable.Rows.Count; i++)
                {
                    try
                    {
                        string DLLFILENAME = AssblyTable.Rows[i]["DLLNAME"].ToString();
                        string DLLClassName = AssblyTable.Rows[i]["CLASSNAME"].ToString();
                        object assblyobj = Cyroto.Services.Agent.GetCellMthdInstance(DLLFILENAME, DLLClassName);

                        IAutoRun ar = assblyobj as IAutoRun;
                        ar.AssemblyPath = System.Windows.Forms.Application.StartupPath;
                        ar.MarkSet = ds;
                        ar.Start();
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // The status shows partial failure if any file set hasError; rows skipped by the
                // checks above do not count.
                StatusLabel.Text = hasError ? "部分文件更新失败" : "下载完成";
                StatusLabel.Refresh();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 判断路径是否位于指定目录之内（两者都按本系统的目录分隔符比较）
        /// </summary>
        private static bool IsPathInsideFolder(string basePath, string filePath)
        {
            // Both paths are converted to this system's separator and made absolute, and the root
            // gets a trailing separator. This way "C:\App" matches "C:\App\bin\a.dll" but not
            // "C:\AppX\a.dll". The comparison ignores case.
            string root = Path.GetFullPath(basePath.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath.Replace('\\', Path.DirectorySeparatorChar));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 从文件服务器WebSite端中获取文件[FlatAPI]
        /// webserver用这个过走有问题
        /// 从应用服务器视角看
        /// </summary>
        /// <param name="DiskPath"></param>
        /// <returns></returns>
        private byte[] PostWebSiteData(string DiskPath, int StartPositon, int DataLen)
        {
            byte[] TempData = new byte[0];
            //查找第一个换行符
            string strUrl = WebSiteUrl.Split('\r', '\n')[0];
            if (strUrl.StartsWith("http://"))
            {
                System.Net.HttpWebResponse respone = null;
                try
                {
                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(strUrl);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.AllowAutoRedirect = false; //是否跟随响应URI重定向
                    request.UserAgent = "Mozilla/4.0 (compatible; MSIE 5.01; Windows NT 5.0)";
                    request.Timeout = 10000 * 6;//超时时间60秒

                    request.KeepAlive = true;

                    // The body is the plain text "path&start&length", for example
                    // "Upd\a.dll&5120&5120" for the second 5120-byte block.
                    string postData = DiskPath + "&" + StartPositon.ToString() + "&" + DataLen.ToString();

                    byte[] byteRequest = System.Text.Encoding.Default.GetBytes(postData);//需要web端统一使用DEFAULT字符集
                    request.ContentLength = byteRequest.Length;
                    //设置请求方式    
                    request.Method = "POST";
                    //把请求数据写入请求流,通过请求流向服务器发送数据    
                    System.IO.Stream requestStream = request.GetRequestStream();
                    requestStream.Write(byteRequest, 0, byteRequest.Length);
                    requestStream.Close();

                    //接收请求响应数据，是一个HTTP协议的响应流
                    respone = (System.Net.HttpWebResponse)request.GetResponse();
                    System.IO.Stream responseStream = respone.GetResponseStream();





                    if ((respone.ContentType.ToLower().StartsWith("text/")) && (respone.ContentLength <= 1024 * 1024 * 4))
                    {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        byte[] buffer = new byte[1024];//不用考虑DataLen的大小，自动缩小或者增大配置
                        int count = 0;

                        // The whole body is read whatever DataLen asked for. A body longer than
                        // the remaining buffer makes CopyTo in RemoteGetBinaryData throw, which
                        // fails that file.
                        while ((count = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ms.Write(buffer, 0, count);
                        }
                        byte[] result = ms.ToArray();
                        TempData = result;
                        ms.Close();
                        responseStream.Close();

                        respone.Close();
                    }
                    else
                    {//非文本内容
                        respone.Close();
                        return new byte[0];
                    }
                }
                catch
                {
                    // Returning null makes the caller's CopyTo throw, so one failed block fails
                    // the whole file.
                    if (respone != null) respone.Close();
                    return null;
                }
            }
            return TempData;
        }
        /// <summary>
        /// 获取远程数据(RPC直接版)
        /// </summary>
        /// <param name="DiskPath">磁盘保存路径</param>
        /// <param name="block">面积最大为4M</param>
        /// <returns></returns>
        public byte[] RemoteGetBinaryData(long len, string RelatePath, int block, ProgressBar progress)
        {
            try
            {
                // The file is read as count full blocks plus one remainder. With len 12000 and
                // block 5120, two calls cover bytes 0 to 10239 and a third reads 1760 bytes at
                // 10240. A zero length returns null at once, with no request.
                long Filelen = len;
                if (Filelen == 0) return null;
                byte[] DataRetun = new byte[Filelen];//返回值
                int count = (int)(Filelen / block);//读写次数
                if (Filelen > block)
                {
                    // The per-file bar counts bytes, and only files larger than one block update
                    // it per block; smaller files jump straight to the maximum at the end.
                    progress.Maximum = (int)Filelen;
                    int StartPosition = 0;
                    for (int i = 0; i < count; i++)
                    {
                        byte[] dt = PostWebSiteData(RelatePath, StartPosition, block);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += block;
                        progress.Value = (int)StartPosition;
                    }
                    int rest = (int)Filelen % block;//最后读取数量
                    if (rest > 0)
                    {
                        byte[] dt = PostWebSiteData(RelatePath, StartPosition, rest);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += rest;
                        progress.Value = (int)StartPosition;
                    }
                }
                else
                {
                    //长度小于4M时，只要读取一次
                    int StartPosition = 0;
                    for (int i = 0; i < count; i++)
                    {
                        byte[] dt = PostWebSiteData(RelatePath, StartPosition, block);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += block;
                    }
                    int rest = (int)Filelen % block;//最后读取数量
                    if (rest > 0)
                    {
                        byte[] dt = PostWebSiteData(RelatePath, StartPosition, rest);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += rest;
                    }

                }
                // This sets the bar to its maximum in both branches; for small files the maximum
                // is whatever value the bar already had.
                progress.Value = progress.Maximum;
                return DataRetun;

            }
            catch (Exception)
            {
                //局部，应用程序服务器端读取
                return null;
            }
        }



        /// <summary>
        /// 获取远程数据--严重注意性能问题
        /// 需要用优异的方式进行缓存，提升效率
        /// </summary>
        /// <param name="DiskPath">磁盘保存路径</param>
        /// <param name="block">面积最大为4M</param>
        /// <returns></returns>
        public byte[] RemoteGetBinaryData(string TopPath, string RelatePath, int block, ProgressBar progress)
        {

            try
            {
                // This overload asks the remote service for the length and each block by top path
                // and relative path, using the same block and remainder split as the other
                // overload. On any failure it returns an empty array instead of null.
                long Filelen = (long)Cyroto.Services.Agent.CallRemoteService(
                    "Cyroto.Client.NewPlatFormBO.dll",
                    "GetFileLenth",
                    TopPath, RelatePath);//调用此方法获取（推荐做法，应该只获取一次）
                byte[] DataRetun = new byte[Filelen];//返回值
                int count = (int)(Filelen / block);//读写次数
                if (Filelen > block)
                {
                    progress.Maximum = (int)Filelen;
                    long StartPosition = 0;
                    for (int i = 0; i < count; i++)
                    {
                        byte[] dt =
                                (byte[])Cyroto.Services.Agent.CallRemoteService(
                                "Cyroto.Client.NewPlatFormBO.dll",
                                "ReadFile",
                                TopPath, RelatePath,
                                StartPosition, block);
                        // StartPosition is a long here, so the long-index CopyTo overload is used.
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += block;
                        progress.Value = (int)StartPosition;
                    }
                    int rest = (int)Filelen % block;//最后读取数量
                    if (rest > 0)
                    {
                        byte[] dt =
                                (byte[])Cyroto.Services.Agent.CallRemoteService(
                                "Cyroto.Client.NewPlatFormBO.dll",
                                "ReadFile",
                                TopPath, RelatePath,
                                StartPosition, rest);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += rest;
                        progress.Value = (int)StartPosition;
                    }
                }
                else
                {
                    //长度小于4M时，只要读取一次
                    long StartPosition = 0;
                    for (int i = 0; i < count; i++)
                    {
                        byte[] dt =
                                (byte[])Cyroto.Services.Agent.CallRemoteService(
                                "Cyroto.Client.NewPlatFormBO.dll",
                                "ReadFile",
                                TopPath, RelatePath,
                                StartPosition, block);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += block;
                    }
                    int rest = (int)Filelen % block;//最后读取数量
                    if (rest > 0)
                    {
                        byte[] dt =
                                (byte[])Cyroto.Services.Agent.CallRemoteService(
                                "Cyroto.Client.NewPlatFormBO.dll",
                                "ReadFile",
                                TopPath, RelatePath,
                                StartPosition, rest);
                        dt.CopyTo(DataRetun, StartPosition);
                        StartPosition += rest;
                    }

                }
                progress.Value = progress.Maximum;
                return DataRetun;

            }
            catch (Exception)
            {
                //局部，应用程序服务器端读取
                return new byte[0];
            }
        }

        #endregion

        #region 事件区

        private void button1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The same Close also runs through the form's CancelButton and the Escape key.
        /// </summary>
        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // DownLoad runs on the UI thread, so the form does not respond until every file has
            // been fetched.
            DownLoad();

        }
        #endregion

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Running Start again rebuilds the list from scratch, because VesionControl clears the
            // panel before adding the items.
            Start();
        }

        /// <summary>
        /// Exceptions while closing are swallowed so that closing the form is never blocked.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (th != null)
                {
                    th.Abort();
                }
            }
            catch
            {
            }
        }

    }


}
