/*
 * Deduction-listing variant of JDITEMS, built like the extra-expense form: the lower tree holds
 * deduction settings, and New writes to BIZ_MSP_DDCTLIST. The inherited check cascade,
 * checked-node walk and section check are reused, while the tree names, the item check, New and
 * the two double-click filters are replaced. New refuses a contract section that has child nodes.
 * For each ticked setting not yet linked to the section, it copies chapter number and unit from
 * BIZ_CDR_DDCTLIST, saves the rows and then assigns codes.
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
	public class FormDeductListing : JDITEMS
	{

		/// <summary>
		/// Releases the container created in InitializeComponent, which the constructor calls,
		/// before the base form is disposed.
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
			this.Text = "FormDeductListing";
		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		public FormDeductListing()
		{
			// Creates components before the caption is set; the later Text assignment replaces the
			// designer's caption.
			InitializeComponent();
			this.Text = "扣缓支清单";
		}

		public override string ViewID
		{
			get
			{
				return "82bd3649-d3b2-456f-8fa7-4bf07d9cd39f";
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
				// Tree loaded into treeView1; CheckUnitSelected and New expect the flag
				// @CDR_DDCTLIST on its nodes.
				return "CDR_DDCTLIST";
			}
		}

		/// <summary>
		/// TreeName is ignored; the top tree comes from TopTreeName and the bottom one from
		/// BottomTreeName, under the deduction-settings caption.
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
			myLoad.LoadTrees(this.treeView1, BottomTreeName, "扣缓支清单设置");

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
			// Only a deduction-setting Selection passes; other flags warn and return false.
			if (slt.TypeFlag != "@CDR_DDCTLIST")
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			return true;


		}
		#region  禁用工具栏新增;指定合同标段工程量条目

        public override System.Data.DataRow New()
        {
            // A section with any descendant is refused: one child with three grandchildren counts
            // 4. An empty selection counts 0 and falls through to the warning from
            // CheckCTSelected.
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
            if (slt1.TypeFlag != "@CDR_DDCTLIST")
            {
                FrameManager.ShowWarning("请选中特定的清单设置节点");
                return null;
            }
            gridControl.NowEditState = EditState.Browsing;
            System.Collections.Hashtable hTable = new System.Collections.Hashtable();
            // Every ticked deduction setting is collected, whichever node is selected.
            GetCheckedNodes(ref hTable, this.treeView1, "@CDR_DDCTLIST");
            System.Collections.ArrayList al = new System.Collections.ArrayList(hTable.Values);

            string CTCTNUM = slt.Value;
            rss = new DataRow[al.Count];
            // Reverse walk, forward fill: for two items, al[1] goes to rss[0] and al[0] to rss[1].
            for (int i = al.Count - 1; i >= 0; i--)
            {
                string LISTPRJ = al[i].ToString();
                // If the section already has a row for this setting, the slot stays null and no
                // row or code is made.
                object obj = Agent.CallService(implementAssemblyName, "ExcuteScalar", new object[] { "select id from BIZ_MSP_DDCTLIST where CTCTNUM = '" + EscapeSql(CTCTNUM) + "' AND LISTPRJ = '" + EscapeSql(LISTPRJ) + "'" });
                if (obj == null && al.IndexOf(al[i]) == i)
                {
                    // The setting's code must have a row in BIZ_CDR_DDCTLIST; chapter and unit
                    // come from the first row returned, with the unit read through a
                    // case-insensitive column name.
                    DataTable dt = Agent.CallService(implementAssemblyName, "GetDataTable", new object[] { "select chapternum,listunit from BIZ_CDR_DDCTLIST where code = '" + EscapeSql(LISTPRJ) + "'" }) as DataTable;
                    string CHAPTERNUM = dt.Rows[0]["chapternum"].ToString();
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

            // Saving comes before code assignment, since codes are written back by row ID.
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
                // Draws one new BIZ_MSP_DDCTLIST.CODE value per created row, sets it on the row
                // and writes it by ID.
                string Code = BizCommon.GetCodeColNextCode("BIZ_MSP_DDCTLIST", "CODE", "", ref IsRepeat);
                rss[i]["Code"] = Code;
                gridControl.SaveCellUpdateBySql("BIZ_MSP_DDCTLIST.CODE", Code, rss[i]["ID"].ToString());
            }

            gridControl.NowEditState = EditState.Browsing;
            // Returns null in every case.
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
            // Prefix match on CTCTNUM, so rows of sections whose value begins with the selected
            // one are shown too.
            string strValueS = " BIZ_MSP_DDCTLIST.CTCTNUM like '" + EscapeSql(CTCTNUM) + "%'";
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

			// Filters by both the section and the deduction setting, each as a prefix.
			string strValueS = " BIZ_MSP_DDCTLIST.CTCTNUM like '" + EscapeSql(CTCTNUM) + "%' AND BIZ_MSP_DDCTLIST.LISTPRJ like '" + EscapeSql(LISTPRJ) + "%'";
			this.GridData = this.SelectValue(strValueS);
			this.BindData(this.GridData);
		}

	}
}
