/*
 * Rebuilds a contract-reminder table and shows it in a grid filtered by a department tree. On
 * load, InsertContNeed empties BIZ_OTH_CONTNEED, reads the codes that already appear in
 * BIZ_PSN_CONTSIGN, selects the BIZ_PSN_BASEINFO employees whose CODE is not among them, and
 * inserts one reminder row per employee in a single batch call. All database work goes through
 * Services.Agent.CallService, which takes a DLL name, a class name and the SQL. Double-clicking a
 * tree node sets the inherited Where filter and rebinds the grid. It also records the node under
 * the cursor in clickNode and toAddNode.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;

using Cyroto.Client.PersonParty;
using Cyroto.Common.BizCommon;
using Cyroto.Services;


namespace Cyroto.Client.PersonNotidiograph
{
	public class PersonNotidiographForm : frmPersonParty
	{
		
		private System.Windows.Forms.ImageList iml;
		private string depCode = "";
		private string tableName = "";
		private string colName = "";
		/// <summary>
		/// Column name used in the ORDER BY clause of the department filter.
		/// </summary>
		private string empName = "NAME";
		private TreeNode clickNode = null;
		private Selection toAddNode = null;
		private System.ComponentModel.IContainer components = null;

		public PersonNotidiographForm()
		{
			

			InitializeComponent();
		}

		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			try
			{
				// The reminder table is rebuilt before the display columns are set, and any
				// exception is shown in a message box and the form still opens.
				this.InsertContNeed();
				StringCollection dcs = new StringCollection();
				dcs.Add("NAME");
				dcs.Add("ID");
				dcs.Add("DEP");
				dcs.Add("POST");
				dcs.Add("POSITION");
				this.DisplayColumns = dcs;
				// Makes the first grid column read-only but still visibly shown as read-only.
				this.gridView1.Columns[0].Options = ColumnOptions.ReadOnly | ColumnOptions.ShowReadOnly;
			}
			catch(Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}

		
		public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{		
			try
			{
				this.ClickedNode = e.Node;

				Selection select = e.Node.Tag as Selection;
				if(select != null)
				{
					bool isDep = false;
					depCode = select.Code;
					if(depCode != null && depCode.Length > 0)
					{
						// The root node's tag holds the table (Value5) and code column (Value4)
						// used to look up the clicked code's level.
						TreeNode rootNode = e.Node;
						while(rootNode.Parent != null)
							rootNode = rootNode.Parent;
						Selection selection = (Selection)rootNode.Tag;
						this.tableName = selection.Value5;
						this.colName = selection.Value4;
						int curLevel = BizCommon.GetCodeLevel(tableName, colName, depCode, ref isDep);
						int codeLen = BizCommon.GetCodeLength(tableName, colName, curLevel);
						int codeLen1;
						// A code with a nonzero level takes the next level's length; a last-level
						// code keeps its own and is filtered like any other.
						if(curLevel > 0 && !isDep)
							codeLen1 = BizCommon.GetCodeLength(tableName, colName, curLevel + 1);
						else if(curLevel < 0 && !isDep)
							codeLen1 = BizCommon.GetCodeLength(tableName, colName, 1);
						else
							codeLen1 = codeLen;

						colName = "NAME";
						// Person nodes keep the previous filter; other nodes list employees whose
						// OFDEP equals the clicked code.
						if(select.TypeFlag != "@PSNNODE")
						{
							this.Where = " (NAME IN (SELECT CODE FROM BIZ_PSN_BASEINFO WHERE (OFDEP = '" + EscapeSql(this.depCode) + "'))) ORDER BY  " + this.empName + " ";
						}

						this.BindGrid();

					} 
				}
				
				// Hit-testing at the mouse position records the node under the cursor, even when
				// its tag is not a Selection.
				System.Windows.Forms.TreeViewHitTestInfo _CurrNodeHitTestInfo = this.treeView1.HitTest(e.X, e.Y);
				if( _CurrNodeHitTestInfo!=null && _CurrNodeHitTestInfo.Node!=null )
				{
					this.clickNode =  _CurrNodeHitTestInfo.Node;
					this.toAddNode =  this.clickNode.Tag as Selection;
				}
					
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		
		}

		
		private void InsertContNeed()
		{
			string dllName="Cyroto.BO.LoginBO.dll";
			string className="PayOutStruct";
			Services.Agent.CallService( dllName,className,
				"delete from BIZ_OTH_CONTNEED ");


			dllName="Cyroto.BO.LoginBO.dll";
			className="GetDataTable";
			DataTable dt=Services.Agent.CallService( dllName,className,
				"select distinct name from BIZ_PSN_CONTSIGN") as DataTable;

			string sql="";
			// With no signed contracts, every employee gets a reminder row.
			if (dt==null || dt.Rows.Count==0)
			{
				sql="select * from BIZ_PSN_BASEINFO ";
			}
			else
			{
				ArrayList signedCodes=new ArrayList ();
				for (int i=0;i<dt.Rows.Count;i++)
				{
					string  a=dt.Rows[i][0].ToString();
					signedCodes.Add(a);
				}

				string sqlA="";
				string sqlB="";

				// For names A and B this builds " code <> 'A' and code <> 'B' ", joining every
				// term but the last with "and".
				for (int j=0;j<signedCodes.Count;j++)
				{
					sqlB=" code <>  '"+EscapeSql(signedCodes[j].ToString())+"' ";

					if (j!=signedCodes.Count-1)
						sqlA=sqlA+sqlB+" and ";
					if (j==signedCodes.Count-1)
						sqlA+=sqlB;
				}
				sql="select * from BIZ_PSN_BASEINFO where "+sqlA;
			}

			dllName="Cyroto.BO.LoginBO.dll";
			className="GetDataTable";
			DataTable dt1=Services.Agent.CallService( dllName,className,
				sql) as DataTable;

			string[] str=new string [dt1.Rows.Count];

			for (int i=0;i<dt1.Rows.Count;i++)
			{
				string Key=Guid.NewGuid().ToString();
				string Code=dt1.Rows[i]["CODE"].ToString();
				string StaffNo=dt1.Rows[i]["OFDEP"].ToString();
				string Cause="";
				string NeedTime=dt1.Rows[i]["WORKSTARTTIME"].ToString();
				string Remark="";

				// No column list is given, so the values must match the table's column order: key,
				// code, department, cause, time, remark.
				string sql1="insert into BIZ_OTH_CONTNEED values ( '"+Key+"','"+EscapeSql(Code)+"','"+EscapeSql(StaffNo)+"','"+Cause+"','"+EscapeSql(NeedTime)+"','"+Remark+"')";

				str[i]=sql1;
			}
			dllName="Cyroto.BO.LoginBO.dll";
			className="ExcuSqlStruct";
			// All inserts are sent together as one string array.
			object result=Services.Agent.CallService( dllName,className,
				new object[] { str }); 
		}

		private static string EscapeSql(string value)
		{
			// Doubles each single quote so the value fits inside a quoted SQL literal; null is
			// returned unchanged.
			return value == null ? value : value.Replace("'", "''");
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonNotidiographForm));

			this.iml = new System.Windows.Forms.ImageList(this.components);

			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();

			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.pnlViewHost.SuspendLayout();
			this.containerControl.SuspendLayout();

			this.SuspendLayout();
		    
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;

	
			this.panel1.Size = new System.Drawing.Size(242, 293);


			this.gridControl1.EmbeddedNavigator.Name = "";

			this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;

			this.gridControl1.Size = new System.Drawing.Size(242, 293);
		 

			this.gridView1.OptionsSelection.MultiSelect = true;
			
			this.pnlViewHost.Size = new System.Drawing.Size(242, 293);

		 
			this.Panel_Tool.Size = new System.Drawing.Size(150, 267);
		

			this.Panel_Property.Size = new System.Drawing.Size(150, 267);
			
			this.imlTree.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream"));
			this.imlTree.Images.SetKeyName(0, "1.bmp");
			this.imlTree.Images.SetKeyName(1, "2.bmp");
			this.imlTree.Images.SetKeyName(2, "3.bmp");
			this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
			this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
			this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
			this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
			this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
			this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
	
			this.containerControl.Size = new System.Drawing.Size(550, 293);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);

			this.iml.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml.ImageStream")));
			this.iml.TransparentColor = System.Drawing.Color.Transparent;
			this.iml.Images.SetKeyName(0, "1.bmp");
			this.iml.Images.SetKeyName(1, "2.bmp");
			this.iml.Images.SetKeyName(2, "3.bmp");

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(550, 364);
			this.GUID = "78b52bf0-fbdf-4651-bb3f-b83975676fef";
			this.Name = "PersonNotidiographForm";
			this.TableName = "BIZ_OTH_CONTNEED";
			this.Text = "待签合同提醒";

			this.Controls.SetChildIndex(this.containerControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.pnlViewHost.ResumeLayout(false);
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
