/*
 * Specialises the data-input designer for combined main/sub report forms, which are
 * SYS_NORM_INPUTRUN rows whose VIEWTYPE is MAINSUBRPTFM. SetContextMenu tags each menu item with a
 * command string, and Excute turns the report-specific tags into calls to the add and
 * sheet-picking methods while passing every other tag to the base class. Adding a form inserts a
 * row, refreshes the tree and then calls LoadInputView. LoadInputView clears the screen, reads the
 * stored UTF-8 layout, deserialises it into this designer and, in runtime mode, hides whichever
 * container has no sheets. biz_TreeNodesAddedRemoved removes form nodes of any other view type, so
 * the tree offers only forms that LoadInputView accepts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;


using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.BizUI;
using Cyroto.Client.NewBizUIS;
using Cyroto.Client.InputItems;





using FarPoint.Win.Spread;

using Cyroto.Common.Encoder;
namespace Cyroto.Norm.UniversalNorm
{
    public class NewDataRptDesigner : NewDataInputDesigner
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal: O'Brien
        /// becomes O''Brien. A null value is returned as null.
        /// </summary>
        protected static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs when a sheet set is assigned to the main or sub container. It rebuilds that
        /// container's sheets and then refreshes only the cell, columns and toolbars that belong to
        /// it.
        /// </summary>
        protected override void Sheet_SheetsSetted(object sender, SheetSetArgs e)
        {
           


            // Marked dirty before the checks, so clearing a container also counts as a change.
            Dirty = true;
            // A null value, a null sheet array or an empty sheet array empties the container.
            // MainCell and SubCell are then left as they were, because only the else branch
            // reassigns them.
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                e.Control.Controls.Clear();

            }
            else
            {
                string dataSource = "SYS_NORM_RPT";

                // Both branches use the same data source. The only difference is the second
                // argument to ReSetSheets, which is false in runtime mode and true while
                // designing.
                if (this.ISRuntimeMode)
                {
                    dataSource = "SYS_NORM_RPT";
                    NormUtility.ReSetSheets(e, false, dataSource);
                }
                else
                {
                    NormUtility.ReSetSheets(e, true, dataSource);
                }
                
                // Both checks compare control references, and each runs on its own. GetMainCell
                // must run first because SetMainToolBar uses the MainCell it returns. Columns and
                // quick-select state are reset before the toolbar is rebuilt.
                if (e.Control == MainTableContainer)
                {
                    MainCell = GetMainCell();
                    this.SetColumns();
                    ClearQuickSelect();
                    SetMainToolBar(MainCell, MainSheetToolBar);
                }
                // The sub container follows the same pattern: its cell is fetched first and then
                // handed to the sub tab toolbar.
                if (e.Control == SubTableContainer)
                {
                    SubCell = GetSubCell();
                    SetSubTabControl(SubCell, SubToolBarControl);
                }
            }
        }


        protected override void SetContextMenu()
        {
            ContextMenuStrip cms = new ContextMenuStrip();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            ToolStripMenuItem m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "设置报表";
            m.Tag = "@MAINRPTSHEET";

            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "快速查询";
            m.Tag = "@MAINQUICKSELECT";

            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "快捷提示";
            m.Tag = "@MAINQUICKTIP";

            this.MainTableContainer.ContextMenuStrip = cms;


            cms = new ContextMenuStrip();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "设置报表";
            m.Tag = "@SUBRPTSHEET";

            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "设置公式";
            m.Tag = "@SUBSHEETFML";

            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "快速查询";
            m.Tag = "@SUBQUICKSELECT";

            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "快捷提示";
            m.Tag = "@SUBQUICKTIP";

            this.SubTableContainer.ContextMenuStrip = cms;



            // The navigation tree menu carries @SETNAVTREE and @SETGLOBALVAR. Neither tag is
            // handled in Excute here, so both go to the base class.
            cms = new ContextMenuStrip();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "设置导航树";
            m.Tag = "@SETNAVTREE";

            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "设置与全局变量的关系";
            m.Tag = "@SETGLOBALVAR";

            this.NavigateTree.ContextMenuStrip = cms;
           
            // The form-list menu adds types and report forms and exposes delete and properties.
            // @DEL and @PROPERTY are also left to the base Excute.
            cms = new ContextMenuStrip();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            m = new ToolStripMenuItem();
            m.Text = "添加类型(&A)";
            m.ToolTipText = "添加类型";
            m.Tag = "@ADDTYPE";
            cms.Items.Add(m);

            m = new ToolStripMenuItem();
            m.Text = "组装报表(&A)";
            m.ToolTipText = "组装报表";
            m.Tag = "@ADDRPTTABLE";
            cms.Items.Add(m);

            cms.Items.Add(new ToolStripSeparator());

            m = new ToolStripMenuItem();
            m.Text = "删除(&D)";
            m.ToolTipText = "删除";
            m.Tag = "@DEL";
            cms.Items.Add(m);

            cms.Items.Add(new ToolStripSeparator());

            m = new ToolStripMenuItem();
            m.Text = "属性(&P)";
            m.ToolTipText = "显示属性";
            m.Tag = "@PROPERTY";
            cms.Items.Add(m);

            this.InputListTreeView.ContextMenuStrip = cms;
        }


        /// <summary>
        /// Routes four tags to this class's overrides and sends everything else, including the
        /// quick-select, quick-tip and formula tags, to base.Excute. The calls are virtual, so a
        /// subclass overriding AddInputType or AddNormTable still receives these tags through this
        /// method.
        /// </summary>
        public override void Excute(string tager)
        {
            if (tager == "@MAINRPTSHEET")
            {
                this.SetMainSheets();
            }
            else if (tager == "@SUBRPTSHEET")
            {
                this.SetSubSheets();
            }
            else if (tager == "@ADDTYPE")
            {
                this.AddInputType();
            }
            else if (tager == "@ADDRPTTABLE")
            {
                this.AddNormTable();
            }
            else
                base.Excute(tager);

        }

        protected override void AddNormTable()
        {

            if (this.InputListTreeView.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (this.InputListTreeView.SelectedNode.Tag == null)
                return;
            // Unsaved changes are offered for saving first: Cancel or a failed save stops.
            if (!SavedBeforeAdd())
                return;

            TreeNode tn = BizCommon.GetNode(InputListTreeView.SelectedNode, "@INPUTTYPE");
            if (tn == null)
                return;

            Selection sel = tn.Tag as Selection;

            string oftypeid = sel.ID;


            // The condition 1<>1 matches no rows, so the query returns only the table schema.
            // NewRow can then build a row with exactly these five columns for insertion.
            DataSet ds = DACClient.GetDataSet("select ID,CODE,DESCRIPTION,OFTYPE,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE 1<>1");
            bool isMax = false;
            // The code is the next value of SYS_NORM_INPUTRUN.CODE with an empty third argument.
            // The isMax flag filled here is not read afterwards.
            string code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUN", "CODE", "", ref isMax);
             


            string description =  "新组装报表";

            DataRow dr = ds.Tables[0].NewRow();
            // A fresh GUID string becomes the row key. The same id is used below both to refresh
            // the tree and to open the form.
            string id = Guid.NewGuid().ToString();
            dr["ID"] = id;
            dr["CODE"] = code;
            dr["DESCRIPTION"] = description;
            dr["OFTYPE"] = oftypeid;
            // Writing MAINSUBRPTFM here is what lets LoadInputView and biz_TreeNodesAddedRemoved
            // accept the new form.
            dr["VIEWTYPE"] = "MAINSUBRPTFM";

            ds.Tables[0].Rows.Add(dr);
            // The insert counts as successful only when exactly one row is reported updated. Any
            // other count leaves the tree unchanged and shows a warning.
            int i = DACClient.UpdateRows100(ds);
            if (i == 1)
            {
                BizCommon.RefreshNode(InputListTreeView.SelectedNode, id);

                this.LoadInputView(id);
                Dirty = false;

            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }

        }

        /// <summary>
        /// Adds a form type under the selection. Only the top node or an existing type can be a
        /// parent, and any other TypeFlag returns silently. The new code comes from
        /// SYS_NORM_INPUTRUNTYPE.CODE. It is passed an empty third argument at the top node and the
        /// selected type's Code under a type.
        /// </summary>
        protected override void AddInputType()
        {

            if (this.InputListTreeView.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (this.InputListTreeView.SelectedNode.Tag == null)
                return;

            Selection tempSel = this.InputListTreeView.SelectedNode.Tag as Selection;
            string parent = "";
            bool isMax = false;
            if (tempSel.TypeFlag == "@TOPNODE")
            {
                parent = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE", "CODE", "", ref isMax);
            }
            else if (tempSel.TypeFlag == "@INPUTTYPE")
            {
                parent = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE", "CODE", tempSel.Code, ref isMax);
            }
            else
            {
                return;
            }
             


            string description = "组装多报表类型";
             

            // Same empty-schema query as in AddNormTable, here for the three columns of the type
            // table.
            DataSet ds = DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE 1<>1");
            
            DataRow dr = ds.Tables[0].NewRow();
            string id = Guid.NewGuid().ToString();
            dr["ID"] = id;
            dr["CODE"] = parent;
            dr["DESCRIPTION"] = description;

            ds.Tables[0].Rows.Add(dr);
            // On success only the tree is refreshed. Unlike AddNormTable, nothing is opened
            // because a type has no layout.
            int i = DACClient.UpdateRows100(ds);
            if (i == 1)
            {
                BizCommon.RefreshNode(InputListTreeView.SelectedNode, id);


            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }

        /// <summary>
        /// Opens the sheet picker limited to one table, seeded with the main container's current
        /// 关联表单. Cancelling leaves 关联表单 unchanged, and OK replaces it with the picker's selection.
        /// </summary>
        protected override void SetMainSheets()
        {
            AddRPTSheets setdlg = new AddRPTSheets();
            setdlg.OnlyOneTable = true;
            setdlg.InitControls(MainTableContainer.关联表单);
            setdlg.ShowDialog();
            if (setdlg.DialogResult == DialogResult.OK)
                this.MainTableContainer.关联表单 = setdlg.SelectedValue;
            setdlg.Dispose();
        }
 
        /// <summary>
        /// Same as SetMainSheets for the sub container, but without OnlyOneTable, so several tables
        /// may be chosen.
        /// </summary>
        protected override void SetSubSheets()
        {
            AddRPTSheets setdlg = new AddRPTSheets();
            
            setdlg.InitControls(SubTableContainer.关联表单);
            setdlg.ShowDialog();
            if (setdlg.DialogResult == DialogResult.OK)
                this.SubTableContainer.关联表单 = setdlg.SelectedValue;
            setdlg.Dispose();
        }

        protected override void biz_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            if (NodesArgs.Nodes == null || NodesArgs.NodesAddedRemovedType == BizUIS.TreeNodesAddedRemovedType.Removed)
                return;
            foreach (TreeNode item in NodesArgs.Nodes.Values)
            {
                Selection sel = item.Tag as Selection;

                if (sel.TypeFlag == "@INPUT")
                {
                    string sql = "select VIEWTYPE FROM SYS_NORM_INPUTRUN where Id='" + SqlText(sel.ID) + "'";
                    DataTable dt = DACClient.GetDataTable(sql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string viewtype = dt.Rows[0]["VIEWTYPE"].ToString().ToUpper();

                        if (!viewtype.Equals("MAINSUBRPTFM"))
                        {
                            item.Remove();
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a form and returns false when nothing is loaded. That happens when the id is
        /// already the current ViewID, when the row is missing, when the view type differs or when
        /// any step in the try block throws.
        /// </summary>
        protected override bool LoadInputView(string id)
        {

            if (id == this.ViewID)
            {
                return false;
            }


            // The screen is cleared and ViewID is set before the row is looked up. An id that
            // fails the checks below therefore still leaves an empty screen, with ViewID cleared
            // so that a later Save does not write over that row.
            ClearAll();

            ViewID = id;

            DataSet ds = DACClient.GetDataSet("select ID,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(id) + "'");

            if (ds.Tables[0].Rows.Count == 0)
            {
                ViewID = "";
                return false;
            }
            string viewtype = ds.Tables[0].Rows[0]["VIEWTYPE"].ToString();

            // Here the comparison is exact and not upper-cased.
            if (viewtype != "MAINSUBRPTFM")
            {
                MessageBoxs.ShowWarningMessage("视图不符合，不能打开！");
                ViewID = "";
                return false;
            }


            //存在XML格式文件
            try
            {
                // A record without FILECONTENT skips deserialisation but still passes through the
                // runtime visibility step and returns true.
                bool hasFile = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", id);
                if (hasFile)
                {
                    // The stored bytes are decoded as UTF-8 and deserialised into this designer,
                    // which also fills _CommandsSet. SetLayoutInfo runs after deserialisation so
                    // it sees the restored containers. Its result is not checked.
                    byte[] contents = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", id, "FILECONTENT", 10240);
                    string str = System.Text.Encoding.UTF8.GetString(contents);
                    //结果返回
                    NormUtility.DeSerializeMainSubRPTUI(this, str, out _CommandsSet);

                    bool b = this.SetLayoutInfo();

                }
                else
                {
                    //为旧记录
                }

                // In runtime mode each empty area is hidden. For example, when the main container
                // has sheets and the sub container has none, the main container and the top panel
                // stay visible, HaveMainTable is true, and the sub container and tab are hidden.
                // The main container then docks Fill and takes the freed space.
                if (this.ISRuntimeMode)
                {
                    if (MainTableContainer.Controls.Count == 0)
                    {
                        MainTableContainer.Visible = false;
                        this.panel_LayoutTop.Visible = false;
                        this.HaveMainTable = false;
                    }
                    else
                    {
                        MainTableContainer.Visible = true;
                        this.panel_LayoutTop.Visible = true;
                        this.HaveMainTable = true;
                    }
                    if (SubTableContainer.Controls.Count == 0)
                    {
                        SubTableContainer.Visible = false;
                        SubTabControl.Visible = false;
                        MainTableContainer.Dock = DockStyle.Fill;

                    }
                    else
                    {
                        SubTableContainer.Visible = true;
                        SubTabControl.Visible = true;
                        MainTableContainer.Dock = DockStyle.Top;
                    }


                    this.RightToolBoxGoIn();
                }


                // The left panel width and the enabled panels are set in both modes, after any
                // runtime hiding.
                this.panel_LayoutLeft.Width = 200;
                this.panel_LayoutLeft.Enabled = true;
                this.panel_LayoutMiddle.Enabled = true;


            }
            catch
            {

                // Any exception during loading is swallowed: ViewID is cleared and only false is
                // reported to the caller.
                ViewID = "";
                return false;
            }


            return true;
        }

        /// <summary>
        /// Disposes the designer components before the base class releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDataInputDesigner));
            this.PerformLayout();

        }

        #endregion

    }
}
