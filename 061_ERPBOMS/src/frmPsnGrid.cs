/*
 * Tree-and-grid form for view "erp3" that lists people by the department chosen in treeView1. Each
 * override calls the base first and then applies restrictions based on the logged-in UserRoleType.
 * Role type 3 loses the first two context menu items, the navigator, the Edit menu and the Add,
 * Save and Delete buttons. It also gets every column and editor locked after each bind or select,
 * while any role type other than 0 has the CODE column hidden. Adds are checked against
 * SYS_ROWAUTH. New builds, codes and saves a row directly under the selected department, and
 * gridControl_DataAdded re-codes and saves any added row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Forms;
using IS.VELVETO.WinUI.DataExpress;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using Cyroto.Common.ContextCache;
using System.Xml;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI;

namespace ERPBOMS
{
    public class frmPsnGrid : Cyroto.Client.BizUIS.Forms.frmTreeGrid
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmPsnGrid";
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 构造并初始化界面控件
        /// </summary>
        public frmPsnGrid()
        {
            // InitializeComponent creates the designer container that Dispose releases.
            InitializeComponent();

            this.GUID = "";//每个页面的唯一编号，用户权限验证
        }

        /// <summary>
        /// Only a getter is overridden, so the view is always "erp3"; Start passes it to the base
        /// in place of the caller's args.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "erp3";
            }
        }

        public override void Start(object[] args)
        {
            object[] objs = new object[1];
            objs[0] = ViewID;
            // The restrictions follow base.Start so that they act on the menus and columns it has
            // set up.
            base.Start(objs);

            LD_Control LD_check = new LD_Control();
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            if (roltType == 3)//否则按权限进行操作
            {
                ContextMenuStrip cms = this.gridControl.ContextMenuStrip;
                // Items are addressed by position, so the first two context menu entries are what
                // role type 3 loses.
                cms.Items[0].Enabled = false;
                cms.Items[1].Enabled = false;
            }
            if (roltType!=0)
            {
                // The CODE match ignores case. Clearing MinWidth before Width lets the column
                // shrink to zero and disappear from view; BindData repeats this after each bind.
                foreach (GridColumn gc in this.gridControl.Grid_View.Columns )
                {
                    if (gc.FieldName.ToUpper() == "CODE")
                    {
                        gc.MinWidth = 0;
                        gc.Width = 0;
                    }
                }
            }

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            // The navigator is set both ways, so only role type 3 loads without it.
            if (roltType == 3)//否则按权限进行操作
            {
                this.gridControl.Grid_Control.EmbeddedNavigator.Enabled = false;
            }
            else
            {
                this.gridControl.Grid_Control.EmbeddedNavigator.Enabled = true;
            }
        }
        public override void LoadMainMenu()
        {
            base.LoadMainMenu();
            int getType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            // Every top-level item of MyMenuStrip must be a ToolStripMenuItem, or the foreach cast
            // throws. The Edit menu is matched by its exact caption, including the mnemonic
            // marker.
            foreach (ToolStripMenuItem smg in this.MyMenuStrip.Items)
            {
                if (smg.Text == "编辑(&E)")
                {
                    if (getType == 3)
                        smg.Enabled = false;
                }
            }
        }

        public override void LoadToolBar()
        {
            int getType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            base.LoadToolBar();
            foreach (ToolStripItem tpm in this.MyToolStrip.Items)
            {
                // Buttons are matched by their captions 添加, 保存 and 删除 (Add, Save, Delete) and
                // disabled for role type 3. Every item gets white as its transparent image color.
                if (tpm.Text == "添加" || tpm.Text == "保存" || tpm.Text == "删除")
                {
                    if (getType == 3)
                        tpm.Enabled = false;
                }
                tpm.ImageTransparentColor = Color.White;
            }
        }
        public override void BindData(DataSet GridDataSet)//权限控制停用人员
        {
            base.BindData(GridDataSet);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;

            if (roltType!=0)
            {
                foreach (GridColumn gc in this.gridControl.Grid_View.Columns)
                {
                    if (gc.FieldName.ToUpper() == "CODE")
                    {
                        gc.MinWidth = 0;
                        gc.Width = 0;
                    }
                }
            }
            
            
            
            if (roltType == 3)//否则按权限进行操作
            {
                // For role type 3, each column first gets Options 160. Its editor, if any, is then
                // locked by kind, and columns without an editor get 672 instead.
                for (int i = 0; i < this.gridControl.Grid_View.Columns.Count; i++)
                {
                    this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)160;
                    if (this.gridControl.Grid_View.Columns[i].ColumnEdit != null)
                    {
                        // The column's display type from BizCommon matters only when the editor is
                        // neither a GridEditor nor a check edit.
                        String ColDisT = Cyroto.Client.BizCommon.GetColDispType(this.gridControl.TableName, this.gridControl.Grid_View.Columns[i].FieldName);
                        // The exact type comparison means a subclass of GridEditor or
                        // RepositoryItemCheckEdit falls through to the date test instead.
                        if (this.gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(GridEditor))
                        {
                            GridEditor ge = (GridEditor)this.gridControl.Grid_View.Columns[i].ColumnEdit;
                            // PICTURE editors keep button 1 usable while buttons 0 and 2 are
                            // disabled, which needs at least three buttons or the indexer throws.
                            // Every other GridEditor has all of its buttons disabled.
                            if (ge.ColDispType.ToString() == "PICTURE")
                            {
                                ge.Buttons[0].Enabled = false;
                                ge.Buttons[2].Enabled = false;
                            }
                            else
                            {
                                for (int j = 0; j < ge.Buttons.Count; j++)
                                {
                                    ge.Buttons[j].Enabled = false;
                                }

                            }
                        }
                        else if (this.gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(RepositoryItemCheckEdit))
                        {
                            RepositoryItemCheckEdit rc = (RepositoryItemCheckEdit)this.gridControl.Grid_View.Columns[i].ColumnEdit;
                            rc.Enabled = false;
                        }
                        else if (ColDisT=="DATETIME" || ColDisT=="DATE")
                        {
                            this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                            this.gridControl.Grid_View.Columns[i].ColumnEdit.Enabled = false ;  
                        }
                    }
                    else
                    {
                        this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                    }
                }
            }
        }
        public override void gridControl_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)//权限控制SELECT  * FROM SYS_ROWAUTH
        {
            // Applies the same SYS_ROWAUTH prefix rule as the department form, but against
            // treeView1's selected node and with the new-employee message. args.Handled is set
            // true to refuse the add and false to allow it.
            base.gridControl_DataBeforeAdd(sender, args);
            string username = ClientLoginInfos.ClientLoginInfo.UserName.ToString();
            string tbName = this.gridControl.TableName;
            string roleCode = ClientLoginInfos.ClientLoginInfo.UserRoleCode.ToString();//获取登录者的角色


            // The loop makes at most two lookups: first the grid's table, then BIZ_DEP_BASEINFO
            // when no rule exists for it. With no rule at all, Handled is left as the base set it.
            while (true)//查询该权限的范围内容
            {
                // Single quotes in the role code and table name are doubled before they are placed
                // in the SQL literals.
                object ob = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "SELECT EXPRESSION  FROM SYS_ROWAUTH where USERNAME = '" + roleCode.Replace("'", "''") + "' and UNAUTBL = '" + tbName.Replace("'", "''") + "'" });
                string expression = "";
                if (ob != null)
                {
                    expression = ob.ToString();
                    XmlDocument xdoc = new XmlDocument();
                    // Malformed XML makes LoadXml throw, and a missing MARKER/ITEM/VALUE/TEXT node
                    // makes reading InnerText throw. An empty prefix after stripping quotes allows
                    // the add.
                    xdoc.LoadXml(expression);//装载表达式
                    string code = "";
                    XmlNode xRoot = xdoc.DocumentElement;//找根节点下的 XPath节点
                    XmlNode xText1 = xRoot.SelectSingleNode("MARKER/ITEM/VALUE/TEXT");
                    code = xText1.InnerText;//取得代码的表达式
                    code = code.Replace("'", "");
                    if (code.Trim() == "")
                    {
                        args.Handled = false;
                    }
                    else
                    {
                        TreeNode selectTN = treeView1.SelectedNode;//背景树上的选中节点
                        Cyroto.Client.Selection selectnode = selectTN == null ? null : selectTN.Tag as Cyroto.Client.Selection;
                        // The comparison is an ordinal prefix test. For example, with prefix
                        // "0102" a node coded "010203" is allowed, while "0103" is refused, as is
                        // a node without a Selection tag.
                        if (selectnode == null || !selectnode.Code.StartsWith(code, StringComparison.Ordinal))
                        {
                            if (code.Trim() != "")
                            {
                                args.Handled = true;
                            }
                            FrameManager.ShowInformation("您无权在此部门添加新员工!");

                        }
                        else
                        {
                            args.Handled = false;
                            break;
                        }

                    }
                    break;
                }
                else
                {
                    if (tbName != "BIZ_DEP_BASEINFO")
                    {
                        tbName = "BIZ_DEP_BASEINFO";
                    }
                    else
                    {
                        break;
                    }

                }
            }
        }

        public override void select_Click(object sender, EventArgs e)
        {
            // Reapplies the same role-type-3 column and editor lock as BindData after the base
            // select handling has run.
            base.select_Click(sender, e);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            if (roltType == 3)//否则按权限进行操作
            {
                for (int i = 0; i < this.gridControl.Grid_View.Columns.Count; i++)
                {
                    this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)160;
                    if (this.gridControl.Grid_View.Columns[i].ColumnEdit != null)
                    {
                        String ColDisT = Cyroto.Client.BizCommon.GetColDispType(this.gridControl.TableName, this.gridControl.Grid_View.Columns[i].FieldName);
                        if (this.gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(GridEditor))
                        {
                            GridEditor ge = (GridEditor)this.gridControl.Grid_View.Columns[i].ColumnEdit;
                            if (ge.ColDispType.ToString() == "PICTURE")
                            {
                                ge.Buttons[0].Enabled = false;
                                ge.Buttons[2].Enabled = false;
                            }
                            else
                            {
                                for (int j = 0; j < ge.Buttons.Count; j++)
                                {
                                    ge.Buttons[j].Enabled = false;
                                }

                            }
                        }
                        else if (this.gridControl.Grid_View.Columns[i].ColumnEdit.GetType() == typeof(RepositoryItemCheckEdit))
                        {
                            RepositoryItemCheckEdit rc = (RepositoryItemCheckEdit)this.gridControl.Grid_View.Columns[i].ColumnEdit;
                            rc.Enabled = false;
                        }
                        else if (ColDisT == "DATETIME" || ColDisT == "DATE")
                        {
                            this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                            this.gridControl.Grid_View.Columns[i].ColumnEdit.Enabled = false;
                        }
                    }
                    else
                    {
                        this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                    }
                }
            }
        }

        /// <summary>
        /// 自动向grid控件中添加新行，如果要进行弹出的，返回null
        /// 对当前数据集总体上添加一条记录 
        /// </summary>
        public override DataRow New()
        {
            // The edit state is Editing while the row is built and saved, and is set back to
            // Browsing afterwards.
            this.gridControl.NowEditState = Cyroto.Client.EditState.Editing;//设置正处于编辑状态
            TreeNode tnTop = treeView1.SelectedNode;//背景树上的选中节点

            // A node whose Tag is missing, or is not exactly Selection, yields null with nothing
            // added. If no node is selected at all, tnTop is null and reading Tag throws.
            if (tnTop.Tag == null)
            {
                return null;
            }
            if (tnTop.Tag.GetType() != typeof(Cyroto.Client.Selection))
            {
                return null;
            }
            Cyroto.Client.Selection tagselect = (Cyroto.Client.Selection)treeView1.SelectedNode.Tag;
            DataRow dr = this.gridControl.GridData.Tables[0].NewRow();
            // The ID is a fresh GUID string, and Code is the next value BizCommon hands out for
            // the table's "code" column.
            dr["ID"] = Guid.NewGuid().ToString();

            string tablename = this.gridControl.TableName;

            bool isTime = false;
            dr["Code"] = Cyroto.Client.BizCommon.GetCodeColNextCode(tablename, "code", "", ref isTime);

            dr["ofdep"] = tagselect.Value;//该值从树形节点控件的Selection类型的tag中获取

            // The row goes into the first table of GridData and is saved with SaveNew before New
            // returns null.
            this.gridControl.GridData.Tables[0].Rows.Add(dr);//进行添加了一行
            this.SaveNew();
            this.gridControl.NowEditState = Cyroto.Client.EditState.Browsing;//设置未非编辑状态
            return null;
        }

        public override void gridControl_DataAdded(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            // After the base handles an added row, its Code is replaced by a freshly generated
            // next code and the row is saved again with SaveNew.
            base.gridControl_DataAdded(sender, args);
            DataRow row = args.NowRow;
            //添加之后做的自动编码

            string tablename = this.gridControl.TableName;
            bool isTime = false;
            row["Code"] = Cyroto.Client.BizCommon.GetCodeColNextCode(tablename, "code", "", ref isTime);
            this.SaveNew();
        }
    }
}
