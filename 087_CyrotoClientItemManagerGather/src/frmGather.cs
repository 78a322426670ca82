/*
 * Rebuilds the summary table BIZ_PRJ_ALLWORKLIST from scratch whenever the form is constructed,
 * then shows it in an inherited tree-and-grid list form. The constructor empties the table and
 * copies every BIZ_PRJ_ALLWORK row, merged with the first matching BIZ_PRJ_FILES row, sending all
 * inserts in one batch call. OnLoad then sets the selection column and the visible grid columns,
 * which must happen after LoadUI. LoadLeftTree fills the tree from the department table with
 * work-list nodes. ShowAdd chooses which insert dialog to open from the clicked node's Selection
 * type flag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Data;
using Cyroto.Client.BizUI;
using System.Collections.Specialized;

namespace Cyroto.Client.ItemManager.Gather
{
	/// <summary>
	/// frmGather 监理工作清单汇总
	/// </summary>
	public class frmGather: Cyroto.Client.BizUI.TreeListEdit.ListMainForm 
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGather));
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.pnlViewHost.SuspendLayout();
			this.containerControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// styleController1
			// 
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(548, 379);
			// 
			// gridView1
			// 
			this.gridView1.OptionsSelection.MultiSelect = true;
			// 
			// pnlViewHost
			// 
			this.pnlViewHost.Size = new System.Drawing.Size(548, 379);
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
			// containerControl
			// 
			this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// frmGather
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.GUID = "eeb84828-ac28-4828-ab04-e4ba526d995a";
			this.Name = "frmGather";
			this.TableName = "BIZ_PRJ_ALLWORKLIST";
			this.Text = "工作清单汇总";
			this.Controls.SetChildIndex(this.containerControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.pnlViewHost.ResumeLayout(false);
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public frmGather()
		{
			InitializeComponent();
			// The rebuild runs in the constructor, before the form is shown, so every opening of
			// the form wipes and re-fills the summary table.
			AddAllworkListData();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			LoadUI();

			// OFDEP is the column the base form selects rows by; it holds the department value
			// that ShowAdd presets for new entries.
			base.SelectByColumn="OFDEP";
			//以上需要在LoadUI后处理

			StringCollection colsCustomSetCol = new StringCollection();
			colsCustomSetCol.AddRange(new string[] {
													 "LISTCODE",
													 "OFDEP",
													 "LISTNAME",
													 "FILENAME",
													 "WORKTYPE",
													 "LISTDEP",
													 "LISTAMOUNT",
													 "CONTROLAMOUNT",
													 "MONTHFINISH",
													 "ALLFINISH",
													 "DATAFORMAT",
													 "CONTENT",
													 "ORGANIZEDEP",
													 "ORGANIZER",
													 "ASSESSORDEP",
													 "ASSESSOR",
													 "APPROVEDEP",
													 "APPROVED",
													 "DEPOSITDEP",
													 "DEPOSIT",
													 "FILENUM",
													 "OTHER",
													 "ID"
												 });

			// The grid shows these columns in the listed order, with ID last.
			DisplayColumns=colsCustomSetCol;
		}


		//为BIZ_PRJ_ALLWORKLIST加入数据
		//从BIZ_PRJ_ALLWORK 中看有没有数据，没有就提示无原始数据
		//然后通过原始工作清单查询其附加卷信息

		private void AddAllworkListData()
		{
			try
			{
				// The delete goes first in the insert batch, which runs in one transaction, so if
				// reading the source fails or throws, the summary table keeps its rows.
				DataTable dt_Original = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from BIZ_PRJ_ALLWORK") as DataTable;
				// With no source rows the summary table is emptied and the method returns; a
				// failed read (null) leaves it as it was.
				if ( dt_Original == null || dt_Original.Rows.Count == 0 )
				{
					if ( dt_Original != null )
					{
						Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "PayOutStruct", "delete from BIZ_PRJ_ALLWORKLIST ");
					}
					MessageBox.Show("无原始数据！","提示",MessageBoxButtons.OK,MessageBoxIcon.Stop);
					return;
				}
				// Holds the delete, then one insert statement per source row, at the index after that row.
				string[] strArr=new string[dt_Original.Rows.Count+1];
				strArr[0]="delete from BIZ_PRJ_ALLWORKLIST ";
				for ( int i =0 ; i < dt_Original.Rows.Count ; i++ )
				{
					string GUID="";
					string OFDEP="";
					string LISTCODE="";
					string LISTNAME="";
					string WORKTYPE="";
					string LISTDEP="";
					int LISTAMOUNT=0;
					int CONTROLAMOUNT=0;
					int MONTHFINISH=0;
					int ALLFINISH=0;
					string FILENUM="";
					string FILENAME="";
					string DATAFORMAT="";
					string CONTENT="";
					string ORGANIZEDEP="";
					string ORGANIZER="";
					string ASSESSORDEP="";
					string ASSESSOR="";
					string APPROVEDEP="";
					string APPROVED="";
					string DEPOSITDEP="";
					string DEPOSIT="";
					string OTHER="";
					// Each summary row gets a fresh GUID as its ID, so IDs change on every
					// rebuild.
					GUID=Guid.NewGuid().ToString();
					OFDEP=dt_Original.Rows[i]["OFDEP"].ToString();
					LISTCODE=dt_Original.Rows[i]["LISTCODE"].ToString();
					LISTNAME=dt_Original.Rows[i]["LISTNAME"].ToString();
					WORKTYPE=dt_Original.Rows[i]["WORKTYPE"].ToString();
					LISTDEP=dt_Original.Rows[i]["LISTDEP"].ToString();
					// Convert.ToInt32 on the string form throws for an empty (DBNull) or
					// non-integer value; the catch below then ends the whole rebuild with nothing
					// sent, so the summary table keeps its rows.
					LISTAMOUNT=Convert.ToInt32(dt_Original.Rows[i]["LISTAMOUNT"].ToString());
					CONTROLAMOUNT=Convert.ToInt32(dt_Original.Rows[i]["CONTROLAMOUNT"].ToString());
					MONTHFINISH=Convert.ToInt32(dt_Original.Rows[i]["MONTHFINISH"].ToString());
					ALLFINISH=Convert.ToInt32(dt_Original.Rows[i]["ALLFINISH"].ToString());

					// Only the first matching file row is used; when none match, all file fields
					// stay empty strings.
					DataTable dt_File = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select * from BIZ_PRJ_FILES where WORKLIST = '"+SqlText(LISTCODE)+"'") as DataTable;
					if ( dt_File.Rows.Count > 0)
					{
						FILENUM=dt_File.Rows[0]["FILENUM"].ToString();
						FILENAME=dt_File.Rows[0]["FILENAME"].ToString();
						DATAFORMAT=dt_File.Rows[0]["DATAFORMAT"].ToString();
						CONTENT=dt_File.Rows[0]["CONTENT"].ToString();
						ORGANIZEDEP=dt_File.Rows[0]["ORGANIZEDEP"].ToString();
						ORGANIZER=dt_File.Rows[0]["ORGANIZER"].ToString();
						ASSESSORDEP=dt_File.Rows[0]["ASSESSORDEP"].ToString();
						ASSESSOR=dt_File.Rows[0]["ASSESSOR"].ToString();
						APPROVEDEP=dt_File.Rows[0]["APPROVEDEP"].ToString();
						APPROVED=dt_File.Rows[0]["APPROVED"].ToString();
						DEPOSITDEP=dt_File.Rows[0]["DEPOSITDEP"].ToString();
						DEPOSIT=dt_File.Rows[0]["DEPOSIT"].ToString();
						OTHER=dt_File.Rows[0]["OTHER"].ToString();
					}
					// Text values pass through SqlText, so a LISTNAME of O'Neil is written as
					// 'O''Neil'; the four counts are ints and go in unquoted.
					string sql="insert into BIZ_PRJ_ALLWORKLIST(ID,OFDEP,LISTCODE,LISTNAME,WORKTYPE,LISTDEP,LISTAMOUNT,CONTROLAMOUNT,MONTHFINISH,ALLFINISH,FILENUM,FILENAME,DATAFORMAT,CONTENT,ORGANIZEDEP,ORGANIZER,ASSESSORDEP,ASSESSOR,APPROVEDEP,APPROVED,DEPOSITDEP,DEPOSIT,OTHER) values ( '"+
						GUID+"','"+SqlText(OFDEP)+"','"+SqlText(LISTCODE)+"','"+SqlText(LISTNAME)+"','"+SqlText(WORKTYPE)+"','"+SqlText(LISTDEP)+"',"+LISTAMOUNT+","+CONTROLAMOUNT+","+MONTHFINISH+","+ALLFINISH+",'"+SqlText(FILENUM)+"','"+SqlText(FILENAME)+"','"+SqlText(DATAFORMAT)+"','"+
						SqlText(CONTENT)+"','"+SqlText(ORGANIZEDEP)+"','"+SqlText(ORGANIZER)+"','"+SqlText(ASSESSORDEP)+"','"+SqlText(ASSESSOR)+"','"+SqlText(APPROVEDEP)+"','"+SqlText(APPROVED)+"','"+SqlText(DEPOSITDEP)+"','"+SqlText(DEPOSIT)+"','"+SqlText(OTHER)+"')";
						strArr[i+1]=sql;
				}
				//这种方式在oracle也可以
				object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuSqlStruct", (object)strArr);
			}
			catch (Exception ee)
			{
				// Any failure shows only its message, and the form still opens afterwards.
				MessageBox.Show(ee.Message);
			}
		}

		//SQL文本中的单引号转义
		private string SqlText(string value)
		{
			// A null becomes an empty string, so the inserted value is '' rather than NULL.
			if ( value == null )
			{
				return "";
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// 加载左边树
		/// </summary>
		public override void LoadLeftTree()
		{
			base.LoadLeftTree();
			BizTrees trees=new BizTrees();
			trees.IsDispWorkList=true;
			trees.IsDispWorkListList=true;
			// Builds the tree from BIZ_DEP_BASEINFO codes and names, with work-list and
			// work-list-list nodes turned on.
			trees.GetCodeStrucTree(this.treeView1,"BIZ_DEP_BASEINFO", "CODE", "NAME");
			this.gridControl1.UseEmbeddedNavigator=false;

		}

		//这里有些绕 从根结点依次循环查找部门名称
		private string GetDepName(TreeNode node)
		{
			// The node must have a parent whose Tag is a Selection, or this throws a
			// NullReferenceException.
			TreeNode pararNode=node.Parent;
			Selection sel=pararNode.Tag as Selection;
			if ( sel.TypeFlag != "@TREENODE")
			{
				return GetDepName(pararNode);
			}
			// The direct parent is the department-level node, so its Text is the department name.
			return pararNode.Text;
		}

		//添加新(根结点下不能新增工作清单) 只有部门节点下才有新增工作清单
		public override void ShowAdd()
		{
			if ( ClickedNode != null )
			{
				Selection select = ClickedNode.Tag as Selection;
				if ( select != null ) //节点不为空
				{
					// For a work-list node, a custom dialog opens with OFDEP preset from this node
					// and its parent department's name.
					if ( select.TypeFlag == "@LISTCODE" ) //工作清单节点
					{
						Cyroto.Client.BizUI.TreeListEdit.FrmInsertOrUpdate frmInsert =  new Cyroto.Client.BizUI.TreeListEdit.FrmInsertOrUpdate(select.Code);
						frmInsert.TableName = this.TableName;


						Hashtable hashTile = new Hashtable();
						string depName=GetDepName(ClickedNode);
						// OFDEP is preset as a pair: the node's Selection value and the department
						// name.
						hashTile.Add("OFDEP",new string[]{select.Value,depName});

						frmInsert.InitColums = hashTile;
						frmInsert.UpLevelCode = select.Code;
						_addForm = frmInsert  ;
						Cyroto.Client.BizUI.TreeListEdit.AddOrUpdateEventArgs addArgs = new Cyroto.Client.BizUI.TreeListEdit.AddOrUpdateEventArgs();
						addArgs.Form = frmInsert ;
						// Init hooks run before the modal dialog, and AddFormClosed runs once
						// ShowDialog returns, whatever the dialog result.
						InitAddForm(this,addArgs);
						frmInsert.ShowDialog();
						AddFormClosed(frmInsert,addArgs);
						return;
					}
					else
					{
						// Any other Selection type falls back to the base form's add behaviour.
						base.ShowAdd();
						return;
					}
				}
				// A clicked node whose Tag is not a Selection opens no dialog.
				return;
			}

			// With no clicked node, the dialog inserts into BIZ_DEP_BASEINFO with an empty code,
			// so a new department is added.
			Cyroto.Client.BizUI.TreeListEdit.FrmInsertOrUpdate newFrmInser = new Cyroto.Client.BizUI.TreeListEdit.FrmInsertOrUpdate("");
			newFrmInser.TableName = "BIZ_DEP_BASEINFO";
			this._addForm = newFrmInser;
			Cyroto.Client.BizUI.TreeListEdit.AddOrUpdateEventArgs e = new Cyroto.Client.BizUI.TreeListEdit.AddOrUpdateEventArgs();
			e.Form = newFrmInser;
			InitAddForm(this,e);
			newFrmInser.ShowDialog();
			AddFormClosed(newFrmInser,e);

		}


	}
}
