/*
 * Manages bills of quantities per contract section. A top tree of section contracts and a checkbox
 * tree of list items filter the grid by prefix on double-click. New inserts one bill row for each
 * checked list item not yet recorded under the selected leaf contract, then gives each row a code.
 * A toolbar combo picks one of six list views; changing it opens a new frmListManager for that
 * view id and disposes the current one, so each window serves one view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using System.Collections;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using System.Resources;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.JScript;
using FarPoint.Win.Spread.Model;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Design;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;

namespace CALVOZA
{
    public class frmListManager : JDITEMS
    {
        /// <summary>
        /// Toolbar combo of list kinds; its selected index is the key into ht.
        /// </summary>
        public ToolStripComboBox cbbox;
        /// <summary>
        /// Stays false until the first SelectedIndexChanged, which LoadToolBarChild raises by
        /// setting the initial index, so that programmatic selection does not open another window.
        /// </summary>
        Boolean Initfrm = false;
        /// <summary>
        /// Combo position handed over from the window that opened this one; 0 for the parameterless
        /// constructor.
        /// </summary>
        private int cbboxIndex = 0;
        /// <summary>
        /// Maps combo index 0 to 5 to a view id; filled by Creathashtable.
        /// </summary>
        Hashtable ht;

        #region 清理
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 代码

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// View id chosen through the combo; while it is empty, ViewID falls back to the first list
        /// view.
        /// </summary>
        private string ID = "";
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmListManager";
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Keys must match the combo item order in LoadToolBarChild, since the selected index is
        /// looked up here unchanged; ht must already exist.
        /// </summary>
        private void Creathashtable()
        {
            ht[0] = "4b2655b7-0ac7-4375-b7e5-90c7a48ee805";
            ht[1] = "6653297c-9202-499c-bb2a-0ef509b29a8a";
            ht[2] = "82bd3649-d3b2-456f-8fa7-4bf07d9cd39f";
            ht[3] = "c6178511-f3a5-4342-9322-c2d95a18d02d";
            ht[4] = "f17d3e55-0bb8-426f-9bcf-62afb034ba34";
            ht[5] = "08508200-7870-4f6c-bfc7-e2914c514dbc";

        }
        /// <summary>
        /// Valid only for indexes 0 to 5, the keys Creathashtable adds.
        /// </summary>
        private string ListGuid(int Index)
        {
            return ht[Index].ToString();
        }

        public override string ViewID
        {
            get
            {
                // An empty ID means no view was chosen, so the first list view, the same id as
                // ht[0], is used.
                if (ID == "")
                {
                    return "4b2655b7-0ac7-4375-b7e5-90c7a48ee805";
                }
                else
                {
                    return ID;
                }
            }
        }

        public override void Start(object[] args)
        {
            LoadToolBarChild();
            base.Start(new object[] { ViewID });
        }

        public frmListManager()
        {
        }

        /// <summary>
        /// Builds the id table, records the chosen view and starts the form at once; Start runs
        /// LoadToolBarChild, which rebuilds ht and selects cbboxIndex in the new combo.
        /// </summary>
        public frmListManager(string ID, int cbboxIndex)
        {
            this.cbboxIndex = cbboxIndex;
            try
            {
                ht = new Hashtable();
                Creathashtable();
                this.ID = ID;
                this.Start(new object[1] { ViewID });
            }
            catch (Exception e)
            {
                throw;
            }
        }

        //在工具栏上增加一个控件可以切换tree的显示。
        private void LoadToolBarChild()
        {
            ht = new Hashtable();
            Creathashtable();
            ToolStripSeparator toolStripSeparator2 = new ToolStripSeparator();
            this.cbbox = new ToolStripComboBox();
            this.cbbox.Items.AddRange(new object[]{"原始清单表",//4b2655b7-0ac7-4375-b7e5-90c7a48ee805
                                                    "额外清单表",//6653297c-9202-499c-bb2a-0ef509b29a8a
                                                    "扣缓支清单表",//82bd3649-d3b2-456f-8fa7-4bf07d9cd39f
                                                    "增补清单表",//c6178511-f3a5-4342-9322-c2d95a18d02d
                                                    "变更清单表",//f17d3e55-0bb8-426f-9bcf-62afb034ba34
                                                    "计日工清单表"});//08508200-7870-4f6c-bfc7-e2914c514dbc
            this.cbbox.SelectedIndexChanged += new EventHandler(cbbox_SelectedIndexChanged);
            this.MyToolStrip.Items.Add(this.cbbox);
            foreach (ToolStripItem item in this.MyToolStrip.Items)
            {
                item.ImageTransparentColor = System.Drawing.Color.White;
            }
            // Setting SelectedIndex raises SelectedIndexChanged; because Initfrm is still false,
            // that first event only arms the handler. Both branches leave the combo on cbboxIndex.
            if (this.cbboxIndex != 0)
            {
                cbbox.SelectedIndex = this.cbboxIndex;
            }
            else
            {
                cbbox.SelectedIndex = 0;
            }

        }

        private void cbbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Example: choosing index 4 builds a new window for ht[4] with cbboxIndex 4, shows
                // it and disposes this one; the new window ignores its own initial selection the
                // same way.
                if (Initfrm == true)
                {
                    cbboxIndex = cbbox.SelectedIndex;
                    frmListManager child = new frmListManager(ListGuid(cbboxIndex), cbboxIndex);
                    child.Show();
                    // Dispose() releases this window's components and passes true on to the base.
                    this.Dispose();
                }
                Initfrm = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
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
                return "LISTMNG";
            }
        }

        public override void LoadInputTree(string TreeName)
        {
            // Docked controls are laid out from the back of the z-order to the front. Bringing
            // TopTree, then the splitter, then treeView1 to the front stacks the 240-pixel top
            // tree, a splitter under it, and the list tree filling the rest.
            this.treeView1.Dock = DockStyle.None;
            TopTree = new TreeView();
            TopTree.Height = 240;
            this.panTree.Controls.Add(this.TopTree);
            TopTree.Dock = DockStyle.Top;
            TopTree.BringToFront();
            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Top;
            this.panTree.Controls.Add(splitter);
            splitter.BringToFront();
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.BringToFront();

            BizUIS bizuis = new BizUIS();
            // The contract tree is loaded first; TreeLoadIndex is set to 0 before the list tree is
            // loaded into treeView1.
            bizuis.LoadTrees(TopTree, TopTreeName, "标段合同");
            bizuis.TreeLoadIndex = 0;
            bizuis.LoadTrees(this.treeView1, BottomTreeName, "清单项目");

            //添加TreeView的Doubleclick事件
            this.TopTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TopTree_NodeMouseDoubleClick);

            // Checkboxes let several list items be picked at once for New; HideSelection false
            // keeps both trees' selected nodes highlighted while focus is in the grid.
            this.treeView1.CheckBoxes = true;
            this.treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);
            this.treeView1.HideSelection = false;
            this.TopTree.HideSelection = false;


        }

        public override bool CheckUnitSelected()
        {
            if (this.treeView1.SelectedNode == null)
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (treeView1.SelectedNode.Tag == null)
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!(treeView1.SelectedNode.Tag.GetType() == typeof(Selection)))
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Selection se = (Selection)treeView1.SelectedNode.Tag;
            if (se.TypeFlag != "@LISTMNG")
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        #region TreeView处理
        public override void TopTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            bool Check = CheckCTSelected();
            if (!Check)
                return;

            Selection topSel = (Selection)this.TopTree.SelectedNode.Tag;
            string topctnum = topSel.Value;
            // Prefix match, so a parent contract also shows the rows of contracts numbered beneath
            // it.
            string where = " BIZ_MSP_LISTMNG.CTCTNUM like '" + SqlText(topctnum) + "%'";
            GridData = SelectValue(where);
            BindData(GridData);
        }



        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            bool Check = CheckCTSelected();
            if (!Check)
                return;
            // Needs both a contract and a list item node; the grid is then narrowed by both
            // prefixes.
            Check = CheckUnitSelected();
            if (!Check)
                return;
            Selection topSel = (Selection)this.TopTree.SelectedNode.Tag;
            Selection LeftSel = (Selection)this.treeView1.SelectedNode.Tag;
            string topctnum = topSel.Value;
            string leftListPrj = LeftSel.Value;


            string where = " BIZ_MSP_LISTMNG.CTCTNUM like '" + SqlText(topctnum) + "%' AND BIZ_MSP_LISTMNG.LISTPRJ like '" + SqlText(leftListPrj) + "%'";
            
            GridData = SelectValue(where);
            BindData(GridData);
        }
        #endregion



        public override DataRow New()
        {
            // GetNodeCount(true) counts all descendants, so only a leaf contract can receive new
            // rows.
            int RowCount = TopTree.SelectedNode == null ? 0 : TopTree.SelectedNode.GetNodeCount(true);
            if (RowCount > 0)
            {
                FrameManager.ShowWarning("该节点有子节点，请选中最低级节点！");
                return null;
            }
            bool Check = CheckCTSelected();
            if (!Check)
                return null;
            Check = CheckUnitSelected();
            if (!Check)
                return null;
            Selection topSel = (Selection)this.TopTree.SelectedNode.Tag;
            Selection LeftSel = (Selection)this.treeView1.SelectedNode.Tag;
            if (LeftSel.TypeFlag !="@LISTMNG")
            {
                MessageBox.Show("请选中特定的清单项目节点", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            this.gridControl.NowEditState = EditState.Browse;
            // This local ht hides the field of the same name; its values are used as list codes,
            // and htDesc is looked up by those codes for the description.
            Hashtable ht = new Hashtable();
            Hashtable htDesc = new Hashtable();
            GetCheckedNodes(ref ht, this.treeView1, "@LISTMNG");
            GetCheckedNodesDesc(ref htDesc, this.treeView1, "@LISTMNG");
            System.Collections.ArrayList htkeylist = new System.Collections.ArrayList(ht.Values);
            string topctnum = topSel.Value;
            // rss gets one slot per checked item; a slot stays null when the item is already
            // recorded.
            rss = new DataRow[htkeylist.Count];
            // Walks the items backwards but stores at Count-1-i, so rss follows ht.Values order:
            // with 3 items, i=2 fills rss[0] and i=0 fills rss[2].
            for (int i = htkeylist.Count - 1; i >= 0; i--)
            {
                string leftListPrj = htkeylist[i].ToString();//用清单编码作为区分材料的标志//清单节点的value为清单编码
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", "select id from BIZ_MSP_LISTMNG where CTCTNUM = '" + SqlText(topctnum) + "' AND LISTPRJ = '" + SqlText(leftListPrj) + "'");
                // A null result means no bill row exists yet for this contract and list code, so
                // only then is a row created.
                if (obj == null)
                {
                    #region 根据清单编码获取清单对应的章节编码和单位
                    // Chapter number and unit come from the first row of the list dictionary entry
                    // with this code.
                    DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select chapternum,listunit from biz_cdr_listmng where code = '" + SqlText(leftListPrj) + "'") as DataTable;
                    string ChapterNum = dt.Rows[0]["chapternum"].ToString();
                    string listunit = dt.Rows[0]["LISTUNIT"].ToString();
                    #endregion

                    #region 新增一行进gridControl.GridData
                    DataRow drNew = gridControl.GridData.Tables[0].NewRow();
                    // The new GUID is the key later used to write the code; quantities, prices and
                    // adjustments start at 0.
                    drNew["ID"] = Guid.NewGuid().ToString();
                    drNew["CTCTNUM"] = topctnum;
                    drNew["LISTPRJ"] = leftListPrj;
                    drNew["LISTDESC"] = htDesc[leftListPrj].ToString();
                    drNew["LISTNUM"] = leftListPrj;
                    drNew["CHAPTERNUM"] = ChapterNum;
                    drNew["UNIT"] = listunit;
                    drNew["AMOUNT"] = 0;
                    drNew["UNITPRICE"] = 0;
                    drNew["CHECKAMT"] = 0;
                    drNew["NTADDCUT"] = 0;
                    drNew["CHGCUT"] = 0;
                    gridControl.GridData.Tables[0].Rows.Add(drNew);
                    #endregion
                    rss[htkeylist.Count - i -1] = drNew;
                }
            }
            // Rows are saved before codes are assigned; the codes are then written straight to the
            // database by ID under the Adding state.
            SaveNew();
            this.gridControl.NowEditState = EditState.NoEdit;
            this.gridControl.NowEditState = EditState.Adding;
            bool b = false;
            for (int j = 0; j < rss.Length; j++)
            {
                if (rss[j] == null)//如果该值为null表明在BIZ_MSP_LISTMNG表中已经存在了清单，那么就不用新增了。
                {
                    continue;
                }
                // Each new row requests its own next code for BIZ_MSP_LISTMNG.CODE.
                string newCode = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_MSP_LISTMNG", "CODE", "", ref b);
                rss[j]["Code"] = newCode;

                gridControl.SaveCellUpdateBySql("BIZ_MSP_LISTMNG.CODE", newCode, rss[j]["ID"].ToString());
            }
            gridControl.NowEditState = EditState.NoEdit;
            // Always returns null, even after rows were added.
            return null;
        }
    }
    #endregion
}
