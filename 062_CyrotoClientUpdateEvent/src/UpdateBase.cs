/*
 * Clears the read-only flag on every file under the application's startup folder, depth-first,
 * when Start runs. The other properties only hold caller-set values.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Cyroto.Client.UpdateEvent
{
	public class UpdateBase : Cyroto.Interfaces.IAutoRun
	{		
		private DataSet _MarkSet;
		public UpdateBase()
		{
		}
		private string _AssemblyPath = "";
		public string AssemblyPath
		{
			get{return _AssemblyPath;}
			set{_AssemblyPath = value;}
		}
		public DataSet MarkSet
		{
			get{ return _MarkSet;}
			set{ _MarkSet = value;}
		}
		public virtual void Start()
		{
			string StartPath = System.Windows.Forms.Application.StartupPath;
			this.SetFilesUnReadOnly(StartPath);
		}

		//取消该目录及其子目录下所有文件的只读属性
		private void SetFilesUnReadOnly(string TopPath)
		{
			// Files are handled before subfolders. An unreadable folder throws, which stops the
			// whole walk.
			string[] path = Directory.GetFiles(TopPath);
			for(int i=0;i<path.Length;i++)
			{
				FileInfo fi = new FileInfo(path[i]);
				// This skips files deleted since they were listed, because setting IsReadOnly on a
				// missing file throws.
				if(File.Exists(path[i]))
				{
					fi.IsReadOnly =false; 
				}
			}
			string[] dirs = Directory.GetDirectories(TopPath);
			for(int i=0;i<dirs.Length;i++)
			{
				this.SetFilesUnReadOnly(dirs[i]);
			}
		}
		private string _GUID = ""; 
		public string GUID
		{
			get{return this._GUID;}
			set{this._GUID=value;}
		}

	}
}
