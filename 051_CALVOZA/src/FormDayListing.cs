/*
 * Shows the day-work list rows in BIZ_MSP_DAYLIST for a contract section picked in an upper tree,
 * and adds rows from items checked in a lower catalog tree. LoadInputTree builds both trees.
 * Double-clicking a node in either tree filters the grid by the section number; for the lower tree
 * it also filters by item code prefix. New turns each checked catalog code not yet listed for the
 * section into a row, copying chapter number and unit from BIZ_CDR_DAYLISTMS. It saves those rows,
 * then gives each one a sequential CODE and writes that back by id. Every string placed in SQL
 * goes through SqlText first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client;
using Cyroto.Client.Report;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Common;
using Cyroto.Services;
using static Cyroto.Services.Agent;
using Cyroto.Common.BizCommon;
namespace CALVOZA
{
	public class FormDayListing : JDITEMS
	{
		private System.ComponentModel.IContainer components = null;
		

		public FormDayListing()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text ="计日工清单" ;
		}
		//得到当前视图号
		public override string ViewID
		{
			get
			{
				return "08508200-7870-4f6c-bfc7-e2914c514dbc";
			}
		}
		//顶部树节点
		public override string TopTreeName
		{
			get
			{
				return "SUBSCTTREE";
			}
		}
		//底部节点
		public override string BottomTreeName
		{
			get
			{
				return "CDR_DAYLISTMS";
			}
		}
		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes an
		/// empty string rather than throwing.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		public override void LoadInputTree(string TreeName)
		{
			// 
			// TopTree
			//  
			treeView1.Dock=System.Windows.Forms.DockStyle.None;
			// The upper tree is built here in code and docked at the top, 240 pixels high, above a
			// splitter. treeView1 fills the rest; the BringToFront calls set the docking order so
			// tree, splitter and fill tree stack in that order.
			this.TopTree = new System.Windows.Forms.TreeView();
			this.TopTree.Height =240;
			this.panTree.Controls.Add(this.TopTree);
			TopTree.Dock=System.Windows.Forms.DockStyle.Top;
			TopTree.BringToFront();
			System.Windows.Forms.Splitter sp=new Splitter();
			sp.Dock=System.Windows.Forms.DockStyle.Top;
			this.panTree.Controls.Add(sp);
			sp.BringToFront();
			treeView1.Dock=System.Windows.Forms.DockStyle.Fill;
			treeView1.BringToFront();
			Cyroto.Client.BizUIS.BizUIS bi=new Cyroto.Client.BizUIS.BizUIS();
			//标段节点树
			bi.LoadTrees(TopTree,TopTreeName,"标段合同");
			bi.TreeLoadIndex =0;
			//清单设置树
			bi.LoadTrees(treeView1,BottomTreeName,"计日工清单设置");
			TopTree.NodeMouseDoubleClick +=new TreeNodeMouseClickEventHandler(TopTree_NodeMouseDoubleClick);
			// The check boxes on the lower tree are what New reads to choose which catalog items
			// to add.
			treeView1.CheckBoxes=true;
			this.treeView1.AfterCheck +=new TreeViewEventHandler(treeView1_AfterCheck);
			treeView1.HideSelection = false;
			TopTree.HideSelection =false;
		}
		//检查树节点是否选中
		public override bool CheckUnitSelected()
		{
			
			// Each check below rejects a node that is not a day-work catalog node: no selection,
			// no tag, a tag of another type, or a TypeFlag other than @CDR_DAYLISTMS. All four
			// give the same warning.
			if(treeView1.SelectedNode==null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
				
			if(treeView1.SelectedNode.Tag==null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
				
			if(treeView1.SelectedNode.Tag.GetType()!=typeof(Cyroto.Client.Selection))
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			
			Cyroto.Client.Selection sel=(Cyroto.Client.Selection)treeView1.SelectedNode.Tag;
			if(sel.TypeFlag!="@CDR_DAYLISTMS")//计算清单节点
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			
			return true;
		}
		//新增
		/// <summary>
		/// 清单节点TYPEFLAG=@CDR_DAYLISTMS ,需要有一个CHAPTERNUM字段
		/// </summary>
		/// <returns></returns>
		public override DataRow New()
		{
			// Only a leaf section node is accepted: GetNodeCount(true) counts all descendants, so
			// any child at all stops the add.
			int count=TopTree.SelectedNode==null ? 0 : TopTree.SelectedNode.GetNodeCount(true);
			if(count>0)
			{
				FrameManager.ShowWarning("该节点有子节点，请选中最低级节点！");
				return null;
			}
			bool isOk=CheckCTSelected();
			if(!isOk)

			{
				return null;
			}
			isOk=CheckUnitSelected();
			if(!isOk)
			{
				return null;
			}
			Cyroto.Client.Selection sel=(Cyroto.Client.Selection)TopTree.SelectedNode.Tag;
			Cyroto.Client.Selection sel2=(Cyroto.Client.Selection)treeView1.SelectedNode.Tag;
			if(sel2.TypeFlag!="@CDR_DAYLISTMS")
			{
				FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
				return null;
			}
			gridControl.NowEditState=EditState.Browsed;
			Hashtable selectedNodes=new Hashtable();
			// Checked nodes are gathered into a Hashtable whose values are the catalog codes used
			// below; their order follows the Hashtable, not the tree.
			GetCheckedNodes(ref selectedNodes,this.treeView1,"@CDR_DAYLISTMS");
			ArrayList lst=new ArrayList(selectedNodes.Values);
			string ctcttnum=sel.Value;
			DataRow[] cts=new DataRow[lst.Count];
			//选择了套子
			for(int i=lst.Count-1;i>=0;i--)
			{
				string code=lst[i].ToString();
				//查询有没有重复的
				object obj=CallService("Cyroto.BO.LoginBO.dll","ExcuteScalar",new object[]{"select id from BIZ_MSP_DAYLIST where CTCTNUM = '"+SqlText(ctcttnum)+"' AND LISTPRJ = '"+SqlText(code)+"'"});
				 if(obj==null && lst.IndexOf(lst[i])==i)
				{
					//查出核心表的分章节编号
					obj=CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{"select chapternum,listunit from BIZ_CDR_DAYLISTMS where code = '"+SqlText(code)+"'"});
					DataTable tcoreSet=obj as DataTable;
					string chapternum=tcoreSet.Rows[0]["chapternum"].ToString();
					string listunit=tcoreSet.Rows[0]["LISTUNIT"].ToString();
					DataRow row=gridControl.GridData.Tables[0].NewRow();
					// A new row starts with a fresh GUID id and a zero amount; CODE stays empty
					// until after the save.
					row["ID"]=System.Guid.NewGuid().ToString();
					row["CTCTNUM"]=ctcttnum;
					row["LISTPRJ"]=code;
					row["LISTNUM"]=code ;
					row["CHAPTERNUM"]=chapternum;
					row["UNIT"]=listunit;
					row["AMOUNT"]=0;
					gridControl.GridData.Tables[0].Rows.Add(row);
					cts[lst.Count-i-1]=row;
				}
			}
			// The rows are saved first so they exist in the database before their CODE is written
			// by id below.
			SaveNew();
			gridControl.NowEditState=EditState.Browsed;
			gridControl.NowEditState=EditState.Modify;
			for(int i=0;i<cts.Length;i++)
			{
				if(cts[i]==null)
					continue;
				// Each new row takes the next CODE in turn, so two added rows get two consecutive
				// codes in the order of cts.
				string newcode=Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_MSP_DAYLIST","CODE","" ,ref isOk);
				cts[i]["Code"] =newcode ;
				//更新数据库
				this.gridControl.SaveCellUpdateBySql("BIZ_MSP_DAYLIST.CODE",newcode,cts[i]["ID"].ToString());
			}
			gridControl.NowEditState=EditState.Browsed;
			// The method always returns null; its rows were already added and saved here.
			return null ;

		}
		
		
		//顶层树节点
		public override void TopTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			bool isOk=CheckCTSelected();
			if(!isOk)
			{
				return;
			}
			Cyroto.Client.Selection sel=(Cyroto.Client.Selection)TopTree.SelectedNode.Tag;
			string ctcttnum=sel.Value;
			// This is a prefix match, so it also lists rows whose CTCTNUM only starts with the
			// section number.
			string filter=" BIZ_MSP_DAYLIST.CTCTNUM like '"+SqlText(ctcttnum) +"%'";
			GridData=SelectValue(filter);
			BindData(GridData);
		}
		//输入树节点
		public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			bool isOk=CheckCTSelected();
			if(!isOk)
			{
				return;
			}
			isOk=CheckUnitSelected();
			if(!isOk)
			{
				return ;
			}
			Cyroto.Client.Selection sel=(Cyroto.Client.Selection)TopTree.SelectedNode.Tag;
			Cyroto.Client.Selection sel2=(Cyroto.Client.Selection)treeView1.SelectedNode.Tag;
			string ctcttnum=sel.Value;
			// Concatenating with an empty string turns a null Value into an empty string, which
			// then matches every LISTPRJ.
			string vline=""+sel2.Value;
			string filter=" BIZ_MSP_DAYLIST.CTCTNUM like '"+SqlText(ctcttnum) +"%' AND BIZ_MSP_DAYLIST.LISTPRJ like '"+SqlText(vline)+"%'";
			GridData=SelectValue(filter);
			BindData(GridData);	
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "FormDayListing";
		}
		#endregion
	}
}
