/*
 * Turns the report designer into a designer for main/sub bill forms, which are SYS_NORM_INPUTRUN
 * rows whose VIEWTYPE is MAINSUBBILLFM. It repeats the inherited flow with bill-specific menu
 * tags, a CELL filter on both sheet pickers, and a different view type in the insert, tree filter
 * and load check. Each override replaces the report version outright instead of calling it. Tags
 * this class's Excute does not handle fall through to NewDataRptDesigner.Excute. That is how
 * @ADDTYPE still reaches this class's AddInputType through a virtual call. LoadInputView must
 * agree with AddNormTable and biz_TreeNodesAddedRemoved on MAINSUBBILLFM, or new bills would be
 * hidden or refused.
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
    /// <summary>
    /// Inherits from the report designer, so base calls for unhandled tags go through the report
    /// designer's own routing first.
    /// </summary>
    public class NewBillDesigner : NewDataRptDesigner
    {
        /// <summary>
        /// Container for this class's own designer components; Dispose releases it only when it is
        /// non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes this class's components and then lets the report designer dispose its own.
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

        /// <summary>
        /// Same sheet rebuild as the report designer: the container is marked dirty, then emptied
        /// or rebuilt. Afterwards only the part that changed is refreshed.
        /// </summary>
        protected override void Sheet_SheetsSetted(object sender, SheetSetArgs e)
        {
           


            Dirty = true;
            // A null value, a null sheet array or an empty sheet array clears the container's
            // controls. The cell fields are not touched on this path.
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                e.Control.Controls.Clear();

            }
            else
            {
                string dataSource = "SYS_NORM_RPT";

                // The data source is the same in both modes. Runtime mode changes only the second
                // ReSetSheets argument, from true to false.
                if (this.ISRuntimeMode)
                {
                    dataSource = "SYS_NORM_RPT";
                    NormUtility.ReSetSheets(e, false, dataSource);
                }
                else
                {
                    NormUtility.ReSetSheets(e, true, dataSource);
                }

                // MainCell is read before SetMainToolBar, which takes it as input. Columns and
                // quick select are reset before the toolbar is rebuilt.
                if (e.Control == MainTableContainer)
                {
                    MainCell = GetMainCell();
                    this.SetColumns();
                    ClearQuickSelect();
                    SetMainToolBar(MainCell, MainSheetToolBar);
                }
                // Checked separately from the main container. The sub cell is fetched first and
                // then given to the sub tab toolbar.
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
            m.Text = "设置单据";
            m.Tag = "@MAINBILLSHEET";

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
            m.Text = "设置单据";
            m.Tag = "@SUBBILLSHEET";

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



            cms = new ContextMenuStrip();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            m = new ToolStripMenuItem();
            cms.Items.Add(m);
            m.Text = "设置导航树";
            m.Tag = "@SETNAVTREE";

            this.NavigateTree.ContextMenuStrip = cms;
            #region "InputListTreeView ContextMenuStrip"
            // The form-list menu offers @ADDBILL instead of @ADDRPTTABLE. @ADDTYPE, @DEL and
            // @PROPERTY are resolved through the base Excute chain.
            cms = new ContextMenuStrip();
            cms.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            m = new ToolStripMenuItem();
            m.Text = "添加类型(&A)";
            m.ToolTipText = "添加类型";
            m.Tag = "@ADDTYPE";
            cms.Items.Add(m);

            m = new ToolStripMenuItem();
            m.Text = "添加单据(&A)";
            m.ToolTipText = "添加单据";
            m.Tag = "@ADDBILL";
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
            #endregion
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
             


            // The condition 1<>1 returns an empty table that carries only the column schema for
            // the new row.
            DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,CODE,DESCRIPTION,OFTYPE,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE 1<>1");
            bool isMax = false;
            // Next value of SYS_NORM_INPUTRUN.CODE with an empty third argument. The isMax flag
            // filled here is not read.
            string code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUN", "CODE", "", ref isMax);



            string description = "新单据";

            DataRow dr = ds.Tables[0].NewRow();
            string id = Guid.NewGuid().ToString();
            dr["ID"] = id;
            dr["CODE"] = code;
            dr["DESCRIPTION"] = description;
            dr["OFTYPE"] = oftypeid;
            // MAINSUBBILLFM must match the value LoadInputView and biz_TreeNodesAddedRemoved
            // check, or the new bill would be refused or dropped from the tree.
            dr["VIEWTYPE"] = "MAINSUBBILLFM";

            ds.Tables[0].Rows.Add(dr);
            // Only exactly one updated row counts as success. The new node is then refreshed and
            // the bill is opened at once.
            int i = Cyroto.Client.DACClient.UpdateRows100(ds);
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
        /// Adds a bill type under the top node or under an existing type, and silently ignores any
        /// other selection. The selected type's Code is passed when generating a child code, and an
        /// empty string is passed at the top.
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



            string description = "添加单据类型";
 
            DataSet ds = Cyroto.Client.DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE 1<>1");

            DataRow dr = ds.Tables[0].NewRow();
            string id = Guid.NewGuid().ToString();
            dr["ID"] = id;
            dr["CODE"] = parent;
            dr["DESCRIPTION"] = description;

            ds.Tables[0].Rows.Add(dr);
            // On success only the tree node is refreshed, and nothing is opened.
            int i = Cyroto.Client.DACClient.UpdateRows100(ds);
            if (i == 1)
            {
                BizCommon.RefreshNode(InputListTreeView.SelectedNode, id);


            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }
    

        public override void Excute(string tager)
        {
            if (tager == "@MAINBILLSHEET")
            {
                this.SetMainSheets();
            }
            else if (tager == "@SUBBILLSHEET")
            {
                this.SetSubSheets();
            }

            else if (tager == "@ADDBILL")
            {
                this.AddNormTable();
            }
            else
                base.Excute(tager);

        }

        /// <summary>
        /// The CELL entry in TreeFilter restricts which sheets the picker lists, and OnlyOneTable
        /// limits the main container to a single table. OK replaces 关联表单, and cancel leaves it
        /// unchanged.
        /// </summary>
        protected override void SetMainSheets()
        {
            AddRPTSheets setdlg = new AddRPTSheets();

            List<string> fil = new List<string>();
            fil.Add("CELL");
            setdlg.TreeFilter = fil;

            setdlg.OnlyOneTable = true;
            setdlg.InitControls(MainTableContainer.关联表单);
            setdlg.ShowDialog();
            if (setdlg.DialogResult == DialogResult.OK)
                this.MainTableContainer.关联表单 = setdlg.SelectedValue;
            setdlg.Dispose();
        }

        /// <summary>
        /// Same filter for the sub container, without the single-table limit.
        /// </summary>
        protected override void SetSubSheets()
        {
            AddRPTSheets setdlg = new AddRPTSheets();

            
            List<string> fil = new List<string>();
            fil.Add("CELL");
            setdlg.TreeFilter = fil;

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
                    DataTable dt = Cyroto.Client.DACClient.GetDataTable(sql);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string viewtype = dt.Rows[0]["VIEWTYPE"].ToString().ToUpper();

                        if (!viewtype.Equals("MAINSUBBILLFM"))
                        {
                            item.Remove();
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without reloading when the id is already open, when the row is missing,
        /// when the view type is not exactly MAINSUBBILLFM or when loading throws.
        /// </summary>
        protected override bool LoadInputView(string id)
        {

            if (id == this.ViewID)
            {
                return false;
            }


            // The screen is cleared and ViewID is recorded before the row is checked, so a
            // rejected id still leaves an empty designer, with ViewID cleared so that a later
            // Save does not write over that row.
            ClearAll();

            ViewID = id;

            DataSet ds = DACClient.GetDataSet("select ID,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(id) + "'");

            if (ds.Tables[0].Rows.Count == 0)
            {
                ViewID = "";
                return false;
            }
            string viewtype = ds.Tables[0].Rows[0]["VIEWTYPE"].ToString();

            if (viewtype != "MAINSUBBILLFM")
            {
                MessageBoxs.ShowWarningMessage("视图不符合，不能打开！");
                ViewID = "";
                return false;
            }


            //存在XML格式文件
            try
            {
                // The stored layout is optional. Without it the method still applies the runtime
                // visibility and panel settings and returns true.
                bool hasFile = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", id);
                if (hasFile)
                {
                    // The bytes are decoded as UTF-8 and deserialised into this designer, which
                    // also fills _CommandsSet. SetLayoutInfo runs afterwards so the restored
                    // containers are in place, and its result is ignored.
                    byte[] contents = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", id, "FILECONTENT", 10240);
                    string str = System.Text.Encoding.UTF8.GetString(contents);
                    //结果返回
                    NormUtility.DeSerializeMainSubRPTUI(this, str,out _CommandsSet);

                    bool b = this.SetLayoutInfo();
                 
                }
                else
                {
                    //为旧记录
                }

                // In runtime mode a container with no controls is hidden. If the sub container is
                // empty, its tab is hidden too, and the main container docks Fill to take the
                // space. If the main container is empty, the top panel hides and HaveMainTable
                // becomes false.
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


                // Left panel width and enabling apply in both design and runtime modes.
                this.panel_LayoutLeft.Width = 200;
                this.panel_LayoutLeft.Enabled = true;
                this.panel_LayoutMiddle.Enabled = true;


            }
            catch
            {

                // Any exception while loading clears ViewID and ends with false, and the exception
                // is not reported further.
                ViewID = "";
                return false;
            }


            return true;
        }




    }
}
