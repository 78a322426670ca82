/*
 * When the form loads, it copies each approved pay structure row not yet flagged as recorded into
 * BIZ_PSN_PAYOUT, then flags that source row. It then runs the base load, builds the department
 * tree, and sets which grid columns to show. Double-clicking a person node adds a payout row for
 * that person, numbered one past their highest RECNUM, and rebinds the grid to that person's rows.
 * All SQL is built as text and run through Agent.CallService. Quoted values pass through
 * EscapeSql.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;
using System.Collections.Specialized;
using System.Data;
using Cyroto.Services;

namespace Cyroto.Client.PersonPayout
{
	public class PersonPayoutForm : Cyroto.Client.BizUI.TreeListEdit.ListMainForm
	{
		private string depCode="";

		private System.Windows.Forms.TreeNode clickNode = null;

		private Selection toAddNode=null;

		private string tableName="";

		private string colName="";

		private string empName="NAME";
	
		private System.ComponentModel.IContainer components = null;

		public PersonPayoutForm()
		{
			InitializeComponent();
		}
		#region 重写加载

		protected override void OnLoad(EventArgs e)
		{
			// The payout rows are written before base.OnLoad and LoadUI run.
			InsertPayout();
			base.OnLoad (e);
			LoadUI();

			this.SelectByColumn="CODE";

			StringCollection sc=new StringCollection();

			sc.Add("NAME");

			sc.Add("ID");

			sc.Add("BANKNUM");

			sc.Add("IDCARD");

			sc.Add("ACCOUNT");

			sc.Add("REALWAGE");

			sc.Add("SENDTYPE");

			sc.Add("WAGESUM");

			sc.Add("CASH");

			sc.Add("SENDDATE");

			sc.Add("RECNUM");

			sc.Add("YEARMONTH");

			// Twelve column names are listed, and the grid uses them as its displayed columns.
			this.DisplayColumns=sc;
		}
		public override void LoadLeftTree()
		{
			base.LoadLeftTree();
			Cyroto.Client.BizUI.BizTrees t = new Cyroto.Client.BizUI.BizTrees();
            t._isDispPeople =true;
			t.GetCodeStrucTree(treeView1,"BIZ_DEP_BASEINFO","CODE","NAME");
		}
		#endregion

		#region 每个月必须执行的一次的代码

		/// <summary>插入薪资发放记录，每个月必须执行的一次的代码
		/// 
		/// </summary>

		private void InsertPayout()
		{
			string structSql="select * from BIZ_PSN_PAYSTRUCT where IFAPPROVED = "+1+" and IFRECORD <> "+1+"";


			DataTable struDate=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{structSql}) as DataTable;
			// A null or empty result inserts nothing and only shows a message.
			if(struDate!=null&&struDate.Rows.Count!=0)
			{
				
				for(int i=0;i<struDate.Rows.Count;i++)
				{

					string id=System.Guid.NewGuid().ToString();
					string name=struDate.Rows[i]["NAME"].ToString();
					string banknum="";
					string cardID="";
					string idCardID="";

					// Convert.ToDecimal throws on an empty REALWAGE, such as one read from a NULL.
					// That exception is not caught here, so the loop stops at that row.
					decimal wageSum=Convert.ToDecimal(struDate.Rows[i]["REALWAGE"].ToString());					
					string fangshi="";

					decimal cashsum=new decimal();
					decimal banksum=new decimal();
					string sendDate=System.DateTime.Now.ToString();
					int maxTime=int.Parse(struDate.Rows[i]["RECNUM"].ToString());
					string yearMonth=struDate.Rows[i]["YEARMONTH"].ToString();
					// The record number is one past the structure row's RECNUM, so RECNUM 3 gives
					// 4.
					int recNum=maxTime+1;

					// The values are positional and must follow the table's column order. The bank
					// number, card ids and send type are empty, and the cash and bank sums are
					// zero.
					string sql="insert into BIZ_PSN_PAYOUT values ('"+id+"','"+cardID+"','"+EscapeSql(name)+"','"+banknum+"','"+idCardID+"',"+wageSum+",'"+fangshi+"',"+cashsum+","+banksum+",'"+EscapeSql(sendDate)+"',"+recNum+",'"+EscapeSql(yearMonth)+"')";

					object cmdResult=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","PayOutStruct",new object[]{sql});

					// The flag is set only when the service returns 1. A failed insert leaves the
					// row to be picked up on the next load.
					if(Convert.ToInt32(cmdResult)==1)
					{	

						//插入已做过数据的这个标记，避免再次做重复操作

						string PSTID=struDate.Rows[i]["ID"].ToString();

						// Setting IFRECORD to 1 keeps the row out of the query above, so later
						// loads do not insert it again.
						string sql1="update BIZ_PSN_PAYSTRUCT set IFRECORD = "+1+" where ID = '"+EscapeSql(PSTID)+"'";


						object cmdResult1=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","PayOutStruct",new object[]{sql1});
					}
				}
			}
			else
			{
				MessageBox.Show("数据库无数据","提示",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		#endregion

		private static string EscapeSql(string value)
		{
			// Single quotes are doubled, so O'Neil becomes O''Neil. Null becomes an empty string.
			return value==null?"":value.Replace("'","''");
		}

		#region treeView的节点事件
		public override void treeView1_NodeMouseDoubleClick(object sender, 
			TreeNodeMouseClickEventArgs e)
		{
			try
			{
				//捕获单击的树节点以显示相关数据
				Selection selection=(Selection)e.Node.Tag;

                // Only nodes tagged "@PSNNODE" are handled. A Tag of another type throws here and
                // is reported by the catch below.
                if(selection!=null&&selection.TypeFlag=="@PSNNODE")
                {
					depCode=selection.Code;
				
				
					string anCmd;
					object anObj=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteScalar",new object[]{"select max(RECNUM) from "+TableName+" where "+empName+" = '"+EscapeSql(selection.Code)+"'"});

					int anTotal=0;

					// With no rows, MAX gives NULL, which reads as empty text and leaves anTotal
					// at 0. A maximum of 4 gives 5.
					if(anObj!=null&&(anObj.ToString().Length!=0||anObj.ToString()!=""))
					{
						anTotal=int.Parse(anObj.ToString())+1;
					}
                    // Only ID, the person code and RECNUM are filled in.
                    anCmd="insert into "+TableName+" (ID,"+empName+", RECNUM) values('"+System.Guid.NewGuid()+"','"+EscapeSql(selection.Code)+"',"+anTotal.ToString()+")";
				

					object anResult=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteCommand",new object[]{anCmd});


					// The ORDER BY is appended to the filter, so the bound rows come back sorted
					// by RECNUM.
					Where=" ("+"NAME"+" IN (SELECT CODE FROM BIZ_PSN_BASEINFO WHERE (CODE = '"+EscapeSql(depCode)+"'))) ORDER BY  RECNUM ";

					this.BindGrid();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}
		#endregion
		#region 代码生成器生成的代码
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class is disposed after the components this form owns.
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(PersonPayoutForm));
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
            this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
            this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
            this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
            this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // PersonPayoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.TableName = "BIZ_PSN_PAYOUT";
            this.GUID = "47b16554-ed58-4902-b2d4-cca08a5af0b8";
            this.Name = "PersonPayoutForm";
            this.Text = "薪资发放记录";
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	
	}
}
