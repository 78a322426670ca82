/*
 * Detaches the local SQL Server database, then logs in as a fixed user through LoginProcess, which
 * fills the static ClientLoginInfos.ClientLoginInfo and Cache. Excute then reloads each packaged
 * .tbl dataset into its table and drops every table listed in SYS_NORM_TABLES. SetProperties takes
 * a settings DataSet and writes its values to ClientConfig, desktop and menu shortcuts, and the
 * SYS_SOLUTION, SYS_SOLFORLDR and SYS_SOLCONTENT tables, then runs a structure initializer loaded
 * by reflection. Each public entry point calls LoginProcess before any DACClient or service call.
 * Both entry points append progress to UnPack.log under TopPath and turn any exception into a
 * false return.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Cyroto.Common.Encoder;
using System.Reflection;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using System.Drawing;

namespace Cyroto.Norm.ExcuteDataBase
{
    /// <summary>
    /// Only static members; all shared state lives in ClientLoginInfos.ClientLoginInfo and Cache,
    /// so the order in which the entry points run decides what context each data call sees.
    /// </summary>
    public class ExcuteDataBase
    {
        /// <summary>
        /// 同步数据库模板
        /// </summary>
        public static bool Excute(string TopPath)
        {
            // With TopPath "C:\App" the log is "C:\App\UnPack.log". Excute returns true once every
            // file and table has been handled, even if single reloads or drops were logged as
            // failures. Only an exception yields false.
            string LogPath=TopPath+"\\UnPack.log";
            try
            {
                // UnInstallDataBase catches all of its own exceptions, so control reaches the next
                // log line whether or not the detach took place.
                UnInstallDataBase(TopPath);
                FileIO.AppendFile(System.DateTime.Now.ToString()+":分离数据库成功\r\n","utf-8",LogPath);
                // Fills AppKey, connection settings, cache and user context from
                // cfg\MainConfig\GCZL\MainConfig.cfg. LoginProcess returns true by completing; any
                // failure inside it throws into the catch below.
                bool IsLogin = LoginProcess("GCZL", "DownLoader", "PASSWORD_PLACEHOLDER", false, "", TopPath);
                if (!IsLogin)
                {
                    return IsLogin;
                }
                //deal values
                string NormTablesPath = TopPath + "\\system\\NORMTABLES";
                //ReDeal Norm Tables,ReDeal PruGenerates
                string[] NormTableFiles = System.IO.Directory.GetFiles(NormTablesPath, "*.tbl");
                for (int i = 0; i < NormTableFiles.Length; i++)
                {
                    string FilePath = NormTableFiles[i];
                    string strTable = System.IO.File.ReadAllText(FilePath, Encoding.UTF8);
                    // Each .tbl holds UTF-8 XML of a DataSet, and the name of its first table is
                    // the database table to restore. Only Tables[0] is used.
                    DataSet ds = DataSetCoder.DeSerializeDataSetFromXml(strTable);
                    string TableName = ds.Tables[0].TableName;
                    // Clearing the table first turns the reload into a full replace, so after a
                    // successful update the table holds just the packaged rows.
                    string strDeleteString = "delete from " + TableName;
                    Cyroto.Client.DACClient.ExcuteCommand(strDeleteString);
                    if (ds != null)
                    {
                        for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                        {
                            // SetAdded turns each Unchanged row into an Added row so the update
                            // inserts it. DataRow.SetAdded throws for rows in any other state,
                            // which would end the run with false.
                            ds.Tables[0].Rows[j].SetAdded();
                        }
                    }


                    // A return of -1 counts as failure and any other value as success. Either way
                    // the loop goes on to the next file.
                    int RetInt = Cyroto.Client.DACClient.Update(ds);
                    if (RetInt != -1)
                    {
                        FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + FilePath + "-->恢复系统数据成功\r\n", "utf-8", LogPath);
                    }
                    else
                    {
                        FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + FilePath + "-->恢复系统数据失败\r\n", "utf-8", LogPath);
                    }
                }


                // The list is read after the reload loop, so if SYS_NORM_TABLES was among the .tbl
                // files, its freshly restored rows decide which tables are dropped.
                DataSet DropTableDs = Cyroto.Client.DACClient.GetDataSet("select TABLENAME from SYS_NORM_TABLES");
                for (int i = 0; i < DropTableDs.Tables[0].Rows.Count; i++)
                {
                    string TableName = DropTableDs.Tables[0].Rows[i]["TABLENAME"].ToString();
                    string DropTableSql = "drop table " + TableName;
                    // A -1 result is logged as a failed drop and the loop continues with the next
                    // name.
                    int RetInt = Cyroto.Client.DACClient.ExcuteCommand(DropTableSql);
                    if (RetInt != -1)
                    {
                        FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + TableName + "-->删除成功\r\n", "utf-8", LogPath);
                    }
                    else
                    {
                        FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + TableName + "-->删除失败\r\n", "utf-8", LogPath);
                    }
                }

                return true;
            }
            catch
            {
                // Any exception, from the login, a file read or a data call, becomes false without
                // a log entry. Tables already reloaded or dropped stay that way.
                return false; 
            }
        }

        /// <summary>
        /// Table 0 of d holds name/value rows, read with DataSetCoder.GetProperty by NAME with the
        /// VALUE column. Table 1 holds folder rows and table 2 holds content rows. Steps run in a
        /// fixed order; the first exception outside the inner try stops all later steps and returns
        /// false. TxtInfo gets a line after most steps and is refreshed at once, so progress shows
        /// while this method keeps the UI thread busy.
        /// </summary>
        public static bool SetProperties(DataSet d, string TopPath,TextBox TxtInfo)
        {
            string LogPath = TopPath + "\\UnPack.log";
            try
            {
                // Builds the login context independently of Excute. It also sets LocalStartPath to
                // TopPath, and the product list path below is built from LocalStartPath.
                bool IsLogin = LoginProcess("GCZL", "DownLoader", "PASSWORD_PLACEHOLDER", false, "", TopPath);
                if (!IsLogin)
                {
                    return IsLogin;
                }

                // NAME is reused further down as the name of the single SYS_SOLUTION row.
                string NAME = DataSetCoder.GetProperty(d, 0, "NAME", "PROGRAMNAME", "VALUE").ToString();
                ClientConfig.SetAppName("GCZL", NAME);
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + NAME + "-->程序名称设置成功\r\n", "utf-8", LogPath);
                // This inner try lets a failure on PruductsInfo.xml be logged and passed over so
                // the remaining settings are still written. Its finally reports the step in
                // TxtInfo either way.
                try
                {
                    string ListFilePath = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\PruductsInfo.xml";
                    // The list is loaded and saved through the service agent by assembly and
                    // method name. If the result is not a List<PruductInfo>, 'as' gives null and
                    // the save is skipped, while the next log line is still written.
                    List<PruductInfo> PruductsInfoList = Cyroto.Services.Agent.CallService("Cyroto.Client.NewPlatFormBO.dll", "LoadFromXml", ListFilePath) as List<PruductInfo>;
                    if (PruductsInfoList != null)
                    {
                        foreach (PruductInfo item in PruductsInfoList)
                        {
                            // Only selected products take the new name, but the whole list is
                            // written back to the same file.
                            if (item.Selected)
                            {
                                item.PruductGenerateInfo.PruductName = NAME;
                            }
                        }
                        Cyroto.Services.Agent.CallService("Cyroto.Client.NewPlatFormBO.dll", "SaveAsXml", ListFilePath, PruductsInfoList);
                    }
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + ListFilePath + "-->修改套信息成功\r\n", "utf-8", LogPath);
                }
                catch
                {
                    // On failure the message is written with a StreamWriter that is disposed in
                    // finally, so the log file handle is released even if WriteLine throws.
                    System.IO.StreamWriter w = System.IO.File.AppendText(TopPath + "\\UnPack.log");
                    try
                    { w.WriteLine(DateTime.Now.ToString() + "设置程序名称数据错误"); }
                    finally
                    { if (w != null) ((IDisposable)w).Dispose(); }
                
                }
                finally
                {
                    TxtInfo.AppendText("设置程序名称完成\r\n");
                    TxtInfo.Refresh();
                }

                // Config keys differ from the settings row names: PROGRAMTYPE is stored as
                // APPFLAG, and the same holds for VERSIONTYPE→VERTYPE, PROGRAMREG→HAVEREG,
                // PROGRAMREGPERIOD→REGDAYS and PROGRAMPRICE→PRICE, all under app key GCZL.
                string APPFlAG = DataSetCoder.GetProperty(d, 0, "NAME", "PROGRAMTYPE", "VALUE").ToString();
                ClientConfig.SetSysConfigValue("GCZL", "APPFLAG", APPFlAG);
                TxtInfo.AppendText("设置程序标识完成\r\n");
                TxtInfo.Refresh();
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + APPFlAG + "-->修改程序标识成功\r\n", "utf-8", LogPath);

                // The version type is shown in TxtInfo only and is not written to the log file.
                string NORTYPE = DataSetCoder.GetProperty(d, 0, "NAME", "VERSIONTYPE", "VALUE").ToString();
                ClientConfig.SetSysConfigValue("GCZL", "VERTYPE", NORTYPE);
                TxtInfo.AppendText("设置版本类型完成\r\n");
                TxtInfo.Refresh();

                string VERSION = DataSetCoder.GetProperty(d, 0, "NAME", "VERSION", "VALUE").ToString();
                ClientConfig.SetSysConfigValue("GCZL", "VERSION", VERSION);
                TxtInfo.AppendText("设置版本号完成\r\n");
                TxtInfo.Refresh();
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + VERSION + "-->修改版本成功\r\n", "utf-8", LogPath);

                string REGFLAG = DataSetCoder.GetProperty(d, 0, "NAME", "PROGRAMREG", "VALUE").ToString();
                ClientConfig.SetSysConfigValue("GCZL", "HAVEREG", REGFLAG);
                TxtInfo.AppendText("设置是否注册完成\r\n");
                TxtInfo.Refresh();
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + REGFLAG + "-->设置是否注册完成\r\n", "utf-8", LogPath);

                string REGDAYS = DataSetCoder.GetProperty(d, 0, "NAME", "PROGRAMREGPERIOD", "VALUE").ToString();
                ClientConfig.SetSysConfigValue("GCZL", "REGDAYS", REGDAYS);
                TxtInfo.AppendText("设置注册日期完成\r\n");
                TxtInfo.Refresh();
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + REGDAYS + "-->设置注册有效日期数完成\r\n", "utf-8", LogPath);

                // The price is written to the log file only and gets no TxtInfo line.
                string PRICE = DataSetCoder.GetProperty(d, 0, "NAME", "PROGRAMPRICE", "VALUE").ToString();
                ClientConfig.SetSysConfigValue("GCZL", "PRICE", PRICE);
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":" + PRICE + "-->设置软件价格成功\r\n", "utf-8", LogPath);

                string ICONBASE64 = DataSetCoder.GetProperty(d, 0, "NAME", "ICON", "VALUE").ToString();
                // The ICON value is Base64 text. Invalid text makes FromBase64String throw
                // FormatException, which ends the method before the shortcuts and solution tables
                // are written.
                byte[] IconBytes = Convert.FromBase64String(ICONBASE64);
                // GetTempFileName creates a uniquely named empty file in the user's temp folder.
                // WriteFile puts the decoded bytes into it so the Icon constructor has a path to
                // read. The file is removed once the icon has been loaded.
                string TempFile =System.IO.Path.GetTempFileName();
                Icon AppICon;
                try
                {
                    FileIO.WriteFile(IconBytes, TempFile);
                    // An empty ICON value (no icon chosen in the wizard) has no icon to load, so
                    // the temp file's associated icon is taken, as before.
                    AppICon = IconBytes.Length > 0 ? new Icon(TempFile) : Icon.ExtractAssociatedIcon(TempFile);
                }
                finally
                {
                    System.IO.File.Delete(TempFile);
                }
                // The same Icon object becomes both the GCZL application icon and the default
                // icon.
                ClientConfig.SetAppIcon("GCZL", AppICon);
                ClientConfig.SetDefaultIcon(AppICon);
                TxtInfo.AppendText("设置程序图标完成\r\n");
                TxtInfo.Refresh();
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":-->设置图标成功\r\n", "utf-8", LogPath);


                string ShortCutName = DataSetCoder.GetProperty(d, 0, "NAME", "SHORTCUTNAME", "VALUE").ToString();
                // All shortcuts target the StartAgent executable in TopPath and use FormIco.ico
                // under cfg\AppPicture\GCZL, not the temp file.
                string TargetPath = TopPath + "\\Cyroto.Client.StartAgent.exe";
                string IconPath = TopPath+"\\cfg\\AppPicture\\GCZL\\FormIco.ico";

                string IsDesck = DataSetCoder.GetProperty(d, 0, "NAME", "ISDESCK", "VALUE").ToString();
                // The check ignores case and surrounding spaces, so " true " and "TRUE" both
                // create the shortcut. Empty text or any other value skips it.
                if (!string.IsNullOrEmpty(IsDesck) && IsDesck.ToUpper().Trim() == "TRUE")
                {
                    string SavePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    ShortCut.CreateShortCut(SavePath, ShortCutName, TargetPath, IconPath);
                }
                string IsStartMenu = DataSetCoder.GetProperty(d, 0, "NAME", "ISSTARTMENU", "VALUE").ToString();
                if (!string.IsNullOrEmpty(IsStartMenu) && IsStartMenu.ToUpper().Trim() == "TRUE")
                {
                    // The Start-menu shortcut is placed in a subfolder named after itself, e.g.
                    // ShortCutName "MyApp" gives Programs\MyApp.
                    string SavePath = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\" + ShortCutName;
                    ShortCut.CreateShortCut(SavePath, ShortCutName, TargetPath, IconPath);
                }
                // The row key must match the settings data exactly as ISSHORTCHUT.
                string IsShortCut = DataSetCoder.GetProperty(d, 0, "NAME", "ISSHORTCHUT", "VALUE").ToString();
                if (!string.IsNullOrEmpty(IsShortCut) && IsShortCut.ToUpper().Trim() == "TRUE")
                {
                    // The target is a folder named after the shortcut under the user's roaming
                    // ApplicationData folder.
                    string SavePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + ShortCutName;
                    ShortCut.CreateShortCut(SavePath, ShortCutName, TargetPath, IconPath);
                
                }

                TxtInfo.AppendText("设置程序快捷方式完成\r\n");
                TxtInfo.Refresh();
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":-->设置程序快捷方式完成\r\n", "utf-8", LogPath);
                //写程序组
                TxtInfo.AppendText("正在设置程序列表，可能比较消耗时间，请稍后...\r\n");
                TxtInfo.Refresh();
                // Holds the GUID of the one solution row. Every folder and content row inserted
                // below points to it through OFSOLUTION.
                string OFSOLUTION = "";
                // All existing solutions are removed, so after a successful insert SYS_SOLUTION
                // holds exactly one row.
                Cyroto.Client.DACClient.ExcuteCommand("delete from SYS_SOLUTION");
                // "1<>1" matches no rows but returns the column schema. NewRow on the empty table
                // therefore has the right columns. The folder and content tables use the same
                // pattern.
                DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,NAME from SYS_SOLUTION where 1<>1 ");
                // Each run makes a new GUID. Because the folder and content tables are cleared as
                // well, they are rebuilt against the new ID.
                OFSOLUTION = Guid.NewGuid().ToString();
                DataRow Dr = ds.Tables[0].NewRow();
                Dr["ID"] = OFSOLUTION;
                Dr["NAME"] = NAME;
                ds.Tables[0].Rows.Add(Dr);
                // UpdateRows100 returning -1 is logged as failure only; the folder and content
                // steps still run.
                int RetInt = Client.DACClient.UpdateRows100(ds);
                if (RetInt != -1)
                {
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":SYS_SOLUTION-->建立成功\r\n", "utf-8", LogPath);
                }
                else
                {
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":SYS_SOLUTION-->建立失败\r\n", "utf-8", LogPath);
                }
                //GetFolder
                Cyroto.Client.DACClient.ExcuteCommand("delete from SYS_SOLFORLDR");
                DataSet ds1 = Cyroto.Client.DACClient.GetDataSet("select * from SYS_SOLFORLDR where 1 <> 1 ");
                // Folder rows keep their ID from d.Tables[1], so content rows in d.Tables[2] can
                // refer to them through OFFORLDER. DESCRIPTION becomes NAME and every folder gets
                // ISSYSFOLDER = 1.
                for (int i = 0; i < d.Tables[1].Rows.Count; i++)
                {

                    string GUID = d.Tables[1].Rows[i]["ID"].ToString();
                    string DESCRIPTION = d.Tables[1].Rows[i]["DESCRIPTION"].ToString();
                    string CODE = d.Tables[1].Rows[i]["CODE"].ToString();
                    string ORDERINDEX = d.Tables[1].Rows[i]["ORDERINDEX"].ToString();
                    DataRow dr3 = ds1.Tables[0].NewRow();
                    dr3["ID"] = GUID;
                    dr3["NAME"] = DESCRIPTION;
                    dr3["OFSOLUTION"] = OFSOLUTION;
                    dr3["ISSYSFOLDER"] = 1;
                    dr3["CODE"] = CODE;
                    // ORDERINDEX is assigned as text. The DataRow converts it to the column's
                    // type, and text that cannot convert throws and ends the method with false.
                    dr3["ORDERINDEX"] = ORDERINDEX;
                    ds1.Tables[0].Rows.Add(dr3);
                }
                RetInt = Client.DACClient.UpdateRows100(ds1);
                if (RetInt != -1)
                {
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":SYS_SOLFORLDR-->建立成功\r\n", "utf-8", LogPath);
                }
                else
                {
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":SYS_SOLFORLDR-->建立失败\r\n", "utf-8", LogPath);
                }

                Cyroto.Client.DACClient.ExcuteCommand("delete from SYS_SOLCONTENT");
                DataSet ds2 = Cyroto.Client.DACClient.GetDataSet("select * from SYS_SOLCONTENT where 1 <> 1 ");
                for (int i = 0; i < d.Tables[2].Rows.Count; i++)
                {
                    string GUID = d.Tables[2].Rows[i]["ID"].ToString();
                    string DESCRIPTION = d.Tables[2].Rows[i]["DESCRIPTION"].ToString();
                    string CODE = d.Tables[2].Rows[i]["CODE"].ToString();
                    string OFFORLDER = d.Tables[2].Rows[i]["OFFORLDER"].ToString();
                    string TYPEFLAG = d.Tables[2].Rows[i]["TYPEFLAG"].ToString();
                    string SCDL = d.Tables[2].Rows[i]["SCDL"].ToString();
                    string ORDERINDEX = d.Tables[2].Rows[i]["ORDERINDEX"].ToString();

                    DataRow dr4 = ds2.Tables[0].NewRow();
                    // Each content row gets a new GUID as its ID while the source ID is stored in
                    // NAME. The source OFFORLDER value goes to column OFFOLDER and TYPEFLAG goes
                    // to column TYPEFALG, as the table names them.
                    dr4["ID"] = System.Guid.NewGuid().ToString();
                    dr4["NAME"] = GUID;
                    dr4["DESCRIPTION"] = DESCRIPTION;
                    dr4["OFSOLUTION"] = OFSOLUTION;
                    dr4["OFFOLDER"] = OFFORLDER;
                    dr4["TYPEFALG"] = TYPEFLAG;
                    dr4["SCDL"] = SCDL;
                    dr4["ORDERINDEX"] = ORDERINDEX;
                    ds2.Tables[0].Rows.Add(dr4);
                }
                RetInt = Client.DACClient.UpdateRows100(ds2);
                if (RetInt != -1)
                {
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":SYS_SOLCONTENT-->建立成功\r\n", "utf-8", LogPath);
                }
                else
                {
                    FileIO.AppendFile(System.DateTime.Now.ToString() + ":SYS_SOLCONTENT-->建立失败\r\n", "utf-8", LogPath);
                }

                TxtInfo.AppendText("设置程序列表完成\r\n");
                TxtInfo.Refresh();

                TxtInfo.AppendText("正在初始化数据结构，可能比较消耗时间，请稍后...\r\n");
                TxtInfo.Refresh();
                //初始化数据结构
                string sPath = TopPath + "\\Cyroto.Norm.UniversalNorm.dll";
                // LoadFrom loads the UniversalNorm assembly from TopPath. If the type name is
                // absent, GetType returns null and the GetMethod call throws, which returns false.
                Assembly asml = Assembly.LoadFrom(sPath);
                Type formtype = asml.GetType("Cyroto.Norm.UniversalNorm.SaveStructDialog");
                MethodInfo m = formtype.GetMethod("StartFromOut");
                // The type is created with its parameterless constructor. StartFromOut runs
                // synchronously with no arguments, so the next progress lines wait until it
                // returns.
                object o = asml.CreateInstance(formtype.FullName);
                // Exceptions thrown inside StartFromOut arrive wrapped in
                // TargetInvocationException and are caught by the outer catch.
                m.Invoke(o, new object[] { });
                TxtInfo.AppendText("初始化数据结构完成\r\n");
                TxtInfo.Refresh();

                TxtInfo.AppendText("全部完成\r\n");
                TxtInfo.Refresh();


                // The closing log line points to log\exception\log.txt under TopPath for details
                // of failed steps.
                string ExHintLogPath = TopPath + "\\log\\exception\\log.txt";
                FileIO.AppendFile(System.DateTime.Now.ToString() + ":同步数据库-->完成，如有失败请参看:" + ExHintLogPath + "\r\n", "utf-8", LogPath);

                return true;
            }
            catch
            {
                // Any exception returns false without a log entry. Settings, shortcuts and rows
                // written before the failure remain.
                return false; 
            }
        }
        /// <summary>
        /// 分离数据库附件，如果本地是数据库附件
        /// </summary>
        public static void UnInstallDataBase(string TopPath)
        {
            // Reads the GCZL MainConfig.cfg. For SQLite nothing is done; otherwise the method
            // connects to master on the configured server and detaches the database named by
            // Instance. Every exception, such as a missing config file or unparsable flag, is
            // swallowed, so callers cannot tell whether the detach ran.
            try
            {
                string AppKey = "GCZL";

                DataSet d = DataSetCoder.DecryAndDecompreeDataSetFromFile(TopPath + "\\cfg\\MainConfig\\" + AppKey + "\\MainConfig.cfg");
                string DataBaseType = DataSetCoder.GetProperty(d, 0, "name", "DataBaseType", "value").ToString();
                // The comparison upper-cases first, so "sqlite" and "SQLite" also skip the detach.
                if (DataBaseType.ToUpper() != "SQLITE")
                {

                    string DataISIntegrated = DataSetCoder.GetProperty(d, 0, "name", "ISIntegrated", "value").ToString();
                    // bool.Parse ignores case and surrounding whitespace. Any other text throws
                    // FormatException, the outer catch takes it, and no detach happens.
                    bool ISIntegrated = bool.Parse(DataISIntegrated);

                    string DataSource = DataSetCoder.GetProperty(d, 0, "name", "DataSource", "value").ToString();
                    string DataInstance = DataSetCoder.GetProperty(d, 0, "name", "Instance", "value").ToString();

                    // Example: Instance "%APP_PATH%\Data\X.mdf" with TopPath "C:\App" becomes
                    // "C:\App\data\x.mdf". The rest of the string is lower-cased but TopPath keeps
                    // its case. Without the placeholder the value is left untouched.
                    int RetInt = DataInstance.ToLower().IndexOf("%app_path%");
                    if (RetInt != -1)
                    {
                        DataInstance = DataInstance.ToLower().Replace("%app_path%", TopPath);
                    }

                    string DataUserName = DataSetCoder.GetProperty(d, 0, "name", "UserName", "value").ToString();
                    string DataPassword = DataSetCoder.GetProperty(d, 0, "name", "Password", "value").ToString();
                    string DataISAttach = DataSetCoder.GetProperty(d, 0, "name", "ISAttach", "value").ToString();
                    bool ISAttach = bool.Parse(DataISAttach);


                    string ConnString = "";
                    if (ISIntegrated)
                    {
                        // The connection goes to master because SQL Server will not detach a
                        // database that is in use. Passing false gives an Initial Catalog
                        // connection string.
                        ConnString = GetIntegratedConnString(DataSource, "master", false);
                    }
                    else
                    {
                        ConnString = GetConnString(DataSource, "master", DataUserName, DataPassword, false);
                    }

                    // Single quotes are doubled so the name stays one string literal, e.g. a'b
                    // becomes 'a''b'. keepfulltextindexfile='true' keeps full-text index files
                    // with the detached database.
                    string CommandText = "exec sp_detach_db @dbname='" + DataInstance.Replace("'", "''") + "', @keepfulltextindexfile='true'";

                    //创建一个连接对象
                    IDbConnection Connection = GetConntion(ConnString);
                    // Open and execute errors are absorbed here. The finally closes the connection
                    // on every path, and SqlConnection.Close may be called repeatedly without
                    // error.
                    try
                    {
                        Connection.Open();
                        IDbCommand cmd = GetDbCommand(CommandText, Connection);
                        cmd.ExecuteNonQuery();
                        Connection.Close();
                    }
                    catch
                    {
                        Connection.Close();
                    }
                    finally
                    {
                        Connection.Close();
                    }
                }
            }
            catch 
            { }
        }


        /// <summary>
        /// Builds a SQL Server login connection string by concatenation, e.g.
        /// ("srv","master","u","p",false) gives "Data Source=srv;Initial Catalog=master;User
        /// ID=u;Password=p;..." plus pool size and application name. With ISDataBaseAttachFile the
        /// second argument becomes AttachDbFilename instead of Initial Catalog.
        /// </summary>
        public static string GetConnString(string DataSource, string DataBaseInstance, string Username, string PassWord, bool ISDataBaseAttachFile)
        {
            try
            {
                string ConnString = "";
                if (!ISDataBaseAttachFile)
                {
                    ConnString = "Data Source=" + DataSource + ";Initial Catalog=" + DataBaseInstance + ";User ID=" + Username + ";Password=" + PassWord + ";Max Pool Size=1000;Application Name=CYROTO_SQLCLIET";
                }
                else
                {
                    ConnString = "Data Source=" + DataSource + ";AttachDbFilename=" + DataBaseInstance + ";User ID=" + Username + ";Password=" + PassWord + ";Max Pool Size=1000;Application Name=CYROTO_SQLCLIET";
                }
                return ConnString;
            }
            catch (Exception e)
            {
                return "";
            }

        }
        /// <summary>
        /// Same layout as GetConnString, with Integrated Security=True in place of user ID and
        /// password.
        /// </summary>
        public static string GetIntegratedConnString(string DataSource, string DataBaseInstance, bool ISDataBaseAttachFile)
        {
            try
            {
                string ConnString = "";
                if (!ISDataBaseAttachFile)
                {
                    ConnString = "Data Source=" + DataSource + ";Initial Catalog=" + DataBaseInstance + ";Integrated Security=True;Max Pool Size=1000;Application Name=CYROTO_SQLCLIET";
                }
                else
                {
                    ConnString = "Data Source=" + DataSource + ";AttachDbFilename=" + DataBaseInstance + ";Integrated Security=True;Max Pool Size=1000;Application Name=CYROTO_SQLCLIET";
                }
                return ConnString;
            }
            catch (Exception e)
            {
                return "";
            }
        }
        /// <summary>
        /// The SqlConnection constructor throws ArgumentException on a malformed string, and that
        /// case becomes null. A null return ends UnInstallDataBase's detach through its outer
        /// catch.
        /// </summary>
        public static IDbConnection GetConntion(string ConnectionString)
        {
            try
            {
                return new SqlConnection(ConnectionString);
            }
            catch (Exception e)
            {
                return null;
            }
        }
        /// <summary>
        /// The cast needs a SqlConnection; any other IDbConnection throws InvalidCastException,
        /// which becomes null.
        /// </summary>
        public static IDbCommand GetDbCommand(string CommandText, IDbConnection Connection)
        {
            try
            {
                return new SqlCommand(CommandText, (SqlConnection)Connection);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        #region 登录模拟
        /// <summary>
        /// Order matters. SetDefaultContext sets AppKey and ISLocalCache, which LoadCache reads.
        /// LoadCache fills Cache.TableDictionary before SetUserContext queries the user tables
        /// through the service agent. Url is used only when FromBrowser is true.
        /// </summary>
        public static bool LoginProcess(string AppKey, string UserName, string Password, bool FromBrowser, string Url, string TopPath)
        {

            //装配程序类型和应用程序key
            SetDefaultContext(AppKey, FromBrowser, Url, TopPath);
            //加载缓存
            LoadCache();
            //设置用户信息
            SetUserContext(UserName, Password);
            return true;
        }
        /// <summary>
        /// With FromBrowser false, settings come from MainConfig.cfg under TopPath. With true, Url
        /// becomes the network start path and local cache and DLLs are switched on without reading
        /// any file.
        /// </summary>
        private static void SetDefaultContext(string AppKey, bool FromBrowser, string Url, string TopPath)
        {
            ClientLoginInfos.ClientLoginInfo.AppKey = AppKey;
            if (FromBrowser)
            {
                SetRemoteDefaultContecxt(AppKey, Url, TopPath);
            }
            else
            {
                SetLocalDefaultContext(AppKey, TopPath);
            }
        }
        /// <summary>
        /// With a local cache, the data set comes from ClientConfig. Otherwise it is fetched from
        /// LoginBO, and each table is also written as XML with schema to cfg\Cache\&lt;AppKey&gt;
        /// under LocalStartPath, replacing any older file. An error on one table skips only that
        /// table.
        /// </summary>
        public static void LoadCache()
        {
            string AppKey = ClientLoginInfos.ClientLoginInfo.AppKey;
            if (ClientLoginInfos.ClientLoginInfo.ISLocalCache)
            {
                #region 本地缓存
                DataSet CacheDataSet = ClientConfig.GetCacheData(AppKey);
                Cache.TableDictionary = CacheDataSet;
                #endregion
            }
            else
            {
                #region 远程缓存
                object RetInt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
                DataSet CacheDataSet = (DataSet)RetInt;
                Cache.TableDictionary = CacheDataSet;
                string CachePath = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\cfg\\Cache\\" + AppKey;
                bool Result = System.IO.Directory.Exists(CachePath);
                if (!Result)
                {
                    System.IO.Directory.CreateDirectory(CachePath);
                }
                for (int i = 0; i < CacheDataSet.Tables.Count; i++)
                {

                    try
                    {
                        // Pads the table index to four digits so file names sort in table order,
                        // e.g. index 7 of table "sys_users" gives T_0007_SYS_USERS.XML.
                        string x = i.ToString();
                        while (x.Length < 4)
                        {
                            x = "0" + x;
                        }

                        string CachePath1 = CachePath + "\\T_" + x + "_" + CacheDataSet.Tables[i].TableName.ToUpper() + ".XML";
                        if (System.IO.File.Exists(CachePath1))
                        {
                            System.IO.File.Delete(CachePath1);
                        }
                        CacheDataSet.Tables[i].WriteXml(CachePath1, XmlWriteMode.WriteSchema);
                    }
                    catch
                    { }
                }
                #endregion
            }

        }
        /// <summary>
        /// Only the first row of each table is used. A user with no row, or no role, makes Rows[0]
        /// throw and ends LoginProcess with an exception.
        /// </summary>
        private static void SetUserContext(string UserName, string Password)
        {
            DataSet UserInfo = GetUserInfo(UserName);
            
            ClientLoginInfos.ClientLoginInfo.UserName = UserName;
            ClientLoginInfos.ClientLoginInfo.Password = Password;
            ClientLoginInfos.ClientLoginInfo.HaveLogin = true;

            bool CanDelete = false;
                // Flag columns hold 0 or 1: 1 gives true and 0 gives false. Any other integer
                // leaves false, and non-numeric text makes int.Parse throw.
                if (int.Parse(UserInfo.Tables["SYS_USERS"].Rows[0]["CANDELETE"].ToString()) == 1)
                {
                    CanDelete = true;
                }
                if (int.Parse(UserInfo.Tables["SYS_USERS"].Rows[0]["CANDELETE"].ToString()) == 0)
                {
                    CanDelete = false;
                }
            ClientLoginInfos.ClientLoginInfo.UserCanDelete = CanDelete;

            bool CanModify = false;
            if (int.Parse(UserInfo.Tables["SYS_USERS"].Rows[0]["CANMODIFY"].ToString()) == 1)
                {
                    CanModify = true;
                }
                if (int.Parse(UserInfo.Tables["SYS_USERS"].Rows[0]["CANMODIFY"].ToString()) == 0)
                {
                    CanModify = false;
                }
            ClientLoginInfos.ClientLoginInfo.UserCanModify = CanModify;
            // DateTime.Parse reads the text with the current culture's date format.
            ClientLoginInfos.ClientLoginInfo.UserInvalidDate = DateTime.Parse(UserInfo.Tables["SYS_USERS"].Rows[0]["INVALIDDATE"].ToString());
            ClientLoginInfos.ClientLoginInfo.UserTrueName = UserInfo.Tables["SYS_USERS"].Rows[0]["TRUENAME"].ToString();
            bool roleDelte = false;
                if (int.Parse(UserInfo.Tables["SYS_ROLES"].Rows[0]["CANDELETE"].ToString()) == 1)
                {
                    roleDelte = true;
                }
                if (int.Parse(UserInfo.Tables["SYS_ROLES"].Rows[0]["CANDELETE"].ToString()) == 0)
                {
                    roleDelte = false;
                }
            ClientLoginInfos.ClientLoginInfo.RoleCanDelete = roleDelte;

            bool roleCanModify = false;
                if (int.Parse(UserInfo.Tables["SYS_ROLES"].Rows[0]["CANMODIFY"].ToString()) == 1)
                {
                    roleCanModify = true;
                }
                if (int.Parse(UserInfo.Tables["SYS_ROLES"].Rows[0]["CANMODIFY"].ToString()) == 0)
                {
                    roleCanModify = false;
                }
            ClientLoginInfos.ClientLoginInfo.RoleCanModify = roleCanModify;

            // Because SYS_ROLES rows are ordered by ROLECODE, a user matching several roles gets
            // the lowest role code here.
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = UserInfo.Tables["SYS_ROLES"].Rows[0]["ROLECODE"].ToString();
            ClientLoginInfos.ClientLoginInfo.UserRoleName = UserInfo.Tables["SYS_ROLES"].Rows[0]["ROLENAME"].ToString();
            ClientLoginInfos.ClientLoginInfo.DepartmentCode = UserInfo.Tables["SYS_ROLES"].Rows[0]["DRTCODE"].ToString();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = int.Parse(UserInfo.Tables["SYS_ROLETYPE"].Rows[0]["ROLETYPE"].ToString());
        }

        /// <summary>
        /// Copies connection settings and the four local/remote flags from MainConfig.cfg into
        /// ClientLoginInfo, and sets LocalStartPath to TopPath.
        /// </summary>
        public static void SetLocalDefaultContext(string AppKey, string TopPath)
        {
            ClientLoginInfos.ClientLoginInfo.AppKey = AppKey;
            ClientLoginInfos.ClientLoginInfo.ISSCLocal = true;

            DataSet d = DataSetCoder.DecryAndDecompreeDataSetFromFile(TopPath + "\\cfg\\MainConfig\\" + AppKey + "\\MainConfig.cfg");
         
                string DataAdapterType = DataSetCoder.GetProperty(d, 0, "name", "DataAdapterType", "value").ToString();
                string DataBaseType = DataSetCoder.GetProperty(d, 0, "name", "DataBaseType", "value").ToString();
           
                string DataISIntegrated = DataSetCoder.GetProperty(d, 0, "name", "ISIntegrated", "value").ToString();
                 string DataSource = DataSetCoder.GetProperty(d, 0, "name", "DataSource", "value").ToString();
                 string DataInstance = DataSetCoder.GetProperty(d, 0, "name", "Instance", "value").ToString();
                
                 string DataUserName = DataSetCoder.GetProperty(d, 0, "name", "UserName", "value").ToString();
                 string DataPassword = DataSetCoder.GetProperty(d, 0, "name", "Password", "value").ToString();
                 string DataISAttach = DataSetCoder.GetProperty(d, 0, "name", "ISAttach", "value").ToString();
                string DataAppRoot = DataSetCoder.GetProperty(d, 0, "name", "AppRoot", "value").ToString();
                // An empty AppRoot falls back to TopPath, e.g. "C:\App".
                if (DataAppRoot == "")
                {
                    DataAppRoot = TopPath;
                }
               
                string HttpRoot = DataSetCoder.GetProperty(d, 0, "name", "HttpRoot", "value").ToString();
           
          
            
                ClientLoginInfos.ClientLoginInfo.DataAdapterType = DataAdapterType;
                ClientLoginInfos.ClientLoginInfo.DataBaseType = DataBaseType;
                ClientLoginInfos.ClientLoginInfo.DataISIntegrated = DataISIntegrated;
                ClientLoginInfos.ClientLoginInfo.DataSource = DataSource;
                ClientLoginInfos.ClientLoginInfo.DataInstance = DataInstance;
                ClientLoginInfos.ClientLoginInfo.DataUserName = DataUserName;
                ClientLoginInfos.ClientLoginInfo.DataPassword = DataPassword;
                ClientLoginInfos.ClientLoginInfo.DataISAttach = DataISAttach;
                ClientLoginInfos.ClientLoginInfo.DataAppRoot = DataAppRoot;
                ClientLoginInfos.ClientLoginInfo.NetworkStartPath = HttpRoot;
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = TopPath;
           
                string isSCLocal = DataSetCoder.GetProperty(d, 0, "name", "ISSCLocal", "value").ToString();
                string isLocalDll = DataSetCoder.GetProperty(d, 0, "name", "ISLocalDll", "value").ToString();
                string isLocalCache = DataSetCoder.GetProperty(d, 0, "name", "ISLocalCache", "value").ToString();
                string isLocalService = DataSetCoder.GetProperty(d, 0, "name", "ISLocalService", "value").ToString();
                // This overwrites the ISSCLocal = true set at the start with the config value.
                // Each flag is read with bool.Parse, which throws on text other than true or
                // false.
                ClientLoginInfos.ClientLoginInfo.ISSCLocal = bool.Parse(isSCLocal);
                ClientLoginInfos.ClientLoginInfo.ISLocalDll = bool.Parse(isLocalDll);
                ClientLoginInfos.ClientLoginInfo.ISLocalCache = bool.Parse(isLocalCache);
                ClientLoginInfos.ClientLoginInfo.ISLocalService = bool.Parse(isLocalService);
            
        }

        public static void SetRemoteDefaultContecxt(string AppKey, string Url, string TopPath)
        {
            ClientLoginInfos.ClientLoginInfo.AppKey = AppKey;
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Url;
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = TopPath;
            ClientLoginInfos.ClientLoginInfo.ISLocalCache = true;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
        }
        //取得用户数据集
        private static DataSet GetUserInfo(string UserName)
        {
            // Doubling quotes keeps the user name inside its SQL literal. A null name stays null
            // and joins the query as empty text.
            string SafeUserName = UserName == null ? null : UserName.Replace("'", "''");
            string SQL = "select * from SYS_USERS where USERNAME = '" + SafeUserName + "'";
            string SQL1 = "select * from SYS_ROLES where ROLECODE IN (select USERROLE from SYS_USERS where USERNAME = '" + SafeUserName + "') ORDER BY ROLECODE";
            string SQL2 = "select * from SYS_ROLETYPE where ROLETYPE IN (select ROLETYPE from SYS_ROLES where ROLECODE IN (select USERROLE from SYS_USERS where USERNAME = '" + SafeUserName + "')) ORDER BY ROLETYPE";

            // The three queries go to LoginBO in one call, and SetUserContext reads the result's
            // tables as SYS_USERS, SYS_ROLES and SYS_ROLETYPE.
            string[] SQLs = { SQL, SQL1, SQL2 };

            return (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { SQLs });
        }
        #endregion
    }
}
