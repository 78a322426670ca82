/*
 * Describes one generated product: its database connection, its generation details, the modules it
 * includes and a Selected flag. PruductInfo owns one ConnectionInfo, one PruductGenerateInfo and a
 * list of ModuleInfo, all created empty with the object. GetValue turns a display label into
 * matching text by reading through those parts. ConnectionInfo and PruductGenerateInfo are plain
 * property holders with no checks, and ModuleInfo prints as its name.
 */
using System;
using System.Collections.Generic;

namespace Cyroto.Common.ContextCache
{
    public class PruductInfo
    {
        /// <summary>
        /// All three parts are created eagerly, so a new PruductInfo never has null parts. A part
        /// becomes null only if a caller assigns null through its setter, after which GetValue
        /// throws NullReferenceException for every label that reads that part.
        /// </summary>
        private ConnectionInfo ConnInfo=new ConnectionInfo() ;
        private PruductGenerateInfo GenerateInfo = new PruductGenerateInfo();
        private List<ModuleInfo> moduleList = new List<ModuleInfo>();
        public ConnectionInfo ConnectionInfo
        {
            get { return ConnInfo; }
            set { ConnInfo = value; }
        }

        public PruductGenerateInfo PruductGenerateInfo
        {
            get { return GenerateInfo; }
            set { GenerateInfo = value; }
        }

        /// <summary>
        /// Selected starts false and nothing in this file reads it.
        /// </summary>
        private bool _Selected;
        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; }
        }

        public List<ModuleInfo> ModuleList
        {
            get { return moduleList; }
            set { moduleList = value; }
        }

        /// <summary>
        /// Finds the text for one label by exact, case-sensitive string match and returns it
        /// through the out parameter rather than a return value.
        /// </summary>
        public void GetValue(string Key, out string Result)
        {
            // Result is set before the switch so that an unknown label, or a null Key, which
            // matches no case, leaves Result as the empty string.
            Result = string.Empty;
            switch (Key)
            {
                case "集成windows安全":
                    // The four boolean settings map to one of two fixed strings, the first for
                    // true and the second for false. There is no third value for unset, because a
                    // fresh ConnectionInfo holds false.
                    Result = this.ConnectionInfo.IsWindowsTrust ? "是" : "否";
                    break;
                case "附加文件":
                    Result = this.ConnectionInfo.IsAttachFile ? "是" : "否";
                    break;
                case "使用本地缓存":
                    Result = this.ConnectionInfo.IsLocalCache ? "是" : "否";
                    break;
                case "本地服务":
                    Result = this.ConnectionInfo.IsLocalService ? "是" : "否";
                    break;
                case "创建日期":
                    // DateTime.ToString uses the current culture, so the same date renders
                    // differently under different regional settings; an unset date shows
                    // DateTime.MinValue.
                    Result = this.PruductGenerateInfo.CreateDate.ToString();
                    break;
                case "产品名称":
                    // String settings are copied as they are and have no initializer, so on a
                    // fresh object Result becomes null, not empty, for these labels.
                    Result = this.PruductGenerateInfo.PruductName;
                    break;
                case "创建者":
                    Result = this.PruductGenerateInfo.PruductCreator;
                    break;
                case "数据实例":
                    Result = this.ConnectionInfo.DataInstance;
                    break;
                case "数据源":
                    Result = this.ConnectionInfo.DataSource;
                    break;
                case "网络地址":
                    Result = this.ConnectionInfo.WebpageAddress;
                    break;
                case "数据路径":
                    Result = this.ConnectionInfo.DataPath;
                    break;
                case "适配器":
                    // Adapter and DatabaseType are integers, so their text is the plain number;
                    // for example, a fresh Adapter gives 0.
                    Result = this.ConnectionInfo.Adapter.ToString();
                    break;
                case "数据库类型":
                    Result = this.ConnectionInfo.DatabaseType.ToString();
                    break;
            }
        }
    }


    public class ConnectionInfo
    {
        /// <summary>
        /// Only _Adapter has an explicit initializer, set to 0; the other fields keep their type
        /// defaults, which are null for strings and false for flags.
        /// </summary>
        private int _Adapter = 0;
        private int _DatabaseType;
        private string _DataSource;
        private string _DataInstance;
        private string _UserName;
        private string _Password;
        private string _WebpageAddress;
        private string _DataPath;
        private bool _IsWindowsTrust;
        private bool _IsAttachFile;
        private bool _IsLocalCache;
        /// <summary>
        /// IsCsVersion, IsLocalAssembly, UserName and Password have no label in GetValue, so they
        /// are never exposed through it.
        /// </summary>
        private bool _IsCsVersion;
        private bool _IsLocalAssembly;
        private bool _IsLocalService;


        public int Adapter
        {
            get { return _Adapter; }
            set { _Adapter = value; }
        }

        public int DatabaseType
        {
            get { return _DatabaseType; }
            set { _DatabaseType = value; }
        }

        public string DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        public string DataInstance
        {
            get { return _DataInstance; }
            set { _DataInstance = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public string WebpageAddress
        {
            get { return _WebpageAddress; }
            set { _WebpageAddress = value; }
        }

        public string DataPath
        {
            get { return _DataPath; }
            set { _DataPath = value; }
        }

        public bool IsWindowsTrust
        {
            get { return _IsWindowsTrust; }
            set { _IsWindowsTrust = value; }
        }

        public bool IsAttachFile
        {
            get { return _IsAttachFile; }
            set { _IsAttachFile = value; }
        }

        public bool IsLocalCache
        {
            get { return _IsLocalCache; }
            set { _IsLocalCache = value; }
        }

        public bool IsCsVersion
        {
            get { return _IsCsVersion; }
            set { _IsCsVersion = value; }
        }

        public bool IsLocalAssembly
        {
            get { return _IsLocalAssembly; }
            set { _IsLocalAssembly = value; }
        }

        public bool IsLocalService
        {
            get { return _IsLocalService; }
            set { _IsLocalService = value; }
        }
    }

    public class PruductGenerateInfo
    {
        private string _PruductName;
        private string _PruductCreator;
        /// <summary>
        /// _CreateDate has no initializer, so a product whose generation details were never filled
        /// in reports DateTime.MinValue as its creation date.
        /// </summary>
        private DateTime _CreateDate;

        public string PruductName
        {
            get { return _PruductName; }
            set { _PruductName = value; }
        }

        public string PruductCreator
        {
            get { return _PruductCreator; }
            set { _PruductCreator = value; }
        }

        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
    }

    public class ModuleInfo
    {
        private string m_ModuleName;
        private string m_ModuleKey;

        public string ModuleName
        {
            get { return m_ModuleName; }
            set { m_ModuleName = value; }
        }

        public string ModuleKey
        {
            get { return m_ModuleKey; }
            set { m_ModuleKey = value; }
        }

        /// <summary>
        /// Returning the name makes a WinForms list or combo box that holds ModuleInfo items show
        /// the module name. It returns null while ModuleName is unset.
        /// </summary>
        public override string ToString()
        {
            return ModuleName;
        }
    }
}
