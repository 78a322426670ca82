/*
 * Builds and lazily fills a TreeView of local sites, project categories, sheets and templates,
 * reading categories, sheets and templates from the server through Agent.CallRemoteService.
 * GetLocalSiteTree draws the root and one node per local site, and it hooks tree_NodeMouseClick
 * once. Each click clears the clicked node and runs all four Add methods, and each of them adds
 * children only when the node's Selection.TypeFlag matches the level it handles. The IsDisp flags,
 * set before the tree is used, choose which levels appear, and Refresh reloads the selected node
 * by raising AutoRefresh around a synthetic click.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client.DOC.TemplateDownload
{
    public class TemplateDownloadClass
    {
        bool _isDispWorkList = false;
        public bool IsDispWorkList
        {
            get
            {
                return _isDispWorkList;
            }
            set
            {
                _isDispWorkList = value;
            }
        }

        bool _isDispWorkListList = false;
        public bool IsDispWorkListList
        {
            get
            {
                return _isDispWorkListList;
            }
            set
            {
                _isDispWorkListList = value;
            }
        }

        /// <summary>
        /// Defaults to true, so clicking a site node lists its categories unless a caller turns
        /// this off.
        /// </summary>
        bool _isDispPrjSort = true;
        public bool IsDispPrjSort
        {
            get
            {
                return _isDispPrjSort;
            }
            set
            {
                _isDispPrjSort = value;
            }
        }

        /// <summary>
        /// Set only inside Refresh, for the length of its forced click; while true, the click
        /// handler reloads a node even when it already has children.
        /// </summary>
        bool _AutoRefresh = false;

        public bool AutoRefresh
        {
            get { return _AutoRefresh; }
        }

        /// <summary>
        /// Both this flag and IsDispTemplet are off by default; when on, a clicked category also
        /// gets its sheets or templates, added after its subcategories.
        /// </summary>
        bool _isdispSheet = false;
        public bool IsDispSheet
        {
            get
            {
                return _isdispSheet;
            }
            set
            {
                _isdispSheet = value;
            }
        }

        bool _isdispTemplet = false;
        public bool IsDispTemplet
        {
            get
            {
                return _isdispTemplet;
            }
            set
            {
                _isdispTemplet = value;
            }
        }

        /// <summary>
        /// Stops a rebuild with the same instance from attaching tree_NodeMouseClick a second time,
        /// because Nodes.Clear removes nodes but not event handlers. The count is per instance, so
        /// a new instance on the same tree subscribes again.
        /// </summary>
        private int NodeClickedTimes = 0;

        public virtual void GetLocalSiteTree(TreeView tree)
        {
            // Image indices follow the order added here: 0 card, 1 sys, 2 user, 3 dll, 4 man, 5
            // server, 6 cell. The node constructors below pick images by these numbers, e.g. 3 for
            // the root and 5 for sites.
            ImageList imagelist = new ImageList();
            imagelist.ColorDepth = ColorDepth.Depth32Bit;
            imagelist.ImageSize = new System.Drawing.Size(16, 16);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.card);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.sys);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.user);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.dll);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.man);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.server);
            imagelist.Images.Add(Cyroto.Client.Resources.IcoResource.cell);
            tree.ImageList = imagelist;

            tree.Nodes.Clear();
            //增加根节点
            TreeNode nodeTopNode = new TreeNode("铁路工程试验信息管理系统", 3, 3);
            Selection topSelection = new Selection();
            // Every node carries a Selection in its Tag, and TypeFlag is what the click handler
            // and the download form test to tell node kinds apart.
            topSelection.TypeFlag = "@TOPNODE";
            nodeTopNode.Tag = topSelection;
            tree.Nodes.Add(nodeTopNode);

            if (NodeClickedTimes == 0)
            {
                tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(tree_NodeMouseClick);
                NodeClickedTimes++;
            }

            DataTable sitetb = BizCommon.GetLocalSiteTable();
            // With no site table the tree keeps only the root node.
            if (sitetb == null) return;
            foreach (DataRow dr in sitetb.Rows)
            {
                TreeNode siteNode = new TreeNode(dr["SITENAME"].ToString(), 5, 5);
                Selection s = new Selection();
                s.TypeFlag = "@USERSITE";
                s.Description = dr["SITENAME"].ToString();
                // The site's SCST becomes its ID, but the category query does not use it, so every
                // site lists the same categories.
                s.ID = dr["SCST"].ToString();
                siteNode.Tag = s;
                nodeTopNode.Nodes.Add(siteNode);
            }
        }

        public virtual void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A node that already has children was loaded earlier and is left as it is, unless
            // Refresh raised AutoRefresh to force a reload.
            if (AutoRefresh)
            {
            }
            else
            {
                if (e.Node.Nodes.Count > 0)
                {
                    return;
                }
            }
            TreeNode TreeNode = e.Node;
            // Clearing first makes a reload replace the old children instead of adding a second
            // copy. All four calls run on every click, but only the ones whose TypeFlag check
            // passes add nodes, and the 0 passed in becomes the SCSV filter of every query.
            TreeNode.Nodes.Clear();
            AddPrjsortToUserSite(TreeNode, 0);
            AddPrjsortToPrjsort(TreeNode, 0);
            if (_isdispSheet)
            {
                AddSheetToPrjsort(TreeNode, 0);
            }
            
            if (_isdispTemplet)
            {
                AddTempletToPrjsort(TreeNode, 0);
            }
        }

        void AddPrjsortToUserSite(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null) return;
            Selection s = clickNode.Tag as Selection;
            if (s == null || s.TypeFlag != "@USERSITE") return;
            //判断是否显示工程类别
            if (_isDispPrjSort)
            {
                //按照节点长度读取获取文档类型
                int nCodeLLen = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
                //获得工程分类
                string str_PrjSortSql = "select * from BIZ_CDS_PRJSORT where SCSV =" +
                    UserSiteType + " and {fn length(CODE)}<=" + nCodeLLen.ToString() + " order by CODE";
                // Only codes no longer than a level-1 code come back; e.g. with a level-1 length
                // of 2, codes 01 and 02 are listed and 0101 is not.
                DataTable dt_PrjSort = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", 
                    "GetDataTable", new object[] { str_PrjSortSql }) as DataTable;
                // On a null result the site stays childless, so the next click loads it again.
                if (dt_PrjSort == null) System.Windows.Forms.MessageBox.Show("向工程类别中添加Sheet时获取表为null");
                if (dt_PrjSort == null) return;
                foreach (DataRow dr in dt_PrjSort.Rows)
                {
                    TreeNode prjsortNode = new TreeNode(dr["PRJSORT"].ToString(), 2, 2);
                    Selection sortSelection = new Selection();
                    sortSelection.TypeFlag = "@PRJSORT";
                    sortSelection.ID = dr["ID"].ToString();
                    sortSelection.Value1 = dr["SCST"].ToString();
                    sortSelection.Code = dr["CODE"].ToString();
                    sortSelection.Text = dr["PRJSORT"].ToString();
                    sortSelection.Value2 = dr["SCDL"].ToString();
                    prjsortNode.Tag = sortSelection;

                    // An SCDL of "1" draws the node dark blue with image 0, selected image 1;
                    // other values keep image 2.
                    if (sortSelection.Value2 == "1")
                    {
                        prjsortNode.ForeColor = System.Drawing.Color.DarkBlue;
                        prjsortNode.ImageIndex = 0;
                        prjsortNode.SelectedImageIndex = 1;
                    }

                    clickNode.Nodes.Add(prjsortNode);
                }
            }            
        }

        void AddPrjsortToPrjsort(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null) return;
            Selection s = clickNode.Tag as Selection;
            if (s == null || s.TypeFlag != "@PRJSORT") return;

            //根据代码得到代码级别，长度下级查询
            bool bLast = false;
            // When GetCodeLevel sets bLast, the category gets no subcategories, but the sheet and
            // template calls that follow still add their nodes.
            int nLevel = BizCommon.GetCodeLevel("BIZ_CDS_PRJSORT", "CODE", s.Code, ref bLast);

            int nCodeLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", nLevel);

            int nQueryLength = 0;
            // A positive level asks for the code length of the next level, and level 0 falls back
            // to the level-1 length. A negative level or a set bLast returns with no children.
            if (nLevel > 0 && !bLast)
            {
                nQueryLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", nLevel + 1);
            }
            else if (nLevel >= 0 && !bLast)
            {
                nQueryLength = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
            }
            else
            {
                return;
            }

            //获得工程分类
            string str_PrjSortSql = "select * from BIZ_CDS_PRJSORT where SCSV =" + 
                UserSiteType + "  and {fn length(CODE)}=" + nQueryLength.ToString() 
                + " and Code like '" + (s.Code ?? string.Empty).Replace("'", "''") + "%' order by CODE";
            // Children are codes of exactly the next-level length that start with the parent code,
            // in code order; e.g. parent 01 with a next-level length of 4 yields 0101 and 0102 but
            // not 010101.
            DataTable dt_PrjSort = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", 
                "GetDataTable", new object[] { str_PrjSortSql }) as DataTable;
            if (dt_PrjSort == null) System.Windows.Forms.MessageBox.Show("向工程类别中添加Sheet时获取表为null");
            if (dt_PrjSort == null) return;
            foreach (DataRow dr in dt_PrjSort.Rows)
            {
                TreeNode prjsortNode = new TreeNode(dr["PRJSORT"].ToString(), 2, 2);
                Selection sortSelection = new Selection();
                sortSelection.TypeFlag = "@PRJSORT";
                sortSelection.ID = dr["ID"].ToString();
                sortSelection.Value1 = dr["SCST"].ToString();
                sortSelection.Code = dr["CODE"].ToString();
                sortSelection.Text = dr["PRJSORT"].ToString();
                sortSelection.Value2 = dr["SCDL"].ToString();
                if (sortSelection.Value2 == "1")
                {
                    prjsortNode.ForeColor = System.Drawing.Color.DarkBlue;
                    prjsortNode.ImageIndex = 0;
                    prjsortNode.SelectedImageIndex = 1;
                }
                prjsortNode.Tag = sortSelection;
                clickNode.Nodes.Add(prjsortNode);
            }
        }

        void AddSheetToPrjsort(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null) return;
            Selection s = clickNode.Tag as Selection;
            if (s == null || s.TypeFlag != "@PRJSORT") return;

            // PRJSORT must equal the clicked category's code exactly, so a category shows only its
            // own sheets and not those of its subcategories.
            string str_SheetSql = "select * from BIZ_CDR_PRJSHEET where SCSV=" + 
                UserSiteType + " and PRJSORT = '" + (s.Code ?? string.Empty).Replace("'", "''") + "' order by CODE";
            DataTable dt_Sheet = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", 
                "GetDataTable", new object[] { str_SheetSql }) as DataTable;
            if (dt_Sheet == null) System.Windows.Forms.MessageBox.Show("向工程类别中添加Sheet时获取表为null");
            if (dt_Sheet == null) return;
            foreach (DataRow dr in dt_Sheet.Rows)
            {
                // The node shows the MODE column with image 6, while the Selection's Text holds
                // the PRJSORT column, which the query fixed to the parent's code.
                TreeNode SheetNode = new TreeNode(dr["MODE"].ToString(), 6, 6);
                Selection sheetSelection = new Selection();
                sheetSelection.TypeFlag = "@SHEET";
                sheetSelection.ID = dr["ID"].ToString();
                sheetSelection.Value1 = dr["SCST"].ToString();
                sheetSelection.Code = dr["CODE"].ToString();
                sheetSelection.Text = dr["PRJSORT"].ToString();
                sheetSelection.Value2 = dr["SCDL"].ToString();
                if (sheetSelection.Value2 == "1")
                {
                    SheetNode.ForeColor = System.Drawing.Color.DarkBlue;
                    SheetNode.ImageIndex = 0;
                    SheetNode.SelectedImageIndex = 1;
                }
                SheetNode.Tag = sheetSelection;
                clickNode.Nodes.Add(SheetNode);
            }
        }

        void AddTempletToPrjsort(TreeNode clickNode, int UserSiteType)
        {
            if (clickNode == null) return;
            Selection s = clickNode.Tag as Selection;
            if (s == null || s.TypeFlag != "@PRJSORT") return;

            // Same shape as the sheet query but against BIZ_CDR_PRJMODE. These nodes are tagged
            // @TEMPLET, the flag the download form collects, and their ID is the key it downloads
            // by.
            string str_TempletSql = "select * from BIZ_CDR_PRJMODE where SCSV=" + 
                UserSiteType + " and PRJSORT = '" + (s.Code ?? string.Empty).Replace("'", "''") + "' order by CODE";
            DataTable dt_Templet = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", 
                "GetDataTable", new object[] { str_TempletSql }) as DataTable;
            if (dt_Templet == null) System.Windows.Forms.MessageBox.Show("向工程类别中添加Sheet时获取表为null");
            if (dt_Templet == null) return;
            foreach (DataRow dr in dt_Templet.Rows)
            {
                TreeNode SheetNode = new TreeNode(dr["MODE"].ToString(), 6, 6);
                Selection templateSelection = new Selection();
                templateSelection.TypeFlag = "@TEMPLET";
                templateSelection.ID = dr["ID"].ToString();
                templateSelection.Value1 = dr["SCST"].ToString();
                templateSelection.Code = dr["CODE"].ToString();
                templateSelection.Text = dr["PRJSORT"].ToString();
                templateSelection.Value2 = dr["SCDL"].ToString();
                if (templateSelection.Value2 == "1")
                {
                    SheetNode.ForeColor = System.Drawing.Color.DarkBlue;
                    SheetNode.ImageIndex = 0;
                    SheetNode.SelectedImageIndex = 1;
                }
                SheetNode.Tag = templateSelection;
                clickNode.Nodes.Add(SheetNode);
            }
        }

        /// <summary>
        /// Reloads the selected node through the click handler; the early return stops a nested
        /// call while a refresh is already running.
        /// </summary>
        public virtual void Refresh(TreeView Tree)
        {
            //自动根据左侧树刷新
            if (_AutoRefresh)
            {
                return;
            }

            if (Tree.SelectedNode == null)
            {
                return;
            }
            Selection selected = Tree.SelectedNode.Tag as Selection;
            if (selected != null && selected.TypeFlag == "@TOPNODE")
            {
                return;
            }
            _AutoRefresh = true;
            try
            {
                // The mouse values only fill the constructor; the handler reads just e.Node.
                this.tree_NodeMouseClick(Tree, new TreeNodeMouseClickEventArgs(Tree.SelectedNode, Control.MouseButtons, 1, Control.MousePosition.X, Control.MousePosition.Y));
            }
            finally
            {
                // Lowering the flag restores lazy loading, so ordinary clicks on loaded nodes again do
                // nothing.
                _AutoRefresh = false;
            }
        }
    }
}
