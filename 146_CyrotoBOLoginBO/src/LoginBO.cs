/*
 * The login service of the server: checks a user's name and password against SYS_USERS, hands
 * out the login context, the client cache tables and the registration of a business screen, keeps
 * the local site and takes uploaded rows, and (through BOBase) runs the queries, commands and
 * updates the client sends by name through Agent.CallService("Cyroto.BO.LoginBO.dll", ...).
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Cyroto.Common.ContextCache;
using Cyroto.Data.DataBase;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.BO
{
    public partial class LoginBO : BOBase
    {
        public LoginBO()
            : base()
        {
        }

        /// <summary>
        /// 客户端缓存的表，顺序即缓存文件 T_0000_... 的序号
        /// </summary>
        private static readonly string[] CacheTables = {
            "SYS_TABLES", "SYS_COLUMNS", "SYS_COLTYPES", "SYS_COLREFS", "SYS_COLEDITORS", "SYS_COLDFT", "SYS_CODECOL", "SYS_CELLMETHOD",
            "SYS_CELLSYSMTHD", "SYS_SQLMETHOD", "SYS_DICTIONARY", "SYS_TBLRELAION", "SYS_COLAUTH", "SYS_TBLVIEW", "SYS_TBLFML", "SYS_VERIFY",
            "SYS_TREETYPE", "SYS_TREES", "SYS_TREEITEMS", "SYS_USERSITE", "SYS_ROWAUTH", "SYS_TABLELEAN", "SYS_FORMULARS", "SYS_PUBLICBIZ",
            "SYS_MTHDPARATYPE", "SYS_RESOURCES", "SYS_EXCEPTION", "SYS_ASSEMBLYAUTH", "SYS_TREEAUTH", "SYS_ACTIONAUTH", "SYS_BIZCONFLICT", "SYS_SOLTYPECLASS",
            "BIZ_DEP_BASEINFO", "BIZ_DEP_POSITION", "SYS_ROLES", "SYS_USERS", "SYS_ROLETYPE", "BIZ_PSN_BASEINFO", "BIZ_NRM_FIELDSDETAIL" };

        /// <summary>
        /// 登录：验证用户和密码，成功后记入服务端上下文
        /// </summary>
        public bool Login(string UserName, string Password)
        {
            // Only a successful check writes the name, the password and HaveLogin into the shared
            // ServerLoginInfo context. A failed check or an exception leaves the context as it was
            // and returns false.
            try
            {
                if (!CheckUser(UserName, Password))
                {
                    Log.LogEvents("用户\"" + UserName + "\"登录失败");
                    return false;
                }
                AppContext ctx = ServerLoginInfos.ServerLoginInfo;
                ctx.UserName = UserName;
                ctx.Password = Password;
                ctx.HaveLogin = true;
                Log.LogEvents("用户\"" + UserName + "\"登录成功");
                return true;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "用户\"" + UserName + "\"登录失败，发生异常", ex);
                return false;
            }
        }
        /// <summary>
        /// 检查用户编号和密码；密码以 UTF-8 的 SHA1 值的 Base64 存放
        /// </summary>
        public bool CheckUser(string UserName, string Password)
        {
            // A null password is hashed as the empty string. The Base64 of the 20-byte SHA1 digest
            // is 28 characters, and any SYS_USERS row whose USERNAME and PASSWORD both equal the
            // given values passes.
            byte[] RgbData = Encoding.UTF8.GetBytes(Password ?? "");
            System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            string Hash = Convert.ToBase64String(sha1.ComputeHash(RgbData));
            DataSet ds = DataServer.GetDataSet("select * from SYS_USERS", new string[] { "USERNAME", "PASSWORD" }, new string[] { "=", "=" }, new object[] { UserName, Hash });
            return ds.Tables[0].Rows.Count > 0;
        }
        /// <summary>
        /// 服务端当前时间，客户端用来探测服务是否可用
        /// </summary>
        public DateTime GetEcho()
        {
            // This is the server's local time, not UTC.
            return DateTime.Now;
        }
        /// <summary>
        /// 服务端登录上下文的 XML
        /// </summary>
        public string GetAppContext()
        {
            StringWriter sw = new StringWriter();
            // XmlSerializer writes the public members of the current context. A StringWriter's
            // encoding is UTF-16, so the XML declaration says utf-16.
            new System.Xml.Serialization.XmlSerializer(typeof(AppContext)).Serialize(sw, ServerLoginInfos.ServerLoginInfo);
            return sw.ToString();
        }
        /// <summary>
        /// 客户端缓存数据：各缓存表的全部行
        /// </summary>
        public DataSet GetClientCacheData()
        {
            // Statement i reads CacheTables[i], so table positions in the DataSet follow that
            // array. Inserting a table anywhere but at the end shifts every later position.
            string[] sqls = new string[CacheTables.Length];
            for (int i = 0; i < sqls.Length; i++)
            {
                sqls[i] = "select * from " + CacheTables[i];
            }
            return GetDataSet(sqls);
        }
        /// <summary>
        /// 业务信息：程序集、业务参数、业务本身三个表
        /// </summary>
        public DataSet GetBizInfo(string BizID)
        {
            try
            {
                // The three tables come in a fixed order: assembly, parameters, business. An
                // unknown BizID gives three empty tables; null means an exception was logged.
                DataService ds = DataServer;
                object[] p = new object[] { BizID };
                DataSet set = new DataSet();
                set.Tables.Add(ds.GetDataTable("select * from SYS_ASSEMBLY where ID = (select ASSEMBLYID from SYS_BIZ where ID = @p0)", p));
                set.Tables.Add(ds.GetDataTable("select * from SYS_BIZPARAMETER where BIZID = @p0", p));
                set.Tables.Add(ds.GetDataTable("select * from SYS_BIZ where ID = @p0", p));
                return set;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "GetBizInfo", ex);
                return null;
            }
        }
        /// <summary>
        /// 执行一组（建表、插入等）语句
        /// </summary>
        public int[] ExcuSqlStruct(string[] sqls)
        {
            return ExcuteCommands(sqls);
        }
        /// <summary>
        /// 执行薪资发放的插入、更新语句，成功返回 1
        /// </summary>
        public int PayOutStruct(string sql)
        {
            return ExcuteCommand(sql);
        }
        /// <summary>
        /// 设置本站点（SYS_USERSITE 中 SCSV 为 0 的一行）：以 SiteID 为 ID 和 SCST 重写
        /// </summary>
        public int RefreshUserSite(string SiteID, string SiteName)
        {
            try
            {
                DataService ds = DataServer;
                // The local site row is replaced by a delete followed by an insert, with SiteID
                // stored as both ID and SCST (@p0 is used twice). If the insert throws, the old
                // row is already gone and -1 is returned.
                ds.ExcuteCommand("delete from SYS_USERSITE where SCSV = 0");
                ds.ExcuteCommand("insert into SYS_USERSITE (ID, SITENAME, SCTS, SCDF, SCST, SCWT, SCER, SCDL, SCCT, SCSV) values (@p0, @p1, @p2, 0, @p0, 0, 0, 0, 0, 0)",
                    new object[] { SiteID, SiteName, DateTime.Now });
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "RefreshUserSite", ex);
                return -1;
            }
        }
        /// <summary>
        /// 数据上传：执行删除语句 DelSql，再把 Data 的行作为新行写入查询 AddSql 所取的表（按列名），记录说明；
        /// 传来的行在服务端是外来站点的（SCSV 为 1，DelSql 按此删去上次传来的行）
        /// </summary>
        public int ServiceDataUpdate(string DelSql, string AddSql, DataTable Data, string Description)
        {
            try
            {
                DataService ds = DataServer;
                // DelSql runs first, and AddSql is read only to get the target table's columns.
                // Each row of Data is added as a new row, matched by column name; target columns
                // missing from Data keep their defaults. If a later step throws, DelSql has
                // already run and -1 is returned.
                ds.ExcuteCommand(DelSql);
                DataTable dt = ds.GetDataTable(AddSql);
                foreach (DataRow row in Data.Rows)
                {
                    DataRow r = dt.NewRow();
                    foreach (DataColumn c in dt.Columns)
                    {
                        if (Data.Columns.Contains(c.ColumnName))
                        {
                            r[c] = row[c.ColumnName];
                        }
                    }
                    if (dt.Columns.Contains("SCSV"))
                    {
                        // SCSV is forced to 1 when the target has that column, whatever the
                        // uploaded row carried.
                        r["SCSV"] = 1;
                    }
                    dt.Rows.Add(r);
                }
                ds.Update(dt);
                Log.LogEvents(Description);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "ServiceDataUpdate:" + DelSql, ex);
                return -1;
            }
        }
        /// <summary>
        /// 保存功能节点的流程图：Flows（SYS_SUBFLOW 的结构）的各行按次序替换该节点（GLB_UISYSMAINFLOW 的
        /// CODE）流程在 GLB_UISYSFLOW 中原有的行，启动页和设计器都从那里读流程
        /// </summary>
        public int SaveFlow(string MainTreeCode, DataTable Flows)
        {
            try
            {
                DataService ds = DataServer;
                // The flow is found through the node's PROCESSID. All its old rows are deleted,
                // and the new rows get DISPORDER 1, 2, … in the order of Flows while keeping their
                // own IDs.
                object process = ds.ExcuteScalar("select PROCESSID from GLB_UISYSMAINFLOW where CODE = @p0", new object[] { MainTreeCode });
                ds.ExcuteCommand("delete from GLB_UISYSFLOW where PROCESSID = @p0", new object[] { process });
                for (int i = 0; i < Flows.Rows.Count; i++)
                {
                    DataRow row = Flows.Rows[i];
                    ds.ExcuteCommand("insert into GLB_UISYSFLOW (ID, PROCESSID, DISPORDER, BIZID, PICTURE, XMLDOC) values (@p0, @p1, @p2, @p3, @p4, @p5)",
                        new object[] { row["ID"], process, i + 1, row["BIZID"], row["PICTURE"], row["XMLDOC"] });
                }
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SaveFlow", ex);
                return -1;
            }
        }
        /// <summary>
        /// 删除指标列：删去表中的列及其在 SYS_COLUMNS、SYS_COLREFS 中的登记
        /// </summary>
        public int DeleteSystem(string TableName, string ColName)
        {
            // The names go raw into brackets in the drop statement and, with ' doubled, into
            // quoted literals in the two registry deletes. The column is dropped first, and a null
            // from ExcuteCommands gives -1.
            string t = TableName.Replace("'", "''");
            string c = ColName.Replace("'", "''");
            return ExcuteCommands(new string[] { "alter table [" + TableName + "] drop column [" + ColName + "]",
                "delete from SYS_COLUMNS where TABLENAME = '" + t + "' and COLNAME = '" + c + "'",
                "delete from SYS_COLREFS where TABLENAME = '" + t + "' and COLNAME = '" + c + "'" }) == null ? -1 : 1;
        }
        /// <summary>
        /// 取表的全部数据
        /// </summary>
        public DataTable GetNumData(string TableName)
        {
            return GetDataTable("select * from " + TableName);
        }
        /// <summary>
        /// 异常类型的提示信息
        /// </summary>
        public string GetMessage(string TypeCode)
        {
            DataTable dt = DataServer.GetDataTable("select MESSAGE from SYS_EXCEPTION where CODE = @p0", new object[] { TypeCode });
            // An unknown code gives an empty string rather than null.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
        /// <summary>
        /// 记录业务异常
        /// </summary>
        public int LogBizException(string TypeCode, string Message)
        {
            Log.LogEvents(TypeCode + " " + Message);
            // Always returns 1 after writing the event log entry.
            return 1;
        }
        /// <summary>
        /// 下载服务端程序目录下的更新文件
        /// </summary>
        public byte[] DownLoadUpdateAppFile(string FileName)
        {
            // Reads the whole file into memory. A missing file throws to the caller.
            return File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName));
        }
        /// <summary>
        /// 服务端程序目录下的文件清单（供客户端比较更新）
        /// </summary>
        public DataTable MEC11CC7_BECC_4902_BB69_859519EB6B01()
        {
            // Only the server-side S_ columns are filled here. The C_ columns start empty or false
            // for the client to fill when it compares its own copies.
            DataTable dt = new DataTable("FILES");
            dt.Columns.Add("S_FILENAME", typeof(string));
            dt.Columns.Add("S_VERSION", typeof(string));
            dt.Columns.Add("S_MODITIME", typeof(DateTime));
            dt.Columns.Add("S_LENGTH", typeof(long));
            dt.Columns.Add("C_VERSION", typeof(string));
            dt.Columns.Add("C_MODITIME", typeof(DateTime));
            dt.Columns.Add("C_LENGTH", typeof(string));
            dt.Columns.Add("C_NEEDDOWNLOAD", typeof(bool));
            dt.Columns.Add("C_DOWNLOADED", typeof(bool));
            // Only files directly in the program directory are listed, not subfolders. A file
            // without version information gets an empty version.
            foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                FileInfo info = new FileInfo(f);
                dt.Rows.Add(info.Name, System.Diagnostics.FileVersionInfo.GetVersionInfo(f).FileVersion ?? "", info.LastWriteTime, info.Length, "", DBNull.Value, "", false, false);
            }
            return dt;
        }
        /// <summary>
        /// 读取服务端程序目录下文件的一段，读到末尾时返回空数组
        /// </summary>
        public byte[] MEC11CC7_BECC_4902_BB69_859519EB6B03(string FileName, long Offset, int Length)
        {
            using (FileStream fs = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName)))
            {
                fs.Position = Offset;
                // The read size is clamped to what remains after Offset and never goes below 0.
                // For example, a 1000-byte file read at Offset 900 with Length 256 gives 100
                // bytes; an Offset at or past the end, or a negative Length, gives an empty array.
                byte[] b = new byte[Math.Max(0, Math.Min(Length, fs.Length - Offset))];
                fs.Read(b, 0, b.Length);
                return b;
            }
        }
    }
}
