/*
 * Provides the main form for managing test records, with a tree of categories and templates on the
 * left and a grid of records on the right. Double-clicking a template node loads that template's
 * records through LoadDatas. Double-clicking a grid row looks up the form class recorded for the
 * row's template and opens the record in it. The tree's context menu copies, pastes and renames
 * category nodes, and CopyNode and PasteNode share the copied code, text and parent code through
 * fields. Cells of coded columns are drawn with cached reference text, and edits are written back
 * to the table that the column's TYPEFLAG points at.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS;
using Cyroto.Services;
using System.Collections.Specialized;
using SheetDesign;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Dialogs;
using FarPoint.Win.Spread;
using Cyroto.Client.BizUI;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;


namespace DataManager
{
public partial class DataManageBasic:ListMainForm,IDataManage
{
    #region 自动添加的
 /// <summary>
 /// Service wrapper whose login kind is set through CallServiceKind. The record count, the
 /// open-permission checks and row deletion go through it, while other queries call Agent directly.
 /// </summary>
 private SheetDesign.CallServiceWrap callWrap=new CallServiceWrap();

    private string _ViewXML = "";
    public string ViewXML
    {
        get { return _ViewXML; }
        set { _ViewXML = value; }
    }
    /// <summary>
    /// Zero-based index of the page shown in the grid. GetListData keeps rows pageNum*pageRecord up
    /// to (pageNum+1)*pageRecord, the paging buttons move it by one, and it returns to 0 whenever
    /// the list condition changes.
    /// </summary>
    private int pageNum = 0;

    ///  <summary>   
    /// 页面的大小，即当前窗口查询出的记录最大条数  
    /// </summary>
    private int pageRecord=20;

    ///  <summary>   
    /// 最大记录条数  
    /// </summary> 
    private int RecordCount;

    ///  <summary>   
    /// 当前选中的节点中都有哪些记录  
    /// </summary> 
    private string pagination=" and ID  in (select top 20 id from BIZ_CDR_PRJDATA)";

      /// <summary>
      /// 查询记录总数的语句
      /// </summary>
      private string StrSelectCount="select count(id) from BIZ_CDR_PRJDATA where ";

      /// <summary>
      /// 选择条件的字符串
      /// </summary>
    string StrSelect;

    /// <summary>
    /// 当前打开的试验种类的代码
    /// </summary>
    public string ModeID="";
          

    /// <summary>
    /// Passes straight through to callWrap.LoginKind, so a value set here affects every later call
    /// made through callWrap.
    /// </summary>
    public SheetDesign.CallServiceWrap.Kind CallServiceKind
    {
        get { return callWrap.LoginKind; }
        set { callWrap.LoginKind = value; }
    }
#endregion
    protected TreeNode CopyedNode;

    protected DataSet _GridViewSet;

    public string PRJDataID;

    private int index;

    /// <summary>
    /// LoadToolBar replaces both paging buttons with new instances. SetPageButton enables or
    /// disables whichever instance the field holds at that time.
    /// </summary>
    private ToolStripButton btnPrePage = new ToolStripButton();

    private ToolStripButton btnNextPage = new ToolStripButton();

    protected ToolStripMenuItem CopyItem;

    protected ToolStripMenuItem PasteItem;

    protected ToolStripMenuItem ReNameItem;

    public ToolStripMenuItem FileMenu;

    public ToolStripMenuItem FileSaveAs;

    protected ToolStripButton btnNew;

    /// <summary>
    /// Cache for gridView1_CustomDrawCell that maps a column's EXP (table.column) to its reference
    /// type, so each column's type is looked up only once.
    /// </summary>
    private Hashtable refTypeTable = new Hashtable();

    /// <summary>
    /// Cache of display text keyed by EXP plus "." plus the raw cell value, so each distinct value
    /// is translated once. For example, EXP T.C with value 01 gives the key T.C.01.
    /// </summary>
    private Hashtable textValueTable = new Hashtable();

    /// <summary>
    /// On first read, when nothing has been assigned yet, loads the default view set. LoadDatas
    /// replaces it with the opened template's set, and ViewDesign hands it to the designer, so
    /// after a template is opened the designer starts from that template's view.
    /// </summary>
    protected virtual DataSet GridViewSet
    {
        get
        {
            if (_GridViewSet == null)
            {
                _GridViewSet = Cyroto.Client.BizCommon.GetGridViewSet();
            }
            return _GridViewSet;
        }
        set { _GridViewSet = value; }
    }

    /// <summary>
    /// Sets only the caption and the form identifier; the UI is built later in OnLoad.
    /// </summary>
    public DataManageBasic()
    {
       try
       {
        this.Text = "新建试验";
        this.GUID = "1347CB9E-315B-4390-B0CB-29F1F1712897";
       }
       catch
       { }
    }

    #region 数据成员
    /// <summary>
    /// Code of the category node copied last. An empty value means nothing has been copied, which
    /// disables Paste in the context menu and makes PasteNode refuse.
    /// </summary>
    protected string CopyNodeCode="";

    protected string CopyNodeText="";

    /// <summary>
    /// Code of the copied node's parent. PasteNode accepts only a target whose code equals it, so a
    /// copy can be pasted only into the same parent.
    /// </summary>
    protected string ParentCode = "";
    #endregion


    /// <summary>
    /// Builds the menus, toolbar and tree through LoadUI after the base load, then names the list
    /// table, the filter column and the columns to show. Any exception is shown as a message
    /// instead of stopping the form.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        try
        {
        base.OnLoad(e);
        LoadUI();
        base.TableName = "BIZ_CDR_PRJDATA";
        base.SelectByColumn = "OFDEP";

        //设置列名显示风格
        StringCollection DisplayCols = new StringCollection();
        //ID 为打开、删除所取的行键（列表中宽度为0）
        DisplayCols.AddRange(new string[] { "CODE", "DATANAME", "PRJSORT", "PRJNUM", "OFDEP", "SCUS", "NEWDATE", "OFPRJITEM","USECLASS","ID"});
        base.DisplayColumns = DisplayCols;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    #region 功能函数
    /// <summary>
    /// 将字符串中的单引号转义后用于SQL字符串常量
    /// </summary>
    private static string EscapeSqlValue(string value)
    {
        // Doubles every single quote so the value stays inside one quoted SQL literal; for
        // example, a'b becomes a''b. Null is returned unchanged and concatenates as empty text.
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// 双击表格行（ListMainForm 挂接的双击）：按数据所属模板的类打开这条数据
    /// </summary>
    public override void gridView1_DoubleClick(object sender, EventArgs e)
    {
        GridHitInfo hi;

        try
        {

            // Hit-tests the current mouse position, so a double-click on headers or empty space
            // (not InRow) opens nothing.
            hi = gridView1.CalcHitInfo(gridControl1.PointToClient(Control.MousePosition));
            if(!hi.InRow)return; 
            index = gridView1.FocusedRowHandle; //取得焦点的索引行

            if (index > -1)
            {
                // Any failure while reading the row's ID ends the handler silently through the
                // catch below.
                PRJDataID = gridView1.GetDataRow(index)["ID"].ToString();
                
            }
            else
            {
                return;
            }
        }
        catch
        { return ; }

        // The subquery finds this record's template and reads the assembly and class of the form
        // that shows it.
        string strSelect = "select VIEWDLL, VIEWCLASS from BIZ_CDR_PRJMODE where ID =(select prjmode from biz_cdr_prjdata where  ID = '" + EscapeSqlValue(PRJDataID) + "')";
        DataTable Table = Cyroto.Services.Agent.CallService("CYROTO.BO.BoBase.dll", "GetDataTable", strSelect) as DataTable;
        if (Table.Rows.Count == 0)
        {
            MessageBox.Show("无法打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        String dllString = Table.Rows[0]["VIEWDLL"].ToString();
        String classString = Table.Rows[0]["VIEWCLASS"].ToString();

        // The built-in template form is used unless both the assembly and the class are set; when
        // both are set, the loaded instance replaces it.
        IReportCompute tempForm = new TempletBasic();
        if (dllString != "" && classString != "")
        {
            Object thisClass = Cyroto.Services.Agent.GetCellMthdInstance(dllString, classString);
            if (thisClass == null)
            {
                MessageBox.Show("无法打开。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            IReportCompute temp = thisClass as IReportCompute;
            tempForm = temp;
        }
        // Open checks the user's sign level before the form is shown.
        Open(PRJDataID, tempForm);
    }

    /// <summary>
    /// Rebuilds the tree through InitiLeftTree and fills it with categories and templates. It then
    /// attaches a context menu whose items all reach item_Click and are told apart by their Tag.
    /// </summary>
    public override void LoadLeftTree()
    {
        try
        {   
              InitiLeftTree();
            BizTrees aBizTree = new BizTrees();
	
            aBizTree.AllowTemplateDrag = true;
            aBizTree.AllowSortDrag=true;
            aBizTree.IsDispPrjSort = true;
            aBizTree.IsDispTemplet=true;
            aBizTree.GetLocalSiteTree(this.treeView1);
            ContextMenuStrip thisMenuStrip = new ContextMenuStrip();

         
            CopyItem = new ToolStripMenuItem();
            CopyItem.Tag = "Copy";
            CopyItem.Text = "复制(&C)";
            thisMenuStrip.Items.Add(CopyItem);
            CopyItem.Click += new EventHandler(this.item_Click);
            

          
            PasteItem = new ToolStripMenuItem();
            PasteItem.Tag = "Paste";
            PasteItem.Text = "粘贴(&P)";
            thisMenuStrip.Items.Add(PasteItem);
            PasteItem.Click += new System.EventHandler(this.item_Click);

          
            ReNameItem = new ToolStripMenuItem();
            ReNameItem.Tag = "ReName";
            ReNameItem.Text = "重命名(&R)";
            thisMenuStrip.Items.Add(ReNameItem);
            ReNameItem.Click += new System.EventHandler(this.item_Click);

            this.treeView1.ContextMenuStrip = thisMenuStrip;
            // Hooking Opening lets each right-click select the node under the mouse before a menu
            // item acts on SelectedNode.
            thisMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Opening);
        }
        catch (Exception)
        {
        }

       
    }


    /// <summary>
    /// Cancels the menu when the right-click is not on a node. Otherwise it selects that node,
    /// which ReName, CopyNode and PasteNode read, and enables Paste only after a copy.
    /// </summary>
    public virtual void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        try
        {
            Point aPoint = treeView1.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            TreeNode thisNode;
            thisNode = treeView1.GetNodeAt(aPoint);
            if (thisNode == null)
            {
                e.Cancel = true;
                return;
            }
            treeView1.SelectedNode = thisNode;
            if (CopyNodeCode == "")
            {
                PasteItem.Enabled=false;
            }
            else
            {
                PasteItem.Enabled = true;
            }
        }
        catch (Exception)
        { }
    }

    /// <summary>
    /// Dispatches on the item's Tag text. An item without a Tag, or with an unknown Tag, does
    /// nothing.
    /// </summary>
    public virtual void item_Click(Object sender, EventArgs e)
    {
        ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
        if (mnu.Tag == null)
        {
            return;
        }
        String me = mnu.Tag.ToString();
        if (me == "Copy")
        {
            CopyNode();
        }
        else if (me == "Paste")
        {
            PasteNode();
        }
        else if (me == "ReName")
        {
            ReName();
        }      
    }

  /// <summary>
  /// Replaces the shown text of coded cells with their reference text; null and DBNull cells show
  /// blank.
  /// </summary>
  public override void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        if (e.CellValue == null || e.CellValue == System.DBNull.Value)
        {
            e.DisplayText="";
            return;
        }
        string fieldname = e.Column.FieldName;
                DataTable sourceTable = (DataTable)this.gridControl1.DataSource;
        DataColumn dataColumn = sourceTable.Columns[fieldname];
        
        //通过TYPEFLAG区分是不是外置列和真正的列，再通过EXP规则取得对应的类型进行变换

        //本列是否为真正的列（按工程节点列出的行不经模板视图，其列没有标记，也照原样显示）
        string typeFlag = Convert.ToString(dataColumn.ExtendedProperties["TYPEFLAG"]);
        if (typeFlag == "@TRUECOL" || typeFlag == "")
        {
            return;
            //真正的栏位，不需要替换  
        }
        // Other columns must carry an EXP of the form table.column. For example,
        // BIZ_CDR_PRJDATA.TRYTYPE splits into table BIZ_CDR_PRJDATA and column TRYTYPE.
        string exp = dataColumn.ExtendedProperties["EXP"].ToString();
        string[] tableandcol = Cyroto.Common.Split.Spliter.SplitString(exp, ".");
        string tableName = tableandcol[0];
        string colName = tableandcol[1];
        try
        {
            string ndCxtType=Cyroto.Client.BizCommon.GetColDispType(tableName, colName);
            if (ndCxtType == "PICTURE" || ndCxtType == "BOOL")
            {

                return;
                //图片和布尔类型不需要替换
            }
            // The reference type is fetched once per EXP and kept in refTypeTable for later draws.
            if (!refTypeTable.ContainsKey(exp))
            {
                Cyroto.Client.BizCommon.RefType type = Cyroto.Client.BizCommon.GetRefType(tableName, colName);
                refTypeTable.Add(exp, type);
            }
            Cyroto.Client.BizCommon.RefType refType = (Cyroto.Client.BizCommon.RefType)refTypeTable[exp];
            // Common columns keep their raw text, and any lookup failure also leaves the raw text
            // through the empty catch.
            if (refType != Cyroto.Client.BizCommon.RefType.Common)
            {
                if (!textValueTable.ContainsKey(exp + "." + e.CellValue))
                {
                    string value = Cyroto.Client.BizCommon.GetTextFromValue(tableName, colName, e.CellValue);
                    textValueTable.Add(exp + "." + e.CellValue, value);
                    e.DisplayText = value;
                }
                else
                {
                    e.DisplayText = textValueTable[exp + "." + e.CellValue].ToString();
                }
            }
        }
        catch
        {
        }
    }

  /// <summary>
  /// Writes each edited grid value straight back to the database. Outer columns go to the
  /// outer-view table as one row per record id and column name, and real columns go to the same
  /// column of the record row. Columns without TYPEFLAG are ignored.
  /// </summary>
  public virtual void DataManageBasic_ColumnChanged(object sender, DataColumnChangeEventArgs e)
  {
      if (!e.Column.ExtendedProperties.Contains("TYPEFLAG"))
      {
          return;
      }
      string typeFlag = e.Column.ExtendedProperties["TYPEFLAG"].ToString();
      if (typeFlag == "@OUTERCOL")
      {
          string datatableID = e.Row["ID"].ToString();
          DataSet outViewDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select COLNAME,COLVALUE,ID,DATAID from BIZ_CDR_OUTVIEWDATA where DATAID = '" + EscapeSqlValue(datatableID)  +"' AND COLNAME = '" + EscapeSqlValue(e.Column.ColumnName) + "'" });
          // When no stored row exists yet, one is created with a new GUID; otherwise the existing
          // row's value is overwritten.
          if (outViewDataSet.Tables[0].Rows.Count == 0)
          {
              //外视图数据表中没有存储该数据记录对应得列的值
              System.Data.DataRow newRow = outViewDataSet.Tables[0].NewRow();
              newRow["ID"] = Guid.NewGuid().ToString();
              newRow["DATAID"] = datatableID;
              newRow["COLNAME"] = e.Column.ColumnName;
              newRow["COLVALUE"] = e.ProposedValue;
              outViewDataSet.Tables[0].Rows.Add(newRow);
          }
          else
          {
              outViewDataSet.Tables[0].Rows[0]["COLVALUE"] = e.ProposedValue;
          }
          object result = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { outViewDataSet });
          // Success means the update service's result reads "1". Any other result only shows a
          // warning, and the grid keeps the edited value.
          if (result.ToString() != "1")
          {
              MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
          }
      }
      else if (typeFlag == "@TRUECOL")
      {
          string datatableID = e.Row["ID"].ToString();
          // Only the edited column and ID are selected, so the update touches just that field of
          // the record.
          DataSet prjDataSet = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", "select "+ e.Column.ColumnName + ",ID from BIZ_CDR_PRJDATA where ID = '" + EscapeSqlValue(datatableID) + "'");
          // A record that no longer exists is skipped without a message.
          if (prjDataSet.Tables[0].Rows.Count == 0)
          {
              return;
          }
          prjDataSet.Tables[0].Rows[0][e.Column.ColumnName] = e.ProposedValue;
          object result = Agent.CallService("Cyroto.BO.BOBase.dll","Update", new object[] { prjDataSet });
          if (result.ToString() != "1")
          {
              MessageBox.Show("保存不成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
          }
      }
  }

  public virtual void DataManageBasic_ColumnChanging(object sender, DataColumnChangeEventArgs e)
  {
      if (!e.Column.ExtendedProperties.Contains("TYPEFLAG"))
      {
          return;
      }
      string typeFlag = e.Column.ExtendedProperties["TYPEFLAG"].ToString();
      if (typeFlag == "@CELLCOL")
      {
          MessageBox.Show("从单元格挖掘出的数值不允许修改！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          e.ProposedValue = e.Row[e.Column];
      }
  }

    public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        TreeNode clickedNode = e.Node;
        Cyroto.Client.Selection aSelection = clickedNode.Tag as Cyroto.Client.Selection;
        if (aSelection == null)
        {
            MessageBox.Show("双击的节点不正确，请双击试验种类节点。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        if (aSelection.TypeFlag == "@TEMPLET")
        {
            string HereModeID = aSelection.ID;
            ModeID = HereModeID;
            LoadDatas(HereModeID);
        }
        else if (aSelection.TypeFlag == "@PRJSORT")
        {
            return;
        }
    }

    public override void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        
    }

    /// <summary>
    /// Takes the Tag from a button or menu item of exactly that type and passes its text to Excute.
    /// A sender of any other type, or one without a Tag, does nothing.
    /// </summary>
    protected virtual void MenuOrButton_Click(object sender, EventArgs e)
    {
        Object tagObj = null;
        if (sender.GetType() == typeof(ToolStripButton))
        {
            tagObj = ((ToolStripButton)sender).Tag;
        }
        if (sender.GetType() == typeof(ToolStripMenuItem))
        {
            tagObj = ((ToolStripMenuItem)sender).Tag;
        }
        if (tagObj == null) return;
        string Type = tagObj.ToString();
       
        Excute(Type);

    }
    #endregion
}
}
