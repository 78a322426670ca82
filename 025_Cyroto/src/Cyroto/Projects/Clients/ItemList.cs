/*
 * Shows a project tree on the right and an editable grid on the left for projects, contracts and
 * the BIZ_PRG_PARTLIST items beneath them. Selecting a tree node runs OpenData, which reads the
 * node type from its Selection tag, builds a WHERE clause from ancestor codes and fills the grid.
 * GridEdit.Tag records which view the grid currently shows, and later edit and delete calls are
 * steered by it. Toolbar and menu items carry type flags that InvokeMessage dispatches to add,
 * delete, copy, paste, upload and download routines. The RefreshGrid flag decides whether a
 * selection change reloads the grid, and CopiedList, CopiedPrj and CopiedPct hold a copy source
 * until a paste.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Projects.Clients
{
	/// <summary>
	/// 工程数据清单管理
	/// </summary>
	public class ItemList : Cyroto.Bases.ControlStandard, Cyroto.Projects.Progress.ICreateList
	{
        /// <summary>
        /// splitter1, groupBox2 and groupBox1 are laid out by InitializeComponent: groupBox1 docks
        /// right and holds the tree, the splitter sits beside it, and groupBox2 fills the rest and
        /// later receives GridEdit.
        /// </summary>
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TreeView TreeVew_ListTree;
        private System.Windows.Forms.Panel groupBox1;
        private Cyroto.Client.BizUIS.Controls.GridControl GridEdit;
        /// <summary>
        /// Shared balloon tooltip for input warnings from the card dialogs; every warning calls
        /// RemoveAll first, so only one message shows at a time.
        /// </summary>
        private System.Windows.Forms.ToolTip tip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Gate for AfterSelect: only when true does a selection change rebuild the buttons and
        /// reload the grid. MouseDown sets it true. The add routines set it false while they
        /// reselect a node to refresh it, then set it true again just before selecting the new
        /// child.
        /// </summary>
        private bool RefreshGrid = false;
        protected string CopiedList = "";
        /// <summary>
        /// Project and contract codes of the copied node, used with CopiedList to select the source
        /// rows at paste time. The source rows are therefore read from the database when pasting,
        /// not when copying.
        /// </summary>
        protected string CopiedPrj = "";
        protected string CopiedPct = "";

        /// <summary>
        /// 工程数据清单管理
        /// </summary>
        public ItemList()
		{
			// Must run first: the fields used below (groupBox2, TreeVew_ListTree, tip) and the
			// base Panel_Main exist only after it.
			InitializeComponent();

            try
            {
                // In the designer no grid is created and no handlers are attached, so only
                // LoadEvents and the docking calls run there.
                if (!base.DesignMode)
                {
                    GridEdit = new Cyroto.Client.BizUIS.Controls.GridControl();
                    // Appending from the grid navigator is turned off. New rows are made only
                    // through the toolbar add routines, which fill CODE, OFPRJ and OFCONT.
                    GridEdit.Grid_Control.EmbeddedNavigator.Buttons.Append.Enabled = false;
                    GridEdit.CustomControlAuth = true;
                    // The grid is added after InitializeComponent and docked to fill groupBox2, so
                    // it takes the space left of the splitter.
                    groupBox2.Controls.Add(GridEdit);
                    GridEdit.Dock = DockStyle.Fill;
                    
                    // Init fills TagerView, TagerRelation, NotNullColumns and ColumnDescriptions
                    // before any handler is attached, because AfterSelect and the add routines
                    // read those dictionaries.
                    Init();

                    // The tree and the grid share one context menu, and its commands always act on
                    // the selected tree node, whichever control was right-clicked.
                    TreeVew_ListTree.ContextMenuStrip = ContextMenuStrip_Main;

                    GridEdit.Grid_Control.ContextMenuStrip = ContextMenuStrip_Main;

                    // The tree is loaded on Load rather than here, so it is filled only once the
                    // control is being shown.
                    this.Load += new EventHandler(ItemList_Load);
                    TreeVew_ListTree.AfterSelect += new TreeViewEventHandler(TreeVew_ListTree_AfterSelect);
                    TreeVew_ListTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeVew_ListTree_NodeMouseDoubleClick);
                    // Double-clicking a grid row opens the edit dialog; Enter does the same
                    // through KeyDown.
                    GridEdit.Grid_Control.DoubleClick += new EventHandler(Grid_Control_DoubleClick);
                    GridEdit.Grid_Control.KeyDown += new KeyEventHandler(GridEdit_KeyDown);
                    ContextMenuStrip_Main.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Main_Opening);
                    TreeVew_ListTree.MouseDown += new MouseEventHandler(TreeVew_ListTree_MouseDown);
                    // Deleting through the grid is redirected to Delete, which asks for
                    // confirmation and calls the server delete for projects, contracts or items.
                    GridEdit.DataBeforeDelete += new Cyroto.Client.BizUIS.Controls.GridControl.DataBeforeDeleteHandler(GridEdit_DataBeforeDelete);
                    // After a grid edit is saved, DataAfterChanged reports the row ID to the
                    // upload/download service and warns about manual NOCODE edits.
                    GridEdit.DataAfterChanged += new Cyroto.Client.BizUIS.Controls.GridControl.DataAfterChangedHandler(GridEdit_DataAfterChanged);
                }
            }
            catch { }
            finally
            {
                // Runs even when the setup above throws, since the catch is empty and any failure
                // there is silently skipped.
                LoadEvents();
            }
            //面板初始化
            try
            {
                // Any failure while docking is swallowed by the empty catch, so the screen still
                // opens if the panel cannot be docked.
                AddDockControl(groupBox1, "指标列表", DockStyle.Right);
                    AddDockControl(groupBox2, "", DockStyle.Fill);
            }
            catch { }
		}

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string and each
        /// quote is doubled, so P'1 becomes P''1. Every query in this class that embeds tree codes,
        /// IDs or typed values passes them through here.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Runs after a grid row has been saved. It sends a one-row, ID-only copy of the table to
        /// the UpDownLoaderBO service method UpdateRows100OnlyModify and treats an int result of 1
        /// as success. Any other int warns the user that the row may not upload or download
        /// correctly; a non-int result is only logged.
        /// </summary>
        void GridEdit_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            #region 修改版本号
            // Clone copies the schema without rows, so the dataset sent to the service holds only
            // the row built below.
            System.Data.DataSet tmpds = args.NowRow.Table.DataSet.Clone();
            // Walks the columns backwards so RemoveAt does not shift the indexes still to be
            // visited. Every column except ID (compared case-insensitively) is dropped.
            for (int i = tmpds.Tables[0].Columns.Count - 1; i >= 0; i--)
            {
                if (tmpds.Tables[0].Columns[i].ColumnName.ToUpper() != "ID")
                {
                    tmpds.Tables[0].Columns.RemoveAt(i);
                }
            }
            // The new row gets args.ID in its only remaining column; if the table has no column
            // named ID, this assignment throws.
            System.Data.DataRow drnew = tmpds.Tables[0].NewRow();
            drnew["ID"] = args.ID;
            tmpds.Tables[0].Rows.Add(drnew);
            // AcceptChanges leaves the single row in the Unchanged state before it is handed to
            // the service.
            tmpds.AcceptChanges();
            object ob = Cyroto.Services.Agent.CallService("Cyroto.BO.UpDownLoaderBO.dll", "UpdateRows100OnlyModify", tmpds);
            // Only a boxed int counts as a reply; int.Parse of its text then yields that same
            // value.
            if (ob is int)
            {
                int rtn = int.Parse(ob.ToString());
                if (rtn != 1)
                {
                    Cyroto.Services.Agent.LogMessage("修改版本号不成功！" + args.ID);
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改版本号不成功！,可能无法正确上传下载您刚才的数据");
                }
            }
            else
            {
                Cyroto.Services.Agent.LogMessage("修改版本号不成功！" + args.ID);
            }
            #endregion

            // Editing NOCODE directly in the grid is allowed, but it shows a warning dialog that
            // closes itself after the given timeout of 15.
            if (args.ColExp.ToUpper() == "BIZ_PRG_PARTLIST.NOCODE")
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeDialog("提示", "手动修改清单编号可能导致编号混乱，直接后果是指标数据统计错误，请您慎重进行此类操作。", MessageBoxButtons.OK, MessageBoxIcon.Warning, 15);
            }
        }
        /// <summary>
        /// Setting Handled stops the grid's own delete, so only Delete runs, with its confirmation
        /// and server-side call.
        /// </summary>
        protected virtual void GridEdit_DataBeforeDelete(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            args.Handled = true;
            Delete();
        }
        /// <summary>
        /// Any mouse press on the tree sets RefreshGrid, so the AfterSelect that follows a click
        /// reloads the grid.
        /// </summary>
        protected virtual void TreeVew_ListTree_MouseDown(object sender, MouseEventArgs e)
        {
            // Mono 的树在 MouseDown 之前已选中点中的节点（其 AfterSelect 时 RefreshGrid 尚为 false），此时补刷按钮和列表
            TreeNode pressed = TreeVew_ListTree.GetNodeAt(e.X, e.Y);
            bool selectedFirst = RefreshGrid == false && pressed != null && pressed == TreeVew_ListTree.SelectedNode;
            RefreshGrid = true;
            if (selectedFirst)
            {
                TreeVew_ListTree_AfterSelect(TreeVew_ListTree, new TreeViewEventArgs(pressed, TreeViewAction.ByMouse));
            }
            // A right click selects the node under the pointer before the context menu opens. Menu
            // commands then act on the clicked node rather than the one selected before.
            if (e.Button == MouseButtons.Right)
            {
                if (TreeVew_ListTree.Focused == true)
                {
                    // GetNodeAt returns null when the pointer is over empty space; SelectedNode
                    // then becomes null and the Opening handler cancels the menu.
                    TreeNode node = TreeVew_ListTree.GetNodeAt(TreeVew_ListTree.PointToClient(Control.MousePosition));

                    TreeVew_ListTree.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Suppresses the shared context menu when no tree node is selected or the tree is empty,
        /// so no command runs without a target node.
        /// </summary>
        protected virtual void ContextMenuStrip_Main_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TreeVew_ListTree.SelectedNode == null)
            {
                e.Cancel = true;
            }
            else if (TreeVew_ListTree.Nodes.Count == 0)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// OKing handler for the card dialog. Before the dialog accepts, it checks whether the
        /// entered NOCODE already exists in the same project with a different DESCRIPTION or
        /// UNITNAME. If so, it asks the user to confirm and writes the question to a log file. Any
        /// answer but OK sets args.Handled on the dialog's arguments.
        /// </summary>
        protected virtual void dia_OKing(Cyroto.Interfaces.OkCancalArgs args)
        {
            Cyroto.Projects.Progress.CardDialogBasic dia = args.sender as Cyroto.Projects.Progress.CardDialogBasic;
            #region 清单编号不允许有重复
            // The item is found by its bound column tag. Dialogs without a NOCODE item, such as
            // those for projects, contracts and structures, skip the whole check.
            Cyroto.Client.InputItems.CardItem itm_No = dia.CardRuntime.GetCardItem("BIZ_PRG_PARTLIST.NOCODE") as Cyroto.Client.InputItems.CardItem;
            if (itm_No != null)
            {
                object cardvalue = itm_No.GetValue();
                if (cardvalue != null)
                {
                    string strvalue = cardvalue.ToString();

                    // Missing unit name or description values are compared as empty strings.
                    object ObjUName = dia.CardRuntime.GetItemValue("BIZ_PRG_PARTLIST.UNITNAME");
                    string UName = "";
                    if (ObjUName != null)
                    {
                        UName = ObjUName.ToString();
                    }

                    object ObjDesc = dia.CardRuntime.GetItemValue("BIZ_PRG_PARTLIST.DESCRIPTION");
                    string Desc = "";
                    if (ObjDesc != null)
                    {
                        Desc = ObjDesc.ToString();
                    }

                    string sMsg = "您输入的清单编号为\"" + strvalue + "\"、名称为\"" + Desc + "\"、计量单位\"" + UName + "\"的清单，其清单名称和计量单位与以前输入的不一致，容易造成混乱，可能造成数据无法正常统计，您确定要保存吗？点击\"确定\"进行保存，点击\"取消\"重新填写。";
                    if (strvalue != "")
                    {
                        // The duplicate search is limited to the project of the selected node, so
                        // the same NOCODE in another project never triggers the question.
                        string OfPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                        System.Data.DataSet ds = Cyroto.Client.BizCommon.GetDataSet("select distinct DESCRIPTION,UNITNAME from BIZ_PRG_PARTLIST where  NOCODE = '" + SqlText(strvalue) + "' AND OFPRJ = '" + SqlText(OfPrj) + "'");
                        // More than one distinct DESCRIPTION/UNITNAME pair means the code is
                        // already used inconsistently, so the question is asked without further
                        // comparison. For example, stored rows (Concrete, m3) and (Concrete, t)
                        // give two rows here.
                        if (ds.Tables[0].Rows.Count > 1)
                        {
                            DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowOKCancelAskMessage(sMsg);
                            try
                            {
                                // The log goes to a log folder under the startup path, which is
                                // created if absent. Any IO error is ignored, so the save decision
                                // still proceeds.
                                string path = System.Windows.Forms.Application.StartupPath + "\\log\\";
                                string filename = path + "logmsg.txt";
                                if (!System.IO.Directory.Exists(path))
                                {
                                    System.IO.Directory.CreateDirectory(path);
                                }
                                Cyroto.Common.Encoder.FileIO.WriteFile(DateTime.Now.ToString() + ":" + sMsg, "utf-8", filename);
                            }
                            catch
                            {
                            }
                            // Any answer other than OK marks the event handled. Either way the
                            // method returns, so only one question is asked per save.
                            if (result != DialogResult.OK)
                            {
                                args.Handled = true;
                            }
                            return;
                        }
                        else if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Here there is exactly one stored pair, and the question is asked
                            // only when the entry differs from it. Stored (Concrete, m3) against
                            // entered (Concrete, m3) passes silently; against entered (Concrete,
                            // t) it asks.
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                string existDesc = ds.Tables[0].Rows[i]["DESCRIPTION"].ToString();
                                string existUName = ds.Tables[0].Rows[i]["UNITNAME"].ToString();
                                if (UName != existUName || Desc != existDesc)
                                {
                                    DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowOKCancelAskMessage(sMsg);
                                    try
                                    {
                                        string path = System.Windows.Forms.Application.StartupPath + "\\log\\";
                                        string filename = path + "logmsg.txt";
                                        if (!System.IO.Directory.Exists(path))
                                        {
                                            System.IO.Directory.CreateDirectory(path);
                                        }
                                        Cyroto.Common.Encoder.FileIO.WriteFile(DateTime.Now.ToString() + ":" + sMsg, "utf-8", filename);
                                    }
                                    catch
                                    {
                                    }
                                    if (result != DialogResult.OK)
                                    {
                                        args.Handled = true;
                                    }
                                    return;
                                }
                          
                            }
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Value-changed handler for the card dialog when adding rows. The four quantity columns
        /// and the price must parse as decimal: a failed parse shows a balloon tip and resets the
        /// editor to 0, so 12a or an empty entry both end as 0. NOCODE is cleaned of spaces and of
        /// hyphens typed by the user.
        /// </summary>
        protected virtual void CardItem_ValueChanged(object sender, Cyroto.Interfaces.Interfaces.EditorArgs e)
        {
            // Editors without a BINDCOLUMN property are ignored.
            if (e.Properties.ContainsKey("BINDCOLUMN"))
            {
                string bindcol = e.Properties["BINDCOLUMN"].ToString();
                if (bindcol == "BIZ_PRG_PARTLIST.SANCTIONNUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    // The parsed value is discarded; the parse only serves as a check, using the
                    // current culture's number format.
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        // The tip is anchored to the editor's first text box, offset 20 pixels
                        // right and 64 pixels up so it appears above the box.
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        // Resetting to 0 rather than to the previous value means an invalid entry
                        // always ends as zero.
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.APPROVENUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.VERIFYNUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.STRENGTHNUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.PRICE")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }

                // NOCODE may be shown as one text box or as two. With two boxes, a fixed prefix
                // such as A1- sits in the first box and the rest of the code goes in the second.
                if (bindcol == "BIZ_PRG_PARTLIST.NOCODE")
                {
                    if (e.CurrentValue != null)
                    {
                        string strvalue = e.CurrentValue.ToString();

                        Cyroto.Client.InputItems.CardItem tb = e.Editor as Cyroto.Client.InputItems.CardItem;
                        if (tb == null)
                        {
                            return;
                        }

                        // Spaces are removed and written back, so A 1 becomes A1; a value handed on
                        // by the second box is written back to that box, after the fixed prefix.
                        // This check and the hyphen check below both test the original text.
                        if (strvalue.Contains(" "))
                        {
                            #region 通知
                            tip.UseAnimation = true;
                            tip.ShowAlways = false;
                            tip.IsBalloon = true;
                            tip.RemoveAll();
                            tip.Show("不允许输入空格！", tb.FirstTextBox, new System.Drawing.Point(20, -64));
                            #endregion
                            if (tb.SecondTextBox != null && strvalue == tb.SecondTextBox.Text)
                                tb.SetSecondValue(strvalue.Replace(" ", ""), strvalue.Replace(" ", ""));
                            else
                                tb.SetValue(strvalue.Replace(" ", ""));
                        }

                        // A hyphen in a single text box is stripped, because the system adds
                        // hyphens itself. With two boxes, the first box holds the parent prefix
                        // ending in a hyphen, so its hyphen is kept.
                        if (strvalue.Contains("-"))
                        {
                            if (tb.bool_TwoTextBox == false || tb.SecondTextBox == null)
                            {

                                #region 通知
                                tip.UseAnimation = true;
                                tip.ShowAlways = false;
                                tip.IsBalloon = true;
                                tip.RemoveAll();
                                tip.Show("不允许输入\"-\"，该符号由系统自动产生！", tb.FirstTextBox, new System.Drawing.Point(20, -64));
                                #endregion

                                tb.SetValue(strvalue.Replace("-", ""));
                            }
                        }

                        // In two-box mode only the second box is checked, and a null second value
                        // ends the handler.
                        if (tb.bool_TwoTextBox == true && tb.SecondTextBox != null)
                        {
                            object objsecondvalue = tb.GetSecondValue();
                            if (objsecondvalue == null)
                            {
                                return;
                            }
                            string secondvalue = objsecondvalue.ToString();
                            if (secondvalue.Contains("-"))
                            {
                                #region 通知
                                tip.UseAnimation = true;
                                tip.ShowAlways = false;
                                tip.IsBalloon = true;
                                tip.RemoveAll();
                                tip.Show("不允许输入\"-\"，该符号由系统自动产生！", tb.SecondTextBox, new System.Drawing.Point(20, -64));
                                #endregion
                                string newsecondvalue = secondvalue.Replace("-", "");
                                // The cleaned text is passed as both arguments of SetSecondValue,
                                // so 03-1 becomes 031.
                                tb.SetSecondValue(newsecondvalue, newsecondvalue);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Double-clicking a node loads the grid with the node and its descendants, since
        /// GetSubData matches the node's own code with LIKE code%.
        /// </summary>
        protected virtual void TreeVew_ListTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            GetSubData(e.Node);
        }

        /// <summary>
        /// Reacts to every selection change, including ones made by code. The permission check runs
        /// first, and the buttons and grid are refreshed only when RefreshGrid is set.
        /// </summary>
        protected virtual void TreeVew_ListTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            #region 权限验证
            // The root node needs no permission. For any other node, a missing JDGL right clears
            // the grid and leaves the buttons as they were.
            if (e.Node != TreeVew_ListTree.Nodes[0])
            {
                if (Cyroto.Auths.Runtime.AuthCommonRuntime.NodeHaveAuth("JDGL", e.Node) == false)
                {
                    SetNoAuth();
                    return;
                }
            }
            #endregion

            // When an add routine reselects a node with RefreshGrid false, the selection changes
            // without reloading the grid or the buttons.
            if (RefreshGrid == false)
            {
                return;
            }
            // Buttons are set before the grid is loaded, and GetSelfData matches the node's own
            // code exactly.
            SetActionEnable(e.Node);
            GetSelfData(e.Node);
        }
        /// <summary>
        /// Opens the edit dialog only when the double-click landed on a row or row cell, so clicks
        /// on headers or blank space do nothing.
        /// </summary>
        protected virtual void Grid_Control_DoubleClick(object sender, EventArgs e)
        {
            #region 点中行才弹开
            IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo hi = GridEdit.Grid_View.CalcHitInfo(GridEdit.Grid_Control.PointToClient(Control.MousePosition));
            if (!(hi.InRow == false && hi.InRowCell == false))
            {
                OpenDialog();
            }
            #endregion
        }
        /// <summary>
        /// Enter on a focused row opens the short dialog for that row. No outside values are
        /// passed, so CODE, OFPRJ and OFCONT stay as they are. A negative handle means no data row
        /// is focused, and then nothing happens.
        /// </summary>
        protected virtual void GridEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (GridEdit.Grid_View.FocusedRowHandle < 0)
                {
                    return;
                }
                OpenRowDialog(GridEdit.Grid_View.GetDataRow(GridEdit.Grid_View.FocusedRowHandle), null);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Loading the tree is deferred to Load so the control is fully built first.
        /// </summary>
        protected virtual void ItemList_Load(object sender, EventArgs e)
        {
            LoadTree();
        }

        /// <summary>
        /// 加载树
        /// </summary>
        protected virtual void LoadTree()
        {
            Cyroto.Client.BizUIS.BizUIS edit = new Cyroto.Client.BizUIS.BizUIS();
            // Loads the nodes of the tree named by TreeName (JDGL) into TreeVew_ListTree. AddPrj
            // calls this again to rebuild the tree after adding projects.
            edit.LoadTrees(TreeVew_ListTree, TreeName);
            // Keeps the selected node highlighted while focus is in the grid, since commands act
            // on that node.
            TreeVew_ListTree.HideSelection = false;
        }
        /// <summary>
        /// Fills the four lookup tables keyed by view tag: TagerView (grid columns), TagerRelation
        /// (WHERE and ORDER BY rules), NotNullColumns (required dialog fields) and
        /// ColumnDescriptions (dialog captions). Dictionary.Add throws on a repeated key, so a
        /// second call on the same instance fails.
        /// </summary>
        protected virtual void Init()
        {
            //分类名称
            TreeName = "JDGL";
            //数据视图
            TagerView.Add("@PRJ", GetPrjItemCols());
            // The three list views all read BIZ_PRG_PARTLIST and differ only in which columns
            // show. OpenData picks one of them for a list node by its row's NOCODE and UNITNAME.
            TagerView.Add("@PCT", GetPrjCTCols());
            TagerView.Add("@LSTSTRUCT", GetStructCols());
            TagerView.Add("@LSTCLASS", GetPrjListClassCols());
            TagerView.Add("@LST", GetPrjListCols());
            //数据视图关联
            TagerRelation.Add("@PRJ", "@PRJ:Value:BIZ_CDR_PRJITEM.CODE");
            // Each rule has the form ancestorTag:Property:Column, and rules are joined by
            // semicolons. OpenData finds the ancestor node with that tag, reads the named property
            // of its Selection by reflection and adds Column = value; the rule for the view's own
            // tag also sets the ORDER BY. For a contract with code C2 under project P1, this gives
            // BIZ_MSP_SUBSCT.OFPRJ = 'P1' AND BIZ_MSP_SUBSCT.CODE = 'C2' ORDER BY
            // BIZ_MSP_SUBSCT.CODE.
            TagerRelation.Add("@PCT", "@PRJ:Value:BIZ_MSP_SUBSCT.OFPRJ;@PCT:Value:BIZ_MSP_SUBSCT.CODE");
            // The structure, category and end-item views share one rule string, so they all filter
            // on project, contract and list code in the same way.
            TagerRelation.Add("@LSTSTRUCT", "@PRJ:Value:BIZ_PRG_PARTLIST.OFPRJ;@PCT:Value:BIZ_PRG_PARTLIST.OFCONT;@LST:Value:BIZ_PRG_PARTLIST.CODE");
            TagerRelation.Add("@LSTCLASS", "@PRJ:Value:BIZ_PRG_PARTLIST.OFPRJ;@PCT:Value:BIZ_PRG_PARTLIST.OFCONT;@LST:Value:BIZ_PRG_PARTLIST.CODE");
            TagerRelation.Add("@LST", "@PRJ:Value:BIZ_PRG_PARTLIST.OFPRJ;@PCT:Value:BIZ_PRG_PARTLIST.OFCONT;@LST:Value:BIZ_PRG_PARTLIST.CODE");

            //各种启空规则
            System.Collections.Generic.List<string> limits = new System.Collections.Generic.List<string>();
            // Required fields of the card dialog, per view. A fresh list is created for each view
            // so the views never share one list object.
            limits.Add("BIZ_CDR_PRJITEM.PRJNAME");
            NotNullColumns.Add("@PRJ", limits);
            limits = new System.Collections.Generic.List<string>();
            limits.Add("BIZ_MSP_SUBSCT.CTCTENGN");
            limits.Add("BIZ_MSP_SUBSCT.CONSTDEP");
            limits.Add("BIZ_MSP_SUBSCT.OFJLDW");
            NotNullColumns.Add("@PCT", limits);
            limits = new System.Collections.Generic.List<string>();
            limits.Add("BIZ_PRG_PARTLIST.DESCRIPTION");
            NotNullColumns.Add("@LSTSTRUCT", limits);
            limits = new System.Collections.Generic.List<string>();
            limits.Add("BIZ_PRG_PARTLIST.NOCODE");
            limits.Add("BIZ_PRG_PARTLIST.DESCRIPTION");
            NotNullColumns.Add("@LSTCLASS", limits);
            limits = new System.Collections.Generic.List<string>();
            // The dialog requires a unit for every end item. OpenData and SetActionEnable tell end
            // items from categories by a non-empty UNITNAME.
            limits.Add("BIZ_PRG_PARTLIST.NOCODE");
            limits.Add("BIZ_PRG_PARTLIST.DESCRIPTION");
            limits.Add("BIZ_PRG_PARTLIST.UNITNAME");
            limits.Add("BIZ_PRG_PARTLIST.PRICE");
            limits.Add("BIZ_PRG_PARTLIST.STRENGTHNUM");
            limits.Add("BIZ_PRG_PARTLIST.VERIFYNUM");
            limits.Add("BIZ_PRG_PARTLIST.APPROVENUM");
            limits.Add("BIZ_PRG_PARTLIST.SANCTIONNUM");
            NotNullColumns.Add("@LST", limits);
            //各种列名替换规则
            System.Collections.Generic.Dictionary<string, string> ColrepListStruct = new System.Collections.Generic.Dictionary<string, string>();
            // Caption overrides shown in the card dialog, keyed by column tag. The same
            // DESCRIPTION column gets a different caption in each view.
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.DESCRIPTION", "构造物名称");
            ColumnDescriptions.Add("@LSTSTRUCT", ColrepListStruct);

            ColrepListStruct = new System.Collections.Generic.Dictionary<string, string>();
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.DESCRIPTION", "类型名称");
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.NOCODE", "类型编号：");
            ColumnDescriptions.Add("@LSTCLASS", ColrepListStruct);

            ColrepListStruct = new System.Collections.Generic.Dictionary<string, string>();
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.STRENGTHNUM", "编制总量");
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.VERIFYNUM", "审核总量");
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.APPROVENUM", "审批总量");
            ColrepListStruct.Add("BIZ_PRG_PARTLIST.SANCTIONNUM", "核准总量");
            ColumnDescriptions.Add("@LST", ColrepListStruct);
        }
        /// <summary>
        /// Column layout of the project view, keyed by TAG. Y gives the field order, W the grid
        /// width (SetColLength hides a column whose W is 0) and H the row height. CODE, ID and the
        /// SC* bookkeeping columns have width 0, so they are loaded but not shown. Each call builds
        /// a new dictionary and new entries.
        /// </summary>
        protected virtual System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> GetPrjItemCols()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> Cols = new System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>();
            Cyroto.Client.BizUIS.Controls.ColumViewStruct ViewStruct;
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            // OpenData takes the table name from the first entry's TAG, so every TAG here must
            // name BIZ_CDR_PRJITEM.
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.CODE"; ViewStruct.Y = 0; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.PRJNAME"; ViewStruct.Y = 1; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.PRJNUM"; ViewStruct.Y = 2; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.STARTNUM"; ViewStruct.Y = 3; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.ENDNUM"; ViewStruct.Y = 4; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.ROADRANK"; ViewStruct.Y = 5; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.MILEAGE"; ViewStruct.Y = 6; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.APPROVEDCOST"; ViewStruct.Y = 7; ViewStruct.W = 120; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            // ID is hidden but loaded, because Delete, DataAfterChanged and the tree reselection
            // after an add all read the row's ID.
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.ID"; ViewStruct.Y = 9; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.SCUS"; ViewStruct.Y = 10; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.SCTS"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.SCCT"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_CDR_PRJITEM.SCAP"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            return Cols;
        }
        /// <summary>
        /// Column layout of the contract view in BIZ_MSP_SUBSCT, with the same TAG, order and width
        /// rules. OFPRJ is hidden and is filled from the tree when a contract is added.
        /// </summary>
        protected virtual System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> GetPrjCTCols()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> Cols = new System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>();
            Cyroto.Client.BizUIS.Controls.ColumViewStruct ViewStruct;
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.CODE"; ViewStruct.Y = 0; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.CTCTENGN"; ViewStruct.Y = 1; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.CTCTNUM"; ViewStruct.Y = 2; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.PEGFROM"; ViewStruct.Y = 3; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.PEGTO"; ViewStruct.Y = 4; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.CTCTPRICE"; ViewStruct.Y = 5; ViewStruct.W = 150; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.CHANGEDPRC"; ViewStruct.Y = 6; ViewStruct.W = 150; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.CONSTDEP"; ViewStruct.Y = 7; ViewStruct.W = 150; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.OFJLDW"; ViewStruct.Y = 8; ViewStruct.W = 150; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.OFPRJ"; ViewStruct.Y = 9; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.ID"; ViewStruct.Y = 10; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.SCUS"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.SCTS"; ViewStruct.Y = 12; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.SCCT"; ViewStruct.Y = 13; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_MSP_SUBSCT.SCAP"; ViewStruct.Y = 14; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            return Cols;
        }
        /// <summary>
        /// Column layout of the end-item view: description, NOCODE, unit, price and the four
        /// quantities are visible. CODE, OFPRJ, OFCONT, ID and the bookkeeping columns are hidden.
        /// </summary>
        protected virtual System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> GetPrjListCols()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> Cols = new System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>();
            Cyroto.Client.BizUIS.Controls.ColumViewStruct ViewStruct;
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.CODE"; ViewStruct.Y = 0; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.DESCRIPTION"; ViewStruct.Y = 1; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.NOCODE"; ViewStruct.Y = 2; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.UNITNAME"; ViewStruct.Y = 3; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.PRICE"; ViewStruct.Y = 3; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.STRENGTHNUM"; ViewStruct.Y = 4; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.VERIFYNUM"; ViewStruct.Y = 5; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.APPROVENUM"; ViewStruct.Y = 6; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SANCTIONNUM"; ViewStruct.Y = 7; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.OFPRJ"; ViewStruct.Y = 8; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.OFCONT"; ViewStruct.Y = 9; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.ID"; ViewStruct.Y = 10; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCUS"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCTS"; ViewStruct.Y = 12; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCCT"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCAP"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            return Cols;
        }
        /// <summary>
        /// Column layout of the structure view: only DESCRIPTION is visible, and NOCODE and
        /// UNITNAME are not in the layout at all.
        /// </summary>
        protected virtual System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> GetStructCols()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> Cols = new System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>();
            Cyroto.Client.BizUIS.Controls.ColumViewStruct ViewStruct;
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.CODE"; ViewStruct.Y = 0; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.DESCRIPTION"; ViewStruct.Y = 1; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.OFPRJ"; ViewStruct.Y = 8; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.OFCONT"; ViewStruct.Y = 9; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.ID"; ViewStruct.Y = 10; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCUS"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCTS"; ViewStruct.Y = 12; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCCT"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCAP"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            return Cols;
        }
        /// <summary>
        /// Column layout of the category view: DESCRIPTION and NOCODE are visible, and UNITNAME is
        /// absent from the layout.
        /// </summary>
        protected virtual System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> GetPrjListClassCols()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> Cols = new System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>();
            Cyroto.Client.BizUIS.Controls.ColumViewStruct ViewStruct;
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.CODE"; ViewStruct.Y = 0; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.DESCRIPTION"; ViewStruct.Y = 1; ViewStruct.W = 100; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.NOCODE"; ViewStruct.Y = 2; ViewStruct.W = 80; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.OFPRJ"; ViewStruct.Y = 8; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.OFCONT"; ViewStruct.Y = 9; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.ID"; ViewStruct.Y = 10; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCUS"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCTS"; ViewStruct.Y = 12; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCCT"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            ViewStruct = new Cyroto.Client.BizUIS.Controls.ColumViewStruct();
            ViewStruct.TAG = "BIZ_PRG_PARTLIST.SCAP"; ViewStruct.Y = 11; ViewStruct.W = 0; ViewStruct.X = 0; ViewStruct.H = 20;
            Cols.Add(ViewStruct.TAG, ViewStruct);
            return Cols;
        }

        #region 菜单、工具条
        /// <summary>
        /// Builds the toolbar. Each button's Tag is the TypeFlag that InvokeMessage dispatches on,
        /// and SetActionEnable switches buttons by the same strings. A new button therefore needs
        /// its tag to agree in all three places.
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton ActionTool;

            ActionTool = new ToolStripButton();
            ActionTool.Text = "添加工程";
            ActionTool.ToolTipText = "添加工程";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.server;
            ActionTool.Tag = "@ADDPRJ";
            ToolStrip_Main.Items.Add(ActionTool);

            ActionTool = new ToolStripButton();
            ActionTool.Text = "添加合同";
            ActionTool.ToolTipText = "添加合同";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.card;
            ActionTool.Tag = "@ADDCT";
            ToolStrip_Main.Items.Add(ActionTool);

            ActionTool = new ToolStripButton();
            ActionTool.Text = "添加构造物";
            ActionTool.ToolTipText = "添加构造物";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.server;
            ActionTool.Tag = "@ADDSTRUCT";
            ToolStrip_Main.Items.Add(ActionTool);

            ActionTool = new ToolStripButton();
            ActionTool.Text = "添加指标类别";
            ActionTool.ToolTipText = "添加指标类别";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.server;
            ActionTool.Tag = "@ADDLISTCLASS";
            ToolStrip_Main.Items.Add(ActionTool);

            ActionTool = new ToolStripButton();
            ActionTool.Text = "添加末级指标项";
            ActionTool.ToolTipText = "添加末级指标项";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.Col;
            ActionTool.Tag = "@ADDSBITEM";
            ToolStrip_Main.Items.Add(ActionTool);

            // Separators divide the add buttons from delete, and delete from copy/paste.
            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            ActionTool = new ToolStripButton();
            ActionTool.Text = "删除";
            ActionTool.ToolTipText = "删除";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.del;
            ActionTool.Tag = "@DEL";
            ToolStrip_Main.Items.Add(ActionTool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            ActionTool = new ToolStripButton();
            ActionTool.Text = "复制指标";
            ActionTool.ToolTipText = "复制指标";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.NewMore;
            ActionTool.Tag = "@COPYLIST";
            ToolStrip_Main.Items.Add(ActionTool);

            ActionTool = new ToolStripButton();
            ActionTool.Text = "粘贴指标";
            ActionTool.ToolTipText = "粘贴指标";
            ActionTool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ActionTool.Image = Cyroto.Client.Resources.IcoResource.Paste;
            ActionTool.Tag = "@PASTELIST";
            ToolStrip_Main.Items.Add(ActionTool);
        }
        /// <summary>
        /// Copies the toolbar items to the main menu, then appends the full upload and download
        /// items to the drop-down of the first menu item. MenuStrip_Main must therefore already
        /// hold a ToolStripMenuItem at index 0.
        /// </summary>
        protected override void LoadMenu()
        {
            //复制菜单项
            CopyToolItemToMenu();

            ((ToolStripMenuItem)MenuStrip_Main.Items[0]).DropDownItems.Add(new ToolStripSeparator());

            ToolStripMenuItem tsm = new ToolStripMenuItem();
            tsm.Text = "全部上传";
            tsm.Tag = "@ALLLSTUP";
            tsm.Image = Cyroto.Client.Resources.IcoResource.server;
            ((ToolStripMenuItem)MenuStrip_Main.Items[0]).DropDownItems.Add(tsm);
            tsm = new ToolStripMenuItem();
            tsm.Text = "全部下载";
            tsm.Tag = "@ALLLSTDOWN";
            tsm.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            ((ToolStripMenuItem)MenuStrip_Main.Items[0]).DropDownItems.Add(tsm);
        }

        /// <summary>
        /// 加载右键菜单
        /// </summary>
        protected override void LoadContextMenu()
        {
            //复制菜单项
            CopyToolItemToContextMenu();

            // The context menu gets upload and download items that act on the selected node only,
            // unlike the main-menu items, which move whole tables.
            ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem tsm = new ToolStripMenuItem();
            tsm.Text = "上传";
            tsm.Tag = "@LSTUP";
            tsm.Image = Cyroto.Client.Resources.IcoResource.server;
            ContextMenuStrip_Main.Items.Add(tsm);
            tsm = new ToolStripMenuItem();
            tsm.Text = "下载";
            tsm.Tag = "@LSTDOWN";
            tsm.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            ContextMenuStrip_Main.Items.Add(tsm);
        }

        #endregion

        #region 公用接口
        /// <summary>
        /// 接受消息类型
        /// </summary>
        /// <param name="Message">CyrotoMessage</param>
        /// <returns></returns>
        public override object InvokeMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            #region 栏目权限验证
            // Every command first checks the JDGL permission on the selected node; the root node
            // and a null selection pass the check.
            if (TreeVew_ListTree.SelectedNode != TreeVew_ListTree.Nodes[0])
            {
                if (TreeVew_ListTree.SelectedNode != null)
                {
                    if (Cyroto.Auths.Runtime.AuthCommonRuntime.NodeHaveAuth("JDGL", TreeVew_ListTree.SelectedNode) == false)
                    {
                        ShowWarningMessage("您没有权限在右边树上的当前选中节点上使用该功能");
                        return null;
                    }
                }
            }
            // With no node selected, all buttons are disabled; an add command stops here, and
            // any other command below is still dispatched.
            if (TreeVew_ListTree.SelectedNode == null)
            {
                SetActionEnable(TreeVew_ListTree.SelectedNode);
                if (Message.TypeFlag.StartsWith("@ADD"))
                {
                    return null;
                }
            }
            #endregion

            // Each branch returns null, and an unknown flag falls through and also returns null.
            if (Message.TypeFlag == "@ADDPRJ")
            {
                AddPrj();
                return null;
            }
            if (Message.TypeFlag == "@ADDCT")
            {
                AddPCT();
                return null;
            }
            if (Message.TypeFlag == "@ADDLISTCLASS")
            {
                AddListClass();
                return null;
            }
            if (Message.TypeFlag == "@ADDSTRUCT")
            {
                AddStruct();
                return null;
            }
            if (Message.TypeFlag == "@ADDSBITEM")
            {
                AddEndList();
                return null;
            }
            if (Message.TypeFlag == "@ADDSMITEM")
            {
                AddSmItem();
                return null;
            }
            if (Message.TypeFlag == "@DEL")
            {
                Delete();
                return null;
            }
            if (Message.TypeFlag == "@COPYLIST")
            {
                CopyLst();
                return null;
            }
            if (Message.TypeFlag == "@PASTELIST")
            {
                PasteLst();
                return null;
            }

            #region 数据交换
            if (Message.TypeFlag == "@LSTUP")
            {
                ConditionDataUp();
                return null;
            }
            if (Message.TypeFlag == "@LSTDOWN")
            {
                ConditionDataDown();
                return null;
            }
            if (Message.TypeFlag == "@ALLLSTUP")
            {
                AllDataUp();
                return null;
            }
            if (Message.TypeFlag == "@ALLLSTDOWN")
            {
                AllDataDown();
                return null;
            }
            #endregion
            return null;
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void LoadUI() { }
        #region 公开方法
        /// <summary>
        /// Uploads the selected branch. The project, project-item and contract tables are sent in
        /// full, while BIZ_PRG_PARTLIST is filtered by the selected node's type. The conditions are
        /// raw SQL fragments, with codes passed through SqlText.
        /// </summary>
        void ConditionDataUp()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty> TablesDic = new System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty>();
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEM", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEMS", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_MSP_SUBSCT", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                // With no selection, a warning is shown and the method returns before the uploader
                // is created, so nothing is sent.
                if (TreeVew_ListTree.SelectedNode == null)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选中特定节点上传！");
                    return;
                }
                Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
                string prj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                string Ct = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                string Lst = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@LST");
                // Filter by node type: the root sends all rows, and project P1 gives OFPRJ = 'P1'.
                // A contract adds an OFCONT match. A list node 0102 adds CODE LIKE '0102%', which
                // takes every item whose code begins with 0102.
                if (se.TypeFlag == "@TOPNODE")
                {
                    prop.Condition = "ID<>''";
                }
                if (se.TypeFlag == "@PRJ")
                {
                    prop.Condition = "OFPRJ = '" + SqlText(prj) + "'";
                }
                if (se.TypeFlag == "@PCT")
                {
                    prop.Condition = "OFPRJ = '" + SqlText(prj) + "' AND OFCONT = '" + SqlText(Ct) + "'";
                }
                if (se.TypeFlag == "@LST")
                {
                    prop.Condition = "OFPRJ = '" + SqlText(prj) + "' AND OFCONT = '" + SqlText(Ct) + "' AND CODE LIKE '" + SqlText(Lst) + "%'";
                }
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_PRG_PARTLIST", prop);
            }
            Cyroto.Service.UpDownLoaderUI UpUI = new Cyroto.Service.UpDownLoaderUI();
            // The second argument is false here and true in AllDataUp. The uploader window is
            // shown after the upload call.
            UpUI.UpLoad(TablesDic, false);
            UpUI.Show();
        }
        /// <summary>
        /// Mirror of ConditionDataUp that downloads instead: the same four tables and the same
        /// node-based filter on BIZ_PRG_PARTLIST are passed to DownLoad.
        /// </summary>
        void ConditionDataDown()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty> TablesDic = new System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty>();
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEM", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEMS", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_MSP_SUBSCT", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                if (TreeVew_ListTree.SelectedNode == null)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选中特定节点上传！");
                    return;
                }
                Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
                string prj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                string Ct = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                string Lst = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@LST");
                if (se.TypeFlag == "@TOPNODE")
                {
                    prop.Condition = "ID<>''";
                }
                if (se.TypeFlag == "@PRJ")
                {
                    prop.Condition = "OFPRJ = '" + SqlText(prj) + "'";
                }
                if (se.TypeFlag == "@PCT")
                {
                    prop.Condition = "OFPRJ = '" + SqlText(prj) + "' AND OFCONT = '" + SqlText(Ct) + "'";
                }
                if (se.TypeFlag == "@LST")
                {
                    prop.Condition = "OFPRJ = '" + SqlText(prj) + "' AND OFCONT = '" + SqlText(Ct) + "' AND CODE LIKE '" + SqlText(Lst) + "%'";
                }
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_PRG_PARTLIST", prop);
            }
            Cyroto.Service.UpDownLoaderUI UpUI = new Cyroto.Service.UpDownLoaderUI();
            UpUI.DownLoad(TablesDic, false);
            UpUI.Show();
        }
        /// <summary>
        /// Uploads all rows of the four tables regardless of the selected node; every condition is
        /// ID&lt;&gt;''.
        /// </summary>
        void AllDataUp()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty> TablesDic = new System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty>();
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEM", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEMS", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_MSP_SUBSCT", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_PRG_PARTLIST", prop);
            }
            Cyroto.Service.UpDownLoaderUI UpUI = new Cyroto.Service.UpDownLoaderUI();
            UpUI.UpLoad(TablesDic, true);
            UpUI.Show();
        }
        /// <summary>
        /// Downloads all rows of the four tables, with the same all-rows conditions and the same
        /// true argument as AllDataUp.
        /// </summary>
        void AllDataDown()
        {
            System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty> TablesDic = new System.Collections.Generic.Dictionary<string, Cyroto.Service.TableProperty>();
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEM", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_CDR_PRJITEMS", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_MSP_SUBSCT", prop);
            }
            {
                Cyroto.Service.TableProperty prop = new Cyroto.Service.TableProperty();
                System.Collections.Generic.List<string> til = new System.Collections.Generic.List<string>();
                prop.Condition = "ID<>''";
                prop.LongDataColumns = til;
                TablesDic.Add("BIZ_PRG_PARTLIST", prop);
            }
            Cyroto.Service.UpDownLoaderUI UpUI = new Cyroto.Service.UpDownLoaderUI();
            UpUI.DownLoad(TablesDic, true);
            UpUI.Show();
        }
        #region 接口实现
        /// <summary>
        /// Clears the grid's rows and accepts the change, so no rows of a node the user has no
        /// right to see stay visible.
        /// </summary>
        protected virtual void SetNoAuth()
        {
            if (GridEdit.GridData != null)
            {
                GridEdit.GridData.Tables[0].Clear();
                GridEdit.GridData.AcceptChanges();
            }
        }
        /// <summary>
        /// 粘贴工程项目节点
        /// </summary>
        /// <returns></returns>
        protected virtual void PasteLst()
        {
            // Nothing happens until CopyLst has stored a source list code.
            if (CopiedList == "")
            {
                return;
            }
            else
            {
                // Reads the copied list item and every item whose CODE starts with its code,
                // within the source project and contract. Rows come in ascending code order, so
                // the copied item itself comes first.
                string sql = "select ID,CODE,NOCODE,DESCRIPTION,UNITNAME,PRICE,OFPRJ,OFCONT,SCDF,SCCT,SCAP,SCTS,SCUS  FROM BIZ_PRG_PARTLIST  WHERE OFPRJ = '" + SqlText(CopiedPrj) + "' AND OFCONT = '" + SqlText(CopiedPct) + "' AND CODE LIKE '" + SqlText(CopiedList) + "%' ORDER BY CODE ASC";
                System.Data.DataSet ds = Cyroto.Client.BizCommon.GetDataSet(sql);
                // NEWCODE is a working column that holds each row's new code; it is removed before
                // saving.
                ds.Tables[0].Columns.Add("NEWCODE", typeof(string));
                string newPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                string newPct = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                // Target codes come from the node selected at paste time; newLst is empty when
                // pasting onto a contract node.
                string newLst = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@LST");
                string sysLst = "";
                string ToCopyCode = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string CopingCode = ds.Tables[0].Rows[i]["CODE"].ToString();
                    if (i == 0)
                    {
                        // The first row is the copied root, so its code is the prefix replaced in
                        // every row.
                        sysLst = CopingCode;
                    }
                    // A new code is requested under the target list, or at the top level when
                    // pasting onto a contract. The request is repeated for every row.
                    if (newLst == "")
                    {
                        ToCopyCode = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", "");
                    }
                    else
                    {
                        ToCopyCode = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", newLst);
                    }
                    // The part after the root prefix is kept and appended to the new code. With
                    // root 0102, a returned code of 0305 and a row 010201, SRight is 01 and the
                    // new code is 030501. The root row itself has an empty SRight and becomes
                    // 0305.
                    string SLeft = CopingCode.Substring(0, sysLst.Length);
                    string SRight = CopingCode.Substring(sysLst.Length, CopingCode.Length - sysLst.Length);
                    string NewCing = ToCopyCode + SRight;
                    ds.Tables[0].Rows[i]["NEWCODE"] = NewCing;
                    // This AcceptChanges only settles the NEWCODE edit; the rows are turned into
                    // inserts further down.
                    ds.AcceptChanges();
                }

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each copy gets a new GUID as ID and the target project and contract. The
                    // bookkeeping columns restart: SCDF, SCCT and SCAP are set to 1, and SCUS and
                    // SCTS to the current user and time.
                    ds.Tables[0].Rows[i]["ID"] = Guid.NewGuid().ToString();
                    ds.Tables[0].Rows[i]["CODE"] = ds.Tables[0].Rows[i]["NEWCODE"];
                    ds.Tables[0].Rows[i]["OFPRJ"] = newPrj;
                    ds.Tables[0].Rows[i]["OFCONT"] = newPct;
                    ds.Tables[0].Rows[i]["SCTS"] = DateTime.Now;
                    ds.Tables[0].Rows[i]["SCDF"] = 1;
                    ds.Tables[0].Rows[i]["SCCT"] = 1;
                    ds.Tables[0].Rows[i]["SCAP"] = 1.0000;
                    ds.Tables[0].Rows[i]["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                }
                ds.Tables[0].Columns.Remove("NEWCODE");
                ds.AcceptChanges();
                // SetAdded requires the Unchanged state set by the AcceptChanges just before it.
                // It makes Update insert every row as new rather than update the source rows.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ds.Tables[0].Rows[i].SetAdded();
                }

                // A return of 1 counts as success; any other value reports failure.
                int rtn = Cyroto.Client.DACClient.Update(ds);
                if (rtn == 1)
                {
                    this.ShowInfoMessage("粘贴成功！");
                }
                else
                {
                    this.ShowWarningMessage("粘贴失败！");
                }
            }
        }
        /// <summary>
        /// 复制工程项目节点
        /// </summary>
        /// <returns></returns>
        protected virtual void CopyLst()
        {
            // Only @LST nodes can be copied; other node types leave the previous copy source
            // unchanged.
            if (TreeVew_ListTree.SelectedNode == null)
            {
                return;
            }
            if (TreeVew_ListTree.SelectedNode.Tag is Cyroto.Client.Selection)
            {
                Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
                if (se.TypeFlag == "@LST")
                {
                    // Only the codes are stored, not the rows, so a paste copies the source as it
                    // is at paste time.
                    CopiedList = se.Value;
                    CopiedPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    CopiedPct = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                }
            }
        }
        /// <summary>
        /// 删除工程
        /// </summary>
        /// <returns></returns>
        protected virtual void DelPrj(string RowID, string Prj)
        {
            // Deletes a project after a Yes answer. The PRGBO service method DelPrj removes it on
            // the server. A reply of 1 then removes the focused grid row and the tree node named
            // by the row's ID.
            if (this.ShowAskMessage("删除工程信息将同时删除该工程所有的工作量、计划、进度等信息，本操作非常危险，数据不能恢复，您坚决这么操作吗？") != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            object rtn = Cyroto.Services.Agent.CallService("Cyroto.Projects.BO.PRGBO.dll", "DelPrj", Prj);
            // Any reply other than 1 is reported as a failure and leaves the grid and the tree
            // unchanged.
            if (int.Parse(rtn.ToString()) == 1)
            {
                this.ShowInfoMessage("删除工程成功！");

                // The focused grid row is the one removed, as Delete took RowID from it.
                GridEdit.Grid_View.DeleteRow(GridEdit.Grid_View.FocusedRowHandle);
                GridEdit.GridData.AcceptChanges();

                // The node is looked up by Name among the children of the selected node's parent,
                // a collection that includes the selected node itself.
                if (TreeVew_ListTree.SelectedNode.Parent.Nodes.ContainsKey(RowID))
                {
                    TreeVew_ListTree.SelectedNode.Parent.Nodes[RowID].Remove();
                }
            }
            else
            {
                this.ShowWarningMessage("删除工程失败！");
            }
        }
        /// <summary>
        /// 删除合同
        /// </summary>
        /// <returns></returns>
        protected virtual void DelPct(string RowID, string Prj, string Pct)
        {
            // Deletes a contract with the same confirmation, server call and grid and tree cleanup
            // as DelPrj, passing both project code and contract code to DelPct.
            if (this.ShowAskMessage("删除合同信息将同时删除该合同所有的工作量、计划、进度等信息，本操作非常危险，数据不能恢复，您坚决这么操作吗？") != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            object rtn = Cyroto.Services.Agent.CallService("Cyroto.Projects.BO.PRGBO.dll", "DelPct", Prj, Pct);
            if (int.Parse(rtn.ToString()) == 1)
            {
                this.ShowInfoMessage("删除合同成功！");

                GridEdit.Grid_View.DeleteRow(GridEdit.Grid_View.FocusedRowHandle);
                GridEdit.GridData.AcceptChanges();

                if (TreeVew_ListTree.SelectedNode.Parent.Nodes.ContainsKey(RowID))
                {
                    TreeVew_ListTree.SelectedNode.Parent.Nodes[RowID].Remove();
                }
            }
            else
            {
                this.ShowWarningMessage("删除合同失败！");
            }
        }
        /// <summary>
        /// 删除指标
        /// </summary>
        /// <returns></returns>
        protected virtual void DelLst(string RowID, string Prj, string Pct, string Lst)
        {
            // Deletes a list item, together with its sub-items as the confirmation text states.
            // The server call DelLst receives the project, contract and list codes.
            if (this.ShowAskMessage("删除清单信息将同时删除该清单及其下级清单所有的工作量、计划、进度等信息，本操作非常危险，数据不能恢复，您坚决这么操作吗？") != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            object rtn = Cyroto.Services.Agent.CallService("Cyroto.Projects.BO.PRGBO.dll", "DelLst", Prj, Pct, Lst);
            if (int.Parse(rtn.ToString()) == 1)
            {
                this.ShowInfoMessage("删除指标成功！");

                GridEdit.Grid_View.DeleteRow(GridEdit.Grid_View.FocusedRowHandle);
                GridEdit.GridData.AcceptChanges();

                // The tree node to remove is either the selected node itself, when its Name equals
                // the row ID, or one of its children.
                if (TreeVew_ListTree.SelectedNode.Name == RowID)
                {
                    // The next node, or the parent after the last one, is selected first, as .NET's tree
                    // does when the selected node is removed; Mono's leaves no node selected.
                    TreeNode removed = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = removed.NextNode ?? removed.Parent;
                    removed.Remove();
                }
                if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(RowID))
                {
                    TreeVew_ListTree.SelectedNode.Nodes[RowID].Remove();
                }
            }
            else
            {
                this.ShowWarningMessage("删除指标失败！");
            }
        }
        /// <summary>
        /// 添加子节段
        /// </summary>
        protected virtual void AddSmItem()
        {
            // Adds a sibling of the selected list item: GetUpCode gives the parent of the selected
            // code, and the next free code is taken under that parent. The row is filled through
            // the short OpenRowDialog, which uses the layout of whatever view GridEdit.Tag names.
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            if (se.TypeFlag == "@LST")
            {
                System.Data.DataRow newrow = GridEdit.New();
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                string value = se.Code;
                string tmpsupno = Cyroto.Client.BizCommon.GetUpCode("BIZ_PRG_PARTLIST", "CODE", value);
                bool b = false;
                string codesql = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", tmpsupno, ref b);//在父级下获取子类的Code
                properties.Add("CODE", codesql);
                string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                properties.Add("OFPRJ", ofPrj);
                properties.Add("OFCONT", ofCk);
                // If the dialog is cancelled, the pending grid row is removed with DeleteSilence,
                // so nothing is saved.
                bool rtnok = OpenRowDialog(newrow, properties);
                if (rtnok == false)
                {
                    GridEdit.DeleteSilence();
                    return;
                }

                #region 刷新数据
                // The parent is reselected with RefreshGrid false, which refreshes the selection
                // without reloading the grid. If a child named by the new row's ID is then found,
                // RefreshGrid is set true and that child is selected, which loads its grid.
                RefreshGrid = false;
                TreeNode node = TreeVew_ListTree.SelectedNode.Parent;
                TreeVew_ListTree.SelectedNode = null;
                TreeVew_ListTree.SelectedNode = node;
                string newid = newrow["ID"].ToString();
                if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(newid))
                {
                    RefreshGrid = true;
                    TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[newid];
                }
                #endregion
            }
        }
        /// <summary>
        /// 添加末级节段
        /// </summary>
        protected virtual void AddSubItem()
        {
            // Adds an item under a contract or a list node. Under a contract it first switches the
            // grid to the @LST columns and asks for a top-level code. Under a list node it asks
            // for the next code beneath the node's code.
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            if (se.TypeFlag == "@PCT")
            {
                OpenDataStruct("@LST");
                GridEdit.Tag = "@LST";
                System.Data.DataRow newrow = GridEdit.New();
                System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                bool b = false;
                string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", "", ref b);//在父级下获取子类的Code
                properties.Add("CODE", tmpsupno);
                string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                properties.Add("OFPRJ", ofPrj);
                properties.Add("OFCONT", ofCk);
                bool rtnok = OpenRowDialog(newrow, properties);
                if (rtnok == false)
                {
                    GridEdit.DeleteSilence();
                    return;
                }

                #region 刷新数据
                RefreshGrid = false;
                TreeNode node = TreeVew_ListTree.SelectedNode;
                TreeVew_ListTree.SelectedNode = null;
                TreeVew_ListTree.SelectedNode = node;
                string newid = newrow["ID"].ToString();
                if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(newid))
                {
                    RefreshGrid = true;
                    TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[newid];
                }
                #endregion
            }
            else
            {
                if (se.TypeFlag == "@LST")
                {
                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", se.Code, ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                    properties.Add("OFPRJ", ofPrj);
                    properties.Add("OFCONT", ofCk);
                    bool rtnok = OpenRowDialog(newrow, properties);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        return;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    string newid = newrow["ID"].ToString();
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(newid))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[newid];
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// 打开视图属性定义对话框
        /// </summary>
        /// <returns></returns>
        protected virtual bool OpenRowDialog(System.Data.DataRow CurrentRow, System.Collections.Generic.Dictionary<string, object> OutValues, System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic, System.Collections.Generic.Dictionary<string, string> colDesc, System.Collections.Generic.List<string> NotNulls, System.Collections.Generic.List<string> TwoTextBox, System.Collections.Generic.Dictionary<string, object> ColumnDefaultValues, Cyroto.Interfaces.OK NewOKing, Cyroto.Interfaces.Interfaces.ValueChangedHandler CardItemValueChanged)
        {
            // Full version of the card dialog, used by the add routines and OpenDialog. It fills
            // colDic with the focused row's values and opens the dialog with the given captions,
            // required fields, two-box columns and defaults. On OK it writes the edited values
            // into CurrentRow, updates the bookkeeping columns, applies OutValues and saves
            // through the grid. It returns false when GridEdit.Tag holds no view key or the dialog
            // is cancelled.
            if (!(GridEdit.Tag is string))
            {
                return false;
            }
            string currdicname = GridEdit.Tag.ToString();
            // Values come from the row focused in the grid; the add routines call GridEdit.New
            // just before this.
            colDic = SetRowValueToDic(GridEdit.Grid_View.FocusedRowHandle, colDic);

            Cyroto.Projects.Progress.CardDialogBasic dia = new Cyroto.Projects.Progress.CardDialogBasic();
            // Null handlers fall back to this class's CardItem_ValueChanged and dia_OKing, so the
            // numeric checks and the NOCODE question apply unless the caller supplies its own
            // handlers.
            if (CardItemValueChanged == null)
            {
                dia.CardItemValueChanged = new Cyroto.Interfaces.Interfaces.ValueChangedHandler(this.CardItem_ValueChanged);
            }
            else
            {
                dia.CardItemValueChanged = CardItemValueChanged;
            }

            if (NewOKing == null)
            {
                dia.OKing += new Cyroto.Interfaces.OK(dia_OKing);
            }
            else
            {
                dia.OKing += NewOKing;
            }

            dia.ColumnDescription = colDesc;
            dia.NotNullColumns = NotNulls;
            dia.TwoTextBoxColumns = TwoTextBox;
            dia.ColumnDefaultValues = ColumnDefaultValues;
            dia.ShowDialog(colDic);
            // On cancel nothing is written to the row; callers delete a pending new row with
            // DeleteSilence.
            if (dia.DialogResult != DialogResult.OK)
            {
                return false;
            }
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> hash = dia.ReturnValue as System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>;

            System.Data.DataTable dt = GridEdit.Grid_Control.DataSource as System.Data.DataTable;
            System.Data.DataRow row = CurrentRow;
            // The grid is put in Modify state while values are written, and returned to Normal
            // after SaveUpdate.
            GridEdit.NowEditState = Cyroto.Client.EditState.Modify;
            // Values are copied by grid column position into the same position in the row, looked
            // up by table name plus field name, so grid column i must match row column i. Entries
            // with W 0 are skipped, so hidden fields such as ID, OFPRJ and SC* are never
            // overwritten from the dialog.
            for (int i = 0; i < GridEdit.Grid_View.Columns.Count; i++)
            {
                string key = dt.TableName.ToUpper() + "." + GridEdit.Grid_View.Columns[i].FieldName;
                if (hash.ContainsKey(key))
                {
                    Cyroto.Client.BizUIS.Controls.ColumViewStruct vie = hash[key];
                    if (vie.W != 0)
                    {
                        row[i] = vie.Value;
                    }
                }
            }
            // Every save through this method sets SCCT to 2 and raises SCAP by 0.0001. A stored
            // 1.0003 becomes 1.0004; an empty or unparseable SCAP counts as 1 and becomes 1.0001.
            row["SCCT"] = 2;
            string scap = row["SCAP"].ToString();
            double tmpscap = 1;
            try
            {
                tmpscap = double.Parse(scap);
            }
            catch { }
            tmpscap = tmpscap + 0.0001;
            row["SCAP"] = tmpscap;
            row["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
            row["SCTS"] = DateTime.Now;
            // OutValues are applied last, so the caller's CODE, OFPRJ and OFCONT override anything
            // the dialog wrote. A key that is not a column of the row throws.
            if (OutValues != null)
            {
                string[] Keys = new string[OutValues.Count];
                OutValues.Keys.CopyTo(Keys, 0);
                for (int i = 0; i < Keys.Length; i++)
                {
                    row[Keys[i]] = OutValues[Keys[i]];
                }
            }
            // SaveUpdate writes the row through the grid control before the edit state is reset.
            GridEdit.SaveUpdate();
            GridEdit.NowEditState = Cyroto.Client.EditState.Normal;
            return true;
        }
        /// <summary>
        /// Short dialog used by Enter in the grid and by AddSmItem and AddSubItem. It takes the
        /// column layout from TagerView for the grid's current view and always uses this class's
        /// value-changed and OKing handlers, with no captions, required fields or defaults. After
        /// OK, the values are written back exactly as in the full overload.
        /// </summary>
        protected virtual bool OpenRowDialog(System.Data.DataRow CurrentRow, System.Collections.Generic.Dictionary<string, object> OutValues)
        {
            if (!(GridEdit.Tag is string))
            {
                return false;
            }
            string currdicname = GridEdit.Tag.ToString();
            // Indexing TagerView throws if the grid's Tag names a key that is not there.
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = TagerView[currdicname];
            colDic = SetRowValueToDic(GridEdit.Grid_View.FocusedRowHandle, colDic);

            Cyroto.Projects.Progress.CardDialogBasic dia = new Cyroto.Projects.Progress.CardDialogBasic();
            dia.CardItemValueChanged = new Cyroto.Interfaces.Interfaces.ValueChangedHandler(this.CardItem_ValueChanged);
            dia.OKing += new Cyroto.Interfaces.OK(dia_OKing);
            dia.ShowDialog(colDic);
            if (dia.DialogResult != DialogResult.OK)
            {
                return false;
            }
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> hash = dia.ReturnValue as System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>;

            System.Data.DataTable dt = GridEdit.Grid_Control.DataSource as System.Data.DataTable;
            System.Data.DataRow row = CurrentRow;
            GridEdit.NowEditState = Cyroto.Client.EditState.Modify;
            for (int i = 0; i < GridEdit.Grid_View.Columns.Count; i++)
            {
                string key = dt.TableName.ToUpper() + "." + GridEdit.Grid_View.Columns[i].FieldName;
                if (hash.ContainsKey(key))
                {
                    Cyroto.Client.BizUIS.Controls.ColumViewStruct vie = hash[key];
                    if (vie.W != 0)
                    {
                        row[i] = vie.Value;
                    }
                }
            }
            row["SCCT"] = 2;
            string scap = row["SCAP"].ToString();
            double tmpscap = 1;
            try
            {
                tmpscap = double.Parse(scap);
            }
            catch { }
            tmpscap = tmpscap + 0.0001;
            row["SCAP"] = tmpscap;
            row["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
            row["SCTS"] = DateTime.Now;
            if (OutValues != null)
            {
                string[] Keys = new string[OutValues.Count];
                OutValues.Keys.CopyTo(Keys, 0);
                for (int i = 0; i < Keys.Length; i++)
                {
                    row[Keys[i]] = OutValues[Keys[i]];
                }
            }
            GridEdit.SaveUpdate();
            GridEdit.NowEditState = Cyroto.Client.EditState.Normal;
            return true;
        }
        /// <summary>
        /// Copies each value of the row at RowHandle into the matching entry of ColDic, found by
        /// the column's Caption, and stores the entry back under that key. Every caption of the
        /// row's table must be a key of ColDic, or the lookup throws. The dictionary passed in is
        /// changed and also returned.
        /// </summary>
        protected virtual System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> SetRowValueToDic(int RowHandle, System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> ColDic)
        {
            System.Data.DataRow row = GridEdit.Grid_View.GetDataRow(RowHandle);
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                string key = row.Table.Columns[i].Caption;
                Cyroto.Client.BizUIS.Controls.ColumViewStruct vie = ColDic[key];
                object obj = row[i];
                vie.Value = obj;
                ColDic[key] = vie;
            }
            return ColDic;
        }
        protected virtual System.Data.DataSet OpenData(System.Windows.Forms.TreeNode SelectedNode, bool ContainSub)
        {
            if (!(SelectedNode.Tag is Cyroto.Client.Selection))
            {
                return null;
            }
            Cyroto.Client.Selection info = SelectedNode.Tag as Cyroto.Client.Selection;
            // For a list node, the row is read by ID: an empty NOCODE means a structure, a NOCODE
            // with an empty UNITNAME a category, and both set an end item. A missing row returns
            // null and leaves the grid as it was.
            if (info.TypeFlag == "@LST")
            {
                string sql = "select NOCODE,UNITNAME FROM BIZ_PRG_PARTLIST WHERE ID = '" + SqlText(info.ID) + "'";
                System.Data.DataSet ds = Cyroto.Client.DACClient.GetDataSet(sql);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                string NoCode = ds.Tables[0].Rows[0]["NOCODE"].ToString();
                string UnitName = ds.Tables[0].Rows[0]["UNITNAME"].ToString();
                if (NoCode == "")
                {
                    OpenBuildingStructData(info.ID, SelectedNode);
                    return null;
                }
                else
                {
                    if (UnitName == "")
                    {
                        OpenListClassData(info.ID, SelectedNode);
                        return null;
                    }
                    else
                    {
                        OpenEndListData(info.ID, SelectedNode);
                        return null;
                    }
                }
            }
            string tybename = info.TypeFlag;
            if (!TagerView.ContainsKey(tybename))
            {
                return null;
            }
            // If the grid already shows this view, its columns are kept and only the data is
            // replaced; otherwise DeSerialize rebuilds the columns from the layout.
            bool refreshColUI = false;
            if (GridEdit.Tag is string)
            {
                string currdicname = GridEdit.Tag.ToString();
                if (currdicname == tybename)
                {
                    refreshColUI = true;
                }
            }
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = TagerView[tybename];
            if (colDic == null)
            {
                return null;
            }
            Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
            colDic.Values.CopyTo(ViewStructs, 0);
            if (!refreshColUI)
            {
                GridEdit.DeSerialize(ViewStructs);
            }
            string where = "";
            string relations = TagerRelation[tybename];
            string[] rels = Cyroto.Common.Split.Spliter.SplitString(relations, ";") as string[];
            string order = "";

            for (int i = 0; i < rels.Length; i++)
            {
                string[] ors = Cyroto.Common.Split.Spliter.SplitString(rels[i], ":") as string[];
                string tagvie = ors[0];
                string tagprop = ors[1];
                string tagtoculm = ors[2];
                // For each rule, the ancestor node with the rule's tag is found, and the named
                // property of its Tag object is read by reflection.
                System.Windows.Forms.TreeNode node = Cyroto.Client.BizCommon.GetNode(SelectedNode, tagvie);
                object tagobj = node.Tag;
                System.Type typ = tagobj.GetType();
                System.Reflection.PropertyInfo propinfo = typ.GetProperty(tagprop);

                object val = propinfo.GetValue(tagobj, null);

                // The rule whose tag equals the node's own view supplies the ORDER BY column.
                if (tagvie == tybename)
                {
                    order = tagtoculm;
                }

                // The node's own code is matched by prefix when ContainSub is set; for a contract
                // C2 under project P1 this gives OFPRJ = 'P1' AND CODE LIKE 'C2%'. After the loop,
                // Trim and TrimEnd strip the trailing AND. TrimEnd removes the run of the letters
                // A, N and D and stops at the space and closing quote before them.
                if (ContainSub && tagvie == tybename)
                {
                    where = where + " " + tagtoculm + " LIKE '" + SqlText(val) + "%' AND ";
                }
                else
                {
                    where = where + " " + tagtoculm + " = '" + SqlText(val) + "' AND ";
                }
            }
            where = where.Trim().TrimEnd("AND".ToCharArray());

            // The table name is the part of the first layout entry's TAG before the dot, and the
            // column list comes from GridEdit.SelectColumns.
            string key = ViewStructs[0].TAG;
            string dbname = Cyroto.Common.Split.Spliter.SplitString(key, ".")[0];
            string sql2 = "select " + GridEdit.SelectColumns + " from " + dbname + " ";
            if (!string.IsNullOrEmpty(where))
            {
                sql2 = sql2 + " where " + where;
            }
            if (!string.IsNullOrEmpty(order))
            {
                sql2 = sql2 + " Order by " + order;
            }

            // The query runs through the BOBase GetDataSet service. A result that is not a DataSet
            // reaches SetValues as null.
            object objrtn = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", sql2);
            System.Data.DataSet rtn = objrtn as System.Data.DataSet;
            GridEdit.SetValues(rtn);
            // Tag is set only after the data is loaded, and SetColLength reapplies widths and
            // column permissions after every load.
            GridEdit.Tag = tybename;
            SetColLength(ViewStructs);
            return rtn;
        }
        /// <summary>
        /// Applies widths to the grid's columns from the layout. A TAG such as
        /// BIZ_PRG_PARTLIST.PRICE splits into table and field, and fields not in the grid are
        /// skipped. A positive width is used only if the column permission for that table and field
        /// allows viewing; otherwise the width becomes 0. A layout width of 0 hides the column
        /// outright. MinWidth is always reset to 0 so that a zero width can take effect.
        /// </summary>
        protected virtual void SetColLength(Cyroto.Client.BizUIS.Controls.ColumViewStruct[] cols)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                string colstr = cols[i].TAG;
                int colw = cols[i].W;
                string[] dbots = Cyroto.Common.Split.Spliter.SplitString(colstr, ".") as string[];
                string db = dbots[0];
                string ot = dbots[1];
                if (GridEdit.Grid_View.Columns.ColumnByFieldName(ot) == null)
                {
                    continue;
                }
                if (colw > 0)
                {
                    Cyroto.Interfaces.ColumnAuthType AuthType = Cyroto.Auths.Runtime.AuthCommonRuntime.GetColumnAuth(db, ot);
                    if (AuthType.PermitSee == false)
                    {
                        GridEdit.Grid_View.Columns.ColumnByFieldName(ot).MinWidth = 0;
                        GridEdit.Grid_View.Columns.ColumnByFieldName(ot).Width = 0;
                    }
                    else
                    {
                        GridEdit.Grid_View.Columns.ColumnByFieldName(ot).MinWidth = 0;
                        GridEdit.Grid_View.Columns.ColumnByFieldName(ot).Width = colw;
                    }
                }
                else
                {
                    GridEdit.Grid_View.Columns.ColumnByFieldName(ot).MinWidth = 0;
                    GridEdit.Grid_View.Columns.ColumnByFieldName(ot).Width = colw;
                }
            }
        }
        /// <summary>
        /// Prepares the grid's columns for a view without loading data. The columns are rebuilt
        /// only if the grid shows another view, but the widths are always reapplied. It always
        /// returns null, and callers set GridEdit.Tag themselves.
        /// </summary>
        protected virtual System.Data.DataSet OpenDataStruct(string Tager)
        {
            string tybename = Tager;
            if (!TagerView.ContainsKey(tybename))
            {
                return null;
            }
            bool refreshColUI = false;
            if (GridEdit.Tag is string)
            {
                string currdicname = GridEdit.Tag.ToString();
                if (currdicname == tybename)
                {
                    refreshColUI = true;
                }
            }
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = TagerView[tybename];
            if (colDic == null)
            {
                return null;
            }
            Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
            colDic.Values.CopyTo(ViewStructs, 0);
            if (!refreshColUI)
            {
                GridEdit.DeSerialize(ViewStructs);
            }
            SetColLength(ViewStructs);

            return null;
        }
        /// <summary>
        /// Enables toolbar and menu actions for the node type. The root allows adding projects, and
        /// a project allows adding contracts and deleting. A contract allows structures,
        /// categories, delete, and paste once something was copied. A list node allows sub-items,
        /// copy, delete and paste, narrowed by its row's UNITNAME. Any other type disables the edit
        /// actions.
        /// </summary>
        protected virtual void SetActionEnable(TreeNode SelectionNode)
        {
            if (SelectionNode == null)
            {
                SetToolItemEnable("@ADDPRJ", false, false);
                SetToolItemEnable("@ADDCT", false, false);
                SetToolItemEnable("@ADDSMITEM", false, false);
                SetToolItemEnable("@ADDSBITEM", false, false);
                SetToolItemEnable("@DEL", false, false);
                SetToolItemEnable("@COPYLIST", false, false);
                SetToolItemEnable("@PASTELIST", false, false);
                SetToolItemEnable("@ADDSTRUCT", false, false);
                SetToolItemEnable("@ADDLISTCLASS", false, false);

                SetToolItemEnable("@LSTUP", false, false);
                SetToolItemEnable("@LSTDOWN", false, false);
            }
            else if (SelectionNode.Tag is Cyroto.Client.Selection)
            {
                Cyroto.Client.Selection si = SelectionNode.Tag as Cyroto.Client.Selection;
                if (si.TypeFlag == "@PRJ")
                {
                    SetToolItemEnable("@ADDPRJ", false, false);
                    SetToolItemEnable("@ADDCT", true, true);
                    SetToolItemEnable("@ADDSMITEM", false, false);
                    SetToolItemEnable("@ADDSBITEM", false, false);
                    SetToolItemEnable("@DEL", true, true);
                    SetToolItemEnable("@COPYLIST", false, false);
                    SetToolItemEnable("@PASTELIST", false, false);
                    SetToolItemEnable("@ADDSTRUCT", false, false);
                    SetToolItemEnable("@ADDLISTCLASS", false, false);

                    SetToolItemEnable("@LSTUP", true, true);
                    SetToolItemEnable("@LSTDOWN", true, true);
                }
                else if (si.TypeFlag == "@TOPNODE")
                {
                    SetToolItemEnable("@ADDPRJ", true, true);
                    SetToolItemEnable("@ADDCT", false, false);
                    SetToolItemEnable("@ADDSMITEM", false, false);
                    SetToolItemEnable("@ADDSBITEM", false, false);
                    SetToolItemEnable("@DEL", false, false);
                    SetToolItemEnable("@COPYLIST", false, false);
                    SetToolItemEnable("@PASTELIST", false, false);
                    SetToolItemEnable("@ADDSTRUCT", false, false);
                    SetToolItemEnable("@ADDLISTCLASS", false, false);

                    SetToolItemEnable("@LSTUP", true, true);
                    SetToolItemEnable("@LSTDOWN", true, true);
                }
                else if (si.TypeFlag == "@PCT")
                {
                    SetToolItemEnable("@ADDPRJ", false, false);
                    SetToolItemEnable("@ADDCT", false, false);
                    SetToolItemEnable("@ADDSMITEM", false, false);
                    SetToolItemEnable("@ADDSBITEM", false, false);
                    SetToolItemEnable("@DEL", true, true);
                    SetToolItemEnable("@COPYLIST", false, false);
                    // Paste is offered only after a copy, and the source may come from another
                    // contract or project.
                    if (CopiedList != "")
                    {
                        SetToolItemEnable("@PASTELIST", true, true);
                    }
                    else
                    {
                        SetToolItemEnable("@PASTELIST", false, false);
                    }
                    SetToolItemEnable("@ADDSTRUCT", true, true);
                    SetToolItemEnable("@ADDLISTCLASS", true, true);

                    SetToolItemEnable("@LSTUP", true, true);
                    SetToolItemEnable("@LSTDOWN", true, true);
                }
                else if (si.TypeFlag == "@LST")
                {
                    SetToolItemEnable("@ADDPRJ", false, false);
                    SetToolItemEnable("@ADDCT", false, false);
                    SetToolItemEnable("@ADDSMITEM", true, true);
                    SetToolItemEnable("@ADDSBITEM", true, true);
                    SetToolItemEnable("@DEL", true, true);
                    SetToolItemEnable("@COPYLIST", true, true);

                    if (CopiedList != "")
                    {
                        SetToolItemEnable("@PASTELIST", true, true);
                    }
                    else
                    {
                        SetToolItemEnable("@PASTELIST", false, false);
                    }

                    SetToolItemEnable("@ADDSTRUCT", false, false);
                    SetToolItemEnable("@ADDLISTCLASS", true, true);

                    #region 子类指标，如果没有易的话，可以新增
                    // A list node with a non-empty UNITNAME is an end item, so no categories or
                    // end items may be added under it. A list node without a unit may also receive
                    // structures. If the row is missing, the settings made above stay.
                    string sql = "select unitName FROM BIZ_PRG_PARTLIST where id = '" + SqlText(si.ID) + "'";
                    System.Data.DataSet ds = Cyroto.Client.DACClient.GetDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string unitName = ds.Tables[0].Rows[0]["unitName"].ToString();
                        if (unitName != "")
                        {
                            SetToolItemEnable("@ADDLISTCLASS", false, false);
                            SetToolItemEnable("@ADDSBITEM", false, false);
                        }
                        else
                        {
                            SetToolItemEnable("@ADDSTRUCT", true, true);
                        }
                    }
                    #endregion
                    SetToolItemEnable("@LSTUP", true, true);
                    SetToolItemEnable("@LSTDOWN", true, true);
                }
                else
                {
                    SetToolItemEnable("@ADDPRJ", false, false);
                    SetToolItemEnable("@ADDCT", false, false);
                    SetToolItemEnable("@ADDSMITEM", false, false);
                    SetToolItemEnable("@ADDSBITEM", false, false);
                    SetToolItemEnable("@DEL", false, false);
                    SetToolItemEnable("@COPYLIST", false, false);
                    SetToolItemEnable("@PASTELIST", false, false);
                    SetToolItemEnable("@ADDSTRUCT", false, false);
                    SetToolItemEnable("@ADDLISTCLASS", false, false);
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region ICreateList 成员

        /// <summary>
        /// Part of the ICreateList contract; it does nothing here.
        /// </summary>
        public void BindData(string ViewTager, System.Data.DataSet Value)
        {
        }

        /// <summary>
        /// Deletes the focused grid row according to the view in GridEdit.Tag. Project rows go to
        /// DelPrj with their CODE, and contract rows to DelPct with the project code from the tree.
        /// Rows of any of the three list views go to DelLst with the project and contract codes
        /// from the tree. Nothing happens when no view is set or no row is focused.
        /// </summary>
        public void Delete()
        {
            if (GridEdit.Tag == null)
            {
                return;
            }
            string curdict = GridEdit.Tag.ToString();
            if (GridEdit.Grid_View.FocusedRowHandle < 0)
            {
                return;
            }
            System.Data.DataRow row = GridEdit.Grid_View.GetDataRow(GridEdit.Grid_View.FocusedRowHandle);
            string rowid = row["ID"].ToString();
            if (curdict == "@PRJ")
            {
                string prjcd = row["CODE"].ToString();
                DelPrj(rowid, prjcd);
            }
            if (curdict == "@PCT")
            {
                string pctcd = row["CODE"].ToString();
                string prjcd = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                DelPct(rowid, prjcd, pctcd);
            }
            if (curdict == "@LST" || curdict == "@LSTSTRUCT" || curdict == "@LSTCLASS")
            {
                string lstcd = row["CODE"].ToString();
                string prjcd = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                string pctcd = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                DelLst(rowid, prjcd, pctcd, lstcd);
            }
        }

        /// <summary>
        /// Returns null; grid data is loaded through GetSelfData and GetSubData instead.
        /// </summary>
        public System.Data.DataSet GetData(string ViewTager, string Where)
        {
            return null;
        }

        /// <summary>
        /// Loads the node's own rows, matching its code exactly.
        /// </summary>
        public System.Data.DataSet GetSelfData(System.Windows.Forms.TreeNode Node)
        {
            return OpenData(Node, false);
        }

        /// <summary>
        /// Loads the node and all rows whose code begins with the node's code.
        /// </summary>
        public System.Data.DataSet GetSubData(System.Windows.Forms.TreeNode Node)
        {
            return OpenData(Node, true);
        }

        public System.Data.DataRow New()
        {
            return null;
        }

        public void Save()
        {
        }


        /// <summary>
        /// 添加工程
        /// </summary>
        protected virtual void AddPrj()
        {
            //添加类型
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            // Adds projects while the root is selected; on any other node the loop breaks at once.
            // Each round switches the grid to the @PRJ columns, creates a row with the next
            // top-level project code and opens the full dialog with the project layout and
            // required name. Cancel removes the pending row and stops; answering Yes to the
            // follow-up question starts another round.
            while (true)
            {
                if (se.TypeFlag == "@TOPNODE")
                {
                    OpenDataStruct("@PRJ");
                    GridEdit.Tag = "@PRJ";
                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDR_PRJITEM", "CODE", "", ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@PRJ"))
                    {
                        NotNulls = NotNullColumns["@PRJ"];
                    }
                    // No captions, two-box columns, defaults or handlers are passed, so the dialog
                    // uses CardItem_ValueChanged and dia_OKing.
                    bool rtnok = OpenRowDialog(newrow, properties, GetPrjItemCols(), null, NotNulls, null, null, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个工程？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    // The whole tree is rebuilt so the new projects appear under the root. The
                    // last project added is then selected with RefreshGrid true, which loads its
                    // grid; projects from earlier rounds are saved but not selected.
                    LoadTree();
                    string newid = newrow["ID"].ToString();
                    if (TreeVew_ListTree.Nodes[0].Nodes.ContainsKey(newid))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.Nodes[0].Nodes[newid];
                    }
                    #endregion
                }
                break;
            }
        }
        /// <summary>
        /// 添加合同
        /// </summary>
        protected virtual void AddPCT()
        {
            //添加类型
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            // Adds contracts while a project is selected, in the same loop as AddPrj. Each round
            // uses the @PCT columns, the next contract code, OFPRJ from the selected project and
            // the required contract fields.
            while (true)
            {
                if (se.TypeFlag == "@PRJ")
                {
                    OpenDataStruct("@PCT");
                    GridEdit.Tag = "@PCT";
                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_MSP_SUBSCT", "CODE", "", ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    properties.Add("OFPRJ", ofPrj);
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@PCT"))
                    {
                        NotNulls = NotNullColumns["@PCT"];
                    }
                    bool rtnok = OpenRowDialog(newrow, properties, GetPrjCTCols(), null, NotNulls, null, null, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个合同？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    // Instead of rebuilding the tree, the project node is reselected with
                    // RefreshGrid false, and the new contract node, named by its ID, is selected
                    // if present.
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    string newid = newrow["ID"].ToString();
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(newid))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[newid];
                    }
                    #endregion
                }
                break;
            }
        }
        /// <summary>
        /// 添加构造物
        /// </summary>
        protected void AddStruct()
        {
            //添加类型
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            // Adds structures under a contract or a list node. Under a contract the row gets the
            // next top-level code; under a list node, the next code under the node's Value. After
            // the row is saved, an UPDATE clears NOCODE and UNITNAME so that OpenData and
            // SetActionEnable classify it as a structure.
            while (true)
            {
                if (se.TypeFlag == "@PCT")
                {
                    OpenBuildingStruct("@LSTSTRUCT");
                    GridEdit.Tag = "@LSTSTRUCT";
                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", "", ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                    properties.Add("OFPRJ", ofPrj);
                    properties.Add("OFCONT", ofCk);
                    System.Collections.Generic.Dictionary<string, string> ColDesc = null;
                    if (ColumnDescriptions.ContainsKey("@LSTSTRUCT"))
                    {
                        ColDesc = ColumnDescriptions["@LSTSTRUCT"];
                    }
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@LSTSTRUCT"))
                    {
                        NotNulls = NotNullColumns["@LSTSTRUCT"];
                    }
                    bool rtnok = OpenRowDialog(newrow, properties, GetStructCols(), ColDesc, NotNulls, null, null, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    #region 更新UnitName
                    string id = newrow["ID"].ToString();
                    // The clearing runs as a direct UPDATE on the saved row, by its ID, after the
                    // grid save.
                    string sql = "update BIZ_PRG_PARTLIST set NOCODE = '',UNITNAME='' where ID = '" + SqlText(id) + "'";
                    Cyroto.Client.DACClient.ExcuteCommand(sql);
                    #endregion

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个构造物？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    // The new structure's node is looked up by the saved row's ID among the
                    // children of the reselected node.
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(id))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[id];
                    }
                    #endregion
                }
                else if (se.TypeFlag == "@LST")
                {
                    // Under a list node the same steps run, except that the code is requested
                    // beneath the node's Value instead of at the top level.
                    OpenBuildingStruct("@LSTSTRUCT");
                    GridEdit.Tag = "@LSTSTRUCT";
                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", se.Value, ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                    properties.Add("OFPRJ", ofPrj);
                    properties.Add("OFCONT", ofCk);
                    System.Collections.Generic.Dictionary<string, string> ColDesc = null;
                    if (ColumnDescriptions.ContainsKey("@LSTSTRUCT"))
                    {
                        ColDesc = ColumnDescriptions["@LSTSTRUCT"];
                    }
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@LSTSTRUCT"))
                    {
                        NotNulls = NotNullColumns["@LSTSTRUCT"];
                    }
                    bool rtnok = OpenRowDialog(newrow, properties, GetStructCols(), ColDesc, NotNulls, null, null, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    #region 更新UnitName
                    string id = newrow["ID"].ToString();
                    string sql = "update BIZ_PRG_PARTLIST set NOCODE = '',UNITNAME='' where ID = '" + SqlText(id) + "'";
                    Cyroto.Client.DACClient.ExcuteCommand(sql);
                    #endregion

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个构造物？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(id))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[id];
                    }
                    #endregion
                }
                break;
            }
        }
        /// <summary>
        /// Switches the grid to the structure layout when it shows a different view, and captions
        /// the DESCRIPTION column for structures. GridEdit.Tag is set here, so a second call for
        /// the same view changes nothing. It always returns null.
        /// </summary>
        protected virtual System.Data.DataSet OpenBuildingStruct(string Tager)
        {
            string tybename = Tager;
            string curr = "";
            if (GridEdit.Tag is string)
            {
                curr = GridEdit.Tag.ToString();
            }
            if (curr != tybename)
            {
                System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = GetStructCols();
                if (colDic == null)
                {
                    return null;
                }
                Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
                colDic.Values.CopyTo(ViewStructs, 0);
                GridEdit.DeSerialize(ViewStructs);

                SetColLength(ViewStructs);

                GridEdit.Grid_View.Columns["DESCRIPTION"].Caption = "构造物名称";

                GridEdit.Tag = tybename;
            }
            return null;
        }
        protected void OpenBuildingStructData(string ID, System.Windows.Forms.TreeNode SelectedNode)
        {
            bool refreshColUI = false;
            string tybename = "@LSTSTRUCT";
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = GetStructCols();
            if (colDic == null)
            {
                return;
            }
            Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
            colDic.Values.CopyTo(ViewStructs, 0);

            // Called before the query so that GridEdit.SelectColumns matches the structure layout.
            OpenBuildingStruct(tybename);

            string where = "";
            string relations = "@PRJ:Value:BIZ_PRG_PARTLIST.OFPRJ;@PCT:Value:BIZ_PRG_PARTLIST.OFCONT;@LST:Value:BIZ_PRG_PARTLIST.CODE";
            string[] rels = Cyroto.Common.Split.Spliter.SplitString(relations, ";") as string[];
            string order = "";

            for (int i = 0; i < rels.Length; i++)
            {
                string[] ors = Cyroto.Common.Split.Spliter.SplitString(rels[i], ":") as string[];
                string tagvie = ors[0];
                string tagprop = ors[1];
                string tagtoculm = ors[2];
                System.Windows.Forms.TreeNode node = Cyroto.Client.BizCommon.GetNode(SelectedNode, tagvie);
                object tagobj = node.Tag;
                System.Type typ = tagobj.GetType();
                System.Reflection.PropertyInfo propinfo = typ.GetProperty(tagprop);

                object val = propinfo.GetValue(tagobj, null);

                if (tagvie == tybename)
                {
                    order = tagtoculm;
                }

                if (refreshColUI && tagvie == tybename)
                {
                    where = where + " " + tagtoculm + " LIKE '" + SqlText(val) + "%' AND ";
                }
                else
                {
                    where = where + " " + tagtoculm + " = '" + SqlText(val) + "' AND ";
                }
            }
            where = where.Trim().TrimEnd("AND".ToCharArray());

            string key = ViewStructs[0].TAG;
            string dbname = Cyroto.Common.Split.Spliter.SplitString(key, ".")[0];
            string sql2 = "select " + GridEdit.SelectColumns + " from " + dbname + " ";
            if (!string.IsNullOrEmpty(where))
            {
                sql2 = sql2 + " where " + where;
            }
            if (!string.IsNullOrEmpty(order))
            {
                sql2 = sql2 + " Order by " + order;
            }

            object objrtn = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", sql2);
            System.Data.DataSet rtn = objrtn as System.Data.DataSet;
            GridEdit.SetValues(rtn);
            GridEdit.Tag = tybename;
            SetColLength(ViewStructs);

            GridEdit.Grid_View.Columns["DESCRIPTION"].Caption = "构造物名称";
        }


        /// <summary>
        /// 添加指标类别
        /// </summary>
        protected void AddListClass()
        {
            //添加类型
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            // Adds item categories under a list node or a contract. Under a list node the parent's
            // NOCODE is read; if set, NOCODE is edited in two boxes with the parent's code and a
            // hyphen as a fixed prefix, so parent A1 gives a default of A1-. Under a contract
            // NoCode is empty, so one box is used. After saving, UNITNAME is cleared so the row
            // counts as a category.
            while (true)
            {
                if (se.TypeFlag == "@LST")
                {
                    OpenListClassStruct("@LSTCLASS");
                    GridEdit.Tag = "@LSTCLASS";
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", se.Code, ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                    properties.Add("OFPRJ", ofPrj);
                    properties.Add("OFCONT", ofCk);

                    #region 选中的对象的NoCode、UnitName
                    string sql = "select NOCODE FROM BIZ_PRG_PARTLIST where id = '" + SqlText(se.ID) + "'";
                    System.Data.DataSet ds = Cyroto.Client.DACClient.GetDataSet(sql);
                    // If the selected row is gone from the table, the loop ends before any grid
                    // row is created.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        break;
                    }
                    string NoCode = ds.Tables[0].Rows[0]["NOCODE"].ToString();
                    #endregion

                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, string> ColDesc = null;
                    if (ColumnDescriptions.ContainsKey("@LSTCLASS"))
                    {
                        ColDesc = ColumnDescriptions["@LSTCLASS"];
                    }
                    System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDics = GetPrjListClassCols();
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@LSTCLASS"))
                    {
                        NotNulls = NotNullColumns["@LSTCLASS"];
                    }
                    System.Collections.Generic.List<string> TwoTextBox = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.Dictionary<string, object> ColumnDefaultValues = new System.Collections.Generic.Dictionary<string, object>();
                    if (NoCode != "")
                    {
                        TwoTextBox.Add("BIZ_PRG_PARTLIST.NOCODE");
                        // The default of NoCode plus a hyphen shows in the first box;
                        // CardItem_ValueChanged keeps that hyphen because the editor has two
                        // boxes.
                        ColumnDefaultValues.Add("BIZ_PRG_PARTLIST.NOCODE", NoCode + "-");
                    }
                    bool rtnok = OpenRowDialog(newrow, properties, colDics, ColDesc, NotNulls, TwoTextBox, ColumnDefaultValues, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    #region 更新UnitName
                    string id = newrow["ID"].ToString();
                    // A direct UPDATE empties UNITNAME on the saved row, which is what separates
                    // categories from end items.
                    string sql2 = "update BIZ_PRG_PARTLIST set UNITNAME='' where ID = '" + SqlText(id) + "'";
                    Cyroto.Client.DACClient.ExcuteCommand(sql2);
                    #endregion

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个指标类别？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(id))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[id];
                    }
                    #endregion
                }
                else if (se.TypeFlag == "@PCT")
                {
                    // Under a contract the category gets the next top-level code, and the parent
                    // NOCODE lookup is skipped.
                    OpenListClassStruct("@LSTCLASS");
                    GridEdit.Tag = "@LSTCLASS";
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", "", ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                    properties.Add("OFPRJ", ofPrj);
                    properties.Add("OFCONT", ofCk);

                    string NoCode = "";
                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, string> ColDesc = null;
                    if (ColumnDescriptions.ContainsKey("@LSTCLASS"))
                    {
                        ColDesc = ColumnDescriptions["@LSTCLASS"];
                    }
                    System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDics = GetPrjListClassCols();
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@LSTCLASS"))
                    {
                        NotNulls = NotNullColumns["@LSTCLASS"];
                    }
                    System.Collections.Generic.List<string> TwoTextBox = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.Dictionary<string, object> ColumnDefaultValues = new System.Collections.Generic.Dictionary<string, object>();
                    if (NoCode != "")
                    {
                        TwoTextBox.Add("BIZ_PRG_PARTLIST.NOCODE");
                        ColumnDefaultValues.Add("BIZ_PRG_PARTLIST.NOCODE", NoCode + "-");
                    }
                    bool rtnok = OpenRowDialog(newrow, properties, colDics, ColDesc, NotNulls, TwoTextBox, ColumnDefaultValues, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    #region 更新UnitName
                    string id = newrow["ID"].ToString();
                    string sql2 = "update BIZ_PRG_PARTLIST set UNITNAME='' where ID = '" + SqlText(id) + "'";
                    Cyroto.Client.DACClient.ExcuteCommand(sql2);
                    #endregion

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个指标类别？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(id))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[id];
                    }
                    #endregion
                }
                break;
            }
        }
        /// <summary>
        /// Switches the grid to the category layout when needed and sets the captions for
        /// DESCRIPTION and NOCODE; otherwise it follows the same rules as OpenBuildingStruct.
        /// </summary>
        protected virtual System.Data.DataSet OpenListClassStruct(string Tager)
        {
            string tybename = Tager;
            string curr = "";
            if (GridEdit.Tag is string)
            {
                curr = GridEdit.Tag.ToString();
            }
            if (curr != tybename)
            {
                System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = GetPrjListClassCols();
                if (colDic == null)
                {
                    return null;
                }
                Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
                colDic.Values.CopyTo(ViewStructs, 0);
                GridEdit.DeSerialize(ViewStructs);

                SetColLength(ViewStructs);

                GridEdit.Grid_View.Columns["DESCRIPTION"].Caption = "类型名称";
                GridEdit.Grid_View.Columns["NOCODE"].Caption = "类型编号";
                GridEdit.Tag = tybename;
            }
            return null;
        }
        /// <summary>
        /// Loads category rows for a list node with the fixed list relation, an exact code match
        /// and no ORDER BY. The category captions are restored after the widths are applied.
        /// </summary>
        protected void OpenListClassData(string ID, System.Windows.Forms.TreeNode SelectedNode)
        {
            bool refreshColUI = false;
            string tybename = "@LSTCLASS";
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = GetPrjListClassCols();
            if (colDic == null)
            {
                return;
            }
            Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
            colDic.Values.CopyTo(ViewStructs, 0);

            OpenListClassStruct(tybename);

            string where = "";
            string relations = "@PRJ:Value:BIZ_PRG_PARTLIST.OFPRJ;@PCT:Value:BIZ_PRG_PARTLIST.OFCONT;@LST:Value:BIZ_PRG_PARTLIST.CODE";
            string[] rels = Cyroto.Common.Split.Spliter.SplitString(relations, ";") as string[];
            string order = "";

            for (int i = 0; i < rels.Length; i++)
            {
                string[] ors = Cyroto.Common.Split.Spliter.SplitString(rels[i], ":") as string[];
                string tagvie = ors[0];
                string tagprop = ors[1];
                string tagtoculm = ors[2];
                System.Windows.Forms.TreeNode node = Cyroto.Client.BizCommon.GetNode(SelectedNode, tagvie);
                object tagobj = node.Tag;
                System.Type typ = tagobj.GetType();
                System.Reflection.PropertyInfo propinfo = typ.GetProperty(tagprop);

                object val = propinfo.GetValue(tagobj, null);

                if (tagvie == tybename)
                {
                    order = tagtoculm;
                }

                if (refreshColUI && tagvie == tybename)
                {
                    where = where + " " + tagtoculm + " LIKE '" + SqlText(val) + "%' AND ";
                }
                else
                {
                    where = where + " " + tagtoculm + " = '" + SqlText(val) + "' AND ";
                }
            }
            where = where.Trim().TrimEnd("AND".ToCharArray());

            string key = ViewStructs[0].TAG;
            string dbname = Cyroto.Common.Split.Spliter.SplitString(key, ".")[0];
            string sql2 = "select " + GridEdit.SelectColumns + " from " + dbname + " ";
            if (!string.IsNullOrEmpty(where))
            {
                sql2 = sql2 + " where " + where;
            }
            if (!string.IsNullOrEmpty(order))
            {
                sql2 = sql2 + " Order by " + order;
            }

            object objrtn = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", sql2);
            System.Data.DataSet rtn = objrtn as System.Data.DataSet;
            GridEdit.SetValues(rtn);
            GridEdit.Tag = tybename;
            SetColLength(ViewStructs);

            GridEdit.Grid_View.Columns["DESCRIPTION"].Caption = "类型名称";
            GridEdit.Grid_View.Columns["NOCODE"].Caption = "类型编号";
        }

        /// <summary>
        /// 添加末级指标项
        /// </summary>
        protected void AddEndList()
        {
            //添加类型
            Cyroto.Client.Selection se = TreeVew_ListTree.SelectedNode.Tag as Cyroto.Client.Selection;
            // Adds end items under a list node. Code, project and contract come from the selected
            // node, and the parent's NOCODE, when set, becomes a fixed two-box prefix as in
            // AddListClass. After saving, the row is read again, and any of VERIFYNUM, APPROVENUM
            // and SANCTIONNUM still at 0 is filled from STRENGTHNUM.
            while (true)
            {
                if (se.TypeFlag == "@LST")
                {
                    OpenEndListStruct("@LST");
                    GridEdit.Tag = "@LST";
                    System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();
                    bool b = false;
                    string tmpsupno = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_PRG_PARTLIST", "CODE", se.Code, ref b);//在父级下获取子类的Code
                    properties.Add("CODE", tmpsupno);
                    string ofPrj = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PRJ");
                    string ofCk = Cyroto.Client.BizCommon.GetNodeCode(TreeVew_ListTree.SelectedNode, "@PCT");
                    properties.Add("OFPRJ", ofPrj);
                    properties.Add("OFCONT", ofCk);

                    #region 选中的对象的NoCode
                    string sql = "select NOCODE FROM BIZ_PRG_PARTLIST where id = '" + SqlText(se.ID) + "'";
                    System.Data.DataSet ds = Cyroto.Client.DACClient.GetDataSet(sql);
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        break;
                    }
                    string NoCode = ds.Tables[0].Rows[0]["NOCODE"].ToString();
                    #endregion

                    System.Data.DataRow newrow = GridEdit.New();
                    System.Collections.Generic.Dictionary<string, string> ColDesc = null;
                    if (ColumnDescriptions.ContainsKey("@LST"))
                    {
                        ColDesc = ColumnDescriptions["@LST"];
                    }
                    System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDics = GetPrjListCols();
                    System.Collections.Generic.List<string> NotNulls = null;
                    if (NotNullColumns.ContainsKey("@LST"))
                    {
                        NotNulls = NotNullColumns["@LST"];
                    }
                    System.Collections.Generic.List<string> TwoTextBox = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.Dictionary<string, object> ColumnDefaultValues = new System.Collections.Generic.Dictionary<string, object>();
                    if (NoCode != "")
                    {
                        TwoTextBox.Add("BIZ_PRG_PARTLIST.NOCODE");
                        ColumnDefaultValues.Add("BIZ_PRG_PARTLIST.NOCODE", NoCode + "-");
                    }
                    bool rtnok = OpenRowDialog(newrow, properties, colDics, ColDesc, NotNulls, TwoTextBox, ColumnDefaultValues, null, null);
                    if (rtnok == false)
                    {
                        GridEdit.DeleteSilence();
                        break;
                    }

                    #region 提交后置条件：
                    string id = newrow["ID"].ToString();
                    
                    #region 新算法：
                    //清单量大于零时，审核、审批、核准数量为零的取清单量
                    string sql2 = "select ID,STRENGTHNUM,VERIFYNUM,APPROVENUM,SANCTIONNUM FROM BIZ_PRG_PARTLIST where id = '" + SqlText(id) + "'";
                    // The saved row is read again by ID, and values that do not parse count as 0.
                    // With STRENGTHNUM 120, VERIFYNUM 0, APPROVENUM 80 and SANCTIONNUM 0,
                    // VERIFYNUM and SANCTIONNUM become 120 and APPROVENUM stays 80. Nothing is
                    // written unless STRENGTHNUM is above 0.
                    System.Data.DataSet ds2 = Cyroto.Client.DACClient.GetDataSet(sql2);
                    if (ds2.Tables[0].Rows.Count > 0)
                    {
                        System.Data.DataRow newrow2 = ds2.Tables[0].Rows[0];
                        decimal str = 0;
                        decimal verf = 0;
                        decimal app = 0;
                        decimal sanc = 0;
                        try
                        {
                            str = decimal.Parse(newrow2["STRENGTHNUM"].ToString());
                        }
                        catch { }
                        try
                        {
                            verf = decimal.Parse(newrow2["VERIFYNUM"].ToString());
                        }
                        catch { }
                        try
                        {
                            app = decimal.Parse(newrow2["APPROVENUM"].ToString());
                        }
                        catch { }
                        try
                        {
                            sanc = decimal.Parse(newrow2["SANCTIONNUM"].ToString());
                        }
                        catch { }
                        if (str > 0)
                        {
                            if (verf == 0)
                            {
                                newrow2["VERIFYNUM"] = str;
                            }
                            if (app == 0)
                            {
                                newrow2["APPROVENUM"] = str;
                            }
                            if (sanc == 0)
                            {
                                newrow2["SANCTIONNUM"] = str;
                            }
                            // The re-read dataset is written back through DACClient.Update,
                            // separately from the grid's save.
                            Cyroto.Client.DACClient.Update(ds2);
                        }
                    }
                    #endregion
                    #endregion

                    DialogResult dr = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage("是否继续添加下一个指标项？");
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        continue;
                    }

                    #region 刷新数据
                    RefreshGrid = false;
                    TreeNode node = TreeVew_ListTree.SelectedNode;
                    TreeVew_ListTree.SelectedNode = null;
                    TreeVew_ListTree.SelectedNode = node;
                    if (TreeVew_ListTree.SelectedNode.Nodes.ContainsKey(id))
                    {
                        RefreshGrid = true;
                        TreeVew_ListTree.SelectedNode = TreeVew_ListTree.SelectedNode.Nodes[id];
                    }
                    #endregion
                }
                break;
            }
        }
        /// <summary>
        /// Switches the grid to the end-item layout when needed and captions the four quantity
        /// columns. Tag is set before the captions change.
        /// </summary>
        protected virtual System.Data.DataSet OpenEndListStruct(string Tager)
        {
            string tybename = Tager;
            string curr = "";
            if (GridEdit.Tag is string)
            {
                curr = GridEdit.Tag.ToString();
            }
            if (curr != tybename)
            {
                System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = GetPrjListCols();
                if (colDic == null)
                {
                    return null;
                }
                Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
                colDic.Values.CopyTo(ViewStructs, 0);
                GridEdit.DeSerialize(ViewStructs);

                SetColLength(ViewStructs);
                GridEdit.Tag = tybename;

                GridEdit.Grid_View.Columns["STRENGTHNUM"].Caption = "编制总量";
                GridEdit.Grid_View.Columns["VERIFYNUM"].Caption = "审核总量";
                GridEdit.Grid_View.Columns["APPROVENUM"].Caption = "审批总量";
                GridEdit.Grid_View.Columns["SANCTIONNUM"].Caption = "核准总量";
            }
            return null;
        }
        protected void OpenEndListData(string ID, System.Windows.Forms.TreeNode SelectedNode)
        {
            bool refreshColUI = false;
            string tybename = "@LST";
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = GetPrjListCols();
            if (colDic == null)
            {
                return;
            }
            Cyroto.Client.BizUIS.Controls.ColumViewStruct[] ViewStructs = new Cyroto.Client.BizUIS.Controls.ColumViewStruct[colDic.Count];
            colDic.Values.CopyTo(ViewStructs, 0);

            OpenEndListStruct(tybename);

            string where = "";
            string relations = "@PRJ:Value:BIZ_PRG_PARTLIST.OFPRJ;@PCT:Value:BIZ_PRG_PARTLIST.OFCONT;@LST:Value:BIZ_PRG_PARTLIST.CODE";
            string[] rels = Cyroto.Common.Split.Spliter.SplitString(relations, ";") as string[];
            string order = "";

            for (int i = 0; i < rels.Length; i++)
            {
                string[] ors = Cyroto.Common.Split.Spliter.SplitString(rels[i], ":") as string[];
                string tagvie = ors[0];
                string tagprop = ors[1];
                string tagtoculm = ors[2];
                System.Windows.Forms.TreeNode node = Cyroto.Client.BizCommon.GetNode(SelectedNode, tagvie);
                object tagobj = node.Tag;
                System.Type typ = tagobj.GetType();
                System.Reflection.PropertyInfo propinfo = typ.GetProperty(tagprop);

                object val = propinfo.GetValue(tagobj, null);

                if (tagvie == tybename)
                {
                    order = tagtoculm;
                }

                if (refreshColUI && tagvie == tybename)
                {
                    where = where + " " + tagtoculm + " LIKE '" + SqlText(val) + "%' AND ";
                }
                else
                {
                    where = where + " " + tagtoculm + " = '" + SqlText(val) + "' AND ";
                }
            }
            where = where.Trim().TrimEnd("AND".ToCharArray());

            string key = ViewStructs[0].TAG;
            string dbname = Cyroto.Common.Split.Spliter.SplitString(key, ".")[0];
            string sql2 = "select " + GridEdit.SelectColumns + " from " + dbname + " ";
            if (!string.IsNullOrEmpty(where))
            {
                sql2 = sql2 + " where " + where;
            }
            if (!string.IsNullOrEmpty(order))
            {
                sql2 = sql2 + " Order by " + order;
            }

            object objrtn = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", sql2);
            System.Data.DataSet rtn = objrtn as System.Data.DataSet;
            GridEdit.SetValues(rtn);
            GridEdit.Tag = tybename;
            SetColLength(ViewStructs);
            GridEdit.Grid_View.Columns["STRENGTHNUM"].Caption = "编制总量";
            GridEdit.Grid_View.Columns["VERIFYNUM"].Caption = "审核总量";
            GridEdit.Grid_View.Columns["APPROVENUM"].Caption = "审批总量";
            GridEdit.Grid_View.Columns["SANCTIONNUM"].Caption = "核准总量";
        }

        #endregion

        #region ICreateList 成员

        /// <summary>
        /// Maps each view tag to its column layout and is filled by Init. OpenData, OpenDataStruct,
        /// the short OpenRowDialog and OpenDialog read it by GridEdit.Tag.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>> _TagerView = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>>();
        /// <summary>
        /// 各目录的字段、排序定义
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct>> TagerView
        {
            get
            {
                return _TagerView;
            }
            set
            {
                _TagerView = value;
            }
        }
        /// <summary>
        /// Tree name passed to LoadTrees; Init sets the same value.
        /// </summary>
        private string _TreeName = "JDGL";
        /// <summary>
        /// 树菜单名称
        /// </summary>
        public string TreeName
        {
            get
            {
                return _TreeName;
            }
            set
            {
                _TreeName = value;
            }
        }
        /// <summary>
        /// Maps each view tag to its relation rules in ancestorTag:Property:Column form; OpenData
        /// reads them.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _TagerRelation = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// 各目录的数据条件引用
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> TagerRelation
        {
            get
            {
                return _TagerRelation;
            }
            set
            {
                _TagerRelation = value;
            }
        }
        /// <summary>
        /// Maps each view tag to the dialog's required columns; a view with no entry has no
        /// required fields.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> _NotNullColumns = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NotNullColumns
        {
            get
            {
                return _NotNullColumns;
            }
            set
            {
                _NotNullColumns = value;
            }
        }
        /// <summary>
        /// Maps each view tag to caption overrides for the dialog, keyed by column tag.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> _ColumnDescriptions = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> ColumnDescriptions
        {
            get
            {
                return _ColumnDescriptions;
            }
            set
            {
                _ColumnDescriptions = value;
            }
        }

        #endregion

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.Panel();
            this.TreeVew_ListTree = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.Panel_Main.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.groupBox2);
            this.Panel_Main.Controls.Add(this.splitter1);
            this.Panel_Main.Controls.Add(this.groupBox1);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TreeVew_ListTree);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox1.Location = new System.Drawing.Point(388, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 348);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "清单结构";
            // 
            // TreeVew_ListTree
            // 
            this.TreeVew_ListTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeVew_ListTree.Location = new System.Drawing.Point(3, 17);
            this.TreeVew_ListTree.Name = "TreeVew_ListTree";
            this.TreeVew_ListTree.Size = new System.Drawing.Size(194, 328);
            this.TreeVew_ListTree.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(385, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 348);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(385, 348);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "清单编辑";
            // 
            // tip
            // 
            this.tip.AutomaticDelay = 50;
            this.tip.AutoPopDelay = 2000;
            this.tip.InitialDelay = 50;
            this.tip.IsBalloon = true;
            this.tip.ReshowDelay = 10;
            this.tip.StripAmpersands = true;
            this.tip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.tip.ToolTipTitle = "警告";
            // 
            // ItemList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "ItemList";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #region 打开设计器
        /// <summary>
        /// Opens the full dialog for the focused grid row with the layout, required fields and
        /// captions of the current view, and handles edits with ModifyCardItem_ValueChanged. No
        /// outside values are passed, so CODE, OFPRJ and OFCONT keep their stored values. The
        /// dialog's result is not used.
        /// </summary>
        void OpenDialog()
        {
            System.Data.DataRow row = GridEdit.Grid_View.GetDataRow(GridEdit.Grid_View.FocusedRowHandle);
            if (!(GridEdit.Tag is string))
            {
                return;
            }
            string currdicname = GridEdit.Tag.ToString();
            System.Collections.Generic.Dictionary<string, Cyroto.Client.BizUIS.Controls.ColumViewStruct> colDic = null;
            if (TagerView.ContainsKey(currdicname))
            {
                colDic = TagerView[currdicname];
            }

            System.Collections.Generic.List<string> NotNulls = null;
            if (NotNullColumns.ContainsKey(currdicname))
            {
                NotNulls = NotNullColumns[currdicname];
            }
            System.Collections.Generic.Dictionary<string, string> ColDesc = null;
            if (ColumnDescriptions.ContainsKey(currdicname))
            {
                ColDesc = ColumnDescriptions[currdicname];
            }
            Cyroto.Interfaces.Interfaces.ValueChangedHandler hanlder = new Cyroto.Interfaces.Interfaces.ValueChangedHandler(ModifyCardItem_ValueChanged);

            bool rtnok = OpenRowDialog(row, null, colDic, ColDesc, NotNulls, null, null, null, hanlder);
        }
        /// <summary>
        /// Value-changed handler for editing existing rows. The numeric columns get the same
        /// decimal check and reset to 0 as when adding. For NOCODE, spaces are removed; in
        /// single-box mode a warning about manual code changes is shown instead of stripping
        /// hyphens.
        /// </summary>
        protected virtual void ModifyCardItem_ValueChanged(object sender, Cyroto.Interfaces.Interfaces.EditorArgs e)
        {
            if (e.Properties.ContainsKey("BINDCOLUMN"))
            {
                string bindcol = e.Properties["BINDCOLUMN"].ToString();
                if (bindcol == "BIZ_PRG_PARTLIST.SANCTIONNUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.APPROVENUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.VERIFYNUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.STRENGTHNUM")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }
                if (bindcol == "BIZ_PRG_PARTLIST.PRICE")
                {
                    string newstrvalue = e.CurrentValue.ToString();
                    try { decimal tmpvalue = decimal.Parse(newstrvalue); }
                    catch
                    {
                        Cyroto.Client.InputItems.CardItem edt = e.Editor as Cyroto.Client.InputItems.CardItem;
                        #region 通知
                        tip.UseAnimation = true;
                        tip.ShowAlways = false;
                        tip.IsBalloon = true;
                        tip.RemoveAll();
                        tip.Show("请输入数字", edt.FirstTextBox, new System.Drawing.Point(20, -64));
                        #endregion
                        edt.SetValue(0);
                    }
                }

                if (bindcol == "BIZ_PRG_PARTLIST.NOCODE")
                {
                    if (e.CurrentValue != null)
                    {
                        string strvalue = e.CurrentValue.ToString();

                        Cyroto.Client.InputItems.CardItem tb = e.Editor as Cyroto.Client.InputItems.CardItem;
                        if (tb == null)
                        {
                            return;
                        }

                        if (strvalue.Contains(" "))
                        {
                            tip.UseAnimation = true;
                            tip.ShowAlways = false;
                            tip.IsBalloon = true;
                            tip.RemoveAll();
                            tip.Show("不允许输入空格！", tb.FirstTextBox, new System.Drawing.Point(20, -64));
                            tb.SetValue(strvalue.Replace(" ", ""));
                        }

                        // The warning uses IsBalloon false, so it shows as a plain tooltip, and it
                        // does not change the value.
                        if (!(tb.bool_TwoTextBox == true && tb.SecondTextBox != null))
                        {
                            tip.UseAnimation = true;
                            tip.ShowAlways = false;
                            tip.IsBalloon = false;
                            tip.RemoveAll();
                            tip.Show("手动修改清单编号可能导致编号混乱，直接后果是指标数据统计错误，请您慎重进行此类操作。", tb.FirstTextBox, new System.Drawing.Point(20, -64));
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
