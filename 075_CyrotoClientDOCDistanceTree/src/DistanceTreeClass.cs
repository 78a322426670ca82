/*
 * Builds a remote maintenance tree and fills each node's children on demand when it is clicked.
 * GetDoubleTree creates a root with two top nodes whose Value3 is "0" or "1". That value travels
 * down as the SCSV filter for every later query, read from the clicked node or from its parent.
 * The click handler clears the node and calls all four loaders in turn. Each loader checks the
 * node's TypeFlag, so top nodes get data sites, sites get top-level project categories, and
 * categories get sub-categories plus optional sheets and templates. Refresh reuses the same
 * handler with AutoRefresh set, which forces the selected node to reload.
 */
using System.Windows.Forms;
using System.Data;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using System.Drawing;

namespace Cyroto.Client.DOC.DistanceTree
{
  public class DistanceTreeClass
  {
    /// <summary>
    /// Counts subscriptions of the click handler so that GetDoubleTree attaches it only once per
    /// instance, even when the tree is rebuilt.
    /// </summary>
    private int NodeClickedTimes = 0;
    /// <summary>
    /// True only while Refresh runs; it makes the click handler reload nodes that already have
    /// children.
    /// </summary>
    private bool _AutoRefresh = false;
    //是否显示工程类别
    private bool _isDispPrjSort = true;
    private bool _isdispSheet = false;
    private bool _isdispTemplet = false;

    public bool IsDispPrjSort
    {
      get { return _isDispPrjSort; }
      set { _isDispPrjSort = value; }
    }

    public bool AutoRefresh
    {
      get
      {
        return _AutoRefresh;
      }
    }

    /// <summary>
    /// 是否显示Sheet
    /// </summary>
    public bool IsDispSheet
    {
      set { _isdispSheet = value; }
      get { return _isdispSheet; }
    }
    /// <summary>
    /// 是否显示模板
    /// </summary>
    public bool IsDispTemplet
    {
      set { _isdispTemplet = value; }
      get { return _isdispTemplet; }
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes a''b;
    /// null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
      return value == null ? string.Empty : value.Replace("'", "''");
    }

