/*
 * The designers' and data managers' way to the BO services: every call goes through Agent.CallService;
 * the three helpers name the LoginBO method for the common table reads and writes. LoginKind is kept
 * for the screens that expose it as a property.
 */
using System.Data;
using Cyroto.Services;

namespace SheetDesign
{
	public class CallServiceWrap
	{
		/// <summary>
		/// 服务调用方式
		/// </summary>
		public enum Kind
		{
		}

		private Kind _LoginKind;

		public Kind LoginKind
		{
			get { return _LoginKind; }
			set { _LoginKind = value; }
		}

		public object CallService(string AssemblyName, string MethodName, params object[] Parameters)
		{
			return Agent.CallService(AssemblyName, MethodName, Parameters);
		}

		public DataTable GetDataTable(string sql)
		{
			return (DataTable)CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
		}

		public DataTable GetTableStruct(string TableName)
		{
			return (DataTable)CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", TableName);
		}

		public int Update(DataTable dt)
		{
			return (int)CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
		}
	}
}
