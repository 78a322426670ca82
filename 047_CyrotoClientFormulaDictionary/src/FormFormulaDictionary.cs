/*
 * Maintains formula rows in the SYS_TBLFML table, using a list form that pairs a grid with a tree
 * and offers two ways to edit the grid's focused row. BindGrid puts a button editor on the
 * EXPRESSION column, and clicking it opens QueryForm modally and copies its non-empty Str into the
 * row. LoadLeftTree fills treeView1 through BizTrees and handles double-clicks. A table node
 * writes TBLNAME, while a field node writes COLNAME plus its parent's TBLNAME, and both also stamp
 * SCTS and SCUS. Conceal collapses every grid column except TBLNAME, COLNAME and EXPRESSION,
 * reading the column names from dt_Verify.
 */
using System;
using System.Data;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.TblRelaion;

namespace Cyroto.Client.FormulaDictionary
{
    /// <summary>
    /// 公式字典
    /// </summary>
    public class FormFormulaDictionary : Cyroto.Client.BizUI.TreeListEdit.ListMainForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Read from the shared cache once, when the form is constructed; its column names drive
        /// Conceal and its rows are searched on table double-click.
        /// </summary>
        private DataTable dt_Verify = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[14];//审核规则汇总表

        public FormFormulaDictionary()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LoadUI();
        }

        public override void BindGrid()
        {
            base.BindGrid();

            // A new editor and a new ButtonClick handler are created on every BindGrid call.
            RepositoryItemButtonEdit t = new RepositoryItemButtonEdit();

            this.gridView1.Columns["EXPRESSION"].ColumnEdit = t;

            // Runs after base.BindGrid so the grid columns it looks up by name already exist.
            this.Conceal();
            //事件绑定
            t.ButtonClick += new ButtonPressedEventHandler(t_ButtonClick);
        }

        /// <summary>
        /// 按钮编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            QueryForm FROM = new QueryForm();

            // Nothing changes unless the dialog returns OK.
            if (FROM.ShowDialog() == DialogResult.OK)
            {

                // The expression goes to the row focused when the dialog closes, and an empty Str
                // keeps the current expression.
                int FocusedRowHandle = this.gridView1.FocusedRowHandle;

                //把控制到的一行
                DataRow row = this.gridView1.GetDataRow(FocusedRowHandle);
                if (FROM.Str != "")
                {
                    row["EXPRESSION"] = FROM.Str;
                }
            }
            FROM.Dispose();
        }

        /// <summary>
        /// 隐藏几列
        /// </summary>
        private void Conceal()
        {
            for (int i = 0; i < this.dt_Verify.Columns.Count; i++)
            {
                // Names are compared upper-cased, so a column named "ExprEssion" also stays
                // visible.
                if (dt_Verify.Columns[i].ColumnName.ToUpper() != "TBLNAME" && dt_Verify.Columns[i].ColumnName.ToUpper() != "COLNAME"
                    && dt_Verify.Columns[i].ColumnName.ToUpper() != "EXPRESSION")
                {
                    // Hidden columns get zero width rather than being removed, so they remain in
                    // the view.
                    this.gridView1.Columns[dt_Verify.Columns[i].ColumnName].MinWidth = 0;

                    this.gridView1.Columns[dt_Verify.Columns[i].ColumnName].Width = 0;
                }
            }
        }
        /// <summary>
        /// 加载左侧树
        /// </summary>
        public override void LoadLeftTree()
        {
            base.LoadLeftTree();
            Cyroto.Client.BizUI.BizTrees t = new Cyroto.Client.BizUI.BizTrees();
            t.GetSystemTree(this.treeView1, true);

            //树事件
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
        }
        /// <summary>
        /// 树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Each node's Tag holds a Selection, and its TypeFlag selects the table branch or
                // the field branch below.
                Selection Selection = (Selection)treeView1.SelectedNode.Tag;
                string strName = Selection.Text;

                // Stops before any write when the grid has no focused value.
                if (this.gridView1.FocusedValue == null)
                {
                    FrameManager.ShowInformation("未选中右边数据,不能进行修改！");
                    return;
                }
                //选到表名
                if (Selection.TypeFlag == "@TABLENAME")
                {
                    // Single quotes are doubled for the filter, so a table A'B gives TBLNAME =
                    // 'A''B'.
                    DataRow[] rowArr = dt_Verify.Select("TBLNAME = '" + (strName == null ? null : strName.Replace("'", "''")) + "'");
                    if (rowArr == null)
                        return;
                    DataTable dt_temp = dt_Verify.Clone();
                    for (int i = 0; i < rowArr.Length; i++)
                    {
                        dt_temp.ImportRow(rowArr[i]);
                    }

                    DataTable dt = this.gridControl1.DataSource as DataTable;

                    int FocusedRowHandle = this.gridView1.FocusedRowHandle;
                    //把控制到的一行
                    DataRow row = this.gridView1.GetDataRow(FocusedRowHandle);

                    // A table node changes only TBLNAME, SCTS and SCUS, and COLNAME keeps its old
                    // value.
                    row["TBLNAME"] = strName;
                    row["SCTS"] = DateTime.Now;
                    row["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                }
                //选到字段名
                else if (Selection.TypeFlag == "@TREENODE")
                {
                    // A field node's parent node carries its table's Selection.
                    Selection SelectionParent = (Selection)treeView1.SelectedNode.Parent.Tag;
                    string strParName = SelectionParent.Text;
                    int FocusedRowHandle = this.gridView1.FocusedRowHandle;

                    //把控制到的一行
                    DataRow row = this.gridView1.GetDataRow(FocusedRowHandle);
                    row["COLNAME"] = strName;
                    row["TBLNAME"] = strParName;
                    row["SCTS"] = DateTime.Now;
                    row["SCUS"] = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null SelectedNode or Tag, is reported as a warning, and
                // the row may then be partly updated.
                FrameManager.ShowWarning(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The owned components are released before the base form disposes.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Sets the layout, the bound table name SYS_TBLFML, its columns (all: the grid binds then) and the form title.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFormulaDictionary));
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.pnlViewHost.SuspendLayout();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // styleController1
            // 
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(548, 379);
            // 
            // gridControl1
            // 
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridControl1.Size = new System.Drawing.Size(548, 379);
            // 
            // gridView1
            // 
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Size = new System.Drawing.Size(548, 379);
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
            this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
            this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
            this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
            this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
            // 
            // containerControl
            // 
            this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            // 
            // FormFormulaDictionary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "E7F03124-0BB5-463b-B2DD-2722637D512B";
            this.Name = "FormFormulaDictionary";
            this.SelectByColumn = "";
            this.TableName = "SYS_TBLFML";
            this.DisplayColumns = new System.Collections.Specialized.StringCollection();
            this.Text = "公式字典";
            this.Controls.SetChildIndex(this.containerControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.pnlViewHost.ResumeLayout(false);
            this.containerControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