    #region (加载双树图)          
    public virtual void GetDoubleTree(TreeView tree)
    {
      ImageList imgList = new ImageList();
      imgList.ColorDepth = ColorDepth.Depth32Bit;
      imgList.ImageSize = new Size(16, 16);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.card);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.sys);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.user);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.dll);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.man);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.server);
      imgList.Images.Add(Cyroto.Client.Resources.IcoResource.cell);

      tree.ImageList = imgList;
      tree.Nodes.Clear();
      TreeNode PubRootNode = new TreeNode("远程管理树", 3, 3);
      Selection ServerPubSel = new Selection();
      ServerPubSel.TypeFlag = "@SERVER";
      PubRootNode.Tag = ServerPubSel;
      tree.Nodes.Add(PubRootNode);

      if (NodeClickedTimes == 0)
      {
        tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(tree_NodeMouseClick);
        NodeClickedTimes ++;
      }

      // Value3 on the two top nodes is the SCSV value that every query below the branch filters
      // on: 0 here and 1 for the uploaded branch.
      TreeNode implementNode = new TreeNode("铁路工程试验信息管理系统(本地)", 3, 3);
      Selection sel = new Selection();
      sel.TypeFlag = "@TOPNODE";
      sel.Value3 = "0";
      implementNode.Tag = sel;
      PubRootNode.Nodes.Add(implementNode);

      TreeNode implementNode1 = new TreeNode("铁路工程试验信息管理系统(上传)", 3, 3);
      Selection sel1 = new Selection();
      sel1.TypeFlag = "@TOPNODE";
      sel1.Value3 = "1";
      implementNode1.Tag = sel1;
      PubRootNode.Nodes.Add(implementNode1);
    }

    private void AddTopnode(TreeNode TN, int i)
    {
      if (TN == null)
        return;
      Selection SelTN = TN.Tag as Selection;
      if (SelTN == null || SelTN.TypeFlag != "@TOPNODE")
        return;
      // Site rows come from a cached table at a fixed index, not from the service; if that table
      // is missing, the top node stays empty.
      DataTable UserDataSiteTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[19];
      if (UserDataSiteTable == null)
        return;

      // i comes from the top node's Value3, so it is 0 or 1 here; any other value adds no sites.
      if (i == 0)
      {
        DataRow[] UserDataSiteRows = UserDataSiteTable.Select("SCSV = 0");
        if (UserDataSiteRows == null) return;

        foreach (DataRow dr in UserDataSiteRows)
        {
          TreeNode SiteNode = new TreeNode(dr["SITENAME"].ToString(), 5, 5);
          Selection Sel = new Selection();
          Sel.TypeFlag = "@USERSITE";
          Sel.Description = dr["SITENAME"].ToString();
          // SCST becomes the site's ID, which the category query matches; Value3 keeps the row's
          // SCSV for the site's children.
          Sel.ID = dr["SCST"].ToString();
          Sel.Value3 = dr["SCSV"].ToString();
          SiteNode.Tag = Sel;
          TN.Nodes.Add(SiteNode);
        }
      }
      if(i == 1)
      {
        DataRow[] UserDataSiteRows2 = UserDataSiteTable.Select("SCSV = 1");
        if (UserDataSiteRows2 == null) return;
        foreach (DataRow dr in UserDataSiteRows2)
        {
          TreeNode SiteNode = new TreeNode(dr["SITENAME"].ToString(), 5, 5);
          Selection Sel = new Selection();
          Sel.TypeFlag = "@USERSITE";
          Sel.Description = dr["SITENAME"].ToString();
          Sel.ID = dr["SCST"].ToString();
          Sel.Value3 = dr["SCSV"].ToString();
          SiteNode.Tag = Sel;
          TN.Nodes.Add(SiteNode);
        }
      }
    }

    public virtual void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      // Outside Refresh, a node that already has children counts as loaded, so each node queries
      // only once; sheet and template nodes never get children and so run the loaders again on
      // every click.
      if (!AutoRefresh)
      {
        if (e.Node.Nodes.Count > 0)
        {
          return;
        }
      }

      TreeNode clickNode = e.Node;
      string usersitetype = string.Empty;
      Selection clicknodeSel = e.Node.Tag as Selection;
      // Top nodes supply their own SCSV value; every other node uses its parent's Value3, which
      // the loaders set when they filled that parent.
      if (clicknodeSel.TypeFlag == "@TOPNODE")
      {
        usersitetype = clicknodeSel.Value3;
      }
      else
      {
        if (e.Node.Parent == null) return;
        Selection parentNodeSel = e.Node.Parent.Tag as Selection;
        usersitetype = parentNodeSel.Value3;
      }

      // Clearing matters only under Refresh; otherwise old children would be added a second time.
      clickNode.Nodes.Clear();
      int i = int.Parse(usersitetype);
      // All loaders run, but each returns at once unless the TypeFlag is its own, so a @PRJSORT
      // node can receive sub-categories, then sheets, then templates, in that order.
      this.AddTopnode(clickNode, i);
      //向站点中添加 工程类别
      this.AddPrjsortToUserSite(clickNode,i);
      //向工程类别中添加 工程类别
      this.AddPrjsortToPrjsort(clickNode,i);
      //是否显示Sheet
      if (this._isdispSheet)
        AddSheetToPrjsort(clickNode,i);
      //是否显示模板
      if (this._isdispTemplet)
        AddTempletToPrjsort(clickNode,i);
    }      

    /// <summary>
    /// 向站点中添加 工程类别
    /// </summary>
    /// <param name="clickNode"></param>
    private void AddPrjsortToUserSite(TreeNode clickNode,int UserSiteType)
    {
      if (clickNode == null) return;
      Selection clicknodeSel = clickNode.Tag as Selection;
      if (clicknodeSel == null || clicknodeSel.TypeFlag != "@USERSITE") return;

      if (_isDispPrjSort)
      {
        // len is the level-one code length, so the <= filter keeps only top-level categories: if
        // len were 2, code 01 passes and 0101 does not.
        int len = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1);
        string Sql = "select * from BIZ_CDS_PRJSORT where SCSV =" + UserSiteType + "  and SCST ='" + SqlText(clicknodeSel.ID.ToString()) + "' and {fn length(CODE)}<=" + len.ToString() + " order by CODE";
        // The SQL runs through the service agent; a null result shows a message and leaves the
        // site without children.
        DataTable PrjSortTab = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql });
        if (PrjSortTab == null) MessageBox.Show("向工程类别中添加Sheet时获取表为null");
        if (PrjSortTab == null) return;

        foreach (DataRow dr in PrjSortTab.Rows)
        {
          TreeNode prjSortNode = new TreeNode(dr["PRJSORT"].ToString(), 2, 2);
          Selection sel = new Selection();
          sel.TypeFlag = "@PRJSORT";
          sel.ID = dr["ID"].ToString();
          sel.Value1 = dr["SCST"].ToString();
          sel.Code = dr["CODE"].ToString();
          sel.Text = dr["PRJSORT"].ToString();
          sel.Value2 = dr["SCDL"].ToString();
          // Every row matches SCSV = UserSiteType, so this rewrite of the site's Value3 keeps the
          // same value that later clicks on its children read.
          clicknodeSel.Value3 = dr["SCSV"].ToString();
          prjSortNode.Tag = sel;
          // An SCDL of 1 marks the node dark blue with images 0 and 1 instead of the default image
          // 2.
          if (sel.Value2 == "1")
          {
            prjSortNode.ForeColor = System.Drawing.Color.DarkBlue;
            prjSortNode.ImageIndex = 0;
            prjSortNode.SelectedImageIndex = 1;
          }
          clickNode.Nodes.Add(prjSortNode);               
        }
      }
    }
        
    /// <summary>
    /// 向工程类别中添加 工程类别
    /// </summary>
    private void AddPrjsortToPrjsort(TreeNode clickNode, int UserSiteType)
    {
      if (clickNode == null) return;
      Selection clicknodeSel = clickNode.Tag as Selection;
      if (clicknodeSel == null || clicknodeSel.TypeFlag != "@PRJSORT") return;
      bool IsSonType = false;
      int level = 0;
      int Length = 0;
      // GetCodeLevel reports the clicked code's level and sets IsSonType; the branch below picks
      // the child code length from these two values.
      level = BizCommon.GetCodeLevel("BIZ_CDS_PRJSORT", "CODE",clicknodeSel.Code, ref IsSonType);
      Length = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", level);

      int len;
      // When IsSonType is set or the level is 0, no sub-category query runs; a negative level
      // falls back to the level-one length.
      if (!IsSonType && level > 0)
      {
        len = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", level + 1); ;
      }
      else if (!IsSonType && level < 0)
      {
        len = BizCommon.GetCodeLength("BIZ_CDS_PRJSORT", "CODE", 1); 
      }
      else
      {
        return;
      }

      // Children must share the parent's site (Value1) and code prefix and have exactly the
      // next-level length: for parent 01 and len 4, 0101 qualifies while 0201 and 010101 do not.
      string Sql = "select * from BIZ_CDS_PRJSORT where SCSV =" + UserSiteType + "  and SCST ='" + SqlText(clicknodeSel.Value1.ToString()) + "' and {fn length(CODE)}=" + len.ToString() + " and Code like '" + SqlText(clicknodeSel.Code) + "%' order by CODE";
      DataTable PrjSortTab = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql });
      if (PrjSortTab == null) MessageBox.Show("向工程类别中添加Sheet时获取表为null");
      if (PrjSortTab == null) return;

      foreach (DataRow dr in PrjSortTab.Rows)
      {
        TreeNode prjSortNode = new TreeNode(dr["PRJSORT"].ToString(), 2, 2);
        Selection sel = new Selection();
        sel.TypeFlag = "@PRJSORT";
        sel.ID = dr["ID"].ToString();
        sel.Value1 = dr["SCST"].ToString();
        sel.Code = dr["CODE"].ToString();
        sel.Text = dr["PRJSORT"].ToString();
        sel.Value2 = dr["SCDL"].ToString();
        // Writes the SCSV back to the clicked category so that clicks on its children can read it
        // as their parent's Value3.
        clicknodeSel.Value3 = dr["SCSV"].ToString();
        if (sel.Value2 == "1")
        {
          prjSortNode.ForeColor = System.Drawing.Color.DarkBlue;
          prjSortNode.ImageIndex = 0;
          prjSortNode.SelectedImageIndex = 1;
        }
        prjSortNode.Tag = sel;
        clickNode.Nodes.Add(prjSortNode);
      }
    }

    /// <summary>
    /// 向工程类别中添加Sheet
    /// </summary>
    /// <param name="clickNode"></param>
    private void AddSheetToPrjsort(TreeNode clickNode, int UserSiteType)
    {
      if (clickNode == null) return;
      Selection clicknodeSel = clickNode.Tag as Selection;
      if (clicknodeSel == null || clicknodeSel.TypeFlag != "@PRJSORT") return;

      // Sheets are matched by the category's site (Value1) in SCST and by its code in PRJSORT,
      // within the same SCSV.
      string Sql = "select * from BIZ_CDR_PRJSHEET where SCSV=" + UserSiteType + " and SCST ='" + SqlText(clicknodeSel.Value1.ToString()) + "' and PRJSORT = '" + SqlText(clicknodeSel.Code) + "' order by CODE";
      DataTable ModeTab = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql });
      if (ModeTab == null) MessageBox.Show("向工程类别中添加Sheet时获取表为null");
      if (ModeTab == null) return;
      foreach (DataRow dr in ModeTab.Rows)
      {
        // Sheet nodes show the MODE column with image 6; their @SHEET flag matches no loader, so
        // they stay leaves.
        TreeNode prjModeNode = new TreeNode(dr["MODE"].ToString(), 6, 6);
        Selection sel = new Selection();
        sel.TypeFlag = "@SHEET";
        sel.ID = dr["ID"].ToString();
        sel.Value1 = dr["SCST"].ToString();
        sel.Code = dr["CODE"].ToString();
        sel.Text = dr["PRJSORT"].ToString();
        sel.Value2 = dr["SCDL"].ToString();
        clicknodeSel.Value3 = dr["SCSV"].ToString();
        if (sel.Value2 == "1")
        {
          prjModeNode.ForeColor = System.Drawing.Color.DarkBlue;
          prjModeNode.ImageIndex = 0;
          prjModeNode.SelectedImageIndex = 1;
        }
        prjModeNode.Tag = sel;
        clickNode.Nodes.Add(prjModeNode);
      }
    }

    /// <summary>
    /// 向工程类别中添加模板
    /// </summary>
    /// <param name="clickNode"></param>
    private void AddTempletToPrjsort(TreeNode clickNode, int UserSiteType)
    {
      if (clickNode == null) return;
      Selection clicknodeSel = clickNode.Tag as Selection;
      if (clicknodeSel == null || clicknodeSel.TypeFlag != "@PRJSORT") return;

      // Same shape as the sheet query, run against the template table and producing @TEMPLET
      // nodes.
      string Sql = "select * from BIZ_CDR_PRJMODE where SCSV=" + UserSiteType + " and SCST ='" + SqlText(clicknodeSel.Value1.ToString()) + "' and PRJSORT = '" + SqlText(clicknodeSel.Code) + "' order by CODE";
      DataTable ModeTab = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { Sql });
      if (ModeTab == null) MessageBox.Show("向工程类别中添加Sheet时获取表为null");
      if (ModeTab == null) return;
      foreach (DataRow dr in ModeTab.Rows)
      {
        TreeNode prjModeNode = new TreeNode(dr["MODE"].ToString(), 6, 6);
        Selection sel = new Selection();
        sel.TypeFlag = "@TEMPLET";
        sel.ID = dr["ID"].ToString();
        sel.Value1 = dr["SCST"].ToString();
        sel.Code = dr["CODE"].ToString();
        sel.Text = dr["PRJSORT"].ToString();
        sel.Value2 = dr["SCDL"].ToString();
        clicknodeSel.Value3 = dr["SCSV"].ToString();
        if (sel.Value2 == "1")
        {
          prjModeNode.ForeColor = System.Drawing.Color.DarkBlue;
          prjModeNode.ImageIndex = 0;
          prjModeNode.SelectedImageIndex = 1;
        }
        prjModeNode.Tag = sel;
        clickNode.Nodes.Add(prjModeNode);
      }
    }
    #endregion

    #region 自动刷新的tree

    public virtual void Refresh(TreeView Tree)
    {
      // This early return stops a nested refresh while one is running; with no selected node there
      // is nothing to reload.
      if (_AutoRefresh) return;
      if (Tree.SelectedNode == null) { return; }
      _AutoRefresh = true;
      try
      {
        // The synthetic event carries the current mouse buttons and position, but the handler reads
        // only its Node.
        this.tree_NodeMouseClick(Tree, new TreeNodeMouseClickEventArgs(Tree.SelectedNode, Control.MouseButtons, 1, Control.MousePosition.X, Control.MousePosition.Y));
      }
      finally
      {
        // Resetting the flag restores lazy loading, so ordinary clicks again skip nodes that are
        // already loaded.
        _AutoRefresh = false;
      }
    }
    #endregion
  }
}
