/*
 * Manages bill-of-quantities items per contract section, with a contract tree above a checkbox
 * tree of item codes. Double-clicking a contract, or an item under a selected contract, reloads
 * the grid from BIZ_MSP_LISTMNG filtered by contract number prefix and item prefix. New turns
 * every checked item into a BIZ_MSP_LISTMNG row for the selected leaf contract, skipping items
 * that already have one. It saves those rows first, then gives each new row a sequential CODE in a
 * second pass.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;

namespace CALVOZA
{
    public class JLITEMS : JDITEMS
    {
        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "4b2655b7-0ac7-4375-b7e5-90c7a48ee805";
            }
        }
        public override string BottomTreeName
        {
            get
            {
                return "LISTMNG";
            }
        }
        /// <summary>
        /// 加载输入树
        /// </summary>
        public override void LoadInputTree(string TreeName)
        {
            // WinForms docks controls from the back of the z-order forward. Bringing the top tree,
            // then the splitter, then the item tree to the front makes the top tree take 240
            // pixels at the top, puts the splitter below it and lets the item tree fill the rest.
            this.treeView1.Dock = DockStyle.None;
            this.TopTree = new TreeView();
            this.TopTree.Height = 240;
            this.panTree.Controls.Add(TopTree);
            this.TopTree.Dock = DockStyle.Top;
            TopTree.BringToFront();

            Splitter sp = new Splitter();
            sp.Dock = DockStyle.Top;
            this.panTree.Controls.Add(sp);
            sp.BringToFront();
                                
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.BringToFront();

            Cyroto.Client.BizUIS.BizUIS bUIS = new Cyroto.Client.BizUIS.BizUIS();
            bUIS.LoadTrees(this.TopTree, this.TopTreeName, "标段合同");
            bUIS.TreeLoadIndex = 0;
            bUIS.LoadTrees(this.treeView1, this.BottomTreeName, "清单项目");

            TopTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TopTree_NodeMouseDoubleClick);
            // Checkboxes are turned on because New works from the checked item nodes, not only the
            // selected one.
            treeView1.CheckBoxes = true;
            treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
            treeView1.HideSelection = false;
            TopTree.HideSelection = false;
        }

      

        /// <summary>
        /// 检查选中的是否为清单项目节点
        /// </summary>
        /// <returns>true表示为清单项目节点，false表示不为清单项目节点</returns>
        public override bool CheckUnitSelected()
        {
            // Each failing case shows the same warning and returns false. The tag must be exactly
            // a Selection, since the GetType test rejects subclasses, and its TypeFlag must be
            // @LISTMNG.
            if (this.treeView1.SelectedNode == null)
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (this.treeView1.SelectedNode.Tag == null)
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (this.treeView1.SelectedNode.Tag.GetType() != typeof(Selection))
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            Selection gr = (Selection)this.treeView1.SelectedNode.Tag;
            if (gr.TypeFlag != "@LISTMNG")
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 左边导航树上面的树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TopTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            bool bCheck = this.CheckCTSelected();
            if (bCheck == false)
                return;
            Selection gr1 = (Selection)this.TopTree.SelectedNode.Tag;
            string ctnum = gr1.Value;
            // The trailing % makes this a prefix match, so a contract value A1 also lists rows
            // whose CTCTNUM is A12.
            string condition = " BIZ_MSP_LISTMNG.CTCTNUM like '" + SqlText(ctnum) + "%'";
            this.GridData = this.SelectValue(condition);
            this.BindData(this.GridData);
        }
        /// <summary>
        /// 左边导航树下面的树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            bool bCheck = this.CheckCTSelected();
            if (bCheck == false)
                return;
            bCheck = this.CheckUnitSelected();
            if (bCheck == false)
                return;

            Selection gr1 = (Selection)this.TopTree.SelectedNode.Tag;
            Selection gr2 = (Selection)this.treeView1.SelectedNode.Tag;
            string ctnum = gr1.Value;
            string prj = gr2.Value;
            string condition = " BIZ_MSP_LISTMNG.CTCTNUM like '" + SqlText(ctnum) + "%' AND BIZ_MSP_LISTMNG.LISTPRJ like '" + SqlText(prj) + "%'";
            this.GridData = this.SelectValue(condition);
            this.BindData(this.GridData);
        }

       

       


        /// <summary>
        /// 新增记录
        /// </summary>
        /// <returns></returns>
        public override DataRow New()
        {
            // GetNodeCount(true) counts all descendants, so any contract node with children is
            // rejected and rows can only be added under a lowest-level contract; this check runs
            // before the contract selection check.
            int i = this.TopTree.SelectedNode == null ? 0 : this.TopTree.SelectedNode.GetNodeCount(true);
            if (i > 0)
            {
                Cyroto.Client.BizUI.FrameManager.ShowWarning("该节点有子节点，请选中最低级节点！");
                return null;
            }
            bool bCheck = this.CheckCTSelected();
            if (bCheck == false)
                return null;

            bCheck = this.CheckUnitSelected();
            if (bCheck == false)
                return null;
            Selection gr1 = (Selection)this.TopTree.SelectedNode.Tag;
            Selection gr2 = (Selection)this.treeView1.SelectedNode.Tag;
            if (gr2.TypeFlag != "@LISTMNG")
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            this.gridControl.NowEditState = EditState.Watching;           
            Hashtable htvalue = new Hashtable();
            Hashtable htdesc = new Hashtable();
            // Both tables are filled from the checked @LISTMNG nodes of the item tree; the
            // description is later fetched with the item value as key, so the two must cover the
            // same nodes.
            this.GetCheckedNodes(ref htvalue, this.treeView1, "@LISTMNG");
            this.GetCheckedNodesDesc(ref htdesc, this.treeView1, "@LISTMNG");

            ArrayList arr = new ArrayList(htvalue.Values);
            string ctnum = gr1.Value;
    
            // rss has one slot per checked item. The loop runs from the end and stores each new
            // row at arr.Count - i1 - 1, so with three items i1 = 2 fills slot 0 and i1 = 0 fills
            // slot 2, restoring forward order. An item that already exists leaves its slot null.
            rss = new DataRow[arr.Count];
            for (int i1 = arr.Count - 1; i1 >= 0; i1--)
            {
                string prj = arr[i1].ToString();
                // A non-null scalar means this contract already holds the item, and no row is
                // added for it.
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "select id from BIZ_MSP_LISTMNG where CTCTNUM = '" + SqlText(ctnum) + "' AND LISTPRJ = '" + SqlText(prj) + "'" });
                if (obj == null)
                {
                    // Chapter and unit come from the first biz_cdr_listmng row whose code equals
                    // the item code; quantities, prices and cuts start at 0.
                    DataTable t = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select chapternum,listunit from biz_cdr_listmng where code = '" + SqlText(prj) + "'" }) as DataTable;
                    string chapternum =t.Rows[0]["chapternum"].ToString();
                    string unit =t.Rows[0]["LISTUNIT"].ToString();
                    DataRow newRow = gridControl.GridData.Tables[0].NewRow();
                    newRow["ID"] = System.Guid.NewGuid().ToString();
                    newRow["CTCTNUM"] = ctnum;
                    newRow["LISTPRJ"] = prj;
                    newRow["LISTDESC"] = htdesc[prj].ToString();
                    newRow["LISTNUM"] = prj;
                    newRow["CHAPTERNUM"] = chapternum;
                    newRow["UNIT"] = unit;
                    newRow["AMOUNT"] = 0;
                    newRow["UNITPRICE"] = 0;
                    newRow["CHECKAMT"] = 0;
                    newRow["NTADDCUT"] = 0;
                    newRow["CHGCUT"] = 0;
                    gridControl.GridData.Tables[0].Rows.Add(newRow);
                    rss[arr.Count - i1 - 1] = newRow;
                }
            }
            // Rows are saved before codes are assigned, so each code update below targets a row
            // that already exists under its ID.
            this.SaveNew();
                              
            // The state passes through Saved to Editing so the cell updates below run in edit
            // mode; it is set back to Saved after the loop.
            this.gridControl.NowEditState = EditState.Saved;
            this.gridControl.NowEditState = EditState.Editing;

            for (int i1 = 0; i1 < rss.Length; i1++)
            {
                if (rss[i1] == null)
                    continue;
                bool p = false;
                // Codes are requested one at a time in slot order, so new rows receive consecutive
                // codes in the order of the checked items.
                string code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_MSP_LISTMNG", "CODE", "", ref p);
                rss[i1]["Code"] = code;
                this.gridControl.SaveCellUpdateBySql("BIZ_MSP_LISTMNG.CODE", code, rss[i1]["ID"].ToString());
            }            

            this.gridControl.NowEditState = EditState.Saved;
            // Every path returns null; the new rows are already in the grid's table and saved.
            return null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes, so a value a'b becomes a''b inside the quoted SQL literal;
            // null passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
