/*
 * Shows original bill items for a chosen contract or project item in a read-only main grid, and
 * records check amounts for the selected item in a sub-grid on the active tab. Double-clicking a
 * tree node builds a LIKE filter and reloads the main grid. Moving the main grid's selection
 * reloads the sub-grid with rows that match the focused row's CTCTNUM and LISTPRJ exactly. New
 * sub-grid rows are stamped with those keys and written at once. Each AMOUNT edit re-sums the
 * sub-grid into the main row's CHECKAMT and saves it, and SqlText escapes the values pasted into
 * these filters.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.Report;

using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;

namespace CALVOZA
{
	public class M_QDHS : M_QDHS_Base
	{
		
		protected  bool MainChaged=false;
		protected  bool SubChanged=false;
		
		/// <summary>
		/// Fixed view identifier that Start hands to the base form; the setter still forwards to
		/// the base, but this getter never returns the assigned value.
		/// </summary>
		public override string ViewID
		{
			get
			{
				return "5ebee194-23bd-40d8-b0b9-57e291f2e633";
			}
			set
			{
				base.ViewID = value;
			}
		}

		public override void Start(params object[] args)
		{
			base.Start(new object[] { ViewID });
		}


		#region  MainForm
		/// <summary>
		/// Every delete on the main grid is cancelled by setting Handled after a warning that
		/// original bill rows are removed in the original bill screen; the add handler below does
		/// the same for adds.
		/// </summary>
		public override void gridControl_DataBeforeDelete(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			MessageBox.Show("不能在这里删除数据！如果要删除原始清单数据，请在原始清单业务里完成。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			args.Handled =true;
		}

		public override void gridControl_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			MessageBox.Show("不能在这里添加数据！如果要添加原始清单数据，请在原始清单业务里完成。","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			args.Handled =true;
		}
		#endregion

		#region  SubForm
		/// <summary>
		/// These empty overrides replace any base handling of the sub-grid's add and delete events.
		/// </summary>
		public override void gridControlSon_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
		}

		public override void gridControlSon_DataBeforeDelete(object sender,Cyroto.Client.BizUIS.DataArgs args)
		{
		}
		#endregion

		#region 界面事件函数
		public override void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			// Only contract (@SUBSCTTREE) or project item (@OGNITEMS) nodes go on; any other node
			// leaves the grid as it is.
			if(!CheckTreeNodeSelected(new string[]{"@SUBSCTTREE","@OGNITEMS"},"合同或者计量项目"))
				return;

			Cyroto.Client.Selection selection = GridTree.SelectedNode.Tag as Cyroto.Client.Selection;
			string where="";
			
			// A contract node matches every bill whose contract number starts with the node value,
			// so a node value of A1 also picks rows for A10.
			if(selection.TypeFlag == "@SUBSCTTREE")
			{
				where=" BIZ_MSP_LISTMNG.CTCTNUM like '" + SqlText.Escape(selection.Value) + "%'";
			}
						
			if(selection.TypeFlag == "@OGNITEMS")
			{
				// A project node takes its contract number from an @SUBSCTTREE ancestor, so both
				// prefixes narrow the rows.
				string ctctnum="";
				GetParentValue(GridTree.SelectedNode,"@SUBSCTTREE",ref ctctnum);
				where=" BIZ_MSP_LISTMNG.CTCTNUM like '"+ SqlText.Escape(ctctnum) +"%' AND BIZ_MSP_LISTMNG.LISTPRJ like '" +  SqlText.Escape(selection.Value) + "%'";
			}

			// The result is kept in GridData before binding, and columns are set read-only after
			// each bind, in line with the guards that block adds and deletes here.
			gridControl.GridData=gridControl.SelectValue(where);
			gridControl.BindData(gridControl.GridData);	
			SetColumnOlnyRead();
		}
		

		public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
		{
			// With no tabs there is no sub-grid to fill.
			if(tabControl1.Controls.Count == 0)
				return;

			int cr = gridControl.Grid_View.FocusedRowHandle ;

			// The sub-grid is the first control on the selected tab; if that control is not a
			// GridControl, the method ends.
			Cyroto.Client.BizUIS.Controls.GridControl g = tabControl1.SelectedTab.Controls[0] as GridControl;
			if(g == null)
				return;
            			
			// An empty main grid leaves the sub-grid showing its previous rows.
			if(gridControl.Grid_View.RowCount>0)
			{
				DataRow dr = gridControl.Grid_View.GetDataRow(cr);
				string ctctnum = dr["CTCTNUM"].ToString();
				string prjcode=dr["LISTPRJ"].ToString();

				// Matches both keys exactly, unlike the prefix filters used for the main grid.
				string where=" BIZ_MSP_LISTCHECK.CTCTNUM = '" + SqlText.Escape(ctctnum) + "' AND BIZ_MSP_LISTCHECK.LISTPRJ = '" + SqlText.Escape(prjcode) + "'";
				
				// Loads only the sub-grid's own selected columns, with the two trailing arguments
				// left empty.
				DataSet DS=Cyroto.Client.Computer.GetData(g.GetColSelectItems(),where,"","");
				g.BindData(DS);
			}
		}

		public override void gridControl_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
		}

		#endregion

		#region SaveEvents
		public override void gridControlSon_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			// Edits made while the sub-grid is not in Normal state, such as while
			// gridControlSon_DataAdded holds NewAdded, are marked handled and skip the total.
			GridControl g = tabControl1.SelectedTab.Controls[0] as GridControl;	
			if(g.NowEditState !=EditState.Normal)
			{
				args.Handled =true;	
				return;
			}
		
			string FieldName = args.ID;
			object NewValue = args.NowValue;

			string exps = args.ColExp;
			switch(exps)
			{
				// Only AMOUNT edits recompute the total; edits to other columns change nothing
				// here.
				case "BIZ_MSP_LISTCHECK.AMOUNT": 
				{
					int c = gridControl.Grid_View.FocusedRowHandle;
					DataRow tdr =  gridControl.Grid_View.GetDataRow(c);
					string ctctnum=tdr["CTCTNUM"].ToString();
					string prjcode=tdr["LISTPRJ"].ToString();
					DataTable dtMain=((DataTable)gridControl.Grid_Control.DataSource);
					
					// Finds the focused item's row in the main grid's bound table by both keys.
					DataRow[] drMain = dtMain.Select("CTCTNUM = '"+SqlText.Escape(ctctnum)+"' AND  LISTPRJ = '"+SqlText.Escape(prjcode) + "'");

					// The main grid is in NewAdded only for the SaveUpdate below, and is set back
					// to Normal after it, also when the sum or the save throws.
					gridControl.NowEditState=EditState.NewAdded;
					try
					{
						DataTable dt=(DataTable)g.Grid_Control.DataSource;
						// CHECKAMT is the plain sum of AMOUNT over the sub-grid table's rows, leaving
						// out deleted rows and rows with no amount yet; for example, 120.5 plus 79.5
						// stores 200.
						decimal totamt =0;
						for(int i=0;i<dt.Rows.Count;i++)
						{
							if(dt.Rows[i].RowState==DataRowState.Deleted || dt.Rows[i]["AMOUNT"].ToString()=="")
								continue;
							totamt+=decimal.Parse(dt.Rows[i]["AMOUNT"].ToString());
						}

						drMain[0]["CHECKAMT"]=totamt;

						gridControl.SaveUpdate();
					}
					finally
					{
						gridControl.NowEditState=EditState.Normal;
					}
					break;
				}
				
			}
		}
		#endregion

		#region 新增行事件
		/// <summary>
		/// Copies the focused main row's keys into the new sub-grid row, both in memory and
		/// straight to BIZ_MSP_LISTCHECK by row ID, so the check row is tied to its bill item
		/// before any amount is entered.
		/// </summary>
		public override void gridControlSon_DataAdded(object sender,Cyroto.Client.BizUIS.DataArgs args)
		{
			if(tabControl1.Controls.Count == 0)
				return;
		
			int c = gridControl.Grid_View.FocusedRowHandle;
			Cyroto.Client.BizUIS.Controls.GridControl g = tabControl1.SelectedTab.Controls[0] as GridControl;
			if(g == null)
				return;

			g.NowEditState=EditState.NewAdded;
			if(gridControl.Grid_View.RowCount>0)
			{
				DataRow dr = gridControl.Grid_View.GetDataRow(c);
				string ctctnum = dr["CTCTNUM"].ToString();
				string prjcode = dr["LISTPRJ"].ToString();
				string prjnum = dr["CODE"].ToString();

				g.NowEditState=EditState.NewAdded;
				args.NowRow["CTCTNUM"]=ctctnum;
				args.NowRow["LISTPRJ"]=prjcode;
				// LISTPRJNAME is filled from the main row's CODE column.
				args.NowRow["LISTPRJNAME"]=prjnum;

				g.SaveCellUpdateBySql("BIZ_MSP_LISTCHECK.CTCTNUM",ctctnum,args.NowRow["ID"].ToString());
				g.SaveCellUpdateBySql("BIZ_MSP_LISTCHECK.LISTPRJ",prjcode,args.NowRow["ID"].ToString());
				g.SaveCellUpdateBySql("BIZ_MSP_LISTCHECK.LISTPRJNAME",prjnum,args.NowRow["ID"].ToString());
				// Back to Normal so that later AMOUNT edits pass the guard in
				// gridControlSon_DataAfterChanged.
				g.NowEditState=EditState.Normal;
			}
		}
		#endregion

	}

	/// <summary>
	/// Doubles single quotes so a value can sit inside the quoted SQL literals built on these
	/// screens, turning O'Neil into O''Neil; null becomes an empty string.
	/// </summary>
	internal static class SqlText
	{
		internal static string Escape(string value)
		{
			if(value == null)
				return "";
			return value.Replace("'","''");
		}
	}
}
