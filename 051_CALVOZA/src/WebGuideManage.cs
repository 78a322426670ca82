/*
 * Maintains navigation catalog entries in GWB_CATALOG through a tree-and-grid form.
 * Double-clicking a @PAGETITLE node lists the entries whose parentid equals that node's value.
 * Double-clicking a node of the input type instead filters by the node's relation column as a
 * prefix. When a row is added under a @PAGETITLE node, gridControl_DataAdded assigns the next CODE
 * and the parent, saving both by id. Under any other node it takes the parent node's value and
 * saves the row.
 */
using System;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client.BizUIS;
using Cyroto.Client;
using Cyroto.Common.BizCommon;
using System.Data;
using System.Windows.Forms;
namespace CALVOZA
{
	/// <summary>
	/// WebGuideManage 的摘要说明。
	/// </summary>
	public class WebGuideManage:Cyroto.Client.BizUIS.Forms.frmTreeGrid
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public WebGuideManage()
		{
			base.GUID="";
			this.Text="导航栏";
		}
		public override string ViewID
		{
			get{return "7aa562da-20ce-4f42-be67-bcdc75c49d98";}
		}
		public override void Start(object[] args)
		{
			// The given arguments are ignored; the base always starts with this form's ViewID.
			base.Start(new object[]{ ViewID });
		}
		public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			//双击左侧树类型【PAGETITLE】节点，下级数量数据自动加入接口）下级数据
			TreeNode node=e.Node;
			if(node==null)
				return;
			Selection sel=node.Tag as Selection;
			if(sel==null)
				return;
			string code;
			if(sel.TypeFlag=="@PAGETITLE")
			{
				code=sel.Value;
				// RelationCol is set from Value1 before the checks, so it changes even when no
				// filter runs.
				RelationCol=sel.Value1;
				if(code!=null && code.Length>0)
				{
					if(RelationCol==null)
						return ;
					if(InputTager!=string.Empty)
					{
						// An exact match on parentid lists only the direct children of the
						// page-title node.
						string filter="  GWB_CATALOG.parentid = '"+code.Replace("'","''")+"'";
						GridData=SelectValue(filter);
						BindData(GridData);
					}
				}
			}
			else
			{
				code=sel.Value;
				RelationCol=sel.Value1;
				if(code!=null && code.Length>0)
				{
					if(RelationCol==null)
						return ;
					if(InputTager!=string.Empty)
					{
						// Only nodes whose TypeFlag equals InputTager filter the grid; the column
						// and the prefix both come from the node itself.
						if(sel.TypeFlag==InputTager)
						{
							string filter=" "+RelationCol+" like '"+code.Replace("'","''") +"%'";
							GridData=SelectValue(filter);
							BindData(GridData);
						}
					}
				}
			}
		}
		public override void gridControl_DataAdded(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			TreeNode node=this.treeView1.SelectedNode;
			if(node==null)
				return;
			Selection sel=node.Tag as Selection;
			if(sel==null)
				return;
			if(sel.TypeFlag=="@PAGETITLE")
			{
				TreeNode node2=treeView1.SelectedNode;
				if(node2.Tag==null)
					return ;
				Selection sel2=node2.Tag as Selection;
				DataRow row=args.NowRow ;
				string table="GWB_CATALOG";
				string col="CODE";
				// CODE and parent are set and saved only when this column is configured as a code
				// column.
				if(BizCommon.ISCodeCol(table,col))
				{
					string code="";
					bool isOk=false;
					code=BizCommon.GetCodeColNextCode(table,col,"" ,ref isOk);
					row[col]=code;
					row["parentid"]=sel2.Value ;
					// The row is written by id one column at a time, so both the code and the
					// parent reach the database.
					this.gridControl.SaveCellUpdateBySql("GWB_CATALOG.CODE",code,row["ID"].ToString());
					this.gridControl.SaveCellUpdateBySql("GWB_CATALOG.PARENTID",sel2.Value,row["ID"].ToString());
					gridControl.EndCellEdit();
				}
			}
			else
			{
				base.gridControl_DataAdded(sender, args);
				string consTable=this.gridControl.TableName;
				DataRow row=args.NowRow ;
				// The parent value comes from the selected node's parent rather than from the
				// selected node itself.
				Selection parentSel=node.Parent.Tag as Selection;
				row["PARENTID"]=parentSel.Value;
				gridControl.EndCellEdit();
				// EndCellEdit is called both before and after SaveNew.
				base.SaveNew();
				gridControl.EndCellEdit();
			}
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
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
			this.Text = "WebGuideManage";
		}
		#endregion
	}
}
