/*
 * Fills a Windows Forms TreeView one level at a time. GetLeftTree adds a root and the site nodes,
 * and each deeper level is queried through the service agent when its parent node is selected.
 * Every node's Tag is a Selection: its TypeFlag names the level, and its ID, Code and Value fields
 * carry the keys the next loader filters on. Selection runs through LeftTree_NodeMouseClick, which
 * calls every loader, and each loader returns unless the clicked TypeFlag is its own.
 * Category-level loaders can also attach drag-and-drop handlers, whose drops move a cloned node
 * and save new DISPORDER values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Bases;
using System.Drawing;
using DataManagerMix;
using DataManager;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Common.BizCommon;



namespace Cyroto.Client.Doc.DataManage
{
    /// <summary>
    /// Keeps no TreeView field. GetLeftTree and Refresh take the tree as a parameter, and every
    /// other method reaches it through the node it is given or the event sender.
    /// </summary>
    public class TreeControl
    {
        public TreeControl()
        {
        }
        /// <summary>
        /// Goes from 0 to 1 on the first GetLeftTree call and never back, so later calls on this
        /// instance never add a second AfterSelect handler and one selection never loads its
        /// children twice.
        /// </summary>
        private int NodeClickedTimes = 0;

        #region  数据权限相关
        public string _UserName = string.Empty;
        public bool _isDispPeople = false;
        public bool _isDispFormular = false;
        public bool _isDispItem = false;
        public string[] _Tables = null;
        public object ColFilter = null;
        #endregion

        #region 属性

        private bool _isDispWorkList = false;
        public bool IsDispWorkList
        {
            get { return _isDispWorkList; }
            set { _isDispWorkList = value; }
        }

        private bool _isDispWorkListList = false;
        public bool IsDispWorkListList
        {
            get { return _isDispWorkListList; }
            set { _isDispWorkListList = value; }
        }

        /// <summary>
        /// Defaults to true. When false, the loaders for project items, units, contract sections
        /// and top-level categories do nothing, so clicking a site adds no children. The
        /// child-category, sheet and template loaders do not check it.
        /// </summary>
        private bool _isDispPrjSort = true;
        public bool IsDispPrjSort
        {
            get { return _isDispPrjSort; }
            set { _isDispPrjSort = value; }
        }

        /// <summary>
        /// True only for the duration of a Refresh call, and Refresh returns at once while it is
        /// true; callers can read it but not set it.
        /// </summary>
        private bool _AutoRefresh = false;
        public bool AutoRefresh
        {
            get { return _AutoRefresh; }
        }
        /// <summary>
        /// When true, selecting a category node also loads its sheets from BIZ_CDR_PRJSHEET. It is
        /// checked in LeftTree_NodeMouseClick, not inside the loader.
        /// </summary>
        private bool _isdispSheet = false;
        public bool IsDispSheet
        {
            get { return _isdispSheet; }
            set { _isdispSheet = value; }
        }
        /// <summary>
        /// When true, selecting a category node also loads its templates from BIZ_CDR_PRJMODE. The
        /// template-use loader runs regardless of this flag.
        /// </summary>
        private bool _isdispTemplet = false;
        public bool IsDispTemplet
        {
            get { return _isdispTemplet; }
            set { _isdispTemplet = value; }
        }
        #endregion

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each single quote, so
        /// a'b becomes a''b. Null becomes an empty string, so the concatenation never throws. It
        /// wraps the quoted values in the queries this class sends to the service.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #region  树形显示

        /// <summary>
        /// Rebuilds the whole tree and discards any existing nodes. It creates a fresh 32-bit
        /// ImageList whose order fixes the icon indexes used by every loader (0 card, 1 sys, 2
        /// user, 3 dll, 4 man, 5 server, 6 cell), then adds the root node and one node per local
        /// site.
        /// </summary>
        public virtual void GetLeftTree(System.Windows.Forms.TreeView LeftTree)
        {

            ImageList i1 = new ImageList();
            i1.ColorDepth = ColorDepth.Depth32Bit;
            i1.ImageSize = new Size(16, 16);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.card);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.sys);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.user);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.dll);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.man);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.server);
            i1.Images.Add(Cyroto.Client.Resources.IcoResource.cell);
            // Replaces any ImageList the tree had. Node constructors below pick images by index
            // into this list, so adding or reordering images here shifts every node's icon.
            LeftTree.ImageList = i1;

            LeftTree.Nodes.Clear();

            TreeNode treeNodeTop;
            TreeNode treeNodeLeft;
            Selection TreeSelection;

            // The root uses icon 0 and TypeFlag @TOPNODE, which no loader handles, so site nodes
            // exist only because this method adds them.
            treeNodeTop = new TreeNode("管理目录", 0, 0);
            TreeSelection = new Selection();
            TreeSelection.TypeFlag = "@TOPNODE";
            treeNodeTop.Tag = TreeSelection;
            LeftTree.Nodes.Add(treeNodeTop);
            // The handler is attached only on this instance's first call, so calling GetLeftTree
            // again to reload does not stack handlers. A different TreeView passed on a later call
            // would not get a handler.
            if (NodeClickedTimes == 0)
            {
                LeftTree.AfterSelect += new TreeViewEventHandler(LeftTree_AfterSelect);
                NodeClickedTimes++;
            }
            DataTable dt;

            // If the site table is null, the tree is left with just the root.
            dt = BizCommon.GetLocalSiteTable();
            if (dt == null)
                return;
            foreach (DataRow site in dt.Rows)
            {
                // Site nodes use icon 5. The site's SCST becomes the Selection ID, which
                // LeftTreeAddPrj later matches project items against.
                treeNodeLeft = new TreeNode(site["SITENAME"].ToString(), 5, 5);
                TreeSelection = new Selection();
                TreeSelection.TypeFlag = "@USERSITE";
                TreeSelection.Description = site["SITENAME"].ToString();
                TreeSelection.ID = site["SCST"].ToString();
                treeNodeLeft.Tag = TreeSelection;
                treeNodeTop.Nodes.Add(treeNodeLeft);
            }
        }

        /// <summary>
        /// Turns every selection change into the same load path as a single left click, whether it
        /// comes from the mouse, the keyboard or code setting SelectedNode. It passes the current
        /// screen mouse position as coordinates.
        /// </summary>
        private void LeftTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LeftTree_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y));
        }

        public virtual void LeftTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode clickNode;
            clickNode = e.Node;


            Selection Sel = clickNode.Tag as Selection;
            // The root keeps its children because no loader rebuilds site nodes on click. Clearing
            // it would leave the tree empty until GetLeftTree runs again.
            if (Sel.TypeFlag != "@TOPNODE")
            {
                clickNode.Nodes.Clear();
            }
            // UserSiteType is passed as 0 to every loader, so each query that uses it filters on
            // SCSV = 0.
            LeftTreeAddPrj(clickNode, 0);
            LeftTreeAddDep(clickNode, 0);
            LeftTreeAddPct(clickNode, 0);
            LeftTreeAddPrjUserSite(clickNode, 0);
            LeftTreeAddPrjToPrj(clickNode, 0);
            // Sheet and template loading is switched on or off here by the display flags. The
            // template-use loader below is not switched.
            if (_isdispSheet)
                LeftTreeAddSheetToPrj(clickNode, 0);
            if (_isdispTemplet)
                LeftTreeAddTempletToPrj(clickNode, 0);
            LeftTreeAddTempletToPrjUse(clickNode, 0);
        }

       
        private void LeftTreeAddPrj(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@USERSITE")
                return;
            if (_isDispPrjSort)
            {
                // The length of a level-1 code; the query keeps only codes no longer than this.
                // For example, if it is 2, codes 01 and 02 are loaded and 0101 is not.
                int iCodeLen = BizCommon.GetCodeLength("BIZ_CDR_PRJITEM", "CODE", 1);
                // SCSV is compared unquoted to the integer parameter, while the site ID sits
                // inside quotes and so goes through SqlText.
                string strSql = "select * from BIZ_CDR_PRJITEM where  SCSV =" + UserSiteType + " and SCST ='" + SqlText(Sel.ID.ToString()) + "' and {fn length(CODE)}<=" + iCodeLen.ToString() + " order by CODE";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
                // A null table shows a warning. An empty table adds nothing, without any message.
                if (dt == null)
                {
                    FrameManager.ShowWarning("您在选择的工程类别节点没有下级数据.");
                }
                else
                {
                    TreeNode treeNodeLeft;
                    Selection TreeSelection;
                    foreach (DataRow site in dt.Rows)
                    {
                        treeNodeLeft = new TreeNode(site["PRJNAME"].ToString(), 2, 2);
                        TreeSelection = new Selection();
                        TreeSelection.TypeFlag = "@PRJ";
                        TreeSelection.ID = site["ID"].ToString();
                        TreeSelection.Value1 = site["SCST"].ToString();
                        TreeSelection.Text = site["PRJNAME"].ToString();
                        // Code is the key LeftTreeAddDep later matches against
                        // BIZ_CDR_CTDEP.OFPRJ.
                        TreeSelection.Code = site["CODE"].ToString();
                        TreeSelection.Value2 = site["SCDL"].ToString();
                        treeNodeLeft.Tag = TreeSelection;
                        // When SCDL is "1", the node is drawn dark blue with icon 0, switching to
                        // icon 1 while selected. Every loader below applies the same rule.
                        if (TreeSelection.Value2 == "1")
                        {
                            treeNodeLeft.ForeColor = Color.DarkBlue;
                            treeNodeLeft.ImageIndex = 0;
                            treeNodeLeft.SelectedImageIndex = 1;
                        }
                        clickNode.Nodes.Add(treeNodeLeft);
                    }
                }
            }
        }

        private void LeftTreeAddDep(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@PRJ")
                return;
            string prjCode = Sel.Code.ToString();
            if (_isDispPrjSort)
            {
                int iCodeLen = BizCommon.GetCodeLength("BIZ_CDR_CTDEP", "CODE", 1);
                string[] strSqls = new string[2];
                strSqls[0] = "select * from  BIZ_CDR_CTDEP where  OFPRJ ='" + SqlText(prjCode) + "'order by OFPRJ";
                strSqls[1] = "SELECT ID,CODE ,DEPNAME FROM  BIZ_CDR_ORGINFO  ORDER BY CODE";
                // A null DataSet returns without a warning; only a null first table triggers the
                // message below.
                DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strSqls });
                if (ds == null)
                    return;
                DataTable dt = ds.Tables[0];

                if (dt == null)
                {
                    FrameManager.ShowWarning("您在点击的单位节点没有下级数据。");
                }
                else
                {
                    DataTable dtOrgInfo = ds.Tables[1];
                    TreeNode treeNodeLeft;
                    Selection TreeSelection;
                    foreach (DataRow site in dt.Rows)
                    {
                        string DEPNAME = "";
                        // Each unit row's ATDEP is looked up by CODE in the organisation table.
                        // With no match, the node is still added, with an empty label.
                        string ATDEP = site["ATDEP"].ToString();
                        DataRow[] drs = dtOrgInfo.Select("CODE = '" + ATDEP + "'");
                        if (drs.Length > 0)
                            DEPNAME = drs[0]["DEPNAME"].ToString();
                        treeNodeLeft = new TreeNode(DEPNAME, 2, 2);
                        TreeSelection = new Selection();
                        TreeSelection.TypeFlag = "@DEP";
                        TreeSelection.ID = site["ID"].ToString();
                        TreeSelection.Value1 = site["SCST"].ToString();
                        TreeSelection.Text = DEPNAME;
                        // Code (ATDEP) and Value (OFPRJ) are the pair LeftTreeAddPct filters
                        // contract sections by.
                        TreeSelection.Code = site["ATDEP"].ToString();
                        TreeSelection.Value = site["OFPRJ"].ToString();
                        TreeSelection.Value2 = site["SCDL"].ToString();
                        treeNodeLeft.Tag = TreeSelection;
                        if (TreeSelection.Value2 == "1")
                        {
                            treeNodeLeft.ForeColor = Color.DarkBlue;
                            treeNodeLeft.ImageIndex = 0;
                            treeNodeLeft.SelectedImageIndex = 1;
                        }

                        clickNode.Nodes.Add(treeNodeLeft);
                    }
                }
            }
        }

        private void LeftTreeAddPct(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@DEP")
                return;
            // Both keys come from the unit node: Code is its ATDEP and Value is its project's
            // OFPRJ.
            string depCode = Sel.Code.ToString();
            string prjCode = Sel.Value.ToString();
            if (_isDispPrjSort)
            {
                int iCodeLen = BizCommon.GetCodeLength("BIZ_CDR_CTDEP", "CODE", 1);
                string[] strSqls = new string[2];
                strSqls[0] = "select * from BIZ_CDR_CTDEP where  ATDEP ='" + SqlText(depCode) + "'  and   OFPRJ ='" + SqlText(prjCode) + "'  order by OFPRJ";
                strSqls[1] = "SELECT ID, CODE, CTCTNUM, CTCTENGN FROM  BIZ_MSP_SUBSCT  ORDER BY CODE";
                DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { strSqls });

                if (ds == null)
                    return;
                DataTable dt = ds.Tables[0];
                if (dt == null)
                {
                    FrameManager.ShowWarning("您在点击的项目节点没有下级数据");
                }
                else
                {
                    DataTable dtBIZ_MSP_SUBSCT = ds.Tables[1];
                    TreeNode treeNodeLeft;
                    Selection TreeSelection;
                    foreach (DataRow site in dt.Rows)
                    {
                        string prjsortName = "";
                        string CTNUM = site["CTNUM"].ToString();
                        DataRow[] drs = dtBIZ_MSP_SUBSCT.Select("CODE = '" + CTNUM + "'");
                        if (drs.Length > 0)
                            prjsortName = drs[0]["CTCTENGN"].ToString();

                        treeNodeLeft = new TreeNode(prjsortName, 2, 2);
                        TreeSelection = new Selection();
                        TreeSelection.TypeFlag = "@PCT";
                        TreeSelection.ID = site["ID"].ToString();
                        TreeSelection.Value1 = site["SCST"].ToString();
                        TreeSelection.Text = prjsortName;
                        // Code, Value4 and Value5 (ATDEP, OFPRJ, CTNUM), together with Value1
                        // (SCST), are the four keys LeftTreeAddPrjUserSite filters categories by.
                        TreeSelection.Code = site["ATDEP"].ToString();

                        TreeSelection.Value4 = site["OFPRJ"].ToString();
                        TreeSelection.Value5 = site["CTNUM"].ToString();

                        TreeSelection.Value2 = site["SCDL"].ToString();
                        treeNodeLeft.Tag = TreeSelection;
                        if (TreeSelection.Value2 == "1")
                        {
                            treeNodeLeft.ForeColor = Color.DarkBlue;
                            treeNodeLeft.ImageIndex = 0;
                            treeNodeLeft.SelectedImageIndex = 1;
                        }

                        clickNode.Nodes.Add(treeNodeLeft);

                    }
                }
            }
        }

        private void LeftTreeAddPrjUserSite(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@PCT")
                return;
            if (_isDispPrjSort)
            {
                // As in LeftTreeAddPrj, only codes no longer than the level-1 length are kept, so
                // only top-level categories appear here.
                int iCodeLen = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
                string strSql = "select * from BIZ_CDS_PRJSORT where   SCSV =" + UserSiteType + "  and SCST ='" + SqlText(Sel.Value1.ToString()) +
                    "'  and OFPRJITEM ='" + SqlText(Sel.Value4.ToString()) + "'  and OFDEP ='" + SqlText(Sel.Code.ToString()) +
                    "'  and CTNUM ='" + SqlText(Sel.Value5.ToString()) + "'  and {fn length(CODE)}<=" + iCodeLen.ToString() + "  order by DISPORDER,CODE ";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
                if (dt == null)
                    FrameManager.ShowWarning("向工程类别中添加Sheet时获取表为null");
                // A null table shows the warning above and adds nothing.
                if (dt == null)
                {
                    return;
                }
                else
                {
                    TreeNode treeNodeLeft;
                    Selection TreeSelection;
                    foreach (DataRow site in dt.Rows)
                    {
                        treeNodeLeft = new TreeNode(site["PRJSORT"].ToString(), 2, 2);
                        TreeSelection = new Selection();
                        TreeSelection.TypeFlag = "@PRJSORT";
                        TreeSelection.ID = site["ID"].ToString();
                        TreeSelection.Value1 = site["SCST"].ToString();
                        TreeSelection.Code = site["CODE"].ToString();
                        // Each category node copies the clicked section's Code into Value and
                        // passes its Value4 and Value5 through. This lets the sheet, template-use
                        // and child-category loaders filter without walking up the tree. Value3
                        // keeps the row's DISPORDER.
                        TreeSelection.Value = Sel.Code.ToString();
                        TreeSelection.Value4 = Sel.Value4.ToString();
                        TreeSelection.Value5 = Sel.Value5.ToString();
                        TreeSelection.Text = site["PRJSORT"].ToString();
                        TreeSelection.Value2 = site["SCDL"].ToString();
                        TreeSelection.Value3 = site["DISPORDER"].ToString();


                        treeNodeLeft.Tag = TreeSelection;
                        if (TreeSelection.Value2 == "1")
                        {
                            treeNodeLeft.ForeColor = Color.DarkBlue;
                            treeNodeLeft.ImageIndex = 0;
                            treeNodeLeft.SelectedImageIndex = 1;
                        }

                        clickNode.Nodes.Add(treeNodeLeft);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the direct child categories of a clicked category and, when AllowSortDrag is set,
        /// enables drag reordering on the tree. It works out the length of codes one level below
        /// the clicked Code. It then selects rows of exactly that length that start with that Code,
        /// under the same site, project, unit (read from Value) and contract number.
        /// </summary>
        private void LeftTreeAddPrjToPrj(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@PRJSORT")
                return;
            bool bss = false;
            // GetCodeLevel returns the level of Sel.Code and sets bss. A positive level with bss
            // false uses the next level's length; a negative level with bss false falls back to
            // the level-1 length. Level 0, or bss true, returns here, so no children load and no
            // sort-drag handlers are attached.
            int iLevel = BizCommon.GetCodeLevel("BIZ_CDS_PRJSORT", "CODE", Sel.Code, ref bss);
            int iCodelen = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", iLevel);
            int iCodeLen2;
            if (iLevel > 0 && bss == false)
                iCodeLen2 = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", iLevel + 1);
            else if (iLevel < 0 && bss == false)
                iCodeLen2 = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
            else
                return;


            // For example, with Code 01 and a next-level length of 4, rows 0101 and 0102 match,
            // while 01 itself and 010101 do not.
            string strSql = " select * from BIZ_CDS_PRJSORT where  SCSV =" + UserSiteType + "  and  SCST ='" + SqlText(Sel.Value1.ToString())
                 + "' and OFPRJITEM ='" + SqlText(Sel.Value4.ToString()) + "'  and OFDEP ='" + SqlText(Sel.Value.ToString()) +
                    "'  and CTNUM ='" + SqlText(Sel.Value5.ToString()) + "'  and {fn length(CODE)}=" + iCodeLen2.ToString() + " and  Code like '" + SqlText(Sel.Code) + "%' order by DISPORDER,CODE";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if (dt == null)
                FrameManager.ShowWarning("向工程类别中添加Sheet时获取表为null");
            if (dt == null)
            {
                return;
            }


            TreeNode treeNodeLeft;
            Selection TreeSelection;
            foreach (DataRow site in dt.Rows)
            {
                treeNodeLeft = new TreeNode(site["PRJSORT"].ToString(), 2, 2);
                TreeSelection = new Selection();
                TreeSelection.TypeFlag = "@PRJSORT";
                TreeSelection.ID = site["ID"].ToString();
                TreeSelection.Value1 = site["SCST"].ToString();
                TreeSelection.Code = site["CODE"].ToString();
                TreeSelection.Value = Sel.Value.ToString();
                TreeSelection.Value4 = Sel.Value4.ToString();
                TreeSelection.Value5 = Sel.Value5.ToString();
                TreeSelection.Text = site["PRJSORT"].ToString();
                TreeSelection.Value2 = site["SCDL"].ToString();
                TreeSelection.Value3 = site["DISPORDER"].ToString();
                if (TreeSelection.Value2 == "1")
                {
                    treeNodeLeft.ForeColor = Color.DarkBlue;
                    treeNodeLeft.ImageIndex = 0;
                    treeNodeLeft.SelectedImageIndex = 1;
                }
                treeNodeLeft.Tag = TreeSelection;
                clickNode.Nodes.Add(treeNodeLeft);
            }

            #region // 拖动排序
            // These handlers are attached each time a category's children load. Nodes of every
            // kind share this tree, so the ItemDrag handler itself limits dragging to @PRJSORT
            // nodes.
            if (AllowSortDrag)
            {
                clickNode.TreeView.AllowDrop = true;
                //防止重复事件
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewSort_ItemDrag);
                // Removing before adding keeps ItemDrag, DragEnter and DragDrop at one
                // subscription each, however often categories are clicked. Removing a delegate
                // that was never added does nothing.
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewSort_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewSort_DragDrop);

                //防止重复加入事件
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewSort_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewSort_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewSort_DragDrop);
                // DragOver checks no TypeFlag. Once attached, it blocks drops onto a node with a
                // different parent for every kind of dragged node in this tree, including sheets
                // and templates.
                clickNode.TreeView.DragOver -= new DragEventHandler(TreeView_DragOver);
                clickNode.TreeView.DragOver += new DragEventHandler(TreeView_DragOver);
            }
            #endregion
        }


        private void LeftTreeAddSheetToPrj(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@PRJSORT")
                return;
            string strSql = "select ID,SCST,CODE,PRJSORT,SCDL,DISPORDER,MODE from BIZ_CDR_PRJSHEET where SCSV=" + UserSiteType + " and PRJSORT = '" + SqlText(Sel.Code) + "' order by MODE";

            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if (dt == null)
                FrameManager.ShowWarning("向工程类别中添加Sheet时获取表为null");
            if (dt == null)
            {
                return;
            }

            TreeNode treeNodeLeft;
            Selection TreeSelection;
            foreach (DataRow site in dt.Rows)
            {
                treeNodeLeft = new TreeNode(site["MODE"].ToString(), 6, 6);
                TreeSelection = new Selection();
                TreeSelection.TypeFlag = "@SHEET";
                TreeSelection.ID = site["ID"].ToString();
                TreeSelection.Value1 = site["SCST"].ToString();
                TreeSelection.Code = site["CODE"].ToString();
                TreeSelection.Text = site["PRJSORT"].ToString();
                TreeSelection.Value2 = site["SCDL"].ToString();
                TreeSelection.Value3 = site["DISPORDER"].ToString();

                if (TreeSelection.Value2 == "1")
                {
                    treeNodeLeft.ForeColor = Color.DarkBlue;
                    treeNodeLeft.ImageIndex = 0;
                    treeNodeLeft.SelectedImageIndex = 1;
                }

                treeNodeLeft.Tag = TreeSelection;
                clickNode.Nodes.Add(treeNodeLeft);
            }
            #region // 拖动排序
            // Uses the same remove-then-add pattern as the category handlers, with the sheet
            // handler set; only @SHEET nodes start a drag.
            if (AllowSheetDrag)
            {
                clickNode.TreeView.AllowDrop = true;
                //防止重复事件
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewSheet_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewSheet_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewSheet_DragDrop);

                //防止重复加入事件
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewSheet_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewSheet_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewSheet_DragDrop);
            }
            #endregion
        }

        private void LeftTreeAddTempletToPrj(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@PRJSORT")
                return;
            string strSql = "select ID,SCST,CODE,PRJSORT,SCDL,DISPORDER,MODE,VIEWTYPE from BIZ_CDR_PRJMODE where SCSV=" + UserSiteType + " and PRJSORT = '" + SqlText(Sel.Code) + "' order by  DISPORDER,CODE";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            if (dt == null)
                FrameManager.ShowWarning("添加模板出错，请检查模板表。");
            if (dt == null)
            {
                return;
            }

            TreeNode treeNodeLeft;
            Selection TreeSelection;
            foreach (DataRow site in dt.Rows)
            {
                treeNodeLeft = new TreeNode(site["MODE"].ToString(), 6, 6);
                TreeSelection = new Selection();
                TreeSelection.TypeFlag = "@TEMPLET";
                TreeSelection.ID = site["ID"].ToString();
                TreeSelection.Value1 = site["SCST"].ToString();
                TreeSelection.Code = site["CODE"].ToString();
                TreeSelection.Text = site["PRJSORT"].ToString();
                TreeSelection.Value2 = site["SCDL"].ToString();
                TreeSelection.Value3 = site["DISPORDER"].ToString();
                // Convert.ToString turns a DBNull VIEWTYPE into an empty string. The column is
                // read as ViewType, which the row still finds because column-name lookup falls
                // back to a case-insensitive match.
                TreeSelection.Value5 = Convert.ToString(site["ViewType"]);
                if (TreeSelection.Value2 == "1")
                {
                    treeNodeLeft.ForeColor = Color.DarkBlue;
                    treeNodeLeft.ImageIndex = 0;
                    treeNodeLeft.SelectedImageIndex = 1;
                }

                treeNodeLeft.Tag = TreeSelection;
                clickNode.Nodes.Add(treeNodeLeft);
            }
            #region // 拖动排序
            // Attaches the TreeViewLeft handlers, which reorder BIZ_CDR_PRJMODE rows.
            if (AllowTemplateDrag)
            {
                //防止重复事件
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewLeft_DragDrop);

                //防止重复加入事件
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewLeft_DragDrop);
            }
            #endregion

        }

        #region 修改左树，以便明细

        private void LeftTreeAddTempletToPrjUse(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null)
                return;
            Selection Sel = clickNode.Tag as Selection;
            if (Sel == null || Sel.TypeFlag != "@PRJSORT")
                return;
            string strSql = " select ID,SCST,CODE,PRJSORT,SCDL,DISPORDER,MODE,VIEWTYPE ,PRJMODE  from BIZ_CDR_PRJMODEUSE where SCSV=" + UserSiteType
                + " and OFPRJITEM ='" + SqlText(Sel.Value4.ToString()) + "'  and OFDEP ='" + SqlText(Sel.Value.ToString()) +
                    "'  and CTNUM ='" + SqlText(Sel.Value5.ToString()) + "'  and PRJSORT = '" + SqlText(Sel.Code) + "' order by  DISPORDER,CODE";

            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql });
            // Unlike the other category loaders, this one attaches its drag handlers only when the
            // table is not null.
            if (dt == null)
            {
                FrameManager.ShowWarning("添加模板使用实例出错，请检查模板使用实例表。");
            }
            else
            {
                TreeNode treeNodeLeft;
                Selection TreeSelection;
                foreach (DataRow site in dt.Rows)
                {
                    treeNodeLeft = new TreeNode(site["MODE"].ToString(), 6, 6);
                    TreeSelection = new Selection();
                    TreeSelection.TypeFlag = "@TEMPLET";
                    TreeSelection.ID = site["ID"].ToString();
                    TreeSelection.Value1 = site["SCST"].ToString();
                    TreeSelection.Code = site["CODE"].ToString();
                    TreeSelection.Text = site["PRJSORT"].ToString();
                    TreeSelection.Value2 = site["SCDL"].ToString();
                    TreeSelection.Value3 = site["DISPORDER"].ToString();
                    TreeSelection.Value4 = site["PRJMODE"].ToString();
                    TreeSelection.Value5 = Convert.ToString(site["ViewType"]);
                    if (TreeSelection.Value2 == "1")
                    {
                        treeNodeLeft.ForeColor = Color.DarkBlue;
                        treeNodeLeft.ImageIndex = 0;
                        treeNodeLeft.SelectedImageIndex = 1;
                    }

                    treeNodeLeft.Tag = TreeSelection;
                    clickNode.Nodes.Add(treeNodeLeft);
                }
                #region // 拖动排序
                // Attaches the TreeView_ handlers, which reorder BIZ_CDR_PRJMODEUSE rows.
                if (AllowTemplateModeUse)
                {
                    //防止重复事件
                    clickNode.TreeView.AllowDrop = true;
                    clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeView_ItemDrag);
                    clickNode.TreeView.DragEnter -= new DragEventHandler(TreeView_DragEnter);
                    clickNode.TreeView.DragDrop -= new DragEventHandler(TreeView_DragDrop);

                    //防止重复加入事件
                    clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeView_ItemDrag);
                    clickNode.TreeView.DragEnter += new DragEventHandler(TreeView_DragEnter);
                    clickNode.TreeView.DragDrop += new DragEventHandler(TreeView_DragDrop);
                }
                #endregion
            }

        }

        #region // 节点拖动排序var
        /// <summary>
        /// Off by default. When set, each load of template-use rows enables dragging them to
        /// reorder or move them.
        /// </summary>
        private bool _AllowTemplateModeUse = false;
        public bool AllowTemplateModeUse
        {
            get { return _AllowTemplateModeUse; }
            set { _AllowTemplateModeUse = value; }
        }

        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode MyNode;
            MyNode = e.Item as TreeNode;
            object MyNodeTag = MyNode.Tag;
            if (MyNodeTag == null)
                return;
            Selection MySelection = (Selection)MyNodeTag;

            if (MySelection.TypeFlag != "@TEMPLET")
            {
                return;
            }

            if (MyNode.TreeView != null)
                MyNode.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Accepts every drag that enters the tree as a move; the filtering happens on drop.
        /// </summary>
        private void TreeView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            // Only data holding a TreeNode, as DoDragDrop placed it in the ItemDrag handlers, is
            // handled.
            if (e.Data.GetDataPresent(typeof(TreeNode).FullName, false))
            {
                TreeNode MyNode;

                Point Position = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(Position);

                MyNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (DestinationNode != null && DestinationNode.TreeView == MyNode.TreeView)
                {
                    //判断是不是在本树中进行拖拽

                    if (DestinationNode == null)
                        return;

                    object DestinationNodeTag = DestinationNode.Tag;
                    if (DestinationNodeTag == null)
                        return;
                    Selection nodeSel = (Selection)DestinationNodeTag;
                    if (nodeSel.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNodeUse(DestinationNode, MyNode);
                    }
                    if (nodeSel.TypeFlag == "@TEMPLET")
                    {
                        SetNewNodeIndexInModeNodeUse(DestinationNode, MyNode);
                    }
                }

            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInSortNodeUse(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Moves a dragged template-use node under a category as its last child, then saves the
            // order. It returns at once if the target is not @PRJSORT.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@PRJSORT")
            {
                return;
            }

            #region //操作树形排序  注:样式排序
            // A node still in one collection cannot be added to another. So a clone, carrying the
            // same Tag and any child nodes, is added first, and the original is removed
            // afterwards.
            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();


            DestinationNode.Nodes.Add(NewNodeTemp);

            string Id = ((Selection)NewNodeTemp.Tag).ID;

            NewNode.Remove();

            Selection MySelection1 = (Selection)DestinationNode.Tag;
            string Code1 = MySelection1.Code;

            // Loads every row already under the target category plus the moved row by its ID. This
            // includes a row coming from another category, so its PRJSORT can be rewritten.
            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODEUSE WHERE PRJSORT = '" + SqlText(Code1) + "' OR ID = '" + SqlText(Id) + "'" });


            // DISPORDER is the node's position among all of the category's children, not only the
            // template uses, because child categories, sheets and templates share the collection.
            // Rows are matched by ID, so children with no row here are skipped and leave gaps. For
            // example, children [child sort, use A, use B, moved] give A = 1, B = 2, moved = 3.
            for (int i = 0; i < DestinationNode.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;

                    drs[0]["PRJSORT"] = Code1;
                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            // Any result other than "1" shows a warning. The tree keeps the moved node either way.
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInModeNodeUse(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Moves a dragged template-use node to just before the template node it was dropped
            // on, then renumbers all its siblings.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@TEMPLET" || DestinationNode == NewNode)
            {
                return;
            }

            #region //操作树形排序
            // Finds the target's position among its siblings.
            int Index = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    Index = i;
                    break;
                }

            }

            // The insert happens before the original is removed. For example, with siblings [A, B,
            // C, D], dragging A onto C gives Index 2: [A, B, A', C, D] after the insert and [B,
            // A', C, D] after the removal, so A lands just before C. Dragging D onto B gives [A,
            // D', B, C].
            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();

            DestinationNode.Parent.Nodes.Insert(Index, NewNodeTemp);

            // Selecting the clone raises AfterSelect. When GetLeftTree has wired that event, this
            // runs LeftTree_NodeMouseClick for the clone before the new order is saved.
            NewNodeTemp.TreeView.SelectedNode = NewNodeTemp;

            string Id = ((Selection)NewNodeTemp.Tag).ID;

            NewNode.Remove();

            // The parent category's Code is both the key for the rows loaded below and the PRJSORT
            // every sibling row receives.
            Selection MySelection1 = (Selection)DestinationNode.Parent.Tag;
            string Code1 = MySelection1.Code;


            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODEUSE WHERE PRJSORT = '" + SqlText(Code1) + "' OR ID = '" + SqlText(Id) + "'" });


            // Each sibling gets its index as DISPORDER. With [B, A', C, D] that is B = 0, A = 1, C
            // = 2, D = 3.
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Parent.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;

                    drs[0]["PRJSORT"] = Code1;
                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #endregion
        #region // 节点拖动排序
        /// <summary>
        /// Off by default. When set, loading child categories enables dragging categories to
        /// reorder them among their siblings.
        /// </summary>
        private bool _AllowSortDrag = false;
        public bool AllowSortDrag
        {
            get { return _AllowSortDrag; }
            set { _AllowSortDrag = value; }
        }

        /// <summary>
        /// Reset to 0 when a category drag starts, and raised to 1 on the first drop onto a node
        /// with a different parent. Such drops change nothing either way.
        /// </summary>
        private int ShowIndex = 0;
        private void TreeViewSort_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode).FullName, false))
            {
                TreeNode MyNode;

                Point Position = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(Position);

                MyNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (DestinationNode != null && DestinationNode.TreeView == MyNode.TreeView)
                {
                    //判断是不是在本树中进行拖拽

                    if (DestinationNode == null)
                        return;

                    object DestinationNodeTag = DestinationNode.Tag;
                    if (DestinationNodeTag == null)
                        return;
                    Selection nodeSel = (Selection)DestinationNodeTag;
                    if (nodeSel.TypeFlag == "@PRJSORT")
                    {
                        if (DestinationNode.Parent != MyNode.Parent)
                        {
                            if (ShowIndex == 0)
                            {

                                ShowIndex++;
                            }
                            return;
                        }
                        // The parents match here, so the move is a reorder within one level.
                        SetNewSortNodeIndex(DestinationNode, MyNode);
                    }
                }
            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewSortNodeIndex(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Moves a dragged category to just before the target category and saves DISPORDER for
            // its siblings. Unlike the other savers, it leaves PRJSORT alone, since the rows it
            // loads have only ID and DISPORDER.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@PRJSORT")
            {
                return;
            }

            #region //操作树形排序   注:工程类别排序
            int Index = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    Index = i;
                    break;
                }

            }

            // Uses the same insert-then-remove order as SetNewNodeIndexInModeNodeUse, so the
            // category lands just before the target and its cloned children move with it.
            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();

            DestinationNode.Parent.Nodes.Insert(Index, NewNodeTemp);

            // Selecting the clone runs the click path, which clears the clone's children and
            // reloads them from the database.
            NewNodeTemp.TreeView.SelectedNode = NewNodeTemp;

            string Id = ((Selection)NewNodeTemp.Tag).ID;
            string Code = ((Selection)NewNodeTemp.Tag).Code;

            NewNode.Remove();

            Selection MySelection1 = (Selection)DestinationNode.Parent.Tag;
            string Code1 = MySelection1.Code;

            // Siblings are selected as rows whose CODE starts with the parent's Code and has the
            // same length as the moved category's Code, plus the moved row by ID. For example,
            // parent 01 and moved 0103 load the length-4 codes that start with 01.
            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER  FROM BIZ_CDS_PRJSORT WHERE  (CODE LIKE '" + SqlText(Code1) + "%' AND {fn LENGTH(CODE)}=" + Code.Length + ") OR ID = '" + SqlText(Id) + "'" });

            // Each sibling's DISPORDER becomes its index. Because the loaders order by DISPORDER
            // then CODE, the same order shows on the next load.
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Parent.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;

                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Accepts any entering drag as a move; TreeView_DragOver narrows this afterwards.
        /// </summary>
        private void TreeViewSort_DragEnter(object sender, DragEventArgs e)
        {

            e.Effect = DragDropEffects.Move;
        }

        private void TreeViewSort_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ShowIndex = 0;
            TreeNode MyNode;
            MyNode = e.Item as TreeNode;
            object MyNodeTag = MyNode.Tag;
            if (MyNodeTag == null)
                return;
            Selection MySelection = (Selection)MyNodeTag;
            if (MySelection.TypeFlag != "@PRJSORT")
            {
                return;
            }

            if (MyNode.TreeView != null)
                MyNode.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Shows no-drop while the pointer is over empty space, when no TreeNode is being dragged,
        /// or over a node whose parent differs from the dragged node's parent. Otherwise the effect
        /// set on DragEnter stays.
        /// </summary>
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            Point Position = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(Position);

            TreeNode MyNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (DestinationNode == null || MyNode == null || DestinationNode.Parent != MyNode.Parent)
            {
                e.Effect = DragDropEffects.None;
            }

        }
        #endregion

        #region    节点拖动Sheet模板
        /// <summary>
        /// Off by default. When set, loading sheets enables dragging sheets to reorder them or move
        /// them between categories.
        /// </summary>
        private bool _AllowSheetDrag = false;
        public bool AllowSheetDrag
        {
            get { return _AllowSheetDrag; }
            set { _AllowSheetDrag = value; }
        }

        private void TreeViewSheet_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode).FullName, false))
            {
                TreeNode MyNode;

                Point Position = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(Position);


                MyNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (DestinationNode != null && DestinationNode.TreeView == MyNode.TreeView)
                {
                    //判断是不是在本树中进行拖拽

                    if (DestinationNode == null)
                        return;

                    object DestinationNodeTag = DestinationNode.Tag;
                    if (DestinationNodeTag == null)
                        return;
                    Selection nodeSel = (Selection)DestinationNodeTag;
                    if (nodeSel.TypeFlag == "@PRJSORT")
                    {
                        SetNewSheetNodeIndexInSortNode(DestinationNode, MyNode);
                    }
                    if (nodeSel.TypeFlag == "@SHEET")
                    {
                        SetNewSheetNodeIndexInSheetNode(DestinationNode, MyNode);
                    }
                }

            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewSheetNodeIndexInSortNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Follows the same steps as SetNewNodeIndexInSortNodeUse, applied to BIZ_CDR_PRJSHEET.
            // The sheet becomes the category's last child, and every matched row gets its index as
            // DISPORDER and the category Code as PRJSORT.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@PRJSORT")
            {
                return;
            }


            #region //操作树形排序  注:样式排序
            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();


            DestinationNode.Nodes.Add(NewNodeTemp);

            string Id = ((Selection)NewNodeTemp.Tag).ID;

            NewNode.Remove();

            Selection MySelection1 = (Selection)DestinationNode.Tag;
            string Code1 = MySelection1.Code;


            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJSHEET WHERE PRJSORT = '" + SqlText(Code1) + "' OR ID = '" + SqlText(Id) + "'" });


            for (int i = 0; i < DestinationNode.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;

                    drs[0]["PRJSORT"] = Code1;
                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewSheetNodeIndexInSheetNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Follows the same steps as SetNewNodeIndexInModeNodeUse, for BIZ_CDR_PRJSHEET. The
            // sheet lands before the target sheet, and all siblings are renumbered from 0.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@SHEET" || DestinationNode == NewNode)
            {
                return;
            }

            #region //操作树形排序
            int Index = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    Index = i;
                    break;
                }

            }

            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();

            DestinationNode.Parent.Nodes.Insert(Index, NewNodeTemp);

            NewNodeTemp.TreeView.SelectedNode = NewNodeTemp;

            string Id = ((Selection)NewNodeTemp.Tag).ID;

            NewNode.Remove();

            Selection MySelection1 = (Selection)DestinationNode.Parent.Tag;
            string Code1 = MySelection1.Code;

            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJSHEET WHERE PRJSORT = '" + SqlText(Code1) + "' OR ID = '" + SqlText(Id) + "'" });


            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Parent.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;

                    drs[0]["PRJSORT"] = Code1;
                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void TreeViewSheet_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void TreeViewSheet_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode MyNode;
            MyNode = e.Item as TreeNode;
            object MyNodeTag = MyNode.Tag;
            if (MyNodeTag == null)
                return;
            Selection MySelection = (Selection)MyNodeTag;
            if (MySelection.TypeFlag != "@SHEET")
            {
                return;
            }

            if (MyNode.TreeView != null)
                MyNode.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }
        #endregion

        #region    节点拖动模板
        /// <summary>
        /// Off by default. When set, loading templates enables dragging templates to reorder them
        /// or move them between categories.
        /// </summary>
        private bool _AllowTemplateDrag = false;
        public bool AllowTemplateDrag
        {
            get { return _AllowTemplateDrag; }
            set { _AllowTemplateDrag = value; }
        }

        private void TreeViewLeft_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode).FullName, false))
            {
                TreeNode MyNode;

                Point Position = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = ((TreeView)sender).GetNodeAt(Position);


                MyNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                if (DestinationNode != null && DestinationNode.TreeView == MyNode.TreeView)
                {
                    //判断是不是在本树中进行拖拽

                    if (DestinationNode == null)
                        return;

                    object DestinationNodeTag = DestinationNode.Tag;
                    if (DestinationNodeTag == null)
                        return;
                    Selection nodeSel = (Selection)DestinationNodeTag;
                    if (nodeSel.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNode(DestinationNode, MyNode);
                    }
                    if (nodeSel.TypeFlag == "@TEMPLET")
                    {
                        SetNewNodeIndexInModeNode(DestinationNode, MyNode);
                    }
                }

            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInSortNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Follows the same steps as SetNewNodeIndexInSortNodeUse, against BIZ_CDR_PRJMODE: the
            // template is appended to the category and its rows are renumbered and re-pointed.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@PRJSORT")
            {
                return;
            }

            #region //操作树形排序  注:样式排序
            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();


            DestinationNode.Nodes.Add(NewNodeTemp);

            string Id = ((Selection)NewNodeTemp.Tag).ID;

            NewNode.Remove();

            Selection MySelection1 = (Selection)DestinationNode.Tag;
            string Code1 = MySelection1.Code;


            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODE WHERE PRJSORT = '" + SqlText(Code1) + "' OR ID = '" + SqlText(Id) + "'" });


            for (int i = 0; i < DestinationNode.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;

                    drs[0]["PRJSORT"] = Code1;
                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// DestinationNode：插入的位置
        /// NewNode ：为拖拽的节点
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInModeNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Follows the same steps as SetNewNodeIndexInModeNodeUse, against BIZ_CDR_PRJMODE: the
            // template lands before the target and its siblings are renumbered from 0.
            object DestinationNodeTag = DestinationNode.Tag;
            if (DestinationNodeTag == null)
                return;
            Selection DestNode = (Selection)DestinationNodeTag;
            if (DestNode.TypeFlag != "@TEMPLET" || DestinationNode == NewNode)
            {
                return;
            }

            #region //操作树形排序
            int Index = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    Index = i;
                    break;
                }

            }

            TreeNode NewNodeTemp = (TreeNode)NewNode.Clone();

            DestinationNode.Parent.Nodes.Insert(Index, NewNodeTemp);

            NewNodeTemp.TreeView.SelectedNode = NewNodeTemp;

            string Id = ((Selection)NewNodeTemp.Tag).ID;

            NewNode.Remove();

            Selection MySelection1 = (Selection)DestinationNode.Parent.Tag;
            string Code1 = MySelection1.Code;


            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODE WHERE PRJSORT = '" + SqlText(Code1) + "' OR ID = '" + SqlText(Id) + "'" });


            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Parent.Nodes[i];
                Selection MySelection2 = (Selection)Node.Tag;
                string Id1 = MySelection2.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + Id1 + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;
                    drs[0]["PRJSORT"] = Code1;
                }
            }
            #endregion

            //刷新数据源
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void TreeViewLeft_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void TreeViewLeft_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode MyNode;
            MyNode = e.Item as TreeNode;
            object MyNodeTag = MyNode.Tag;
            if (MyNodeTag == null)
                return;
            Selection MySelection = (Selection)MyNodeTag;
            if (MySelection.TypeFlag != "@TEMPLET")
            {
                return;
            }

            if (MyNode.TreeView != null)
                MyNode.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }
        #endregion
        #endregion

        #region  公共部分

        /// <summary>
        /// 刷新指定树
        /// </summary> 
        public virtual void Refresh(System.Windows.Forms.TreeView LeftTree)
        {
            // A re-entry guard: a Refresh started while another is running returns at once.
            if (_AutoRefresh)
                return;

            // With nothing selected, there is nothing to reload.
            if (LeftTree.SelectedNode == null)
                return;

            _AutoRefresh = true;
            try
            {
                // Reruns the click path on the selected node, clearing its children and reloading them
                // with current data. The mouse values passed here are never read.
                LeftTree_NodeMouseClick(LeftTree, new System.Windows.Forms.TreeNodeMouseClickEventArgs(LeftTree.SelectedNode, Control.MouseButtons, 1, Control.MousePosition.X, Control.MousePosition.Y));
            }
            finally
            {
                // Cleared afterwards so the next Refresh is allowed.
                _AutoRefresh = false;
            }
        }
        #endregion
    }
}
