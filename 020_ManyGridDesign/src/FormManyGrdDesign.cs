/*
 * Lets the user build a master–detail layout: a main list view is loaded into the top grid, each
 * child list view gets its own tab, and the relations between their columns come from a separate
 * dialog. The child ids and captions are kept as two comma-separated strings matched by position,
 * the relation XML is kept in str_Xml, and dt holds the SYS_GRIDGRIDVIEW row that is currently
 * open. Double-clicking a tree node loads that row and rebuilds the grids through DeSerialize.
 * Saving builds the layout XML with Expression and then inserts a new row or updates dt, depending
 * on whether CardViewID is set. The menus and toolbar are built in code at Load, and the menu
 * items forward to the toolbar handlers.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.Docking;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUI.UIBase;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Common.Encoder;
using Cyroto.Services;

namespace ManyGridDesign
{
    public partial class FormManyGrdDesign : DockBase, ICardGridDesigner
    {
        /// <summary>
        /// Comma-separated child view ids in tab order, matched by position with str_SubText. While
        /// editing it may end in a trailing comma; Expression strips that comma before saving.
        /// </summary>
        private string str_SubId = string.Empty;
        /// <summary>
        /// Comma-separated child captions, one per entry in str_SubId. Delete finds the tab to drop
        /// by matching its caption here.
        /// </summary>
        private string str_SubText = string.Empty;
        /// <summary>
        /// Caption of the main view picked in Browse; it is written to MainViewText when the layout
        /// is saved.
        /// </summary>
        private string GridText = string.Empty;
        /// <summary>
        /// Result of the last SYS_GRIDGRIDVIEW query. Row 0 prefills the save dialogs and is
        /// updated in place when an existing layout is saved or renamed. New replaces it with an
        /// empty table, and a tree double-click replaces it with the loaded row.
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Holds the id of the child view most recently picked in AddGridSon_Click.
        /// </summary>
        private string _CardGridViewID = string.Empty;
        private string _CardGridText = string.Empty;
        /// <summary>
        /// Id of the open saved layout row. An empty value means no row is open, and SaveView then
        /// inserts instead of updating.
        /// </summary>
        private string _CardViewID = string.Empty;
        /// <summary>
        /// Id of the main view shown in the top grid; Browse or DeSerialize sets it.
        /// </summary>
        private string _GridViewID = string.Empty;
        /// <summary>
        /// Relation XML returned by FormRelationCondition and stored in the RELATIONEXP column.
        /// While it is empty, btn_Save_Click refuses to save.
        /// </summary>
        private string str_Xml = string.Empty;
        public FormManyGrdDesign()
        {
            InitializeComponent();
        }

        public string CardGridViewID
        {
            get { return _CardGridViewID; }
            set { _CardGridViewID = value; }
        }

        public string CardGridText
        {
            get { return _CardGridText; }
            set { _CardGridText = value; }
        }

        /// <summary>
        /// Besides holding the row id, this value acts as the "already saved or opened" test in
        /// SaveView, btn_NewNameDoc_Click and btn_DelDoc_Click.
        /// </summary>
        public string CardViewID
        {
            get { return _CardViewID; }
            set { _CardViewID = value; }
        }

        public string GridViewID
        {
            get { return _GridViewID; }
            set { _GridViewID = value; }
        }

        #region ICardGridDesigner 成员

        /// <summary>
        /// Returns only the relation XML; the grid layout built by Expression is stored separately
        /// in the EXPRESSION column.
        /// </summary>
        public string Serialize()
        {
            return str_Xml;
        }

        /// <summary>
        /// Builds the layout XML by concatenating the values, escaped for XML. It also changes str_SubId
        /// and str_SubText by removing one trailing comma from each. For example, "A,B," becomes
        /// "A,B", and SubView gets "A,B".
        /// </summary>
        private string Expression()
        {
            string strExpression;
            //移出最后一个逗号
            if (str_SubId.Length > 0)
            {
                // Only the last character is checked, so at most one trailing comma is removed.
                if (str_SubId.Substring(str_SubId.Length - 1, 1) == ",")
                    str_SubId = str_SubId.Substring(0, str_SubId.Length - 1);
            }
            //移出最后一个逗号
            if (str_SubText.Length > 0)
            {
                if (str_SubText.Substring(str_SubText.Length - 1, 1) == ",")
                    str_SubText = str_SubText.Substring(0, str_SubText.Length - 1);
            }
            // A fixed header written verbatim in front of the GRIDS block; DeSerialize reads only
            // GRIDS.
            strExpression = "<RELATIONS> <GLB_PROPERTIES> <NAME></NAME>  <NAME></NAME> <VALUE></VALUE> <VALUE>CARDVIEW</VALUE> </GLB_PROPERTIES>";

            // DeSerialize reads these four tags back by name, so renaming any of them breaks
            // loading of saved layouts.
            strExpression += "\r\n<GRIDS> \r\n";
            strExpression += "<MainView>" + System.Security.SecurityElement.Escape(GridViewID) + "</MainView>\r\n";
            strExpression += "<MainViewText>" + System.Security.SecurityElement.Escape(GridText) + "</MainViewText>\r\n";
            strExpression += "<SubView>" + System.Security.SecurityElement.Escape(str_SubId) + "</SubView>\r\n";
            strExpression += "<SubViewText>" + System.Security.SecurityElement.Escape(str_SubText) + "</SubViewText>\r\n";
            strExpression += "</GRIDS> \r\n";

            // Closes the root element opened in the header string.
            strExpression += "\r\n</RELATIONS>\r\n";
            return strExpression;
        }

        /// <summary>
        /// Rebuilds the designer from a stored EXPRESSION value. It reads the first GRIDS node,
        /// loads the main view, then splits the ids and captions on commas and adds one tab per
        /// pair. For example, ids "A,B" with captions "Orders,Lines" give tab Orders showing view A
        /// and tab Lines showing view B. Tabs are only appended, so the caller must clear
        /// tabControl1 first; the double-click handler does this.
        /// </summary>
        public void DeSerialize(string XmlExpression)
        {
            // Only the first GRIDS element is used.
            XmlNodeList xnList = XmlCoder.GetNodeList(XmlExpression, "GRIDS"); ;

            if ((xnList != null) && (xnList.Count > 0))
            {
                // Setting GridViewID here means a later save writes back the same main view.
                GridViewID = XmlCoder.GetFistNodeInnerText(xnList[0].OuterXml, "MainView");
                // The main caption is read into a local variable and copied to GridText.
                string strMainView = XmlCoder.GetFistNodeInnerText(xnList[0].OuterXml, "MainViewText");
                GridText = strMainView;
                str_SubId = XmlCoder.GetFistNodeInnerText(xnList[0].OuterXml, "SubView");
                str_SubText = XmlCoder.GetFistNodeInnerText(xnList[0].OuterXml, "SubViewText");
                // The main view is loaded before any child tab is created.
                LoadView(GridViewID);
                //拆分字符串
                string[] strArrySubId = str_SubId.Split(',');
                // Trailing commas produce empty entries, and AddgridSonMethod skips those.
                string[] strArrySubText = str_SubText.Split(',');
                // The caption array is indexed with the same i, so this relies on both lists
                // having the same number of entries.
                for (int i = 0; i < strArrySubId.Length; i++)
                {
                    // Trim removes spaces around the commas before the id and caption are used.
                    AddgridSonMethod(strArrySubId[i].Trim(), strArrySubText[i].Trim());
                }
            }
        }


        /// <summary>
        /// 根据一视图加载界面
        /// </summary>
        /// <param name="ViewID"></param>
        public void LoadView(string ViewID)
        {
            //清空列控件
            ((ColumnView)gridControl.Grid_View).Columns.Clear();
            // The existing columns are cleared first so that columns from a previously loaded view
            // are not left in the grid when gridControl.LoadView fills it.
            gridControl.LoadView(ViewID);
        }

        /// <summary>
        /// 保存方案
        /// </summary>
        public void SaveView()
        {
            //查看是否建立了数据结构
            if (((ColumnView)gridControl.Grid_View).Columns.Count == 0 || tabControl1.Controls.Count == 0)
            {
                // Saving needs both a main view with columns and at least one child tab.
                FrameManager.ShowWarning("没有加载相应的主子表！");
                return;
            }
            // FormSave collects the description, input tag, tree name, grid type and tree
            // relation.
            FormSave FS = new FormSave();
            //绑定相关内容
            if (dt != null && dt.Rows.Count > 0)
            {
                // Prefills the dialog only when a layout row is open; after New, dt is an empty
                // table and the dialog opens blank.
                FS.txb_DescrIption.Text = dt.Rows[0]["DESCRIPTION"].ToString();
                FS.txb_Input.Text = dt.Rows[0]["INPUTTAGER"].ToString();
                FS.btnEdit_TreeName.Text = dt.Rows[0]["TREENAME"].ToString();
                FS.btnEdit_Type.Text = dt.Rows[0]["GRIDTYPE"].ToString();
                FS.btnEdit_TreeRelation.Text = dt.Rows[0]["TREERELATION"].ToString();
            }
            if (FS.ShowDialog() == DialogResult.OK)
            {
                //判断是否以前保存过
                if (CardViewID == string.Empty)
                {
                    // No layout row is open, so a new row is inserted.
                    string DESCRIPTION = FS.txb_DescrIption.Text;
                    string INPUTTAGER = FS.txb_Input.Text;
                    string TREENAME = FS.btnEdit_TreeName.Text;
                    string GRIDTYPE = FS.btnEdit_Type.Text;
                    string TREERELATION = FS.btnEdit_TreeRelation.Text;
                    // Expression runs only after the dialog is confirmed, so its trailing-comma
                    // trimming happens only on an actual save.
                    string EXPRESSION = Expression();

                    // 1<>1 is never true, so the query returns no rows but still carries the
                    // table's columns, which gives dtNew the schema that NewRow needs.
                    string str  = "SELECT * FROM SYS_GRIDGRIDVIEW WHERE 1<>1";
                    DataTable dtNew =  Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", str) as DataTable;
                    DataRow dr = dtNew.NewRow();
                    // A fresh GUID string becomes the row key; the rename and delete handlers
                    // later match on it.
                    dr["ID"] = System.Guid.NewGuid().ToString();
                    dr["DESCRIPTION"] = DESCRIPTION;
                    dr["INPUTTAGER"] = INPUTTAGER;
                    dr["EXPRESSION"] = EXPRESSION;
                    // RELATIONEXP receives the relation XML, while EXPRESSION receives the layout
                    // built above.
                    dr["RELATIONEXP"] = str_Xml;
                    dr["GRIDTYPE"] = GRIDTYPE;
                    dr["TREENAME"] =TREENAME;
                    dr["TREERELATION"] = TREERELATION;
                    // SCTS, SCST and SCUS are stamped with the local time, the local site and the
                    // logged-in user name.
                    dr["SCTS"] = DateTime.Now;
                    dr["SCST"] = BizCommon.GetLocalSite();
                    dr["SCUS"] = ClientLoginInfo.UserName;

                    dtNew.Rows.Add(dr);

                    // The service result is compared as the string "1"; any other result is shown
                    // as a failure.
                    object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dtNew);
                    if (obj.ToString() == "1")
                    {
                        dtNew.AcceptChanges();
                        dt = dtNew;
                        CardViewID = dr["ID"].ToString();
                        FrameManager.ShowInformation("数据保存成功！");
                    }
                    else
                    {
                        FrameManager.ShowWarning("数据保存失败！");
                    }
                }
                else//修改方案
                {
                    string DESCRIPTION = FS.txb_DescrIption.Text;
                    string INPUTTAGER = FS.txb_Input.Text;
                    string TREENAME = FS.btnEdit_TreeName.Text;
                    string GRIDTYPE = FS.btnEdit_Type.Text;
                    string TREERELATION = FS.btnEdit_TreeRelation.Text;
                    string EXPRESSION = Expression();

                    // Existing layout: row 0 of dt is edited in place, so it keeps its ID and
                    // Update writes back the changed row.
                    dt.Rows[0]["DESCRIPTION"] = DESCRIPTION;
                    dt.Rows[0]["INPUTTAGER"] = INPUTTAGER;
                    dt.Rows[0]["EXPRESSION"] = EXPRESSION;
                    dt.Rows[0]["RELATIONEXP"] = str_Xml;
                    dt.Rows[0]["GRIDTYPE"] = GRIDTYPE;
                    dt.Rows[0]["TREENAME"] = TREENAME;
                    dt.Rows[0]["TREERELATION"] = TREERELATION;
                    dt.Rows[0]["SCTS"] = DateTime.Now;
                    dt.Rows[0]["SCST"] = BizCommon.GetLocalSite();
                    dt.Rows[0]["SCUS"] = ClientLoginInfo.UserName;

                    // The whole dt table is sent back; it holds only the single row loaded by ID.
                    object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
                    if (obj.ToString() == "1")
                    {
                        FrameManager.ShowInformation("数据修改成功！");
                    }
                    else
                    {
                        FrameManager.ShowWarning("数据修改失败！");
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Public entry point that only loads the tree.
        /// </summary>
        public void LoadUI()
        {
            LoadTree();
        }
        /// <summary>
        /// 加载树
        /// </summary>
        private void LoadTree()
        {
            // BizUIS fills GridTree from the tree named "GRIDS".
            Cyroto.Client.BizUIS.BizUIS BU = new Cyroto.Client.BizUIS.BizUIS();
            BU.LoadTrees(GridTree, "GRIDS");
            // Each call to LoadTree adds one more subscription, so it should run once; Load calls
            // it once.
            GridTree.NodeMouseDoubleClick +=
    new TreeNodeMouseClickEventHandler(GridTree_NodeMouseDoubleClick);
        }

        private void GridTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode tn = e.Node;
            if (tn != null)
            {
                // The node Tag is expected to hold a Selection.
                Selection Sel = e.Node.Tag as Selection;
                if (Sel.TypeFlag.ToUpper() == "@GRIDS")
                {
                    // Tabs are cleared here because DeSerialize only appends tabs.
                    tabControl1.Controls.Clear();
                    CardViewID = Sel.ID;
                    // Single quotes are doubled so that an id containing an apostrophe stays
                    // inside the SQL string literal; O'X becomes 'O''X'.
                    string sql = "SELECT * FROM SYS_GRIDGRIDVIEW WHERE ID = '" + (CardViewID ?? string.Empty).Replace("'", "''") + "'";
                    dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
                    // If no row is found, the method returns with the tabs already cleared and
                    // CardViewID reset.
                    if (dt == null || dt.Rows.Count == 0) { CardViewID = string.Empty; return; }
                    string XmlExpression = dt.Rows[0]["EXPRESSION"].ToString();
                    // str_Xml is taken before rebuilding the grids, so the relation dialog later
                    // opens with the stored relations.
                    str_Xml = dt.Rows[0]["RELATIONEXP"].ToString();
                    DeSerialize(XmlExpression);
                }
            }
        }

        /// <summary>
        /// Removes the selected child tab and its entries from str_SubId and str_SubText. Nothing
        /// is deleted in the database until the layout is saved again.
        /// </summary>
        public void Delete()
        {
            if (tabControl1.Controls.Count == 0)
            {
                FrameManager.ShowWarning("没有可删除的子表，请选择其它操作！");
                return;
            }
            if (tabControl1.Controls.Count > 0)
            {
                // The Yes/No answer is stored in the form's DialogResult property and read on the
                // next line.
                DialogResult = FrameManager.ShowQuestion("删除", "删除前请您检查主子表关系是否还在使用该表，如果正在使用请先删除后再删除此表，否则保存后将出错！", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                if (DialogResult == DialogResult.Yes)
                {

                    #region 删除次表方式
                    int selectindex = tabControl1.SelectedIndex;
                    string text = tabControl1.Controls[selectindex].Text;
                    string[] StrArry = str_SubText.Split(',');

                    string strText = string.Empty;
                    int I = 0;
                    int k = 0;
                    for (int t = 0; t < selectindex; t++)
                    {
                        if (tabControl1.Controls[t].Text.Trim().ToUpper() == text.Trim().ToUpper()) k++;
                    }
                    for (int i = 0; i < StrArry.Length; i++)
                    {
                        if (StrArry[i].Trim() != string.Empty)
                        {
                            if (StrArry[i].Trim().ToUpper() != text.Trim().ToUpper() || k != 0)
                            {
                                strText += StrArry[i].Trim() + ",";
                                if (StrArry[i].Trim().ToUpper() == text.Trim().ToUpper()) k--;
                            }
                            else
                            {
                                I = i;
                                k--;
                            }
                        }
                    }
                    // Both branches remove the trailing comma from the rebuilt string, so
                    // str_SubText is stored without one either way.
                    if (str_SubText.Substring(str_SubText.Length - 1, 1) == ",")
                    {
                        str_SubText = strText.Length > 0 ? strText.Substring(0, strText.Length - 1) : string.Empty;
                    }
                    else
                    {
                        str_SubText = strText.Length > 0 ? strText.Substring(0, strText.Length - 1) : string.Empty;
                    }

                    string[] StrArry1 = str_SubId.Split(',');
                    string strId = string.Empty;
                    for (int i = 0; i < StrArry1.Length; i++)
                    {
                        if (StrArry1[i].Trim() != string.Empty)
                        {
                            // Keeps every non-empty id whose position differs from the matched
                            // caption's position.
                            if (i != I)
                            {
                                strId += StrArry1[i] + ",";
                            }
                        }
                    }
                    // The result is stored without a trailing comma; an empty list becomes the
                    // empty string.
                    str_SubId = strId.Length > 0 ? strId.Substring(0, strId.Length - 1) : string.Empty;
                    // The tab is removed last, using the index read before the lists were rebuilt.
                    tabControl1.Controls.RemoveAt(selectindex);
                    #endregion
                }
            }
        }

        private void Browse()
        {
            CommonTreeDialog CTD = new CommonTreeDialog();
            CTD.TreeName = "LISTTREE";
            CTD.TypeFlag = "@LIST";
            if (CTD.ShowDialog() == DialogResult.OK)
            {
                GridViewID = CTD.SelValue;
                GridText = CTD.SelText;
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// Collects field descriptors for the relation dialog. For the main grid it builds
        /// "Table.Field:Caption"; for each tab it builds "Table:TabText" and the tab's own
        /// "Table.Field:Caption" entries. These lists and the current str_Xml are passed to
        /// FormRelationCondition, and its XML is kept on OK.
        /// </summary>
        private void Relation()
        {
            if (((ColumnView)gridControl.Grid_View).Columns.Count == 0 || tabControl1.Controls.Count == 0)
            {
                FrameManager.ShowWarning("没有可要设置的主子表，请您先加载相应的主子表！");
                return;
            }

            // The main grid's DataSource is used as a DataTable, and its TableName prefixes every
            // main key.
            DataTable dtMain = gridControl.Grid_Control.DataSource as DataTable;
            string TableMainName = dtMain.TableName;
            ArrayList arrKey = new ArrayList();
            ArrayList arrMain = new ArrayList();
            ArrayList arrSub = new ArrayList();

            string strKey = string.Empty;
            for (int i = 0; i < ((ColumnView)gridControl.Grid_View).Columns.Count; i++)
            {
                // For example, table ORDERS with field ID captioned "No" gives "ORDERS.ID:No".
                strKey = TableMainName + "." + ((ColumnView)gridControl.Grid_View).Columns[i].FieldName + ":" + ((ColumnView)gridControl.Grid_View).Columns[i].Caption;
                arrKey.Add(strKey);
            }

            int j = tabControl1.Controls.Count;
            DataSet ds = new DataSet();
            for (int i = 0; i < j; i++)
            {
                // Each tab's first control is the GridControl that AddgridSonMethod placed there.
                GridControl GC = (tabControl1.Controls[i].Controls[0] as GridControl);
                // This local dt hides the dt field; the field is not changed here.
                DataTable dt = GC.Grid_Control.DataSource as DataTable;
                DataTable dtCopy = dt.Copy();
                dtCopy.TableName = string.Empty;
                ds.Tables.Add(dtCopy);
                // Each child table is described as "TableName:tab caption", one entry per tab in
                // tab order.
                arrMain.Add(dt.TableName + ":" + tabControl1.Controls[i].Text);
                string strSub = string.Empty;
                for (int k = 0; k < ((ColumnView)GC.Grid_View).Columns.Count; k++)
                {
                    strSub = dt.TableName + "." + ((ColumnView)GC.Grid_View).Columns[k].FieldName + ":" + ((ColumnView)GC.Grid_View).Columns[k].Caption;
                    arrSub.Add(strSub);
                }
            }
            // The dialog receives the current str_Xml so that existing relations can be edited
            // rather than re-entered.
            FormRelationCondition frmRelation = new FormRelationCondition(arrKey, arrMain, arrSub, str_Xml);
            if (frmRelation.ShowDialog() == DialogResult.OK)
            {
                // If the dialog is cancelled, str_Xml keeps its previous value.
                str_Xml = frmRelation.StrXml;
            }
        }

        /// <summary>
        /// 添加子表
        /// </summary>
        /// <param name="CardGridViewID"></param>
        /// <param name="CardGridText"></param>
        private void AddgridSonMethod(string CardGridViewID, string CardGridText)
        {
            // An empty id or caption adds nothing; this is what absorbs the empty pieces left by
            // trailing commas.
            if (CardGridViewID == string.Empty || CardGridText == string.Empty) return;
            // The new tab's index equals the current tab count, so tab order follows the order in
            // the lists.
            int i = tabControl1.TabCount;
            TabPage tabContrl = new TabPage();
            tabContrl.Name = tabContrl + i.ToString();
            tabContrl.Text = CardGridText;
            tabContrl.TabIndex = i;
            GridControl DC = new GridControl();
            DC.Name = DC + i.ToString();
            DC.Dock = DockStyle.Fill;
            tabContrl.Controls.Add(DC);
            // The tab is added to tabControl1 before the view is loaded into its grid.
            tabControl1.Controls.Add(tabContrl);
            DC.LoadView(CardGridViewID);
        }
        /// <summary>
        /// Docks pl_Lift on the left as a pane that cannot be closed, then loads the tree, the menu
        /// and the toolbar in that order. Any exception is shown as a warning, and the remaining
        /// steps are skipped.
        /// </summary>
        private void FormManyGrdDesign_Load(object sender, EventArgs e)
        {
            try
            {
                Content PropertyContent = DockManager.Contents.Add(pl_Lift, "列表树", imageList1, 0);
                WindowContent wndPropertyContent = DockManager.AddContentWithState(PropertyContent, State.DockLeft);
                //禁止关闭面板
                PropertyContent.CloseButton = false;
                DockManager.BringAutoHideIntoView(PropertyContent);
                
                // panel2 fills the space left after pl_Lift is docked out and is brought to the
                // front.
                panel2.Dock = DockStyle.Fill;
                panel2.BringToFront();
                RefreshDockWindow();

                LoadUI();               
                LoadMainMenu();
                LoadToolBar();
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }        
        }

        /// <summary>
        /// 加载菜单栏
        /// </summary>
        public void LoadMainMenu()
        {
            ToolStripMenuItem FileToolStripMenuItem;
            ToolStripMenuItem EditToolStripMenuItem;
            ToolStripMenuItem DisplayToolStripMenuItem;
            ToolStripMenuItem WindowToolStripMenuItem;
            ToolStripMenuItem ExitMenuItem;
            ToolStripMenuItem AddGridSon, AddMenuItem, SaveMenuItem, DelMenuItem, DelDoc, DocNewName;
            ToolStripMenuItem CardMenuItem, GridMenuItem, TableMenuItem;
            ToolStripMenuItem SaveLayoutMenuItem, RefurbishLayoutMenuItem;
            ToolStripMenuItem HelpMenuItem;
            ToolStripMenuItem aboutMenu;

            ExitMenuItem = new ToolStripMenuItem();
            ExitMenuItem.Name = "ExitMenuItem";
            ExitMenuItem.Size = new System.Drawing.Size(152, 22);
            ExitMenuItem.Text = "退出";
            ExitMenuItem.Click += new EventHandler(this.ExitMenuItem_Click);
            FileToolStripMenuItem = new ToolStripMenuItem();
            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            ExitMenuItem});
            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            FileToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            FileToolStripMenuItem.Text = "文件";
            FileToolStripMenuItem.Width = 75;

            AddMenuItem = new ToolStripMenuItem();
            SaveMenuItem = new ToolStripMenuItem();
            DelMenuItem = new ToolStripMenuItem();
            DelDoc = new ToolStripMenuItem();
            DocNewName = new ToolStripMenuItem();
            AddMenuItem.Name = "AddMenuItem";
            AddMenuItem.Size = new System.Drawing.Size(152, 22);
            AddMenuItem.Text = "浏览";
            AddMenuItem.Click += new EventHandler(this.AddMenuItem_Click);

            AddGridSon = new ToolStripMenuItem();
            AddGridSon.Name = "AddGridSon";
            AddGridSon.Size = new System.Drawing.Size(152, 22);
            AddGridSon.Text = "添加子表";
            AddGridSon.Click += new EventHandler(AddGridSon_Click);
            SaveMenuItem.Name = "SaveMenuItem";
            SaveMenuItem.Size = new System.Drawing.Size(152, 22);
            SaveMenuItem.Text = "保存";
            SaveMenuItem.Click += new EventHandler(this.SaveMenuItem_Click);

            DelMenuItem.Name = "DelMenuItem";
            DelMenuItem.Size = new System.Drawing.Size(152, 22);
            DelMenuItem.Text = "删除";
            DelMenuItem.Click += new EventHandler(this.DelMenuItem_Click);

            DelDoc.Name = "DelDoc";
            DelDoc.Size = new System.Drawing.Size(152, 22);
            DelDoc.Text = "删除文档";
            DelDoc.Click += new EventHandler(DelDoc_Click);

            DocNewName.Name = "DocNewName";
            DocNewName.Size = new System.Drawing.Size(152, 22);
            DocNewName.Text = "文档重命名";
            DocNewName.Click += new EventHandler(DocNewName_Click);

            EditToolStripMenuItem = new ToolStripMenuItem();
            // The Edit menu order is Browse, Add child table, Save, Delete, Delete document.
            EditToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { AddMenuItem, AddGridSon,SaveMenuItem, DelMenuItem, DelDoc });
            EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            EditToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            EditToolStripMenuItem.Text = "编辑";
            EditToolStripMenuItem.Width = 75;

            CardMenuItem = new ToolStripMenuItem();
            GridMenuItem = new ToolStripMenuItem();
            TableMenuItem = new ToolStripMenuItem();
            CardMenuItem.Name = "CardMenuItem";
            CardMenuItem.Size = new System.Drawing.Size(152, 22);
            CardMenuItem.Text = "卡片显示";
            CardMenuItem.Click += new EventHandler(this.CardMenuItem_Click);

            GridMenuItem.Name = "GridMenuItem";
            GridMenuItem.Size = new System.Drawing.Size(152, 22);
            GridMenuItem.Text = "表格显示";
            GridMenuItem.Click += new EventHandler(this.GridMenuItem_Click);

            TableMenuItem.Name = "TableMenuItem";
            TableMenuItem.Size = new System.Drawing.Size(152, 22);
            TableMenuItem.Text = "单据显示";
            TableMenuItem.Click += new EventHandler(this.TableMenuItem_Click);
            DisplayToolStripMenuItem = new ToolStripMenuItem();
            DisplayToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            CardMenuItem,
            GridMenuItem,
            TableMenuItem});
            DisplayToolStripMenuItem.Name = "DisplayToolStripMenuItem";
            DisplayToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            DisplayToolStripMenuItem.Text = "显示";
            DisplayToolStripMenuItem.Width = 75;


            SaveLayoutMenuItem = new ToolStripMenuItem();
            RefurbishLayoutMenuItem = new ToolStripMenuItem();


            SaveLayoutMenuItem.Name = "SaveLayoutMenuItem";
            SaveLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
            SaveLayoutMenuItem.Text = "保存布局";
            SaveLayoutMenuItem.Click += new EventHandler(SaveLayoutMenuItem_Click);


            RefurbishLayoutMenuItem.Name = "RefurbishLayoutMenuItem";
            RefurbishLayoutMenuItem.Size = new System.Drawing.Size(152, 22);
            RefurbishLayoutMenuItem.Text = "刷新布局";
            RefurbishLayoutMenuItem.Click += new EventHandler(RefurbishLayoutMenuItem_Click);


            WindowToolStripMenuItem = new ToolStripMenuItem();
            WindowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            SaveLayoutMenuItem, RefurbishLayoutMenuItem});
            WindowToolStripMenuItem.Name = "WindowToolStripMenuItem";
            WindowToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            WindowToolStripMenuItem.Text = "窗口";
            WindowToolStripMenuItem.Width = 75;

            HelpMenuItem = new ToolStripMenuItem();
            aboutMenu = new ToolStripMenuItem();

            HelpMenuItem.Text = "帮助";
            HelpMenuItem.Width = 75;
            aboutMenu.Text = "关于本软件";
            aboutMenu.Click += new EventHandler(aboutMenu_Click);

            HelpMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            aboutMenu
            });
            // The menus are appended to the strip supplied by the base form.
            this.MyMenuStrip.Items.AddRange(new ToolStripItem[] {
            FileToolStripMenuItem,
            EditToolStripMenuItem,
            DisplayToolStripMenuItem,
            WindowToolStripMenuItem,
            HelpMenuItem});
            this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MyMenuStrip.Name = "MyMenuStrip";
            this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
            this.MyMenuStrip.TabIndex = 0;
            this.MyMenuStrip.Text = "MyMenuStrip";
        }

        /// <summary>
        /// Picks a child view and rejects it if its id is already in str_SubId (compared
        /// case-insensitively). Otherwise it adds a tab and appends the id and caption, each
        /// followed by a comma. For example: "" then A gives "A,"; "A," then B gives "A,B,"; "A"
        /// then B also gives "A,B,".
        /// </summary>
        private void AddGridSon_Click(object sender, EventArgs e)
        {

            CommonTreeDialog CTD = new CommonTreeDialog();
            CTD.TreeName = "LISTTREE";
            CTD.TypeFlag = "@LIST";
            if (CTD.ShowDialog() == DialogResult.OK)
            {
                CardGridViewID = CTD.SelValue;
                CardGridText = CTD.SelText;
                bool b = true;
                // A trimmed local copy is used for the duplicate check and the empty test;
                // str_SubId itself is not changed by the trim.
                string str = str_SubId.Trim();
                if (str.Length > 0)
                {
                    //移出最后一个逗号
                    if (str.Substring(str.Length - 1, 1) == ",")
                    {
                        str = str.Substring(0, str.Length - 1);
                    }

                    string[] strrr = str.Split(',');
                    for (int i = 0; i < strrr.Length; i++)
                    {
                        if (strrr[i].Trim().ToUpper() == CTD.SelValue.Trim().ToUpper())
                        {
                            b = false;
                            break;
                        }
                    }
                }
                if (b)
                {
                    AddgridSonMethod(CardGridViewID, CardGridText);
                    // A separator comma is added only when the existing list does not already end
                    // in one.
                    if (str.Length > 0)
                    {
                        if (str_SubId.Substring(str_SubId.Length - 1, 1) == ",")
                        {
                            str_SubId = str_SubId + CTD.SelValue + ",";
                        }
                        else
                        {
                            str_SubId = str_SubId + ","+ CTD.SelValue + ",";
                        }
                        // This expects str_SubText to be non-empty whenever str_SubId is, keeping
                        // the two lists in step.
                        if (str_SubText.Substring(str_SubText.Length - 1, 1) == ",")
                        {
                            str_SubText = str_SubText + CTD.SelText + ",";
                        }
                        else
                        {
                            str_SubText = str_SubText + ","+ CTD.SelText + ",";
                        }
                    }
                    else
                    {
                        // For an empty list, each value is added with a trailing comma.
                        str_SubId = str_SubId + CTD.SelValue + ",";
                        str_SubText = str_SubText + CTD.SelText + ",";
                    }
                }
                else
                {
                    // Duplicate ids are refused with a warning, and no tab is added.
                    FrameManager.ShowWarning("该表已经添加，请选择其它表添加！");
                }
            }
            else
            {
                return;
            }
        }

        private void aboutMenu_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both layout items call methods of the DockBase base form.
        /// </summary>
        private void RefurbishLayoutMenuItem_Click(object sender, EventArgs e)
        {
            RefreshDockWindow();
        }

        private void SaveLayoutMenuItem_Click(object sender, EventArgs e)
        {
            SaveDockWindow();
        }

        private void TableMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void GridMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void CardMenuItem_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// These menu handlers only forward to the matching toolbar handlers.
        /// </summary>
        private void DelMenuItem_Click(object sender, EventArgs e)
        {
            btn_Del_Click(sender, e);
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            btn_Save_Click(sender, e);
        }

        /// <summary>
        /// Browse's result is not checked, so after a cancelled dialog the current main view is
        /// simply reloaded.
        /// </summary>
        private void AddMenuItem_Click(object sender, EventArgs e)
        {
            Browse();
            LoadView(GridViewID);
        }

        private void DelDoc_Click(object sender, EventArgs e)
        {
            btn_DelDoc_Click(sender, e);
        }

        private void DocNewName_Click(object sender, EventArgs e)
        {
            btn_NewNameDoc_Click(sender, e);
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            btn_Quit_Click(sender, e);
        }

        /// <summary>
        /// 加载工具条
        /// </summary>
        private void LoadToolBar()
        {
            // The toolbar buttons are added in this order, each taking its label and tooltip from
            // ToolText and its image from Picture.
            ToolStripSeparator Separator;
            ToolStripButton NewBtn;
            ToolStripButton SaveBtn;
            ToolStripButton DeleteBtn;
            ToolStripButton DelDocBtn;
            ToolStripButton NewNameDoc;
            ToolStripButton ReationBtn;
            ToolStripButton quit;

            Separator = new ToolStripSeparator();

            NewBtn = new ToolStripButton(ToolText.New, Picture.New);
            NewBtn.ToolTipText = ToolText.New;
            NewBtn.Click += new EventHandler(btn_New_Click);
            this.MyToolStrip.Items.Add(NewBtn);

            SaveBtn = new ToolStripButton(ToolText.Save, Picture.Save);
            SaveBtn.ToolTipText = ToolText.Save;
            SaveBtn.Click += new EventHandler(btn_Save_Click);
            this.MyToolStrip.Items.Add(SaveBtn);

            DeleteBtn = new ToolStripButton(ToolText.Del, Picture.Del);
            DeleteBtn.ToolTipText = ToolText.Del;
            DeleteBtn.Click += new EventHandler(btn_Del_Click);
            this.MyToolStrip.Items.Add(DeleteBtn);

            DelDocBtn = new ToolStripButton(ToolText.DelDoc, Picture.DelDoc);
            DelDocBtn.ToolTipText = ToolText.DelDoc;
            DelDocBtn.Click += new EventHandler(btn_DelDoc_Click);
            this.MyToolStrip.Items.Add(DelDocBtn);

            NewNameDoc = new ToolStripButton(ToolText.NewNameDoc, Picture.NewNameDoc);
            NewNameDoc.ToolTipText = ToolText.NewNameDoc;
            NewNameDoc.Click += new EventHandler(btn_NewNameDoc_Click);
            this.MyToolStrip.Items.Add(NewNameDoc);

            ReationBtn = new ToolStripButton(ToolText.Relation, Picture.Relation);
            ReationBtn.ToolTipText = ToolText.Relation;
            ReationBtn.Click += new EventHandler(btn_Relation_Click);
            this.MyToolStrip.Items.Add(ReationBtn);


            quit = new ToolStripButton(ToolText.Quit, Picture.Quit);
            quit.ToolTipText = ToolText.Quit;
            quit.Click += new EventHandler(btn_Quit_Click);
            this.MyToolStrip.Items.Add(quit);
        }

        private void btn_NewNameDoc_Click(object sender, EventArgs e)
        {
            TreeNode tn = GridTree.SelectedNode;
            if (tn != null)
            {
                Selection Sel = tn.Tag as Selection;
                if (Sel.TypeFlag == "@GRIDS")
                {
                    FormSave FS = new FormSave();
                    FS.Text = "文档修改";

                    //绑定相关内容
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        FS.txb_DescrIption.Text = dt.Rows[0]["DESCRIPTION"].ToString();
                        FS.txb_Input.Text = dt.Rows[0]["INPUTTAGER"].ToString();
                        FS.btnEdit_TreeName.Text = dt.Rows[0]["TREENAME"].ToString();
                        FS.btnEdit_Type.Text = dt.Rows[0]["GRIDTYPE"].ToString();
                        FS.btnEdit_TreeRelation.Text = dt.Rows[0]["TREERELATION"].ToString();
                    }
                    if (FS.ShowDialog() == DialogResult.OK)
                    {
                        // Nothing is written unless a layout row has been opened.
                        if (CardViewID != string.Empty)
                        {
                            string DESCRIPTION = FS.txb_DescrIption.Text;
                            dt.Rows[0]["DESCRIPTION"] = DESCRIPTION;
                            dt.Rows[0]["SCTS"] = DateTime.Now;
                            dt.Rows[0]["SCST"] = BizCommon.GetLocalSite();
                            dt.Rows[0]["DESCRIPTION"] = FS.txb_DescrIption.Text;
                            dt.Rows[0]["INPUTTAGER"] = FS.txb_Input.Text;
                            dt.Rows[0]["TREENAME"] = FS.btnEdit_TreeName.Text;
                            dt.Rows[0]["GRIDTYPE"] = FS.btnEdit_Type.Text;
                            dt.Rows[0]["TREERELATION"] = FS.btnEdit_TreeRelation.Text;
                            dt.Rows[0]["SCUS"] = ClientLoginInfo.UserName;
                            // Sends the updated dt back; "1" means success.
                            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
                            if (obj.ToString() == "1")
                            {
                                FrameManager.ShowInformation("修改操作成功！");
                            }
                            else
                            {
                                FrameManager.ShowWarning("修改操作失败！");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the SYS_GRIDGRIDVIEW row whose ID is CardViewID, meaning the last double-clicked
        /// layout. The selected node is used only for its type check. On success the tabs, the
        /// main grid columns and the open row are cleared, while the other fields keep their values.
        /// </summary>
        private void btn_DelDoc_Click(object sender, EventArgs e)
        {
            TreeNode tn = GridTree.SelectedNode;
            if (tn != null)
            {
                Selection Sel = tn.Tag as Selection;
                if (Sel.TypeFlag == "@GRIDS")
                {
                    if (CardViewID != String.Empty)
                    {
                        DialogResult = FrameManager.ShowQuestion("删除文档", "您真的要删除该节点吗？", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                        if (DialogResult == DialogResult.Yes)
                        {
                            // Quotes are doubled in the same way as in the load query, so the ID
                            // stays a single SQL literal.
                            string sql = "DELETE FROM SYS_GRIDGRIDVIEW WHERE ID = '" + (CardViewID ?? string.Empty).Replace("'", "''") + "'";
                            // The command result "1" is treated as success.
                            object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                            if (obj.ToString() == "1")
                            {
                                FrameManager.ShowInformation("数据删除成功！");
                                CardViewID = string.Empty;
                                dt = new DataTable();
                                tabControl1.Controls.Clear();
                                ((ColumnView)gridControl.Grid_View).Columns.Clear();
                            }
                            else
                            {
                                FrameManager.ShowInformation("删除数据失败！");
                            }
                        }
                    }
                    else
                    {
                        // If no layout has been opened by double-click, the user is asked to do
                        // that first.
                        FrameManager.ShowInformation("请双击你要删除的节点！");
                    }
                }
            }
        }

        #region 工具栏
        /// <summary>
        /// Resets all designer state, so the next save inserts a new row and FormSave opens blank.
        /// </summary>
        private void btn_New_Click(object sender, EventArgs e)
        {
            str_SubId = string.Empty;
            str_SubText = string.Empty;
            GridText = string.Empty;
            str_Xml = string.Empty;
            dt = new DataTable();
            CardGridViewID = string.Empty;
            CardGridText = string.Empty;
            CardViewID = string.Empty;
            GridViewID = string.Empty;
            tabControl1.Controls.Clear();
            ((ColumnView)gridControl.Grid_View).Columns.Clear();
        }

        private void btn_Relation_Click(object sender, EventArgs e)
        {
            Relation();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {

            // A layout can be saved only after relations have been set through the relation
            // dialog.
            if (str_Xml != string.Empty)
            {
                SaveView();
            }
            else
            {
                FrameManager.ShowWarning("没有设置主子表关系！");
            }
        }

        private void btn_Del_Click(object sender, EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Closes the form; no unsaved changes are checked.
        /// </summary>
        private void btn_Quit_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion 工具栏
    }

}
