/*
 * Stores and reads each application's local settings as files under
 * ClientLoginInfo.LocalStartPath\cfg, with one subfolder per kind of setting and, for most kinds,
 * one folder per AppKey. Every method is static and builds its full path from LocalStartPath at
 * call time, so that value must be set before any call, and changing it redirects all later reads
 * and writes. Text and XML go through FileIO and DataSetCoder, while the remote password and the
 * system option store go through Encrypt with fixed key literals. Most getters catch every
 * exception and return an empty value or an empty structure. SetLocalDefaultContext, SetHttpUrl,
 * GetClientVersion and the SysConfig file read and write methods let exceptions reach the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections.Generic;

using System.Reflection;
using System.Drawing;

using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Common.ContextCache;

namespace Cyroto
{
    /// <summary>
    /// 客户端预设值,其中包括AppKey，各个AppName，程序图标等
    /// </summary>
    public class ClientConfig
    {
        /// <summary>
        /// 获取AppKey配置
        /// </summary>
        /// <returns></returns>
        public static string GetAppKey()
        {
            // The result is the empty string whenever the read throws, for example when AppKey.cfg
            // or its folder does not exist.
            string ReadValue = "";
            try
            {
                // The file holds every known AppKey, one per line, as setAppKeys writes it; this
                // method returns the whole text unsplit.
                ReadValue = FileIO.ReadFileToString(ClientLoginInfo.LocalStartPath+"\\cfg\\AppKey\\AppKey.cfg", "utf-8");
            }
            catch
            {
            }
            return ReadValue;
        }
        /// <summary>
        /// 获取所有AppKey配置
        /// </summary>
        /// <returns></returns>
        public static string[] GetAppKeys()
        {
            // Stays an empty array if splitting throws, so callers can always read Length.
            string[] ReadValues = new string[0];
            try
            {
                // Keys are separated by CRLF, the same separator setAppKeys appends after each
                // key.
                string[] Values=Spliter.SplitString(GetAppKey(), "\r\n");
                ReadValues = Values;
            }
            catch
            {
            }
            return ReadValues;
        }
        public static string GetFirstAppKey()
        {
            string[] AppKeys = GetAppKeys();
            string Key = "";
            try
            {
                // With no keys the result is the empty string rather than an exception.
                if (AppKeys.Length>0)
                {
                    Key = AppKeys[0];
                }
            }
            catch
            {
            }
            return Key;
        }
        /// <summary>
        /// 写原AppKey配置
        /// </summary>
        /// <param name="AppKeys"></param>
        public static void setAppKeys(string[] AppKeys)
        {
            // This is the same file GetAppKey reads, so keys written here are what GetAppKeys
            // returns next.
            string FilePath = ClientLoginInfo.LocalStartPath+"\\cfg\\AppKey\\AppKey.cfg";
            string FileDir;
            // Only directory creation is guarded; a failure there is ignored and shows up, if at
            // all, from the write below.
            try
            {
                FileDir = Path.GetDirectoryName(FilePath);
                if (!Directory.Exists(FileDir))
                {
                    Directory.CreateDirectory(FileDir);
                }
            }
            catch
            {
            }
            StringBuilder sb = new StringBuilder();
            // A null array throws here and reaches the caller. Each key is followed by CRLF, so
            // ["A","B"] becomes "A\r\nB\r\n" and replaces the whole file; the write itself is not
            // caught.
            for (int i = 0; i < AppKeys.Length; i++)
            {
                sb.Append(AppKeys[i] + "\r\n");
            }
            string Content = sb.ToString();
            FileIO.WriteFile(Content, "utf-8",FilePath);
        }

        /// <summary>
        /// 获取具有指定AppKey的应用程序名称
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static string GetAppName(string AppKey)
        {
            string ReadValue = "";
            try
            {
                // Reads cfg\AppName\<AppKey>\AppName.cfg, the file SetAppName writes; a missing
                // file gives "".
                ReadValue = FileIO.ReadFileToString(ClientLoginInfo.LocalStartPath+"\\cfg\\AppName\\" + AppKey + "\\AppName.cfg", "utf-8");
            }
            catch
            {
            }
            return ReadValue;
        }
        /// <summary>
        /// 预设指定AppKey的应用程序的名称
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="AppName"></param>
        public static void SetAppName(string AppKey, string AppName)
        {
            string ReadValue = "";
            try
            {
                // Uses the same path GetAppName reads; write errors are swallowed, so the caller
                // gets no sign that the name was not saved.
                string FilePath=ClientLoginInfo.LocalStartPath+"\\cfg\\AppName\\" + AppKey + "\\AppName.cfg";
                FileIO.WriteFile(AppName, "utf-8",FilePath);
            }
            catch
            {
            }
        }


        /// <summary>
        /// 获取具有指定AppKey的供应商名称
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static string GetProducter(string AppKey)
        {
            string ReadValue = "";
            try
            {
                // Vendor text lives beside AppName.cfg in the same per-key folder, but in
                // Producter.txt.
                ReadValue = FileIO.ReadFileToString(ClientLoginInfo.LocalStartPath+"\\cfg\\AppName\\" + AppKey + "\\Producter.txt", "utf-8");
            }
            catch
            {
            }
            return ReadValue;
        }
        /// <summary>
        /// 预设指定AppKey的供应商名称
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="Producter"></param>
        public static void SetProducter(string AppKey, string Producter)
        {
            try
            {
                // Uses the same path GetProducter reads; errors are swallowed.
                string FilePath = ClientLoginInfo.LocalStartPath + "\\cfg\\AppName\\" + AppKey + "\\Producter.txt";
                FileIO.WriteFile(Producter, "utf-8", FilePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取具有指定AppKey的显示在主程序顶部的横幅
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static Image GetMainBannerImage(string AppKey)
        {
            Image image = null;
            try
            {
                // Image.FromFile keeps the file open until the returned image is disposed, so the
                // caller owns the image and the JPEG stays locked while the image is alive; a
                // missing or invalid file yields null.
                image = Image.FromFile(ClientLoginInfo.LocalStartPath+"\\cfg\\AppPicture\\" + AppKey + "\\AppPortal_Title.jpg");
            }
            catch
            {
            }
            return image;
        }

        /// <summary>
        /// 预先获取当前AppKey下的所有预加缓存数据集，并且以数据集表为单位保存为一个数据集
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static DataSet GetCacheData(string AppKey)
        {
            // This DataSet is returned even on failure, so callers get an empty DataSet rather
            // than null when the cache folder is missing.
            DataSet myData = new DataSet();
            try
            {
                string LocPath = ClientLoginInfo.LocalStartPath+"\\cfg\\Cache\\" + AppKey;

                // Only files named T_*.xml directly in cfg\Cache\<AppKey> are loaded; a missing
                // folder throws here and leaves the result empty.
                string[] XmlFileList=Directory.GetFiles(LocPath, "T_*.xml");
                // The file names go through a one-column DataTable so that Select can filter and
                // sort them.
                DataTable myTable = new DataTable();
                myTable.Columns.Add(new DataColumn("FILENAME", typeof(string)));
                int L;
                DataRow newRow;
                for (L = 0; L < XmlFileList.Length; L++)
                {
                    newRow = myTable.NewRow();
                    newRow[0] = XmlFileList[L];
                    myTable.Rows.Add(newRow);
                }
                myTable.AcceptChanges();
                DataRow[] FileRows;
                // Sorts the full paths ascending, so T_A.xml loads before T_B.xml and their tables
                // appear in the DataSet in that order, whatever order GetFiles returned.
                FileRows = myTable.Select("FILENAME <> ''", "FILENAME");
                for (L = 0; L <= FileRows.Length - 1; L++)
                {
                    // Each file is guarded separately: one unreadable file is skipped and the rest
                    // still load.
                    try
                    {
                        DataTable theData = new DataTable();
                        // DataTable.ReadXml needs a schema in the file; a file that holds data
                        // only throws and is skipped.
                        theData.ReadXml(FileRows[L][0].ToString());

                        // Adding a second table with a TableName already in the DataSet throws a
                        // duplicate-name exception, so only the first file with that table name is
                        // kept.
                        myData.Tables.Add(theData);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return myData;
        }
        /// <summary>
        /// 获取客户端自身版本号
        /// </summary>
        /// <returns></returns>
        public static string GetClientVersion()
        {
            // Update_LOG.txt lists one installed version per line; the version is the text before
            // the first semicolon.
            string VerLogPath = ClientLoginInfo.LocalStartPath+"\\UpdateCab\\Update_LOG.txt";
            // The read is not guarded, so a read failure reaches the caller.
            string LogValue = FileIO.ReadFileToString(VerLogPath, "utf-8");
            return GeMaxVersion(LogValue);
        }
        /// <summary>
        /// 已知某些版本号，给出其中最大版本号（排序方法直接用double数据类型，故假如数量多的情况下不是最优选项）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GeMaxVersion(string str)
        {
            // Starts at 0, so a log with no parseable version yields "0".
            double iMaxVer = 0.0;
            try
            {
                // Example: "1.2;a\r\n1.10;b" parses to 1.2 and 1.1, so the result is "1.2". The
                // comparison is numeric on doubles, not by dotted parts, and "1.2.3" does not
                // parse.
                string[] liness = Spliter.SplitString(str, "\r\n");
                for (int i = 0; i < liness.Length; i++)
                {
                    string[] infos = Spliter.SplitString(liness[i], ";");
                    string VerStr = infos[0];
                    // The first line that fails to parse ends the whole loop through the catch,
                    // and the maximum found up to that line is returned.
                    double iVer = double.Parse(VerStr);
                    if (iVer > iMaxVer)
                    {
                        iMaxVer = iVer;
                    }
                }
            }
            catch
            {
            }
            // double.ToString drops trailing zeros, so a logged "2.50" comes back as "2.5".
            return iMaxVer.ToString();
        }

        /// <summary>
        /// 通过预读配置信息获得预设的应用程序各项信息：服务器地址等
        /// </summary>
        /// <param name="ValueKey"></param>
        /// <returns></returns>
        public static string GetConfigValue(string AppKey,string ValueKey)
        {
            string returnValue = "";
            try
            {
                // MainConfig.cfg under cfg\MainConfig\<AppKey> is read on every call; nothing is
                // cached, so each lookup reads the file again.
                DataSet StrSet = DataSetCoder.DecryAndDecompreeDataSetFromFile(ClientLoginInfo.LocalStartPath+"\\cfg\\MainConfig\\" + AppKey + "\\MainConfig.cfg");

                // Takes the value column of the row in table 0 whose name column equals ValueKey.
                // A null result fails at ToString and, like a missing file, ends as "".
                string strVal = DataSetCoder.GetProperty(StrSet, 0, "name", ValueKey, "value").ToString();
                returnValue = strVal;
            }
            catch
            {
            }
            return returnValue;
        }


        /// <summary>
        /// 获取整个聊天室服务的服务器地址
        /// </summary>
        /// <returns></returns>
        public static string GetChatServiceAddress(string AppKey)
        {
            // Returns the ChatServiceAddress entry of MainConfig.cfg, or "" when it cannot be
            // read.
            return GetConfigValue(AppKey,"ChatServiceAddress");
        }
        /// <summary>
        /// 加载模块的文件名
        /// </summary>
        /// <returns></returns>
        public static string[] GetModules(string AppKey)
        {
            string[] loadModules = new string[0];
            // A plain-text list with one module file name per line; Modules.xml in the same folder
            // is a separate DataSet read by GetDefaultModules.
            string ModuleFile = ClientLoginInfo.LocalStartPath+"\\cfg\\Modules\\" + AppKey + "\\Modules.cfg";
            try
            {
                // An unreadable file leaves the empty array.
                loadModules = Spliter.SplitString(FileIO.ReadFileToString(ModuleFile, "utf-8"), "\r\n");
            }
            catch
            {
            }
            return loadModules;
        }

        /// <summary>
        /// 开始数据库为客户端连接，找不到配置文件时的数据库配置
        /// </summary>
        /// <param name="AppKey"></param>
        public static void SetLocalDefaultContext(string AppKey)
        {
            // These are set before anything can fail, so AppKey and ISSCLocal=true stay in
            // ClientLoginInfo even if the config file cannot be read. Nothing in this method is
            // caught, so such failures reach the caller.
            ClientLoginInfo.AppKey = AppKey;

            ClientLoginInfo.ISSCLocal = true;
            DataSet StrSet = DataSetCoder.DecryAndDecompreeDataSetFromFile(ClientLoginInfo.LocalStartPath+"\\cfg\\MainConfig\\" + AppKey + "\\MainConfig.cfg");

            // Every setting comes from the same name/value table; a null result from GetProperty
            // throws at ToString and stops the method before any ClientLoginInfo data field is
            // assigned.
            string DataAdapterType = DataSetCoder.GetProperty(StrSet, 0, "name", "DataAdapterType", "value").ToString();
            string DataBaseType = DataSetCoder.GetProperty(StrSet, 0, "name", "DataBaseType", "value").ToString();
            string ISIntegrated = DataSetCoder.GetProperty(StrSet, 0, "name", "ISIntegrated", "value").ToString();
            string DataSource = DataSetCoder.GetProperty(StrSet, 0, "name", "DataSource", "value").ToString();
            string Instance = DataSetCoder.GetProperty(StrSet, 0, "name", "Instance", "value").ToString();
            string UserName = DataSetCoder.GetProperty(StrSet, 0, "name", "UserName", "value").ToString();
            string Password = DataSetCoder.GetProperty(StrSet, 0, "name", "Password", "value").ToString();
            string ISAttach = DataSetCoder.GetProperty(StrSet, 0, "name", "ISAttach", "value").ToString();
            string AppRoot = DataSetCoder.GetProperty(StrSet, 0, "name", "AppRoot", "value").ToString();
            // An empty AppRoot entry falls back to the local start folder.
            if (AppRoot == "")
            {
                AppRoot = ClientLoginInfo.LocalStartPath;
            }
            string NetworkStart = DataSetCoder.GetProperty(StrSet, 0, "name", "HttpRoot", "value").ToString();
            // All connection fields are written here, before the flags are parsed, so a bad flag
            // below still leaves these values set.
            ClientLoginInfo.DataAdapterType = DataAdapterType;
            ClientLoginInfo.DataBaseType = DataBaseType;
            ClientLoginInfo.DataISIntegrated = ISIntegrated;
            ClientLoginInfo.DataSource = DataSource;
            ClientLoginInfo.DataInstance = Instance;
            ClientLoginInfo.DataUserName = UserName;
            ClientLoginInfo.DataPassword = Password;
            ClientLoginInfo.DataISAttach = ISAttach;
            ClientLoginInfo.DataAppRoot = AppRoot;
            ClientLoginInfo.NetworkStartPath = NetworkStart;
            ClientLoginInfo.LocalStartPath = ClientLoginInfo.LocalStartPath;
            
            string ISSCLocal = DataSetCoder.GetProperty(StrSet, 0, "name", "ISSCLocal", "value").ToString();
            string ISLocalDll = DataSetCoder.GetProperty(StrSet, 0, "name", "ISLocalDll", "value").ToString();
            string ISLocalCache = DataSetCoder.GetProperty(StrSet, 0, "name", "ISLocalCache", "value").ToString();
            string ISLocalService = DataSetCoder.GetProperty(StrSet, 0, "name", "ISLocalService", "value").ToString();
            // bool.Parse accepts only "True" or "False" in any case, with surrounding spaces
            // allowed. Any other text, including an empty entry, throws FormatException, and the
            // flag being parsed and those after it keep their earlier values, with ISSCLocal still
            // true from the start of the method.
            ClientLoginInfo.ISSCLocal = bool.Parse(ISSCLocal);
            ClientLoginInfo.ISLocalDll = bool.Parse(ISLocalDll);
            ClientLoginInfo.ISLocalCache = bool.Parse(ISLocalCache);
            ClientLoginInfo.ISLocalService = bool.Parse(ISLocalService);
        }

        public static string SetHttpUrl(string AppKey)
        {
            // Reads only HttpRoot and returns it without storing it in ClientLoginInfo; file or
            // lookup failures are not caught.
            DataSet StrSet = DataSetCoder.DecryAndDecompreeDataSetFromFile(ClientLoginInfo.LocalStartPath+"\\cfg\\MainConfig\\" + AppKey + "\\MainConfig.cfg");

            string NetworkStart = DataSetCoder.GetProperty(StrSet, 0, "name", "HttpRoot", "value").ToString();


            return NetworkStart;
        }

        /// <summary>
        /// 通过预读配置信息获得预设的应用程序各项信息：显示窗体类型
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static string GetAppClass(string AppKey)
        {
            string returnValue = "";
            try
            {
                // The text of StartView.cfg is returned without any trimming here; "" on failure.
                returnValue = FileIO.ReadFileToString(ClientLoginInfo.LocalStartPath+"\\cfg\\AppName\\" + AppKey + "\\StartView.cfg", "utf-8");
            }
            catch
            {
            }
            return returnValue;
        }

        /// <summary>
        /// 在指定路径下获取指定文件的图标
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static Icon GetAppIcon(string AppKey)
        {
            Icon icon = null;
            try
            {
                string icoFile = ClientLoginInfo.LocalStartPath+"\\cfg\\AppPicture\\" + AppKey + "\\FormIco.ico";
                // ExtractAssociatedIcon takes the icon the shell shows for that path; a missing
                // file throws, and the result is then null.
                icon = System.Drawing.Icon.ExtractAssociatedIcon(icoFile);
            }
            catch
            {
            }
            return icon;
        }
        /// <summary>
        /// 在指定路径下写入指定文件的图标
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="Ico"></param>
        public static void SetAppIcon(string AppKey, Icon Ico)
        {
            try
            {
                string icoFile = ClientLoginInfo.LocalStartPath+"\\cfg\\AppPicture\\" + AppKey + "\\FormIco.ico";
                // The icon is serialized to memory first so that FileIO.WriteFile receives a byte
                // array; a null Ico throws, nothing is written, and the error is swallowed.
                MemoryStream mr = new MemoryStream();
                Ico.Save(mr);
                byte[] icodata = mr.ToArray();
                mr.Close();
                FileIO.WriteFile(icodata, icoFile);
            }
            catch
            {
            }
        }


        /// <summary>
        /// 在指定路径下获取指定文件对应的标题图片
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static Image GetAppTitleImage(string AppKey)
        {
            Image image = null;
            try
            {
                // Loads FormIco.ico, the same file GetAppIcon and SetAppIcon use, as an Image; as
                // with GetMainBannerImage, the file stays open until the image is disposed.
                string icoFile = ClientLoginInfo.LocalStartPath+"\\cfg\\AppPicture\\" + AppKey + "\\FormIco.ico";
                image = Image.FromFile(icoFile);
            }
            catch
            {
            }
            return image;
        }


        public static Icon GetDefaultIcon()
        {
            try
            {
                string LocDefaultIco = ClientLoginInfo.LocalStartPath+"\\cfg\\DefaultIcon\\DefaultIcon.ico";
                // Returns null when the default icon file is absent or cannot be loaded.
                if (File.Exists(LocDefaultIco))
                {
                    return new Icon(LocDefaultIco);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        public static void SetDefaultIcon(Icon Ico)
        {
            try
            {
                string LocDefaultIco = ClientLoginInfo.LocalStartPath + "\\cfg\\DefaultIcon\\DefaultIcon.ico";
                 // Same serialization as SetAppIcon, but it writes the shared DefaultIcon.ico that
                 // GetDefaultIcon reads.
                 MemoryStream mr = new MemoryStream();
                Ico.Save(mr);
                byte[] icodata = mr.ToArray();
                mr.Close();
                FileIO.WriteFile(icodata, LocDefaultIco);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取当前AppKey下的服务器口令，通过读取配置文件
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static string GetRemotePassWord(string AppKey)
        {
            try
            {
                string RemotePassFile = ClientLoginInfo.LocalStartPath+"\\cfg\\RemotePass\\" + AppKey + "\\RemotePass.pss";
                // The .pss file holds encrypted bytes, which are decrypted with a fixed key
                // literal; that key must match whatever wrote the file.
                byte[] Ret = FileIO.ReadFileToBytes(RemotePassFile);
                byte[] DecRet = Encrypt.DecryptBytes(Ret, "REMOTE_PASS_KEY_PLACEHOLDER");
                string Return = System.Text.Encoding.UTF8.GetString(DecRet);
                // Strips trailing NUL characters left after the decoded text so they do not become
                // part of the password; any failure in these steps returns "".
                Return = Return.TrimEnd("\0".ToCharArray());
                return Return;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取具有指定AppKey的模块列表
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static DataSet GetDefaultModules(string AppKey)
        {
            try
            {
                // Modules.xml holds a serialized DataSet, unlike the line list in Modules.cfg that
                // GetModules reads.
                string ModFilePath = ClientLoginInfo.LocalStartPath+"\\cfg\\Modules\\" + AppKey + "\\Modules.xml";
                string ModDataStr=FileIO.ReadFileToString(ModFilePath, "utf-8");
                return DataSetCoder.DeSerializeDataSetFromXml(ModDataStr);
            }
            catch
            {
                // Fallback shape is one table with string columns ID and Description and no rows,
                // so callers get a usable empty table instead of null.
                DataSet ModDataSet = new DataSet();
                DataTable ModDatatable = new DataTable();
                ModDatatable.Columns.Add(new DataColumn("ID", typeof(string)));
                ModDatatable.Columns.Add(new DataColumn("Description", typeof(string)));

                ModDataSet.Tables.Add(ModDatatable);
                return ModDataSet;
            }
        }
        /// <summary>
        /// 写入指定AppKey的有效模块配置文件
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="ModuleSet"></param>
        public static void SetDefaultModules(string AppKey,DataSet ModuleSet)
        {
            try
            {
                // The per-key folder is created before writing; Modules.xml here is the same file
                // GetDefaultModules reads.
                string LocLog=ClientLoginInfo.LocalStartPath+"\\cfg\\Modules\\" + AppKey;
                if (!Directory.Exists(LocLog))
                {
                    Directory.CreateDirectory(LocLog);
                }
                string ModFilePath = ClientLoginInfo.LocalStartPath+"\\cfg\\Modules\\" + AppKey + "\\Modules.xml";
                // Any serialization or write failure is swallowed.
                string ModDataStr = DataSetCoder.SerializeDataSetToXml(ModuleSet);
                FileIO.WriteFile(ModDataStr, "utf-8",ModFilePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取具有指定登录账户历史记录
        /// </summary>
        /// <returns></returns>
        public static DataSet GetUserNames()
        {
            try
            {
                string LocUserDir = ClientLoginInfo.LocalStartPath+"\\cfg\\users";
                if (!Directory.Exists(LocUserDir))
                {
                    Directory.CreateDirectory(LocUserDir);
                }
                string UserFilePath = LocUserDir+"\\users.xml";
                string ModDataStr=FileIO.ReadFileToString(UserFilePath, "utf-8");
                // Login names are stored as a serialized DataSet in users.xml.
                return DataSetCoder.DeSerializeDataSetFromXml(ModDataStr);
            }
            catch
            {
                // Used when users.xml is missing or unreadable: one table with a NAME column and
                // no rows.
                DataSet ModDataSet = new DataSet();
                DataTable ModDatatable = new DataTable();
                ModDatatable.Columns.Add(new DataColumn("NAME", typeof(string)));

                ModDataSet.Tables.Add(ModDatatable);
                return ModDataSet;
            }
        }
        /// <summary>
        /// 保存登录账户历史记录
        /// </summary>
        /// <param name="UserSet"></param>
        public static void SetUserNames(DataSet UserSet)
        {
            try
            {
                string LocUserDir = ClientLoginInfo.LocalStartPath+"\\cfg\\users";
                if (!Directory.Exists(LocUserDir))
                {
                    Directory.CreateDirectory(LocUserDir);
                }
                string UserFilePath = LocUserDir+"\\users.xml";
                // The whole DataSet replaces users.xml, the file GetUserNames reads.
                string ModDataStr = DataSetCoder.SerializeDataSetToXml(UserSet);
                FileIO.WriteFile(ModDataStr, "utf-8",UserFilePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取应用启动之前要自动运行的操作列表
        /// </summary>
        /// <returns></returns>
        public static string[] GetAutoRuns()
        {
            try
            {
                // Creates cfg\Autos if needed; a missing Auto.ini is a normal case and gives an
                // empty array rather than an error.
                string LocDir = ClientLoginInfo.LocalStartPath+"\\cfg\\Autos";
                if (!Directory.Exists(LocDir))
                {
                    Directory.CreateDirectory(LocDir);
                }
                string ReadFile = LocDir+"\\Auto.ini";
                if (!File.Exists(ReadFile))
                {
                    return new string[0];
                }
                string ReadLines = FileIO.ReadFileToString(ReadFile, "utf-8");
                // Each CRLF-separated line of Auto.ini is one step, returned in file order.
                return Spliter.SplitString(ReadLines, "\r\n");
            }
            catch
            {
                return new string[0];
            }
        }
        #region 系统配置处理
        /// <summary>
        /// 获取系統配置數據集的結構
        /// </summary>
        /// <returns></returns>
        public static DataSet GetConfigStruct()
        {
            // The set name CONFIGS, the table name CONFIG and the columns NAME, VALUE and TIP
            // define the shape that every system option file is read into.
            DataSet ConfigSet = new DataSet("CONFIGS");
            DataTable ConfigTable = new DataTable("CONFIG");
            ConfigTable.Columns.Add(new DataColumn("NAME", typeof(string)));
            ConfigTable.Columns.Add(new DataColumn("VALUE", typeof(string)));
            ConfigTable.Columns.Add(new DataColumn("TIP", typeof(string)));
            ConfigSet.Tables.Add(ConfigTable);
            return ConfigSet;
        }
        /// <summary>
        /// 按照AppKey从路径中读取系統配置數據集
        /// </summary>
        /// <returns></returns>
        public static DataSet GetSysConfigDataSet(string AppKey)
        {
            // Starting from the empty structure gives deserialization a fixed schema, and it is
            // also the result when no file exists yet.
            DataSet ConfigSet = GetConfigStruct();
            // The file has the same name as the main config but sits under cfg\SYSConfig, so the
            // two stores are separate files.
            string FilePath = ClientLoginInfo.LocalStartPath + "\\cfg\\SYSConfig\\" + AppKey + "\\MainConfig.cfg";
            string dir = Path.GetDirectoryName(FilePath);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            if (!File.Exists(FilePath))
            {
                return ConfigSet;
            }
            // Nothing here is caught: a decryption or deserialization failure reaches the caller,
            // and GetSysConfigValue and SetSysConfigValue turn it into an empty or skipped result.
            byte[] EncodeRet = FileIO.ReadFileToBytes(FilePath);
            // The key literal and UTF-8 must match WriteSysConfigDataSet, which does the reverse
            // steps; changing either one makes existing files unreadable.
            byte[] DecodeRet = Encrypt.DecryptBytes(EncodeRet, "SYS_CONFIG_KEY_PLACEHOLDER");
            string returnstr = Encoding.UTF8.GetString(DecodeRet);

            // Rows are loaded into ConfigSet in place.
            DataSetCoder.DeSerialize(ConfigSet, returnstr);
            return ConfigSet;
        }
        /// <summary>
        /// 按照AppKey写入到指定位置中
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static void WriteSysConfigDataSet(string AppKey,DataSet dsValue)
        {
            string FilePath = ClientLoginInfo.LocalStartPath + "\\cfg\\SYSConfig\\" + AppKey + "\\MainConfig.cfg";
            string dir = Path.GetDirectoryName(FilePath);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // Reverses GetSysConfigDataSet: serialize, encode as UTF-8, encrypt with the same key
            // and overwrite the whole file; exceptions propagate.
            string StrRet = DataSetCoder.Serialize(dsValue);
            byte[] ByteRet = Encoding.UTF8.GetBytes(StrRet);

            byte[] ByteRen = Encrypt.EncryptBytes(ByteRet, "SYS_CONFIG_KEY_PLACEHOLDER");
            FileIO.WriteFile(ByteRen,  FilePath);
        }
        /// <summary>
        /// 按照AppKey获取系统配置中的值
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="ValueKey"></param>
        /// <returns></returns>
        public static string GetSysConfigValue(string AppKey, string ValueKey)
        {
            string returnValue = "";
            try
            {
                // Reads and decrypts the file again on every call.
                DataSet ConfigSet = GetSysConfigDataSet(AppKey);
                object ret = DataSetCoder.GetProperty(ConfigSet, 0, "name", ValueKey, "value");
                // A null lookup result gives "", as does any read failure.
                if (ret != null)
                {
                    returnValue = ret.ToString();
                }
            }
            catch
            {
            }
            return returnValue;
        }
        /// <summary>
        /// 按照AppKey获取系统配置中的值
        /// </summary>
        /// <param name="AppKey"></param>
        /// <returns></returns>
        public static Dictionary<string,string> GetSysConfigValue(string AppKey)
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();
            try
            {
                DataSet ConfigSet = GetSysConfigDataSet(AppKey);
                if (ConfigSet == null)
                {
                    return returnValue;
                }
                for (int i = 0; i < ConfigSet.Tables[0].Rows.Count; i++)
                {
                    // NAME and VALUE are the columns laid out by GetConfigStruct.
                    string key = ConfigSet.Tables[0].Rows[i]["NAME"].ToString();
                    string val = ConfigSet.Tables[0].Rows[i]["VALUE"].ToString();
                    // With duplicate names the first row wins. For example, rows (REGCODE,"a") and
                    // (REGCODE,"b") give REGCODE="a".
                    if (!returnValue.ContainsKey(key))
                    {
                        returnValue.Add(key, val);
                    }
                }
            }
            catch
            {
            }
            return returnValue;
        }

        /// <summary>
        /// 按照AppKey设置系统配置中的值
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="ValueKey"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static void SetSysConfigValue(string AppKey, string ValueKey, string Value)
        {
            try
            {
                // Read-modify-write of the whole store: load the file, set one entry, and write
                // all rows back. Any failure is swallowed, and a failed read means nothing is
                // written.
                DataSet ConfigSet = GetSysConfigDataSet(AppKey);
                string ret = (string)DataSetCoder.SetProperty(ref ConfigSet, 0, "name", ValueKey, "value", Value);
                WriteSysConfigDataSet(AppKey, ConfigSet);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 按照AppKey设置系统配置中的值
        /// </summary>
        /// <param name="AppKey"></param>
        /// <param name="KeyValues"></param>
        /// <returns></returns>
        public static void SetSysConfigValue(string AppKey, Dictionary<string, string> KeyValues)
        {
            try
            {
                // One read and one write cover all pairs, so updating several keys rewrites the
                // file once instead of once per key.
                DataSet ConfigSet = GetSysConfigDataSet(AppKey);
                string[] Keys=new string[KeyValues.Count];
                KeyValues.Keys.CopyTo(Keys, 0);
                for (int i = 0; i < Keys.Length; i++)
                {
                    string ValueKey = Keys[i];
                    string Value = KeyValues[ValueKey];
                    DataSetCoder.SetProperty(ref ConfigSet, 0, "name", ValueKey, "value", Value).ToString();
                }
                // The file is written only after every pair has been applied; an exception in the
                // loop skips the write, so none of the pairs are saved.
                WriteSysConfigDataSet(AppKey, ConfigSet);
            }
            catch
            {
            }
        }

        #endregion
        #region 备份数据库
        /// <summary>
        /// 获取数据库备份的表键
        /// </summary>
        /// <returns></returns>
        public static string GetBackupKey()
        {
            string ReadValue = "";
            try
            {
                // Reads cfg\BackupTables\TableFlag.txt, which all AppKeys share; "" when it cannot
                // be read.
                ReadValue = FileIO.ReadFileToString(ClientLoginInfo.LocalStartPath+"\\cfg\\BackupTables\\TableFlag.txt", "utf-8");
            }
            catch
            {
            }
            return ReadValue;

        }
        #endregion
    }
}
