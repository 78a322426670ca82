/*
 * Multi-grid form for view "erp2", whose main grid, detail tabs, tree, toolbar and menus are built
 * by FormManyGridRunTime. Each override calls the base first and then adjusts what was built
 * according to the logged-in UserRoleType. Role type 3 gets the first two context menu items, the
 * embedded navigators and the Save button disabled, and grid columns set to option value 672 after
 * binding, queries and detail selection changes. Any role type other than 0 has the CODE column
 * shrunk to zero width. Before a row is added, the user's SYS_ROWAUTH rule decides whether the
 * selected tree node may receive it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Controls;

namespace ERPBOMS
{
    public class frmDepManyGrid : ManyGridRunTime.FormManyGridRunTime
    {
        private System.ComponentModel.IContainer components = null;

        public frmDepManyGrid()
        {
            // InitializeComponent only resizes controls inherited from the base form; they already
            // exist here because the base constructor has run first.
            InitializeComponent();

            this.GUID = "";//每个页面的唯一编号，用户权限验证
        }

        /// <summary>
        /// The getter returns "erp2" whatever is assigned; the setter only stores into the base
        /// property.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "erp2";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public override void Start(object[] args)
        {
            // The caller's args are replaced by a one-element array holding just the ViewID. The
            // role restrictions follow base.Start so that they act on the menus and columns as the
            // base leaves them.
            object[] objs = new object[1];
            objs[0] = this.ViewID;
            base.Start(objs);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            if (roltType == 3)//否则按权限进行操作
            {
                ContextMenuStrip cms = this.gridControl.ContextMenuStrip;
                // Items are addressed by position, so it is the first two entries of the main
                // grid's context menu that are disabled; reordering that menu changes what gets
                // locked.
                cms.Items[0].Enabled = false;
                cms.Items[1].Enabled = false;
                // The detail grid is taken as the first child of the currently selected tab, and
                // the cast throws if that child isn't a GridControl. Other tabs get their settings
                // when they are selected, in tabControl1_SelectedIndexChanged.
                GridControl gridControl11 = (GridControl)this.tabControl1.SelectedTab.Controls[0];
                ContextMenuStrip cms1 = gridControl11.ContextMenuStrip;
                cms1.Items[0].Enabled = false;
                cms1.Items[1].Enabled = false;
            }

            //组织机构编号控制
            if (roltType != 0)
            {
                // The CODE match ignores case via ToUpper. MinWidth is cleared before Width so the
                // column can shrink to zero, which hides it while keeping it in the view.
                foreach (GridColumn gc in this.gridControl.Grid_View.Columns)
                {
                    if (gc.FieldName.ToUpper() == "CODE")
                    {
                        gc.MinWidth = 0;
                        gc.Width = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The navigators are set both ways: role type 3 loads with neither the main grid nor the
        /// selected detail grid offering a navigator, and every other role has both enabled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            GridControl gridControl11 = (GridControl)this.tabControl1.SelectedTab.Controls[0];

            if (roltType == 3)//否则按权限进行操作
            {
                this.gridControl.Grid_Control.EmbeddedNavigator.Enabled = false;
                gridControl11.Grid_Control.EmbeddedNavigator.Enabled = false;

            }
            else
            {
                this.gridControl.Grid_Control.EmbeddedNavigator.Enabled = true;
                gridControl11.Grid_Control.EmbeddedNavigator.Enabled = true;
            }

        }

        public override void LoadMainMenu()
        {
            base.LoadMainMenu();
        }

        public override void LoadToolBar()
        {
            // The role type is read before the base builds the toolbar; it is only used once the
            // buttons exist.
            int getType = ClientLoginInfos.ClientLoginInfo.UserRoleType;

            base.LoadToolBar();

            foreach (ToolStripItem tpm in this.MyToolStrip.Items)
            {
                // The button is found by its caption "保存" (Save), so only that item is disabled
                // for role type 3. Every item, whatever the role, gets white as its transparent
                // image color.
                if (tpm.Text == "保存")
                {
                    if (getType == 3)
                        tpm.Enabled = false;
                }

                tpm.ImageTransparentColor = Color.White;
            }
        }
        /// <summary>
        /// 检测选项卡的切换，权限赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.tabControl1_SelectedIndexChanged(sender, e);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            // After the base switches tabs, the newly selected tab's grid gets the role settings.
            // For role type 3 its navigator and first two context menu items are disabled;
            // otherwise only its navigator is re-enabled, and the menu items stay as the base set
            // them.
            GridControl gridControl11 = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (roltType == 3)//否则按权限进行操作
            {
                gridControl11.Grid_Control.EmbeddedNavigator.Enabled = false;
                ContextMenuStrip cms = gridControl11.ContextMenuStrip;
                cms.Items[0].Enabled = false;
                cms.Items[1].Enabled = false;
            }
            else
            {

                gridControl11.Grid_Control.EmbeddedNavigator.Enabled = true;
            }
        }

        /// <summary>
        /// Decides whether a new row may be added under the selected tree node by setting
        /// args.Handled: true when the add is refused, false when it is allowed.
        /// </summary>
        public override void gridControl_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            base.gridControl_DataBeforeAdd(sender, args);
          
            string username = ClientLoginInfos.ClientLoginInfo.UserName.ToString();
            string tbName = this.gridControl.TableName;
            string roleCode = ClientLoginInfos.ClientLoginInfo.UserRoleCode.ToString();//获取登录者的角色


            // The loop makes at most two lookups. It first tries the grid's own table, then
            // BIZ_DEP_BASEINFO if no rule exists for that table. If neither has a rule, it stops
            // and leaves Handled as the base set it. If the grid's table already is
            // BIZ_DEP_BASEINFO, only one lookup runs.
            while (true)//查询该权限的范围内容
            {
                // Single quotes in the role code and table name are doubled before they go into
                // the SQL string literals, and the role code is matched against the USERNAME
                // column.
                object ob = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "SELECT EXPRESSION  FROM SYS_ROWAUTH where USERNAME = '" + roleCode.Replace("'", "''") + "' and UNAUTBL = '" + tbName.Replace("'", "''") + "'" });
                string expression = "";
                if (ob != null)
                {
                    expression = ob.ToString();
                    System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                    // The stored EXPRESSION must be well-formed XML, or LoadXml throws. The text
                    // at MARKER/ITEM/VALUE/TEXT under the root is the allowed code prefix, with
                    // single quotes stripped; if that node is missing, reading InnerText throws.
                    xdoc.LoadXml(expression);//装载表达式
                    string code = "";
                    System.Xml.XmlNode xRoot = xdoc.DocumentElement;//找根节点下的 XPath节点
                    System.Xml.XmlNode xText1 = xRoot.SelectSingleNode("MARKER/ITEM/VALUE/TEXT");
                    code = xText1.InnerText;//取得代码的表达式
                    code = code.Replace("'", "");
                    // An empty prefix means no restriction, so the add is allowed.
                    if (code.Trim() == "")
                    {
                        args.Handled = false;
                    }
                    else
                    {
                        TreeNode selectTN = this.GridTree.SelectedNode;//背景树上的选中节点
                        Cyroto.Client.Selection selectnode = selectTN == null ? null : selectTN.Tag as Cyroto.Client.Selection;
                        // The comparison is an ordinal prefix test. For example, with prefix "01"
                        // a node coded "0103" is allowed, while "0201" is refused with a message.
                        // A node without a Selection tag, or no selected node at all, is also
                        // refused.
                        if (selectnode == null || !selectnode.Code.StartsWith(code, StringComparison.Ordinal))
                        {
                            if (code.Trim() != "")
                            {
                                args.Handled = true;
                            }
                            Cyroto.Client.BizUI.FrameManager.ShowInformation("您无权在此部门添加单位!");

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


        public override void BindMainData(DataSet MainGridData)
        {
            // After each main data bind, the CODE column is hidden again for any role other than
            // 0, as in Start. For role type 3, every main-grid column then gets Options 672.
            base.BindMainData(MainGridData);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;

            if (roltType != 0)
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
                for (int i = 0; i < this.gridControl.Grid_View.Columns.Count; i++)
                {
                    this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                }
            }
        }
        /// <summary>
        /// 将从表的信息面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // Only the grid on the currently selected tab gets Options 672 here, for role type 3.
            // Other tabs are handled when selected, but tabControl1_SelectedIndexChanged only
            // disables their navigator and menu items, not their column options.
            base.Grid_View_SelectionChanged(sender, e);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;

            if (roltType == 3)//否则按权限进行操作
            {
                GridControl gridControl11 = (GridControl)this.tabControl1.SelectedTab.Controls[0];
                for (int i = 0; i < gridControl11.Grid_View.Columns.Count; i++)
                {
                    gridControl11.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                }
            }
        }

        /// <summary>
        /// 重写查询按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void btn_Query_Click(object sender, EventArgs e)
        {
            // After the base query runs, role type 3 gets the same 672 column setting on the main
            // grid as in BindMainData.
            base.btn_Query_Click(sender, e);
            int roltType = ClientLoginInfos.ClientLoginInfo.UserRoleType;

            if (roltType == 3)//否则按权限进行操作
            {
                for (int i = 0; i < this.gridControl.Grid_View.Columns.Count; i++)
                {
                    this.gridControl.Grid_View.Columns[i].Options = (IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions)672;
                }
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is released only on an explicit Dispose; the base then
            // disposes the inherited controls.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region 空间初始化
        /// <summary>
        /// Only resizes controls that the base form creates and loads the image list from
        /// resources. Layout is suspended on the affected panels and resumed on the same set at the
        /// end, so the size changes are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDepManyGrid));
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
            // frmDepManyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 535);
            this.Name = "frmDepManyGrid";
            this.Text = "frmDepManyGrid";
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
