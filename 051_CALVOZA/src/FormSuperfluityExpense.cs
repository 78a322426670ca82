/*
 * Extra-expense variant of JDITEMS: the lower tree lists extra-expense settings, and New writes to
 * BIZ_MSP_SUPLIST. It keeps the inherited check cascade, GetCheckedNodes and CheckCTSelected, and
 * replaces the tree names, the item check, New and both double-click filters. New also requires a
 * leaf contract section. It looks each ticked setting up by code in BIZ_CDR_SUPLIST to copy its
 * chapter number and unit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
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
	public class FormSuperfluityExpense : JDITEMS
	{
		private System.ComponentModel.IContainer components = null;
		public FormSuperfluityExpense()
		{
			InitializeComponent();
			this.Text = "额外费用";

		}

		public override string ViewID
		{
			get
			{
				return "6653297c-9202-499c-bb2a-0ef509b29a8a";
			}
		}

        public override string TopTreeName
        {
            get
            {
                return "SUBSCTTREE";
            }
        }

        public override string BottomTreeName
        {
            get
            {
                return "CDR_SUPLIST";
            }
        }

		/// <summary>
		/// Repeats the JDITEMS layout and wiring; the only difference is the caption the bottom
		/// tree is loaded under.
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
			this.treeView1.Dock = DockStyle.Fill;
			this.treeView1.BringToFront();

			Cyroto.Client.BizUIS.BizUIS myLoad = new Cyroto.Client.BizUIS.BizUIS();
			myLoad.LoadTrees(TopTree, TopTreeName, "标段合同");
			myLoad.TreeLoadIndex = 0;
			myLoad.LoadTrees(this.treeView1, BottomTreeName, "额外费用设置");

			TopTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TopTree_NodeMouseDoubleClick);
			this.treeView1.CheckBoxes = true;
			this.treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
			this.treeView1.HideSelection = false;
			this.TopTree.HideSelection = false;
		}

		//检查所选类型是否正确
		public override bool CheckUnitSelected()
		{
			if (this.treeView1.SelectedNode == null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			if (this.treeView1.SelectedNode.Tag == null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			if (this.treeView1.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection))
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			Cyroto.Client.Selection slt = (Cyroto.Client.Selection)this.treeView1.SelectedNode.Tag;
			// Accepts only a Selection from the extra-expense settings tree; any other flag warns
			// and returns false.
			if (slt.TypeFlag != "@CDR_SUPLIST")
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			return true;


		}
		#region  禁用工具栏新增;指定合同标段工程量条目

        public override System.Data.DataRow New()
        {
            // GetNodeCount(true) counts all descendants, so a section with two children and four
            // grandchildren gives 6 and is refused; only a leaf gives 0. With nothing selected the
            // count is also 0, and CheckCTSelected then warns.
            int pNode = TopTree.SelectedNode == null ? 0 : TopTree.SelectedNode.GetNodeCount(true);
            if (pNode > 0)
            {
                FrameManager.ShowWarning("该节点有子节点，请选中最低级节点！");
                return null;
            }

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
            if (slt1.TypeFlag != "@CDR_SUPLIST")
            {
                FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
                return null;
            }
            gridControl.NowEditState = EditState.Browsing;
            System.Collections.Hashtable hTable = new System.Collections.Hashtable();
            // Gathers every ticked extra-expense setting, not only the selected one.
            GetCheckedNodes(ref hTable, this.treeView1, "@CDR_SUPLIST");
            System.Collections.ArrayList al = new System.Collections.ArrayList(hTable.Values);

            string CTCTNUM = slt.Value;
            rss = new DataRow[al.Count];
            // Filled back to front as in JDITEMS: the last item in al goes to rss[0].
            for (int i = al.Count - 1; i >= 0; i--)
            {
                string LISTPRJ = al[i].ToString();
                // A setting already linked to this section keeps a null slot and gets no new row
                // or code.
                object obj = Agent.CallService(implementAssemblyName, "ExcuteScalar", new object[] { "select id from BIZ_MSP_SUPLIST where CTCTNUM = '" + EscapeSql(CTCTNUM) + "' AND LISTPRJ = '" + EscapeSql(LISTPRJ) + "'" });
                if (obj == null && al.IndexOf(al[i]) == i)
                {
                    // The ticked value is looked up as a code in BIZ_CDR_SUPLIST; each ticked code
                    // needs a row there, and only the first returned row is read.
                    DataTable dt = Agent.CallService(implementAssemblyName, "GetDataTable", new object[] { "select chapternum,listunit from BIZ_CDR_SUPLIST where code = '" + EscapeSql(LISTPRJ) + "'" }) as DataTable;
                    string CHAPTERNUM = dt.Rows[0]["chapternum"].ToString();
                    // DataRow lookup by name falls back to a case-insensitive match, so LISTUNIT
                    // finds the listunit column.
                    string LISTUNIT = dt.Rows[0]["LISTUNIT"].ToString();
                    DataRow dr = gridControl.GridData.Tables[0].NewRow();
                    dr["ID"] = System.Guid.NewGuid().ToString();
                    dr["CTCTNUM"] = CTCTNUM;
                    dr["LISTPRJ"] = LISTPRJ;
                    dr["LISTNUM"] = LISTPRJ;
                    dr["CHAPTERNUM"] = CHAPTERNUM;
                    dr["UNIT"] = LISTUNIT;
                    gridControl.GridData.Tables[0].Rows.Add(dr);
                    rss[al.Count - i - 1] = dr;
                }
            }

            // Rows are saved first so that the code loop can update them by ID.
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
                // Each created row draws the next BIZ_MSP_SUPLIST.CODE value, which is set on the
                // row and written by ID to the saved record.
                string Code = BizCommon.GetCodeColNextCode("BIZ_MSP_SUPLIST", "CODE", "", ref IsRepeat);
                rss[i]["Code"] = Code;
                gridControl.SaveCellUpdateBySql("BIZ_MSP_SUPLIST.CODE", Code, rss[i]["ID"].ToString());
            }

            gridControl.NowEditState = EditState.Browsing;
            // Always returns null; results appear through GridData.
            return null;
        }
		#endregion

            //合同段双击指定表格中对应数据
		public override void TopTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
            if (!CheckCTSelected())
            {
                return;
            }

            Cyroto.Client.Selection slt = (Cyroto.Client.Selection)this.TopTree.SelectedNode.Tag;
            string CTCTNUM = slt.Value;
            // CTCTNUM is matched by prefix, so a parent section value also brings in rows of
            // sections whose value starts with it.
            string strValueS = " BIZ_MSP_SUPLIST.CTCTNUM like '" + EscapeSql(CTCTNUM) + "%'";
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

			string CTCTNUM = slt.Value;
			string LISTPRJ = slt1.Value;

            // Both values are prefix matches; the item tree must hold an extra-expense setting, or
            // CheckUnitSelected stops the filter.
            string strValueS = " BIZ_MSP_SUPLIST.CTCTNUM like '" + EscapeSql(CTCTNUM) + "%' AND BIZ_MSP_SUPLIST.LISTPRJ like '" + EscapeSql(LISTPRJ) + "%'";
			this.GridData = this.SelectValue(strValueS);
			this.BindData(this.GridData);
		}


		/// <summary>
		/// Releases the designer container built by InitializeComponent, then lets the base form
		/// dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "FormSuperfluityExpense";
		}
		#endregion
	}
}
