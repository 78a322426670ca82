/*
 * Customizes a many-grid runtime form for a fixed view so that what a user can do depends on
 * ClientLoginInfo.UserRoleType. Role type 3 loses the first two context-menu entries, the tab
 * grids' embedded navigators and the 保存 toolbar item, and on each selection change it loses all
 * editing in the selected tab's grid. Any role other than 0 has the main grid's CODE column shrunk
 * to zero width. Before a row is added, a row-authorization rule read from SYS_ROWAUTH limits
 * adding to departments whose code starts with the rule's code. After binding and after each
 * query, the main grid's columns are locked according to their editor type.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ManyGridRunTime;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using Cyroto.Common.ContextCache;
using System.Xml;
using Cyroto.Common.BizCommon;
using Cyroto.Services;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Client.Resources;
using Cyroto.Client;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;

namespace ERPBOMS
{
    public class frmPsnManyGrid : FormManyGridRunTime
    {
        /// <summary>
        /// Main grid data set, kept from the last BindMainData call.
        /// </summary>
        System.Data.DataSet ds = null;
        /// <summary>
        /// Row handle from the most recent grid selection change, set before the base handler runs.
        /// </summary>
        int IndexRow = 0;
          private System.ComponentModel.IContainer components = null;

        public frmPsnManyGrid()
        {
            InitializeComponent();
            GUID = "";
        }

        /// <summary>
        /// Fixed view identifier that Start passes as the only argument to base.Start.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "erp4";
            }
        }

        /// <summary>
        /// Adds the quick-add button, starts the base form for ViewID, then applies role rules to
        /// the menus and columns present after that call.
        /// </summary>
        public override void Start(object[] args)
        {
            GetToolChild();
            base.Start(new object[] { ViewID });
            int UserRoleType = ClientLoginInfo.UserRoleType;
            if (UserRoleType == 3)
            {
                // For role type 3, the first two entries of the main grid's menu and of the
                // selected tab grid's menu are disabled, so each menu needs at least two items or
                // the indexer throws.
                ContextMenuStrip ContextMenuStrip1 = this.gridControl.ContextMenuStrip;

                ContextMenuStrip1.Items[0].Enabled = false;
                ContextMenuStrip1.Items[1].Enabled = false;

                // The selected tab's first child is cast to GridControl, and any other control in
                // that place throws InvalidCastException.
                GridControl g_Control = (GridControl)this.tabControl1.SelectedTab.Controls[0];

                ContextMenuStrip ContextMenuStrip2 = g_Control.ContextMenuStrip;
                ContextMenuStrip2.Items[0].Enabled = false;
                ContextMenuStrip2.Items[1].Enabled = false;
            }
            // Any role type other than 0 hides the CODE column by giving it zero width and zero
            // minimum width. The match ignores letter case, so Code or code is hidden too, and the
            // column stays in the column collection.
            if (UserRoleType != 0)
            {
                foreach (GridColumn col in gridControl.Grid_View.Columns)
                {
                    if (col.FieldName.ToUpper() == "CODE")
                    {
                        col.MinWidth = 0;
                        col.Width = 0;
                    }


                }
            }
        }

        /// <summary>
        /// Appends a button captioned 快速添加 to the end of the form's tool strip. Start calls this
        /// once before base.Start, and each further call would add another button.
        /// </summary>
        public void GetToolChild()
        {
            ToolStripButton toolBtnInsert = new ToolStripButton("快速添加");
            toolBtnInsert.ToolTipText = "快速添加";
            toolBtnInsert.Click += new EventHandler(ToolBtnInsert_Click);
            this.MyToolStrip.Items.Add(toolBtnInsert);
        }

        /// <summary>
        /// Each click creates and starts a new frmPsnManyCard, and no earlier instance is reused.
        /// </summary>
        private void ToolBtnInsert_Click(object sender, EventArgs e)
        {
            frmPsnManyCard frm = new frmPsnManyCard();
            frm.Start();
        }

        /// <summary>
        /// After the base load, the selected tab grid's embedded navigator is disabled for role
        /// type 3 and enabled for every other role, while the main grid's navigator is disabled for
        /// all roles.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int UserRoleType = ClientLoginInfo.UserRoleType;
            GridControl g_Control;
            g_Control = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (UserRoleType == 3)
            {
                g_Control.Grid_Control.EmbeddedNavigator.Enabled = false;
            }
            else
            {
                g_Control.Grid_Control.EmbeddedNavigator.Enabled = true;
            }
            gridControl.Grid_Control.EmbeddedNavigator.Enabled = false;
        }


        public override void LoadMainMenu()
        {

            base.LoadMainMenu();



        }


        /// <summary>
        /// Runs base.LoadToolBar first, then walks the tool strip items. Every item gets a white
        /// transparent image colour, and for role type 3 only, the item whose text is exactly 保存 is
        /// disabled.
        /// </summary>
        public override void LoadToolBar()
        {

            int UserRoleType = ClientLoginInfo.UserRoleType;
            base.LoadToolBar();

            foreach (ToolStripItem tsi in this.MyToolStrip.Items)
            {
                if (tsi.Text == "保存")
                {
                    if (UserRoleType == 3)
                        tsi.Enabled = false;
                }
                tsi.ImageTransparentColor = Color.White;
            }

        }

        /// <summary>
        /// Reapplies the per-tab role rules whenever another tab becomes selected. For role type 3
        /// the new grid's navigator and first two menu entries are disabled, and for other roles
        /// the navigator is enabled. Menu entries are never re-enabled here.
        /// </summary>
        public override void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.tabControl1_SelectedIndexChanged(sender, e);
            int UserRoleType = ClientLoginInfo.UserRoleType;
            GridControl g_Control;
            g_Control = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (UserRoleType == 3)
            {
                g_Control.Grid_Control.EmbeddedNavigator.Enabled = false;

                ContextMenuStrip contextmenu = g_Control.ContextMenuStrip;

                contextmenu.Items[0].Enabled = false;
                contextmenu.Items[1].Enabled = false;

            }
            else
            {
                g_Control.Grid_Control.EmbeddedNavigator.Enabled = true;
            }
        }

        /// <summary>
        /// Decides whether a new row may be added under the department selected in GridTree. The
        /// decision uses the row-authorization expression stored for the user's role code and the
        /// grid's table.
        /// </summary>
        public override void gridControl_DataBeforeAdd(object sender, DataArgs args)
        {
            base.gridControl_DataBeforeAdd(sender, args);
            string UserName = ClientLoginInfo.UserName.ToString();
            string TableName = gridControl.TableName;
            string RoleCode = ClientLoginInfo.UserRoleCode.ToString();
            // The loop runs at most twice: first for the grid's own table, then, when no rule is
            // found, for BIZ_DEP_BASEINFO. If that has no rule either, the loop ends with
            // args.Handled as the base handler left it. If the grid's table already is
            // BIZ_DEP_BASEINFO, only one query runs.
            while (true)
            {
                // Single quotes in the role code and table name are doubled so each value stays
                // inside its SQL string literal, and a null table name is sent as an empty string.
                // A null result is treated as no rule for that pair.
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "SELECT EXPRESSION  FROM SYS_ROWAUTH where USERNAME = '" + RoleCode.Replace("'", "''") + "' and UNAUTBL = '" + (TableName ?? "").Replace("'", "''") + "'" });
                string expression = "";
                if (obj != null)
                {
                    expression = obj.ToString();
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the stored expression, and malformed XML still throws
                    // XmlException.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(expression);
                    string Code = "";
                    XmlNode root = xmlDoc.DocumentElement;
                    XmlNode nl;
                    // The rule code is the text of the first MARKER/ITEM/VALUE/TEXT node under the
                    // root. If that path is missing, nl is null and the next line throws.
                    nl = root.SelectSingleNode("MARKER/ITEM/VALUE/TEXT");
                    Code = nl.InnerText;
                    // Quotes are stripped, so a stored value '01' is compared as 01.
                    Code = Code.Replace("'", "");
                    // A blank rule code sets no department limit, so Handled is cleared.
                    if (Code.Trim() == "")
                        args.Handled = false;
                    else
                    {
                        // The selected node's Tag must be a Selection, and a node with any other
                        // tag counts as no department.
                        TreeNode t_Node = GridTree.SelectedNode;
                        Cyroto.Client.Selection dept = t_Node == null ? null : t_Node.Tag as Cyroto.Client.Selection;
                        // This is a prefix test, not an equality test. With a rule code of 01,
                        // department 0102 passes, while 0201 and 0302 are refused. Without a
                        // selected department the add is refused.
                        if (dept == null || !dept.Code.StartsWith(Code, StringComparison.Ordinal))
                        {
                            args.Handled = true;
                            FrameManager.ShowInformation("您无权在此部门添加新员工!");

                        }
                        else
                            args.Handled = false;
                    }
                    // A found rule always ends the loop, whatever the outcome.
                    break;
                }
                else
                {
                    // When no rule is found, the loop switches once to the department table, and a
                    // second miss ends it.
                    if(TableName != "BIZ_DEP_BASEINFO")
                       TableName = "BIZ_DEP_BASEINFO";
                    else
                        break;
                    

                }

            }
        }

        /// <summary>
        /// Keeps the data set in ds, binds it through the base class and hides CODE for non-zero
        /// role types. It then sets each main grid column's options and editor state.
        /// </summary>
        public override void BindMainData(System.Data.DataSet MainGridData)
        {
            ds = MainGridData;
            base.BindMainData(MainGridData);
            
            int UserRoleType = ClientLoginInfo.UserRoleType;

            if (UserRoleType != 0)
            {
                foreach (GridColumn col in gridControl.Grid_View.Columns)
                {
                    if (col.FieldName.ToUpper() == "CODE")
                    {
                        col.MinWidth = 0;
                        col.Width = 0;
                    }
                }
            }


            for (int i = 0; i < gridControl.Grid_View.Columns.Count; i++)
            {
                
                // Every column starts as focusable, filterable, selectable and sortable but not
                // ReadOnly, and the branches below add ReadOnly or disable editors.
                gridControl.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanFiltered | ColumnOptions.CanSelected | ColumnOptions.CanSorted;
                // Columns without an editor become ReadOnly in the else branch. A column with an
                // editor of a type not matched below, and without a DATE or DATETIME display type,
                // stays editable.
                if (gridControl.Grid_View.Columns[i].ColumnEdit != null)
                {
                    // The display type is looked up for every column with an editor, but only the
                    // date branch uses it.
                    string celldisptype = Cyroto.Client.BizCommon.GetColDispType(gridControl.TableName, gridControl.Grid_View.Columns[i].FieldName);
                    // Types are compared exactly, so a subclass of GridEditor or
                    // RepositoryItemCheckEdit skips its branch and falls through to the date test.
                    if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(Cyroto.Client.BizUI.TreeListEdit.GridEditor))
                    {
                        Cyroto.Client.BizUI.TreeListEdit.GridEditor gridEditor = (Cyroto.Client.BizUI.TreeListEdit.GridEditor)gridControl.Grid_View.Columns[i].ColumnEdit;
                        // PICTURE editors keep every button except indexes 0 and 2 enabled, so
                        // they need at least three buttons. All other GridEditors have every
                        // button disabled.
                        if (gridEditor.ColDispType.ToString() == "PICTURE")
                        {
                            gridEditor.Buttons[0].Enabled = false;
                            gridEditor.Buttons[2].Enabled = false;
                        }
                        else
                        {
                            for (int j = 0; j < gridEditor.Buttons.Count; j++)
                            {
                                gridEditor.Buttons[j].Enabled = false;
                            }
                        }
                    }
                    else if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit))
                    {
                        // The check editor is disabled, but the column's options stay without
                        // ReadOnly.
                        IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit repositoryCheckEdit1 = (IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit)gridControl.Grid_View.Columns[i].ColumnEdit;
                        repositoryCheckEdit1.Enabled = false;
                    }
                    else if (celldisptype == "DATETIME" || celldisptype == "DATE")
                    {
                        // For example, a DATE column with a plain text editor gets ReadOnly added
                        // and its editor disabled.
                        gridControl.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted | ColumnOptions.CanSelected | ColumnOptions.CanFiltered | ColumnOptions.ReadOnly;
                        gridControl.Grid_View.Columns[i].ColumnEdit.Enabled = false;
                    }
                }
                else
                    gridControl.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted | ColumnOptions.CanSelected | ColumnOptions.CanFiltered | ColumnOptions.ReadOnly;
            }
        }

        /// <summary>
        /// Records the row handle and runs the base handler. Then, for role type 3, it makes every
        /// column of the selected tab's grid ReadOnly on each selection change.
        /// </summary>
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            IndexRow = e.RowHandle;
            base.Grid_View_SelectionChanged(sender, e);
            int UserRoleType = ClientLoginInfo.UserRoleType;
            GridControl g_Control;
            g_Control = (GridControl)this.tabControl1.SelectedTab.Controls[0];

            System.Data.DataTable dt = g_Control.Grid_Control.DataSource as System.Data.DataTable;
            if (UserRoleType == 3)
            {
                for (int i = 0; i < g_Control.Grid_View.Columns.Count; i++)
                {

                    g_Control.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted | ColumnOptions.CanSelected | ColumnOptions.CanFiltered | ColumnOptions.ReadOnly; ;

                }
            }
        }




        /// <summary>
        /// After the base query, applies the same per-column options and editor rules as
        /// BindMainData to the main grid. The CODE column width is not touched here.
        /// </summary>
        public override void btn_Query_Click(object sender, EventArgs e)
        {
            base.btn_Query_Click(sender, e);

            for (int i = 0; i < gridControl.Grid_View.Columns.Count; i++)
            {

                gridControl.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanFiltered | ColumnOptions.CanSelected | ColumnOptions.CanSorted;
                if (gridControl.Grid_View.Columns[i].ColumnEdit != null)
                {
                    string celldisptype = Cyroto.Client.BizCommon.GetColDispType(gridControl.TableName, gridControl.Grid_View.Columns[i].FieldName);
                    if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(Cyroto.Client.BizUI.TreeListEdit.GridEditor))
                    {
                        Cyroto.Client.BizUI.TreeListEdit.GridEditor gridEditor = (Cyroto.Client.BizUI.TreeListEdit.GridEditor)gridControl.Grid_View.Columns[i].ColumnEdit;
                        if (gridEditor.ColDispType.ToString() == "PICTURE")
                        {
                            gridEditor.Buttons[0].Enabled = false;
                            gridEditor.Buttons[2].Enabled = false;
                        }
                        else
                        {
                            for (int j = 0; j < gridEditor.Buttons.Count; j++)
                            {
                                gridEditor.Buttons[j].Enabled = false;
                            }
                        }
                    }
                    else if (gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit))
                    {
                        IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit repositoryCheckEdit1 = (IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit)gridControl.Grid_View.Columns[i].ColumnEdit;
                        repositoryCheckEdit1.Enabled = false;
                    }
                    else if (celldisptype == "DATETIME" || celldisptype == "DATE")
                    {
                        gridControl.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted | ColumnOptions.CanSelected | ColumnOptions.CanFiltered | ColumnOptions.ReadOnly;
                        gridControl.Grid_View.Columns[i].ColumnEdit.Enabled = false;
                    }
                }
                else
                    gridControl.Grid_View.Columns[i].Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted | ColumnOptions.CanSelected | ColumnOptions.CanFiltered | ColumnOptions.ReadOnly;
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// its own resources.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPsnManyGrid));
            this.pl_Lift.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pl_Mid.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl_Lift
            // 
            this.pl_Lift.Size = new System.Drawing.Size(150, 438);
            // 
            // GridTree
            // 
            this.GridTree.LineColor = System.Drawing.Color.Black;
            this.GridTree.Size = new System.Drawing.Size(150, 438);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(154, 0);
            this.panel2.Size = new System.Drawing.Size(694, 464);
            // 
            // panel4
            // 
            this.panel4.Size = new System.Drawing.Size(694, 61);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(694, 61);
            // 
            // splitter1
            // 
            this.splitter1.Size = new System.Drawing.Size(694, 3);
            // 
            // pl_Mid
            // 
            this.pl_Mid.Size = new System.Drawing.Size(694, 400);
            // 
            // gridControl
            // 
            this.gridControl.Size = new System.Drawing.Size(694, 400);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "工具箱16×16.bmp");
            this.imageList1.Images.SetKeyName(1, "字段列16×16.bmp");
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.panel2, 0);
            // 
            // frmPsnManyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 535);
            this.Name = "frmPsnManyGrid";
            this.Text = "frmPsnManyGrid";
            this.pl_Lift.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pl_Mid.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
