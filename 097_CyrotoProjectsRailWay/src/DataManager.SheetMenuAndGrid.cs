/*
 * Builds and drives the test-form tree's right-click menu, opens forms from the main list tree,
 * and fills the project data grid. SetSheetTreeContextMenu creates the menu entries and hooks
 * SheetConMenu_Opening. On every right-click, that handler selects the node under the cursor,
 * disables all entries and re-enables the ones that fit the node's Selection.TypeFlag.
 * treeView1_NodeMouseDoubleClick checks access for the clicked node, records it in the shared
 * cache and in Tnode, and opens form nodes directly. OpenAllData runs a query with a fixed column
 * list, normalises ISCORRECT, binds the table and sets editors, widths and handlers, and
 * gridView1_CustomDrawRowIndicator later paints each row marker from that same ISCORRECT value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing;

using Cyroto.Client;
using Cyroto.Client.Resources;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Auths.Runtime;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Common.ContextCache;

using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;

using Cyroto.Services;
using ClassBases = Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 铁道数据维护
    /// </summary>
    public partial class DataManager : ControlStandard
    {
        //设置表单树右键菜单
        public void SetSheetTreeContextMenu(TreeView Tree)
        {
            // Attaches SheetConMenu to the given tree and appends every entry to it. Each call
            // appends another full set of entries and another Opening subscription, so it is meant
            // to run once per menu. Every entry that the Opening handler toggles gets the same key
            // as both Name and Tag, because the by-key lookups there match on Name.
            try
            {
                // A null tree leaves the menu untouched and adds no entries.
                if (Tree == null) return;

                // The Opening handler finds its node through the SheetTree field, not through this
                // argument.
                Tree.ContextMenuStrip = SheetConMenu;
                // "&S" makes S the access key while the menu is open. The separate ShortcutKeys
                // bind Ctrl+Alt+S, and that binding is displayed beside the text because
                // ShowShortcutKeys is set.
                ToolStripMenuItem SheetBiaoDan = new ToolStripMenuItem("表单维护(&S)");
                SheetBiaoDan.Name = "@SheetBiaoDan";
                SheetBiaoDan.Tag = "@SheetBiaoDan";
                SheetBiaoDan.ShowShortcutKeys = true;
                SheetBiaoDan.Image = IcoResource.Cells;
                SheetBiaoDan.ShortcutKeys = Keys.S | Keys.Control | Keys.Alt;
                SheetConMenu.Items.Add(SheetBiaoDan);

                // The 评表维护 entry is added hidden, and every path of the Opening handler leaves it
                // disabled.
                ToolStripMenuItem SheetPingBiao = new ToolStripMenuItem("评表维护");
                SheetPingBiao.Name = "@SheetPingBiao";//编辑评表
                SheetPingBiao.Tag = "@SheetPingBiao";
                SheetPingBiao.Image = IcoResource.ControlPanel;

                SheetConMenu.Items.Add(SheetPingBiao);
                SheetPingBiao.Visible = false;



                // Same pattern as form maintenance: "&L" is the in-menu access key and Ctrl+Alt+L
                // the displayed shortcut.
                ToolStripMenuItem SheetAutoComplete = new ToolStripMenuItem("表单查找(&L)");
                SheetAutoComplete.Name = "@SheetAutoComplete";
                SheetAutoComplete.Tag = "@SheetAutoComplete";
                SheetAutoComplete.ShowShortcutKeys = true;
                SheetAutoComplete.Image = IcoResource.select;
                SheetAutoComplete.ShortcutKeys = Keys.L | Keys.Control | Keys.Alt;
                SheetConMenu.Items.Add(SheetAutoComplete);
                // New-form is enabled only on the form-type nodes @SHEETPUBLICMODE and
                // @SHEETPRIVATPCT.
                ToolStripMenuItem SheetNewMode = new ToolStripMenuItem("新建表单");
                SheetNewMode.Name = "@SheetNewMode";
                SheetNewMode.Tag = "@SheetNewMode";
                SheetNewMode.Image = IcoResource.New;
                SheetConMenu.Items.Add(SheetNewMode);
                // SheetCopyPasteEncap has no Name, so it only holds a submenu. Its copy and paste
                // children live in DropDownItems and cannot be reached through SheetConMenu.Items
                // by key, which is why the Opening handler toggles them through SetToolItemEnable.
                ToolStripMenuItem SheetCopyPasteEncap = new ToolStripMenuItem("复制粘贴");

                ToolStripMenuItem SheetCopyMode = new ToolStripMenuItem("复制表单");
                SheetCopyMode.Name = "@SheetCopyMode";
                SheetCopyMode.Tag = "@SheetCopyMode";
                SheetCopyMode.Image = IcoResource.NewMore;
                SheetCopyPasteEncap.DropDownItems.Add(SheetCopyMode);
                ToolStripMenuItem SheetPasteMode = new ToolStripMenuItem("粘贴表单");
                SheetPasteMode.Name = "@SheetPasteMode";
                SheetPasteMode.Tag = "@SheetPasteMode";
                SheetPasteMode.Image = IcoResource.Paste;
                SheetCopyPasteEncap.DropDownItems.Add(SheetPasteMode);
                

                SheetConMenu.Items.Add(SheetCopyPasteEncap);
                // Separators carry no Name, so the by-key lookups never touch them.
                SheetConMenu.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem SheetReNameMode = new ToolStripMenuItem("重命名表单");
                SheetReNameMode.Name = "@SheetReNameMode";
                SheetReNameMode.Tag = "@SheetReNameMode";
                SheetReNameMode.Image = IcoResource.Col;
                SheetConMenu.Items.Add(SheetReNameMode);
                SheetConMenu.Items.Add(new ToolStripSeparator());
                ToolStripMenuItem SheetDelMode = new ToolStripMenuItem("删除表单");
                SheetDelMode.Name = "@SheetDelMode";
                SheetDelMode.Tag = "@SheetDelMode";
                SheetDelMode.Image = IcoResource.del;
                SheetConMenu.Items.Add(SheetDelMode);

                // This upload/download holder is also unnamed. Its two children are enabled for
                // every handled node type except @PUBLICMODE and @PRIVATEMODE.
                ToolStripMenuItem SheetUpDownMode = new ToolStripMenuItem("上传下载");
                SheetUpDownMode.Image = IcoResource.UpDown;

                ToolStripMenuItem UpdateSheetMode = new ToolStripMenuItem("表单上传");
                UpdateSheetMode.Name = "@UpdateSheetMode";
                UpdateSheetMode.Tag = "@UpdateSheetMode";
                UpdateSheetMode.Image = IcoResource.UpLoad;
                SheetUpDownMode.DropDownItems.Add(UpdateSheetMode);
                ToolStripMenuItem DownloadSheet = new ToolStripMenuItem("表单下载");
                DownloadSheet.Name = "@DownloadSheet";
                DownloadSheet.Tag = "@DownloadSheet";
                DownloadSheet.Image = IcoResource.DownLoad;
                SheetUpDownMode.DropDownItems.Add(DownloadSheet);
                SheetConMenu.Items.Add(SheetUpDownMode);
                ToolStripMenuItem SheetTransEncap = new ToolStripMenuItem("表单转化");
                SheetTransEncap.Image = IcoResource.RedCell;
                
                // The Name here is "@SheetTranMode", which differs from the variable name; the
                // Opening handler uses this Name as its key.
                ToolStripMenuItem SheetTranmodel = new ToolStripMenuItem("表单转模板");
                SheetTranmodel.Name = "@SheetTranMode";
                SheetTranmodel.Tag = "@SheetTranMode";
                SheetTransEncap.DropDownItems.Add(SheetTranmodel);
                ToolStripMenuItem TranslateSheetMode = new ToolStripMenuItem("转化表单类型");
                TranslateSheetMode.Name = "@TranslateSheetMode";
                TranslateSheetMode.Tag = "@TranslateSheetMode";
                SheetTransEncap.DropDownItems.Add(TranslateSheetMode);
                
                SheetConMenu.Items.Add(SheetTransEncap); 

                // From here on, every opening of the menu recomputes which entries are enabled.
                SheetConMenu.Opening += new System.ComponentModel.CancelEventHandler(SheetConMenu_Opening);
            }
            catch {}         
        }

        /// <summary>
        /// Runs just before the menu appears. The menu is opened by a right-click anywhere on the
        /// tree, so the node is found from the current mouse position and made the selected node.
        /// This lets later menu commands act on the node that was actually clicked.
        /// </summary>
        private    void   SheetConMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point pt = Control.MousePosition; //屏幕上鼠标的位置
            Point localclick = SheetTree.PointToClient(pt); //获取相对self的坐标

            TreeNode pNode = SheetTree.GetNodeAt(localclick);
            SheetTree.SelectedNode = pNode;

            // Clicking empty space, where GetNodeAt returns null, or clicking the first root node
            // cancels the menu entirely.
            if (SheetTree.SelectedNode == null || SheetTree.SelectedNode == SheetTree.Nodes[0])
            {
                e.Cancel = true;
                return;
            }

            // Nodes whose Tag is not a Selection also get no menu.
            Selection pSelection = SheetTree.SelectedNode.Tag as Selection;
            if (pSelection == null)
            {
                e.Cancel = true;
                return;
            }

            TreeNode parentNode = pNode.Parent;
            Selection pParentSelection = (Selection)parentNode.Tag;
            string pType = pSelection.TypeFlag;

            // Every entry starts disabled on each opening, so nothing stays enabled from the
            // previously clicked node. The cases below then switch on only what fits this node
            // type.
            SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled = false;
            SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled = false;
            SheetTree.ContextMenuStrip.Items["@SheetNewMode"].Enabled = false;
            SheetTree.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = false;
            this.SetToolItemEnable("@SheetCopyMode", false);
            this.SetToolItemEnable("@SheetPasteMode", false);
            this.SetToolItemEnable("@UpdateSheetMode", false);
            this.SetToolItemEnable("@DownloadSheet", false);
            SheetTree.ContextMenuStrip.Items["@SheetReNameMode"].Enabled = false;
            SheetTree.ContextMenuStrip.Items["@SheetDelMode"].Enabled = false;
            this.SetToolItemEnable("@TranslateSheetMode", false);
            SheetTree.ContextMenuStrip.Enabled = true;
            this.SetToolItemEnable("@SheetTransform", false); 
            this.SetToolItemEnable("@SheetTranMode", false); 
            // For example, a @PUBLICSHEET node enables form maintenance, copy, rename, delete,
            // find, conversion and upload/download, while a @SHEETPRIVATEMODE node gets only
            // upload and download. A flag with no matching case leaves every entry disabled.
            switch (pType)
            {
                // Disables the strip itself rather than cancelling the opening, and returns before
                // any entry is turned on.
                case "@TOPNODE":
                    SheetTree.ContextMenuStrip.Enabled = false;
                    return;
                case "@PUBLICMODE":   //试验种类 
                    {
                        SheetTree.ContextMenuStrip.Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled = false;
                        SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled = false;
                       
                        // Paste is offered only when CopiedSheetID is non-empty, that is, after a
                        // form has been copied. The same check repeats in the other folder-type
                        // cases.
                        if (CopiedSheetID != "")
                        {
                            this.SetToolItemEnable("@SheetPasteMode", true);
                        }
                        break;
                    }
                case "@SHEETPUBLICMODE":    //表单类型
                    {

                        SheetTree.ContextMenuStrip.Items["@SheetNewMode"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        if (CopiedSheetID != "")
                        {
                            this.SetToolItemEnable("@SheetPasteMode", true);
                        }
                        this.SetToolItemEnable("@UpdateSheetMode", true);
                        this.SetToolItemEnable("@DownloadSheet", true);
                        break;
                    }
                // A form node gets the full set of form actions; @PRIVATESHEET below mirrors it
                // entry for entry.
                case "@PUBLICSHEET":
                    {
                        SheetTree.ContextMenuStrip.Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled = false;
                        this.SetToolItemEnable("@SheetCopyMode", true);
                        SheetTree.ContextMenuStrip.Items["@SheetReNameMode"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetDelMode"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        this.SetToolItemEnable("@TranslateSheetMode", true);
                        this.SetToolItemEnable("@SheetTransform", true);

                        this.SetToolItemEnable("@UpdateSheetMode", true);
                        this.SetToolItemEnable("@DownloadSheet", true);
                        this.SetToolItemEnable("@SheetTranMode", true);
                        break;
                    }
                case "@SHEETPRIVATEMODE":   //试验项目类型节点
                    {
                        this.SetToolItemEnable("@UpdateSheetMode", true);
                        this.SetToolItemEnable("@DownloadSheet", true);
                        break;
                    }
                case "@SHEETPRIVATPRJ":   //委托项目类型节点
                    {
                        this.SetToolItemEnable("@UpdateSheetMode", true);
                        this.SetToolItemEnable("@DownloadSheet", true);
                        break;
                    }
                // @SHEETPRIVATPCT gets the same entries as @SHEETPUBLICMODE: new, find, paste when
                // a copy is pending, upload and download.
                case "@SHEETPRIVATPCT":   //委托项目类型节点
                    {
                        SheetTree.ContextMenuStrip.Items["@SheetNewMode"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        if (CopiedSheetID != "")
                        {
                            this.SetToolItemEnable("@SheetPasteMode", true);
                        }
                        this.SetToolItemEnable("@UpdateSheetMode", true);
                        this.SetToolItemEnable("@DownloadSheet", true);
                        break;
                    }


                // Only re-enables the strip; every entry stays disabled from the reset above.
                case "@PRIVATEMODE":   //试验种类
                    {
                        SheetTree.ContextMenuStrip.Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled = false;
                        SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled = false;
                        break;
                    }
                case "@PRIVATESHEET":
                    {
                        SheetTree.ContextMenuStrip.Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetBiaoDan"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetPingBiao"].Enabled = false;
                        this.SetToolItemEnable("@SheetCopyMode", true);
                        SheetTree.ContextMenuStrip.Items["@SheetReNameMode"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetDelMode"].Enabled = true;
                        SheetTree.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        this.SetToolItemEnable("@UpdateSheetMode", true);
                        this.SetToolItemEnable("@DownloadSheet", true);
                        
                        this.SetToolItemEnable("@TranslateSheetMode", true);
                        this.SetToolItemEnable("@SheetTransform", true);
                        this.SetToolItemEnable("@SheetTranMode", true);
                        break;
                    }
            }
        }
        /// <summary>
        /// Handles double-clicks on MainListTree. The first root node is ignored. Any other node
        /// must pass AuthCommonRuntime.NodeHaveAuth with the "ZLGL" key; on failure SetNoAuth is
        /// called and nothing else happens.
        /// </summary>
        public virtual void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null) return;
            bool pBool;
            if (e.Node != MainListTree.Nodes[0])//非跟节点验证
            {
                pBool = (AuthCommonRuntime.NodeHaveAuth("ZLGL", e.Node));//判断这个节点的权限

                if (!pBool)
                {
                    SetNoAuth(); return;
                }
            }
            else
            {
                return;
            }

            // Stores the node in the shared cache under ZLGLMAINTREENODE. Add is used only when
            // the key is absent and the indexer otherwise, so each double-click replaces the
            // previously stored node.
            if (!Cache.CustomCache.ContainsKey("ZLGLMAINTREENODE"))
            {
                Cache.CustomCache.Add("ZLGLMAINTREENODE", e.Node);
            }
            else
            {
                Cache.CustomCache["ZLGLMAINTREENODE"] = e.Node;
            }
            TreeNode tempNode = e.Node;
            // Tnode keeps the same node for other members of this class.
            Tnode = tempNode;

            // A node without a Selection tag gets a warning asking for a test-kind node.
            Selection pSelection = tempNode.Tag as Selection;
            if (pSelection == null)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("双击的节点不正确，请双击试验种类节点。");
                return;
            }
            else
            {
                // @TEMPLET nodes open straight into FirstPage with the node's ID and an empty
                // second argument, skipping the page-list reset below.
                if (pSelection.TypeFlag == "@TEMPLET")//双击的是表单
                {
                    FirstPage(pSelection.ID, "");//直接编辑
                    return;  
                }
            }

            // Any other valid node empties and disables the Tool_GotoPage list.
            Tool_GotoPage.Items.Clear();
            Tool_GotoPage.Enabled = false;
           
        }

        /// <summary>
        /// Paints the row marker column from each row's ISCORRECT value: "1" gives the normal
        /// control colour, and anything else gives red. For example, a row loaded with a blank
        /// ISCORRECT is set to 0 by OpenAllData, so its marker is red.
        /// </summary>
        private void gridView1_CustomDrawRowIndicator(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Only marker cells of data rows are painted: the row handle must be non-negative and
            // must resolve to a DataRow.
            if (e.Info.IsRowIndicator == false) return;
            if (e.RowHandle < 0) return;
            DataRow pDataRow=this.gridView1.GetDataRow(e.RowHandle);
            if(pDataRow == null) return ;
            // DBNull turns into "" here, so a null value also counts as not "1".
            string pIsCorrect = pDataRow["ISCORRECT"].ToString();
            if (pIsCorrect != "1")//0或者null
            {
                e.Graphics.FillRectangle(System.Drawing.Brushes.Red, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, e.Bounds);
            }
            e.Handled = true;
        }

        public void OpenAllData(string sql)
        {
            string field = " BIZ_CDR_PRJDATA.DATANAME, BIZ_CDR_PRJDATA.TRYTYPE, BIZ_CDR_PRJDATA.DELEGATEDATE, " +
            "BIZ_CDR_PRJDATA.NEWDATE, BIZ_CDR_PRJDATA.REPORTDATE, BIZ_CDR_PRJDATA.ISCORRECT, BIZ_CDR_PRJDATA.PRJMODE, " +
                 "BIZ_CDR_PRJDATA.PRJSORT, BIZ_CDR_PRJDATA.ID,BIZ_CDR_PRJDATA.SCPT ";
            sql = sql.Replace("@FIELD", field);

            // A null result shows a warning and clears the grid. An empty first table shows an
            // info message and also clears it, so old rows never stay visible after a failed or
            // empty search.
            DataSet myds = DACClient.GetDataSet(sql);
            DataSet NewSet = myds;
            if (NewSet == null)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("出错了！");
                this.gridControl1.DataSource = null;
                gridView1.Columns.Clear();
                return;
            }
            if (NewSet.Tables[0].Rows.Count == 0)
            {
                ClassBases.MessageBoxs.ShowInfoMessage("没有符合条件的数据！");
                this.gridControl1.DataSource = null;
                gridView1.Columns.Clear();
                return;
            }
            
            int i = 0;
            // Blank ISCORRECT values, which include DBNull because its ToString is empty, become
            // 0. The check box and the row marker then both see a definite unchecked value.
            for (; i < (NewSet.Tables[0].Rows.Count); i++)
            {
                string id = NewSet.Tables[0].Rows[i]["ID"].ToString();
                if (NewSet.Tables[0].Rows[i]["ISCORRECT"].ToString() == "")
                {
                    NewSet.Tables[0].Rows[i]["ISCORRECT"] = 0;
                }
            }

            i = 0;
            // Tags every column with TYPEFLAG @TRUECOL in ExtendedProperties. Add throws on a
            // duplicate key, but the table comes fresh from this query, so no key exists yet.
            for (; i < (NewSet.Tables[0].Columns.Count); i++)
            {
                NewSet.Tables[0].Columns[i].ExtendedProperties.Add("TYPEFLAG", "@TRUECOL");
            }

     
            i = 0;
            for (; i < (NewSet.Tables[0].Columns.Count); i++)
            {
                // Captions come from BizCommon.GetColDesc, looked up by the table name
                // BIZ_CDR_PRJDATA and the column's name.
                string colDesc = BizCommon.GetColDesc("BIZ_CDR_PRJDATA", NewSet.Tables[0].Columns[i].ColumnName);
                NewSet.Tables[0].Columns[i].Caption = colDesc;
            }

            // Unbinding and clearing the columns before rebinding makes the grid build its columns
            // from the new table instead of keeping those from the previous load.
            this.gridControl1.DataSource = null;
            this.gridView1.Columns.Clear();
            this.gridControl1.DataSource = NewSet.Tables[0];
      

            //设置检查框
            if (this.gridView1.Columns.ColumnByFieldName("ISCORRECT") != null)
            {
                RepositoryItemCheckEdit item = new RepositoryItemCheckEdit();
                // The checked and unchecked values are converted to ISCORRECT's actual column type
                // so they compare equal to stored values. For a decimal column, 1 becomes 1m and 0
                // becomes 0m.
                item.ValueChecked = Convert.ChangeType(1, this.gridView1.Columns["ISCORRECT"].ColumnType);
                item.ValueUnchecked = Convert.ChangeType(0, this.gridView1.Columns["ISCORRECT"].ColumnType);
                item.CheckStyle = (IS.VELVETO.WinUI.DataExpress.Editors.Controls.CheckStyles)(-2);
                this.gridView1.Columns["ISCORRECT"].ColumnEdit = item;
            }

            if (this.gridView1.Columns.ColumnByFieldName("TRYTYPE") != null)
            {
                // Each lookup column gets its own GridEditor, keyed as "table|column" and tied
                // back to gridView1.
                GridEditor gridEdt = new GridEditor();
                gridEdt.TableNameAndColName = "BIZ_CDR_PRJDATA|TRYTYPE";
                gridEdt.SourceView = this.gridView1;
                this.gridView1.Columns["TRYTYPE"].ColumnEdit = gridEdt;
            }
            if (this.gridView1.Columns.ColumnByFieldName("PRJSORT") != null)
            {
                GridEditor gridEdt = new GridEditor();
                gridEdt.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";
                gridEdt.SourceView = this.gridView1;
                this.gridView1.Columns["PRJSORT"].ColumnEdit = gridEdt;
                this.gridView1.Columns["PRJSORT"].Options = (ColumnOptions)700;
            }
            if (this.gridView1.Columns.ColumnByFieldName("PRJMODE") != null)
            {
                GridEditor gridEdt = new GridEditor();
                gridEdt.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJMODE";
                gridEdt.SourceView = this.gridView1;
                this.gridView1.Columns["PRJMODE"].ColumnEdit = gridEdt;
                this.gridView1.Columns["PRJMODE"].Options = (ColumnOptions)700;
            }

            if (this.gridView1.Columns.ColumnByFieldName("SCPT") != null) {
                this.gridView1.Columns["SCPT"].MinWidth = 0;
                this.gridView1.Columns["SCPT"].Width = 0;
            }

            //实现自动选择列宽度
            gridView1.OptionsView.ColumnAutoWidth = false;
            // Auto width is off and every column is set to 120, which overwrites the zero width
            // SCPT received above. ID and SCPT are therefore set back to width 0 after this loop,
            // with MinWidth also 0.
            for (int k = 0; k < this.gridView1.Columns.Count; k++)
            {
                this.gridView1.Columns[k].Width = 120;
            }
            // ID is indexed directly, without the lookup check used for the other columns; the
            // @FIELD column list supplies it.
            this.gridView1.Columns["ID"].MinWidth = 0;
            this.gridView1.Columns["ID"].Width = 0;
            if (this.gridView1.Columns.ColumnByFieldName("SCPT") != null)
            {
                this.gridView1.Columns["SCPT"].MinWidth = 0;
                this.gridView1.Columns["SCPT"].Width = 0;
            }


            // OnlyOnTemplate chooses the path. When it returns false, the table and grid get
            // change and drawing handlers; when it returns true, the whole data set goes to
            // LoadOutData instead.
            bool pBool = OnlyOnTemplate(NewSet.Tables[0]);
            if (pBool == false)
            {
                // Each table handler is removed before being added, the same pattern the grid
                // events below use, so a single table never holds two copies.
                NewSet.Tables[0].ColumnChanging -= new DataColumnChangeEventHandler(DataManageBasic_ColumnChanging);
                NewSet.Tables[0].ColumnChanging += new DataColumnChangeEventHandler(DataManageBasic_ColumnChanging);
                NewSet.Tables[0].ColumnChanged -= new DataColumnChangeEventHandler(DataManageBasic_ColumnChanged);
                NewSet.Tables[0].ColumnChanged += new DataColumnChangeEventHandler(DataManageBasic_ColumnChanged);
                //以下事件如果不移去会重复
                gridView1.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
                gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);

                // The row indicator handler follows the same remove-then-add rule, so repeated
                // loads paint each marker only once.
                gridView1.CustomDrawRowIndicator -= new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.RowIndicatorCustomDrawEventHandler(gridView1_CustomDrawRowIndicator);
                gridView1.CustomDrawRowIndicator += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.RowIndicatorCustomDrawEventHandler(gridView1_CustomDrawRowIndicator);
            }
            else
            {
                LoadOutData(NewSet);
            }          
        }   
    }
}
