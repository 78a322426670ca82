/*
 * Builds a settlement form on frmTreeGrid with two trees above the grid: contract sections on top,
 * and checkable units and sub-projects below. LoadInputTree splits the tree panel, loads both
 * trees and wires the check and double-click handlers. Ticking a node ticks all its ancestors, and
 * GetCheckedNodes relies on that because it only walks down through checked nodes. New pairs the
 * selected contract section with each ticked item, saves the pairs not yet in BIZ_PRG_PARTLIST,
 * then writes a generated code into each new row. Double-clicks filter the grid by prefix, and
 * subclasses reuse the flow with other trees and tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Client.Report;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Common.ContextCache;
namespace CALVOZA
{
	public class JDITEMS : Cyroto.Client.BizUIS.Forms.frmTreeGrid
	{
		/// <summary>
		/// 业务服务程序集：查重与取章节单位的服务
		/// </summary>
		protected string implementAssemblyName = "Cyroto.BO.LoginBO.dll";

		public JDITEMS()
		{
			this.GUID ="";
		}

		public override string ViewID
		{
			get
			{
				return "d2afd237-9a6a-4ff0-80ff-87650c98e7bf";
			}
		}

		public virtual string TopTreeName
		{
			get
			{
				return "SUBSCTTREE";
			}
		}

		public virtual string BottomTreeName
		{
			get
			{
				return "PRJUNIT";
			}
		}


	
		/// <summary>
		/// Ignores args and always starts the base form with ViewID, so a subclass changes the
		/// loaded view only by overriding ViewID.
		/// </summary>
		public override void Start(object[] args)
		{
			base.Start(new object[]{ViewID});
		}


		/// <summary>
		/// Created in LoadInputTree and null until it runs; CheckCTSelected, New and the
		/// double-click handlers all read its SelectedNode.
		/// </summary>
		private TreeView _TopTree;

		public virtual TreeView TopTree
		{
			get
			{
				return _TopTree;
			}
			set
			{
				_TopTree = value;
			}
		}

		//SQL文本中的单引号转义
		protected static string EscapeSql(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
			// becomes O''Neil, and null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// TreeName is not used; the two trees are loaded from TopTreeName and BottomTreeName,
		/// which subclasses override.
		/// </summary>
		public override void LoadInputTree(string TreeName)
		{
			this.treeView1.Dock = DockStyle.None;

			TopTree = new TreeView();
			TopTree.Height = 240;
			panTree.Controls.Add(TopTree);
			TopTree.Dock = DockStyle.Top;
			TopTree.BringToFront();

			Splitter spl = new Splitter();
			spl.Dock = DockStyle.Top;
			panTree.Controls.Add(spl);
			spl.BringToFront();
			// The BringToFront calls order TopTree, the splitter and treeView1 from back to front.
			// WinForms docks from the back forward, so TopTree takes the top 240 pixels, the
			// splitter sits under it and treeView1 fills what is left.
			this.treeView1.Dock = DockStyle.Fill;
			this.treeView1.BringToFront();

			
		
			Cyroto.Client.BizUIS.BizUIS myLoad = new Cyroto.Client.BizUIS.BizUIS();
			myLoad.LoadTrees(TopTree, TopTreeName, "标段合同");
			myLoad.TreeLoadIndex = 0;
			myLoad.LoadTrees(this.treeView1, BottomTreeName, "单位分部分项");

			TopTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler( TopTree_NodeMouseDoubleClick );
			this.treeView1.CheckBoxes = true;
			this.treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
			// Keeps the selected nodes highlighted while the grid has focus; New and the
			// double-click handlers act on SelectedNode of both trees, not on the ticks alone.
			this.treeView1.HideSelection = false;
			this.TopTree.HideSelection = false;
		}

		//选择某个节点及下级节点
		public virtual void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Checking and unchecking cascade in opposite directions. Ticking C under B under A
			// ticks B and A but leaves C's children as they are, while unticking A unticks B, C
			// and everything beneath them.
			bool bl = e.Node.Checked;
			if (!bl)
			{
				SetChecks(e.Node);
			}
			else
			{
				SetParentChecked(e.Node);
			}
		}

		public virtual void SetParentChecked(TreeNode Node)
		{
			if (Node.Parent != null)
			{
				Node.Parent.Checked = true;
				SetParentChecked(Node.Parent);
			}
		}

		public virtual void SetChecks(TreeNode Node)
		{
			bool bl = Node.Checked;
			for (int i = 0; i < Node.Nodes.Count; i++)
			{
				Node.Nodes[i].Checked = bl;
				SetChecks(Node.Nodes[i]);
			}
		}


		//得到选中的节点
		public virtual void GetCheckedNodes(ref System.Collections.Hashtable t, TreeView Tree, string TypeFlag)
		{
			if (t == null)
			{
				t = new System.Collections.Hashtable();
			}
			for (int i = 0; i < Tree.Nodes.Count; i++ )
			{
				GetCheckedNodes(ref t, Tree.Nodes[i], TypeFlag);
			}


		}

		public virtual void GetCheckedNodes(ref System.Collections.Hashtable t, TreeNode Node, string TypeFlag)
		{
			if (t == null)
			{
				t = new System.Collections.Hashtable();
			}
			// An unchecked node ends the walk for its whole subtree. A checked node's Tag must be
			// a Selection, and its Value is stored only when TypeFlag matches, though mismatched
			// nodes are still walked through. Keys come from t.Count, so three matches land under
			// 0, 1 and 2, and one Value may appear twice.
			if (Node.Checked)
			{
				Cyroto.Client.Selection slts = (Cyroto.Client.Selection)Node.Tag;
				if (slts.TypeFlag == TypeFlag)
				{
					t.Add(t.Count, slts.Value);
				}
				for (int i = 0; i < Node.Nodes.Count; i++ )
				{
					GetCheckedNodes(ref t, Node.Nodes[i], TypeFlag);
				}
			}
		}

		//带描述 
		public virtual void GetCheckedNodesDesc(ref System.Collections.Hashtable t, TreeView Tree, string TypeFlag)
		{
			if (t == null)
			{
				t = new System.Collections.Hashtable();
			}
			for (int i = 0; i < Tree.Nodes.Count; i++)
			{
				GetCheckedNodesDesc(ref t, Tree.Nodes[i], TypeFlag);
			}


		}

		public virtual void GetCheckedNodesDesc(ref System.Collections.Hashtable t, TreeNode Node, string TypeFlag)
		{
			if (t == null)
			{
				t = new System.Collections.Hashtable();
			}
			// Same walk as GetCheckedNodes, but the key is the Selection's Code and the value is
			// the node text; a second checked node with the same Code makes Hashtable.Add throw
			// ArgumentException.
			if (Node.Checked)
			{
				Cyroto.Client.Selection slts = (Cyroto.Client.Selection)Node.Tag;
				if (slts.TypeFlag == TypeFlag)
				{
					t.Add(slts.Code, Node.Text);
				}
				for (int i = 0; i < Node.Nodes.Count; i++)
				{
					GetCheckedNodesDesc(ref t, Node.Nodes[i], TypeFlag);
				}
			}
		}
		private DataRow[] _rss;
		/// <summary>
		/// Rows created by the last New call, one slot per ticked item; slots for items that
		/// already had a row stay null.
		/// </summary>
		public virtual DataRow[] rss
		{
			set
			{
				_rss = value;
			}
			get
			{
				return _rss;
			}
		}

		#region 检验节点是否被选中

		//检查合同标段是否被选中
		public virtual bool CheckCTSelected()
		{
			if (this.TopTree.SelectedNode == null)
			{
				FrameManager.ShowWarning("请选中特定的合同标段节点");
				return false;
			}
			if (this.TopTree.SelectedNode.Tag == null)
			{
				FrameManager.ShowWarning("请选中特定的合同标段节点");
				return false;
			}
			if (this.TopTree.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection))
			{
				FrameManager.ShowWarning("请选中特定的合同标段节点");
				return false;
			}
			Cyroto.Client.Selection slt =(Cyroto.Client.Selection) this.TopTree.SelectedNode.Tag;
			// The flag is compared as a literal, so it does not follow an override of TopTreeName.
			if (slt.TypeFlag != "@SUBSCTTREE")
			{
				FrameManager.ShowWarning("请选中特定的合同标段节点");
				return false;
			}
			return true;


		}

		//检查所选类型是否正确
        public virtual bool CheckUnitSelected()
		{
			if (this.treeView1.SelectedNode == null)
			{
				FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
				return false;
			}
			if (this.treeView1.SelectedNode.Tag == null)
			{
				FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
				return false;
			}
			if (this.treeView1.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection))
			{
				FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
				return false;
			}
			Cyroto.Client.Selection slt = (Cyroto.Client.Selection)this.treeView1.SelectedNode.Tag;
			if (slt.TypeFlag != "@PRJUNIT")
			{
				FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
				return false;
			}
			return true;


		}
		#endregion

		#region  禁用工具栏新增;指定合同标段工程量条目

        public override System.Data.DataRow New()
        {
            if (!CheckCTSelected())
            {
                return null;
            }
            
            if (!CheckUnitSelected())
            {
                return null;
            }
            Cyroto.Client.Selection slt = (Cyroto.Client.Selection)this.TopTree.SelectedNode.Tag;
            Cyroto.Client.Selection slt1 = (Cyroto.Client.Selection)this.treeView1.SelectedNode.Tag;
            if (slt1.TypeFlag != "@PRJUNIT")
            {
                FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
                return null;
            }
            gridControl.NowEditState = EditState.Browsing;
            System.Collections.Hashtable hTable = new System.Collections.Hashtable();
            // Collects every ticked unit or sub-project, not just the selected one; the selected
            // node only has to pass CheckUnitSelected.
            GetCheckedNodes(ref hTable, this.treeView1, "@PRJUNIT");
            System.Collections.ArrayList al = new System.Collections.ArrayList(hTable.Values);

            string OFCONT = slt.Value;
            rss = new DataRow[al.Count];
            // Walks the list from the end while filling rss from the front: with three items,
            // al[2] lands in rss[0] and al[0] lands in rss[2].
            for (int i = al.Count - 1; i >= 0; i--)
            {
                string SUNPRJ = al[i].ToString();
                // When a row for this section and item already exists, its rss slot stays null, so
                // running New again adds no second row for that pair.
                object obj = Agent.CallService(implementAssemblyName, "ExcuteScalar", new object[] { "select id from BIZ_PRG_PARTLIST where OFCONT = '" + EscapeSql(OFCONT) + "' AND SUNPRJ = '" + EscapeSql(SUNPRJ) + "'" });
                if (obj == null && al.IndexOf(al[i]) == i)
                {
                    DataRow dr = gridControl.GridData.Tables[0].NewRow();
                    dr["ID"] = System.Guid.NewGuid().ToString();
                    dr["OFCONT"] = OFCONT;
                    dr["SUNPRJ"] = SUNPRJ;
                    gridControl.GridData.Tables[0].Rows.Add(dr);
                    rss[al.Count - i - 1] = dr;
                }
            }

            // The rows are saved before any code is generated; the loop below then updates the
            // saved rows by their ID.
            SaveNew();
            gridControl.NowEditState = EditState.Browsing;
            gridControl.NowEditState = EditState.Modify;

            for (int i = 0; i < rss.Length; i++)
            {
                if (rss[i] == null)
                {
                    continue;
                }
                bool IsRepeat = true;
                // Each call draws the next BIZ_PRG_PARTLIST.CODE value, which is set on the
                // in-memory row and written through SaveCellUpdateBySql to the record with that
                // ID.
                string Code = BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", "", ref IsRepeat);
                rss[i]["Code"] = Code;
                gridControl.SaveCellUpdateBySql("BIZ_PRG_PARTLIST.CODE", Code, rss[i]["ID"].ToString());
            }

            gridControl.NowEditState = EditState.Browsing;
            // Always returns null, whether rows were added or not; the new rows reach the grid
            // through GridData.
            return null;
        }
		#endregion

		public override void gridControl_DataBeforeDelete(object sender, DataArgs args)
		{
			args.Handled = false;
		}

		public override void gridControl_DataBeforeAdd(object sender, DataArgs args)
		{
			args.Handled = true;
		}
		//合同段双击指定表格中对应数据
		public virtual void TopTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
            if (!CheckCTSelected())
            {
                return;
            }

            Cyroto.Client.Selection slt = (Cyroto.Client.Selection)this.TopTree.SelectedNode.Tag;
            string OFCONT = slt.Value;
            // Prefix match: a section value of A01 also shows rows whose OFCONT starts with A01,
            // such as A0102.
            string strValueS = " BIZ_PRG_PARTLIST.OFCONT like '" + EscapeSql(OFCONT) + "%'";
            this.GridData = this.SelectValue(strValueS);
            this.BindData(this.GridData);
		}

		public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (!CheckCTSelected())
			{
				return;
			}
			if (!CheckUnitSelected())
			{
				return;
			}
			Cyroto.Client.Selection slt = (Cyroto.Client.Selection)this.TopTree.SelectedNode.Tag;
			Cyroto.Client.Selection slt1 = (Cyroto.Client.Selection)this.treeView1.SelectedNode.Tag;

			string OFCONT = slt.Value;
			string SUNPRJ = slt1.Value;

			string strValueS = " BIZ_PRG_PARTLIST.OFCONT like '" + EscapeSql(OFCONT) + "%' AND BIZ_PRG_PARTLIST.SUNPRJ like '" + EscapeSql(SUNPRJ) + "%'";
			this.GridData = this.SelectValue(strValueS);
			this.BindData(this.GridData);
		}


	
	}
}
