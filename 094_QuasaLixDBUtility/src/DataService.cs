/*
 * Reads nine database settings from appSettings into static fields. Each instance passes them to a
 * new `Cyroto.Data.DataBase.DataService`, parsing the two flag settings as booleans, and exposes
 * that object through `DataServer`.
 */
using System.Configuration;

namespace QuasaLix.DBUtility
{
	public class DataService
	{
		public DataService()
		{
			// `bool.Parse` accepts only "true" or "false", in any case. A missing ISIntegrated or
			// ISAttach key throws `ArgumentNullException`, and any other text throws
			// `FormatException`.
			yd = new Cyroto.Data.DataBase.DataService(DataAdapterType,DataBaseType,bool.Parse(DataISIntegrated),DataSource,DataInstance,DataUserName,DataPassword,bool.Parse(DataISAttach),DataAppRoot);
		}
      
		#region="数据库链接字符串定义"
		private Cyroto.Data.DataBase.DataService yd;
		/// <summary>
		/// Returns the object built in the constructor, which is never reassigned.
		/// </summary>
		public Cyroto.Data.DataBase.DataService DataServer
		{
			get { return yd; }
		}
      
		/// <summary>
		/// These static initializers run once, before the class is first used, so later config
		/// edits take effect only after a restart. A missing key reads as null.
		/// </summary>
		private static readonly string DataAdapterType = System.Configuration.ConfigurationManager.AppSettings["DataAdapterType"];
		private static readonly string DataBaseType = System.Configuration.ConfigurationManager.AppSettings["DataBaseType"];
		private static readonly string DataISIntegrated = System.Configuration.ConfigurationManager.AppSettings["ISIntegrated"];
		private static readonly string DataSource = System.Configuration.ConfigurationManager.AppSettings["DataSource"];
		private static readonly string DataInstance = System.Configuration.ConfigurationManager.AppSettings["Instance"];
		private static readonly string DataUserName = System.Configuration.ConfigurationManager.AppSettings["UserName"];
		private static readonly string DataPassword = System.Configuration.ConfigurationManager.AppSettings["Password"];
		private static readonly string DataISAttach = System.Configuration.ConfigurationManager.AppSettings["ISAttach"];
		private static readonly string DataAppRoot = System.Configuration.ConfigurationManager.AppSettings["AppRoot"];
		#endregion
	}
}
