/*
 * Edits rows of the SYS_COLDFT table in a grid inherited from ListMainForm, with a system tree
 * beside it. BindGrid gives the DFTVALUE column a button editor. Clicking the button opens a
 * QueryForm, and a non-empty result is written into the focused row. All other columns are then
 * collapsed to zero width. LoadLeftTree fills the tree and wires a double-click handler that
 * writes a table name, or a column name with its parent table name, into the focused row and
 * stamps SCTS and SCUS. Both handlers act on the grid's focused row, so a row must be focused
 * first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.Editors.Repository;

using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.TblRelaion;

namespace Cyroto.Client.DefaultDictionary
{
    public class FormdeFaultDictionary : ListMainForm
    {
        /// <summary>
        /// Conceal reads its column names from this cached table and looks each one up in the grid
        /// by that name.
        /// </summary>
        private System.Data.DataTable dt_Verify = Cache.TableDictionary.Tables[5];
        #region 界面布局
        private System.ComponentModel.IContainer components = null;
        public FormdeFaultDictionary()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadUI();
        }


        public override void BindGrid()
        {
            base.BindGrid();

            RepositoryItemButtonEdit buttonEdit = new RepositoryItemButtonEdit();
            this.gridView1.Columns["DFTVALUE"].ColumnEdit = buttonEdit;
            Conceal();
            // The handler belongs to the editor created in this call, so each bind wires a fresh
            // editor and handler.
            buttonEdit.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(t_ButtonClick);
        }

        private void t_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)  
        {
            using (QueryForm queryForm = new QueryForm())
            {
                if (queryForm.ShowDialog() == DialogResult.OK)
                {
                    int rowIndex = this.gridView1.FocusedRowHandle;
                    DataRow myRow = this.gridView1.GetDataRow(rowIndex);
                    // The focused row changes only when the dialog returns OK with a non-empty string;
                    // otherwise DFTVALUE keeps its old value.
                    if (queryForm.Str != "")
                    {
                        myRow["DFTVALUE"] = queryForm.Str;
                    }
                }
            }
        }

        /// <summary>
        ///隐藏除 TableName  colname dftvalue 以外的列
        /// </summary>
        private void Conceal()
        {
            for (int i = 0; i < dt_Verify.Columns.Count; i++)
            {
                // Names are compared upper-cased, so "TableName" becomes "TABLENAME" and stays
                // visible.
                if (dt_Verify.Columns[i].ColumnName.ToUpper() != "TABLENAME" && dt_Verify.Columns[i].ColumnName.ToUpper() != "COLNAME" && dt_Verify.Columns[i].ColumnName.ToUpper() != "DFTVALUE")
                {
                    // Columns are collapsed rather than removed, so their values stay in the bound
                    // rows.
                    gridView1.Columns[dt_Verify.Columns[i].ColumnName].MinWidth = 0;
                    gridView1.Columns[dt_Verify.Columns[i].ColumnName].Width = 0;
                }
            }
        
        }

        public override void LoadLeftTree()
        {
            base.LoadLeftTree();
            BizTrees bizTrees = new BizTrees();
            bizTrees.GetSystemTree(treeView1,true);

            // The handler is added every time LoadLeftTree runs.
            treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // If no node is selected or its Tag is not a Selection, this throws and the catch
                // below shows a warning.
                Selection selection = (Selection)treeView1.SelectedNode.Tag;
                string tableName = selection.Text;
                // If no cell is focused, the user sees a message and nothing changes.
                if (this.gridView1.FocusedValue == null)
                {
                    FrameManager.ShowInformation("未选中右边数据,不能进行修改！");
                    return;
                }
                ///左边的双击事件  修改 右边的表名  或者 列名
                     
                ////判断是不是  表名。  
                if (selection.TypeFlag == "@TABLENAME")
                {
                    // Quotes are doubled for the filter, so a name such as A'B is matched as
                    // 'A''B'.
                    DataRow[] dr = dt_Verify.Select("TABLENAME = '" + (tableName ?? "").Replace("'", "''") + "'");
                    if (dr == null) return;
                    DataTable dt = dt_Verify.Clone();
                    for (int i = 0; i < dr.Length; i++)
                    {
                        dt.ImportRow(dr[i]);
                    }
                    dt = gridControl1.DataSource as DataTable;
                    int rowIndex = this.gridView1.FocusedRowHandle;
                    DataRow myRow = this.gridView1.GetDataRow(rowIndex);
                    // A table node sets only TABLENAME and leaves COLNAME as it was.
                    myRow["TABLENAME"] = tableName;
                    myRow["SCTS"] = System.DateTime.Now;
                    myRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                }
                //判断是不是   字段名
                else if (selection.TypeFlag == "@TREENODE")
                {
                    //////是的话查找其父节点  表名
                    Selection parentSelection = (Selection)treeView1.SelectedNode.Parent.Tag;
                    // A column node's parent holds its table, so both names are written together.
                    string tableNames = parentSelection.Text;

                    int rowIndex = this.gridView1.FocusedRowHandle;
                    DataRow myRow = this.gridView1.GetDataRow(rowIndex);
                    myRow["COLNAME"] = tableName;
                    myRow["TABLENAME"] = tableNames;
                    ///改变值得时候   同事改变更新时间和更新用户。
                    myRow["SCTS"] = System.DateTime.Now;
                    myRow["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the handler is shown as a warning and does not escape the event.
                FrameManager.ShowWarning(ex.Message);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The container is null unless components were added to it, so it is disposed only
            // when present; the base form is always disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormdeFaultDictionary));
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
            this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "31485322-C00B-414b-80AE-343C144FA14E";
            this.Name = "FormdeFaultDictionary";
            this.SelectByColumn = "";
            this.TableName = "SYS_COLDFT";
            this.Text = "默认值字典";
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


    }
}
