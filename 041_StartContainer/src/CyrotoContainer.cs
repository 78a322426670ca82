/*
 * Checks a remote service for a table of program files and compares each row with the local copy
 * by version and write time. It then downloads the outdated or missing files in chunks, unpacks
 * them, and hosts a control loaded by reflection. On Load, CyrotoContainer sets the shared login
 * context and then runs GetNew. GetNew calls CheckUpdate on a CyrotoDownloader, which calls
 * GetAssList and then CompareFiles to fill and flag FileTable. When rows are flagged, GetNew calls
 * DownLoadFiles and then UnPackage. DownLoad reads FileTable, so CheckUpdate must run first.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;


namespace StartContainer
{
	/// <summary>
	/// Form that lists the remote files in a grid; progressBar1 counts finished files and
	/// progressBar2 tracks the current file's bytes, or the unpack progress during UnPackage.
	/// </summary>
	public class CyrotoDownloader : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dataGridView1;		
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label StatusLabel;
        /// <summary>
        /// Null until GetAssList succeeds; the S_ columns come from the server, while CompareFiles
        /// and DownLoad write the C_ columns for the local state.
        /// </summary>
        private System.Data.DataTable FileTable=null;
        private bool Compared=false;		

		private System.ComponentModel.IContainer components = null;

		public CyrotoDownloader()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Load += new EventHandler(CyrotoContainer_Load);
		}

		/// <summary>
		/// Cuts the CodeBase URI at the last occurrence of the marker and keeps the part before it,
		/// e.g. ".../app/Assembly/StartContainer.dll" gives ".../app/"; without the marker the
		/// whole CodeBase is returned.
		/// </summary>
		private string StartPath
		{
			get
			{
				string path=this.GetType().Assembly.CodeBase;

				string condition="Assembly/StartContainer.dll";
				
				int index=path.LastIndexOf(condition);
		
				if(index!=-1)
				{
					path=path.Substring(0,index);
				}
				return path;
			}
		}
		/// <summary>
		/// Directory of the assembly file with no trailing backslash, e.g.
		/// "C:\a\b\StartContainer.dll" gives "C:\a\b".
		/// </summary>
		public string LocalPath
		{
			get
			{
				string path =this.GetType().Assembly.Location;
				
				string condition="\\";

				int index =path.LastIndexOf(condition);
				if(index!=-1)
				{
					path=path.Substring(0,index);
				}
				return path;
			}
		}
		/// <summary>
		/// Write-only; it also points LocalStartPath at the common DLL directory, which
		/// CompareFiles and DownLoad use as the target folder.
		/// </summary>
		public string HttpPath
		{
			set
			{
				Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.NetworkStartPath = value;
				Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.CommonDllPath ;
			}
		}

		private void CyrotoContainer_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Returns true only when the list is non-empty and CompareFiles leaves at least one row
		/// flagged; the result of CompareFiles itself is not checked.
		/// </summary>
		public bool CheckUpdate()
		{
			try
			{
				System.Data.DataTable dt=GetAssList();
				if(dt==null)
				{
					return false;
				}
				if(dt.Rows.Count==0)
				{
					return false;
				}
				CompareFiles();
				// Rows whose C_NEEDDOWNLOAD was never set do not match this filter.
				System.Data.DataRow[] drarr=FileTable.Select("C_NEEDDOWNLOAD = true");
				if(drarr.Length==0)
				{
					return false;
				}
				return true;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString());
				return false;
			}
		}
		public System.Data.DataTable GetAssList()
		{
			try
			{
				this.StatusLabel.Text="正在检查程序信息";
				this.StatusLabel.Refresh();

                string assemblyName = "Cyroto.BO.LoginBO.dll";
                string methodName = "MEC11CC7_BECC_4902_BB69_859519EB6B01";
                object[] o2 = new object[0];
				// The cast throws if the service returns something other than a DataTable; the
				// catch below shows the error and returns null.
				System.Data.DataTable dt =(System.Data.DataTable)Cyroto.Services.Agent.CallRemoteService(assemblyName, methodName, o2);

				dataGridView1.AutoGenerateColumns =true;
				dataGridView1.DataSource =dt;
				for (int i = 0; i< dt.Columns.Count;i++)
				{
					dataGridView1.Columns[i].HeaderText= dt.Columns[i].Caption ;
				}
				
				this.FileTable = dt;
				this.StatusLabel.Text="检查万毕";
				this.StatusLabel.Refresh();
				return dt;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString());
				return null;
			}
			

           
		}
		/// <summary>
		/// Walks the rows from last to first. A row is flagged when the local file is missing, when
		/// the server version is higher at the first differing part, or when the server time is
		/// later than the local write time.
		/// </summary>
		private bool CompareFiles()
		{
			try
			{
				this.StatusLabel.Text="正在比较程序集的变化";
				this.StatusLabel.Refresh();
				if(FileTable == null)
				{
					return false;
				}

				int n=FileTable.Rows .Count;
				for(int i=n-1;i>=0;i--)
				{
					string filename=FileTable.Rows[i]["S_FILENAME"].ToString();
					string version=FileTable.Rows[i]["S_VERSION"].ToString();
					// A malformed time or length throws to the outer catch, which returns false
					// and leaves the lower-index rows unflagged.
					DateTime time=DateTime.Parse(FileTable.Rows[i]["S_MODITIME"].ToString());
					long length=long.Parse(FileTable.Rows[i]["S_LENGTH"].ToString());

					string strFile=Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath+"\\"+filename;
					if(!File.Exists(strFile))
					{
						FileTable.Rows[i]["C_NEEDDOWNLOAD"]=true;
						continue;
                    }
					bool blUpdateNeeded = false;
					#region 比较部分版本
					try
					{
						FileVersionInfo f=FileVersionInfo.GetVersionInfo(strFile);
						string va=f.FileVersion;
						FileTable.Rows[i]["C_VERSION"]=va;

						// Example: server "1.2.10" against local "1.2.9" flags at the third part.
						// Local "1.3" against server "1.2.5" stops at the second part with no
						// flag. When the local version has fewer parts, the loop stops there.
						string[] strVer=Cyroto.Common.Split.Spliter.SplitString(version,".");
						string[] strCVer=Cyroto.Common.Split.Spliter.SplitString(va,".");
						for(int j=0;j<strVer.Length;j++)
						{
							if(strCVer.Length<(j+1))break;
							int nVer=int.Parse(strVer[j]);
							int cVer=int.Parse(strCVer[j]);
							if(nVer>cVer)
							{
								blUpdateNeeded = true;
								break;
							}
							if(nVer<cVer)
							{
								break;
							}
						}
					}
					catch
					{
					}
					#endregion

					System.IO.FileInfo Info = new FileInfo(strFile);
					// Round-tripping through ToString drops fractional seconds, so the comparison
					// below works at whole-second precision.
					DateTime d=DateTime.Parse(Info.LastWriteTime.ToString());
					FileTable.Rows[i]["C_MODITIME"]=d;
					FileTable.Rows[i]["C_LENGTH"]=Info.Length.ToString();
					if(!blUpdateNeeded)
					{
						// The time test runs only if the version test did not already require an
						// update.
						if (time > d)
						{
							blUpdateNeeded = true;
						}
					}
					FileTable.Rows[i]["C_NEEDDOWNLOAD"]= blUpdateNeeded;
					if(!blUpdateNeeded)
					{
						// Up-to-date rows are marked as downloaded so the grid shows them as done.
						FileTable.Rows[i]["C_DOWNLOADED"]=true;
					}
				}
				this.StatusLabel.Text="比较完毕";
				this.StatusLabel.Refresh();
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// For each flagged row, deletes the local copy and appends chunks of at most 2048 bytes
		/// fetched by offset. It then stamps the server time and clears the flag. It returns true
		/// only if no row is still flagged at the end.
		/// </summary>
		private bool DownLoad(out string[] FileNames)
		{
			this.StatusLabel.Text="正在下载更新";
			this.StatusLabel.Refresh();
			FileNames= new string[0];
			try
			{
				if(FileTable == null)
				{
					return false;
				}
				System.Data.DataRow[] out1=FileTable.Select("C_NEEDDOWNLOAD = true");
				int n1=out1.Length;
				this.progressBar1.Maximum =n1;
				// Entries share indexes with out1; a skipped row leaves a null entry, but it also
				// stays flagged, so the method then returns false.
				FileNames= new string[out1.Length];

				for(int i=n1-1;i>=0;i--)
				{
					try
					{
						DateTime time=DateTime.Parse(out1[i]["S_MODITIME"].ToString());
						string file=out1[i]["S_FILENAME"].ToString();
						string filename=Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath+"\\"+file;
						// Rejects names that resolve outside the target folder, such as
						// "..\x.dll"; those rows stay flagged.
						if(!IsInsideFolder(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath, filename))
						{
							continue;
						}
						FileNames[i]=filename;

						if(File.Exists(filename))
						{
							try
							{
								// The existing file is removed first because the chunks are
								// appended to it.
								File.Delete(filename);
							}
							catch
							{
								continue;
							}
						}
						long length=long.Parse(out1[i]["S_LENGTH"].ToString());
						long count=0;
						int percent=0;
						this.progressBar2.Maximum=100;
						// n2 is the number of bytes per percent, e.g. a length of 500000 gives
						// 5000, so after 250000 bytes the bar shows 50.
						long n2=length/100;
						try
						{
							while (count<length)
							{
								// Arguments are the file name, the byte offset, and the maximum
								// chunk size.
								byte[] b=(byte[])Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll","MEC11CC7_BECC_4902_BB69_859519EB6B03",new object[]{file,count,2048}) ;
								if(b==null)
								{
									break;
								}
								if(b.Length==0)
								{
									break;
								}
								if(b.Length>0)
								{
									Cyroto.Common.Encoder.FileIO.AppendFile(b, filename );
								}
								count+=b.Length;
								percent=(int)(count/n2);
								if(percent>100)
								{
									percent=100;
								}
								this.progressBar2.Value=percent;
								this.progressBar2.Refresh();
							}
						}
						catch(Exception)
						{
							// A failed transfer removes the partial file and leaves the row
							// flagged for the final check.
							try { File.Delete(filename); } catch { }
							continue;
							
						}
						// Stamping the server time makes the next CompareFiles see equal times and
						// not flag the file again.
						System.IO.File.SetLastWriteTime(filename,time);
						out1[i]["C_NEEDDOWNLOAD"] =false;
						out1[i]["C_DOWNLOADED"] =true;
						this.FileTable.AcceptChanges();
						// The loop counts down, so n1-i gives the finished count, e.g. with n1=3,
						// i=2 shows 1 and i=0 shows 3.
						this.progressBar1.Value =n1-i;
						this.progressBar1.Refresh();
						dataGridView1.Refresh();
					}
					catch
					{
					}
				}
				// Any row still flagged, whether skipped or failed, makes the whole download
				// report failure.
				out1=FileTable.Select("C_NEEDDOWNLOAD = true");
				if(out1.Length>0)
				{
					return false;
				}
				this.StatusLabel.Text="下载完毕";
				this.StatusLabel.Refresh();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Adds exactly one trailing backslash so that only whole folder names match, e.g. "C:\app"
		/// becomes "C:\app\" and "C:\app2\x.dll" fails. The test ignores case, and an empty folder
		/// means the root of the current drive.
		/// </summary>
		private static bool IsInsideFolder(string folder, string file)
		{
			string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "\\" : folder).TrimEnd('\\', '/') + "\\";
			string fullPath = Path.GetFullPath(file);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Returns null on failure; otherwise the full local paths of the downloaded files.
		/// </summary>
		public string[] DownLoadFiles()
		{
			string[] strs;
			if(!this.DownLoad(out strs))
			{
				return null;
			}
			return strs;
		}

		private void CyrotoDownloader_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Unpacks each file into LocalStartPath. A count of zero or less only changes the status
		/// text, so the method still returns true; it returns false only when an exception is
		/// thrown, including for a null array.
		/// </summary>
		public bool UnPackage(string[] fs)
		{
			try
			{
				string path=Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath;
				for(int i=0;i<fs.Length;i++)
				{
					string zipFileName=fs[i];
					Cyroto.Common.Encoder.DnsFile file=new Cyroto.Common.Encoder.DnsFile();
					file.Encordering +=new Cyroto.Common.Encoder.EncoderHandler(f_Encordering);
					int n=file.UnPackage(zipFileName,path);
					if(n>0)
					{
						this.StatusLabel.Text="解压完成";
						this.StatusLabel.Refresh();
					}
					else
					{
						this.StatusLabel.Text="解压失败";
						this.StatusLabel.Refresh();
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Both bars take 0 to 100 here; a progress value outside that range makes the Value setter
		/// throw.
		/// </summary>
		private void f_Encordering(Cyroto.Common.Encoder.EncoderProgress e)
		{
			this.StatusLabel.Text="正在解压";
			this.StatusLabel.Refresh();
			progressBar1.Maximum =100;
			progressBar2.Maximum =100;
			progressBar1.Value =e.MainProgress;
			progressBar2.Value =e.SubProgress;
			progressBar1.Refresh();
			progressBar2.Refresh();
		}

		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.StatusLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Location = new System.Drawing.Point(17, 16);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowTemplate.Height = 23;
			this.dataGridView1.Size = new System.Drawing.Size(831, 305);
			this.dataGridView1.TabIndex = 0;
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(109, 376);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(736, 23);
			this.progressBar1.TabIndex = 1;
			// 
			// progressBar2
			// 
			this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar2.Location = new System.Drawing.Point(109, 405);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(736, 23);
			this.progressBar2.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 376);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "总体进度(&M):";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 405);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "单项进度(&S):";
			// 
			// StatusLabel
			// 
			this.StatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Font = new System.Drawing.Font("宋体", (float)10.5, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			StatusLabel.ForeColor = System.Drawing.Color.FromArgb(0,0,64);
			this.StatusLabel.Location = new System.Drawing.Point(12, 341);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(0, 14);
			this.StatusLabel.TabIndex = 6;
			// 
			// CyrotoDownloader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(855, 473);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.dataGridView1);
			this.Name = "CyrotoDownloader";
			this.Text = "程序自动检查控制器";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

	/// <summary>
	/// COM-visible user control whose events follow IEOEvents. On Load it runs the update check and
	/// then hosts the loaded control in panel_Main.
	/// </summary>
	[ComSourceInterfaces(typeof(IEOEvents))]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class CyrotoContainer : System.Windows.Forms.UserControl
	{
        private Panel panel_Main;
        private Panel panel_Download;

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel_Main = new System.Windows.Forms.Panel();
			this.panel_Download = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel_Main
			// 
			this.panel_Main.Location = new System.Drawing.Point(23, 13);
			this.panel_Main.Name = "panel_Main";
			this.panel_Main.Size = new System.Drawing.Size(816, 139);
			this.panel_Main.TabIndex = 0;
			// 
			// panel_Download
			// 
			this.panel_Download.Location = new System.Drawing.Point(23, 168);
			this.panel_Download.Name = "panel_Download";
			this.panel_Download.Size = new System.Drawing.Size(816, 139);
			this.panel_Download.TabIndex = 1;
			// 
			// CyrotoContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel_Download);
			this.Controls.Add(this.panel_Main);
			this.Name = "CyrotoContainer";
			this.Size = new System.Drawing.Size(863, 474);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CyrotoContainer_Paint);
			this.ResumeLayout(false);

		}

		#endregion
		/// <summary>
		/// Backing delegate for the Loader event.
		/// </summary>
		private LoaderHandler loaderHandler;
		private System.Threading.Thread th;
		private System.ComponentModel.IContainer components = null;
		
		public CyrotoContainer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Load+=new EventHandler(CyrotoContainer_Load);
		}
		
		public event LoaderHandler Loader
		{
			add
			{
				this.loaderHandler +=value; 
			}
			remove
			{
				this.loaderHandler -=value; 
			}
		}
				
		/// <summary>
		/// Loads the assembly from the common DLL path and creates the named type. The cast throws
		/// if that type is missing or is not a UserControl. Through reflection it passes StartPath
		/// to the control's HttpPath property, which must exist.
		/// </summary>
		private void LoadAssbly( )
		{
            string path = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.CommonDllPath;
            string file =path+"\\DalriLor.dll";
			Assembly assbly =Assembly.LoadFrom(file);
			object o=assbly.CreateInstance("DalriLor.NewStartPonit");
			UserControl con=(UserControl)o;
			PropertyInfo pdd=con.GetType().GetProperty("HttpPath");
			pdd.SetValue(o,this.StartPath,null);

			// This hides both panels as well; panel_Main is made visible again below.
			for(int i=0;i<this.Controls.Count;i++)
			{
				this.Controls[i].Visible=false;
			}
			panel_Main.Controls.Add(con);
            con.Dock = DockStyle.Fill;
            panel_Main.Visible = true;
            panel_Download.Visible = false;
			panel_Main.Dock =System.Windows.Forms.DockStyle.Fill;
         }
		private string StartPath
		{
			get
			{
				string path=this.GetType().Assembly.CodeBase;

				string condition="Assembly/StartContainer.dll";
				
				int index=path.LastIndexOf(condition);
		
				if(index!=-1)
				{
					path=path.Substring(0,index);
				}
				return path;
			}
		}
		public string LocalPath
		{
			get
			{
				string path =this.GetType().Assembly.Location;
				
				string condition="\\";

				int index =path.LastIndexOf(condition);
				if(index!=-1)
				{
					path=path.Substring(0,index);
				}
				return path;
			}
		}

		public void Test()
		{
			MessageBox.Show("123");
		}

		
		/// <summary>
		/// The context must be set first, because the downloader reads LocalStartPath from it.
		/// </summary>
		private void CyrotoContainer_Load(object sender, EventArgs e)
		{
			SetDefaultContext();
			GetNew();
		}
		/// <summary>
		/// The last two assignments match the downloader's HttpPath setter.
		/// </summary>
		private void SetDefaultContext()
		{
			Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISLocalCache=false ;
			Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISLocalService=false;
			Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISLocalDll=true;
			Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISSCLocal=false ;
            Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.NetworkStartPath = this.StartPath;
			Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath= Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.CommonDllPath ;
		}
		/// <summary>
		/// The form is shown without being modal, and all work runs on the UI thread, so the
		/// explicit Refresh calls are what repaint it. If the download or unpack fails, nothing is
		/// loaded and the painted text stays visible.
		/// </summary>
		private void GetNew()
		{
			CyrotoDownloader form= new CyrotoDownloader();
			form.HttpPath = StartPath;
			bool HasFileNeedToChange =false;
			
			HasFileNeedToChange=form.CheckUpdate();

			if(HasFileNeedToChange)
			{
                    form.TopMost=true;
                    form.WindowState=FormWindowState.Maximized;
                    form.Show();
                    form.Refresh();
                    string[] fs=form.DownLoadFiles();
                    // UnPackage is skipped when the download returned null.
                    bool result= fs!=null && form.UnPackage(fs);
                    form.Close();
                    if(result)
                    {
                        LoadAssbly();
                    }
			}
			else
			{
				LoadAssbly();
			}

		}
		/// <summary>
		/// Fonts are created per paint and disposed by the using blocks.
		/// </summary>
		private void CyrotoContainer_Paint(object sender, PaintEventArgs e)
		{
			using(Font bigFont=new Font("宋体",72,FontStyle.Bold))
			using(Font smallFont=new Font("宋体",36))
			{
				e.Graphics.DrawString("CYROTO ERP 平台",bigFont,Brushes.DarkBlue,40,120);
				e.Graphics.DrawString("CYROTO ERP 平台 CYROTO ERP 平台",smallFont,Brushes.DarkBlue,40,300);
				e.Graphics.DrawString("CYROTO ERP 平台 CYROTO ERP 平台",smallFont,Brushes.DarkBlue,40,400);
				e.Graphics.DrawString("CYROTO ERP 平台 CYROTO ERP 平台",smallFont,Brushes.DarkBlue,40,500);
				e.Graphics.DrawString("引领技术的先锋",smallFont,Brushes.DarkBlue,40,600);
			}
		}


		/// <summary>
		/// Loads the assembly and takes the first public method whose name and argument count
		/// match. An argument matches if it is null, if the parameter type is object or object[],
		/// or if its exact runtime type equals the parameter type. An instance method gets a new
		/// instance created by full type name. Returns null if no method matches.
		/// </summary>
		private static object InvokeMehod(string FileName, string MethodName, object[] Args)
		{
			Assembly a = System.Reflection.Assembly.LoadFrom(FileName);
			System.Reflection.MethodInfo toInvoke = null;
			System.Type hostType = null;
			System.Reflection.Module[] ms = a.GetModules();
			foreach(System.Reflection.Module m in ms)
			{
				System.Type[] types = m.GetTypes();
				foreach(System.Type t in types)
				{
					System.Reflection.MethodInfo[] methods = t.GetMethods();
					foreach(System.Reflection.MethodInfo mif in methods)
					{
						if(mif.Name == MethodName)
						{
							System.Reflection.ParameterInfo[] pis = mif.GetParameters();
							if(pis.Length == Args.Length)
							{
								bool isMe = true;
								for(int i = 0; i < pis.Length; i++)
								{
									if(Args[i] != null && pis[i].ParameterType != typeof(object) && pis[i].ParameterType != (typeof(object[])))
									{
										if(pis[i].ParameterType != Args[i].GetType())
										{
											isMe = false;
										}
									}
								}
								if(isMe == true)
								{
									hostType = t;
									toInvoke = mif;
								}
							}
						}
						if(toInvoke != null)
						{
							break;
						}
					}
					if(toInvoke != null)
					{
						break;
					}
				}
				if(toInvoke != null)
				{
					break;
				}
			}

			if(toInvoke == null)
			{
				return null;
			}
			object o = null;
			if(toInvoke.IsStatic == false)
			{
				o = a.CreateInstance(hostType.FullName);
			}
			return toInvoke.Invoke(o, Args);
		}
		
	}

	/// <summary>
	/// COM source interface for the control's events; OnLoader takes its dispatch id from DispId.
	/// </summary>
	[Guid("849B8024-4736-4de8-8E22-D8E54615F776"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEOEvents 
	{
		[DispId(0x60001001)] void OnLoader(object cId);
	}

	/// <summary>
	/// Delegate type of the Loader event.
	/// </summary>
	public delegate void LoaderHandler(object cId);



}
