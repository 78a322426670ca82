/*
 * Browses reference standard documents in a tree-and-grid form built on the FILES tree.
 * Double-clicking a department node lists documents whose OFDEP starts with the node's value. A
 * file node combines the condition stored under CON in the node's Container with an exact CODE
 * match. A newly added row gets the table's next code and is saved at once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;

namespace CALVOZA
{
	public class WorkFlowList : frmTreeGrid
	{
		public WorkFlowList()
		{
			base.GUID="";
			this.Text = "依据标准库";
		}

		
		public override string ViewID
		{
			get
			{
				return "04cf2bb5-6af1-4de0-b20e-605b2b7aa0a3";	
			}
		}

		public override string TreeName
		{
			get
			{
				return "FILES";
			}
			// The setter forwards to the base, but the getter always returns FILES.
			set
			{

				base.TreeName = value;
			}
		}

		public override void Start(params object[] args)
		{
			base.Start(new object[] { ViewID });
		}

		/// <summary>
		/// Base handling runs first; then Code is filled and SaveNew stores the row, so every added
		/// document gets a code with no further input.
		/// </summary>
		public override void gridControl_DataAdded(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{

			base.gridControl_DataAdded (sender, args);
			
			DataRow dr = args.NowRow;
		
			bool type=false;
			string table =this.gridControl.TableName;
			dr["Code"] = Cyroto.Client.BizCommon.GetCodeColNextCode(table,"code","",ref type);

			this.SaveNew();
		}

		public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			string exp="";
			
			Selection selection = treeView1.SelectedNode.Tag as Selection;
			string where ="";
			if(selection.TypeFlag == "@DEP")
			{
				where=" BIZ_DOC_CLGTDOC.OFDEP like '" + SqlText.Escape(selection.Value) + "%'";
			}
			      
			
			if(selection.TypeFlag == "@FILES")
			{        
				if(selection.Container.Contains("CON"))
				{
					exp = selection.Container["CON"] as string;
				}
				where=(exp == "" ? "" : exp + " and") + " BIZ_DOC_CLGTDOC.CODE = '" + SqlText.Escape(selection.Code) + "'";
            }

			gridControl.GridData = gridControl.SelectValue(where);			
			gridControl.BindData(gridControl.GridData);	
		}
	}
}
