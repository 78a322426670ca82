/*
 * Lets a user edit pay categories (biz_oth_paysort), the formulas of each category
 * (biz_oth_payformula) and which departments and people belong to a category through their OFTYPE
 * column. Load fills the department/person tree, both grids and the in-memory tables dtDEP and
 * dtPSN. Selecting a category stores its row handle in SortCurrentRow, filters gridExp to formulas
 * whose PAYTYPE equals that category's ID, and has GetNode set each tree checkbox from OFTYPE.
 * Tree clicks and the select-all buttons write OFTYPE into dtDEP/dtPSN only in memory, and Save
 * sends them. Delete changes the server tables directly and then reloads both grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;

namespace ERPBOMS
{
    /// <summary>
    /// Window for one editing session: the server state is read in Load, and the row handles
    /// SortCurrentRow and ExpCurrentRow link the grids, the tree and the buttons.
    /// </summary>
    public class FrmExpression : System.Windows.Forms.Form
    {
        /// <summary>
        /// The designer code also hooks Load, so data is fetched when the form is first shown, not
        /// when it is constructed.
        /// </summary>
        public FrmExpression()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        #region 基本参数

        string TableName = "BIZ_OTH_PAYFORMULA";
        /// <summary>
        /// Row handle in gridSort of the current category. It starts at 0, so before any selection
        /// event the first category row is the current one for GetNode, node clicks and tbnAdd.
        /// </summary>
        int SortCurrentRow = 0;
        /// <summary>
        /// Row handle in gridExp of the last selected formula; DoubleClick edits the row at this
        /// handle.
        /// </summary>
        int ExpCurrentRow = 0;

        /// <summary>
        /// gridsort的数据集
        /// </summary>
        private DataSet GridData = null;

        /// <summary>
        /// Department rows whose OFTYPE holds a category ID. Tree clicks change it in memory and
        /// tbnUpdate_Click sends it.
        /// </summary>
        DataTable dtDEP = null;

        /// <summary>
        /// Person rows with the same OFTYPE use as dtDEP.
        /// </summary>
        DataTable dtPSN = null;

        /// <summary>
        /// Latest formula table fetched from the server; the grid is bound to a copy of it.
        /// </summary>
        DataTable dtFLA = null;

        /// <summary>
        /// Non-empty right after an expand or collapse, so that tvwDep_NodeMouseClick skips the
        /// click that caused it.
        /// </summary>
        string NodeState = "";
        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tbnAdd;
        private System.Windows.Forms.ToolStripButton tbnUpdate;
        private System.Windows.Forms.ToolStripButton tbnDelete;
        private System.Windows.Forms.ToolStripButton tbnExit;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TabControl tbcContainer;
        private System.Windows.Forms.TabPage tbpDep;
        private System.Windows.Forms.TabPage tbpFormula;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdAll;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button cmdUp;
        private System.Windows.Forms.Button cmbDown;
        private ERPBOMS.ERPControls.grid gridSort;
        private ERPBOMS.ERPControls.grid gridExp;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.TreeView tvwDep;

        private System.ComponentModel.IContainer components = null;

         #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Order matters: the tree must exist before GetNode walks it, and the category grid must
        /// be bound before the initial PAYTYPE filter reads its first row.
        /// </summary>
        private void FrmExpression_Load(object sender, EventArgs e)
        {
            Cyroto.Client.BizUIS.BizUIS _BizUIS = new Cyroto.Client.BizUIS.BizUIS();

            _BizUIS.NoDelete = true;
            // Fills tvwDep; every node's Tag is later cast to Cyroto.Client.Selection by the tree
            // code below.
            _BizUIS.LoadTrees(tvwDep, "MAN");

            LoadAllNode(tvwDep.Nodes[0]);
            tvwDep.ExpandAll();
            #region 加载类别GRID

            string sql = "select * from biz_oth_paysort";

            gridSort.TableName = "biz_oth_paysort";
            // Removing the handler before adding it keeps a single subscription if Load runs
            // again; removing one that was never added does nothing.
            gridSort.gridView.SelectionChanged -= new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(gridSort_gridView_SelectionChanged);
            gridSort.gridView.SelectionChanged += new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(gridSort_gridView_SelectionChanged);

            GridData = new System.Data.DataSet();

            DataTable dt1 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_paysort" }) as DataTable;
            // The grid gets a copy, so edits in gridSort leave dt1 unchanged. dt1 is still used
            // below to test whether any category exists.
            GridData.Tables.Add(dt1.Copy());
            gridSort.SetValues(GridData);

            #endregion

            #region 加载公式GRID

            sql = "select * from biz_oth_payformula";

            gridExp.TableName = "biz_oth_payformula";
            gridExp.gridView.DoubleClick -= new EventHandler(gridView_DoubleClick);
            gridExp.gridView.DoubleClick += new EventHandler(gridView_DoubleClick);

            gridExp.gridView.SelectionChanged -= new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(gridExp_gridView_SelectionChanged);
            gridExp.gridView.SelectionChanged += new IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventHandler(gridExp_gridView_SelectionChanged);
            #endregion

            #region 部门人员档案

            dtDEP = new DataTable();
            // The "as" cast yields null if the service returns anything other than a DataTable.
            // The selection handler checks for null before using this table.
            dtDEP = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_dep_baseinfo order by code" }) as DataTable;

            dtPSN = new DataTable();
            dtPSN = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_psn_baseinfo order by code" }) as DataTable;
            #endregion
            //加载数据
            if (dt1 != null)
            {
                // The formula grid is bound only when at least one category exists. With none,
                // gridExp has no columns, and gridSort_gridView_SelectionChanged then does
                // nothing.
                if (dt1.Rows.Count > 0)
                {
                    #region 获取公式GRIDDATA
                    dtFLA = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_payformula " }) as DataTable;

                    DataSet GridDataEXP = new DataSet();
                    GridDataEXP.Tables.Add(dtFLA.Copy());
                    gridExp.SetValues(GridDataEXP);

                    //隐藏公式表达式和计算类别列
                    foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn aColumn in gridExp.gridView.Columns)
                    {
                        // Zero width hides the column but leaves it in Columns, so its values stay
                        // in the row data and can still be used for filtering.
                        if (aColumn.Caption == "所属类别")
                        {
                            aColumn.MinWidth = 0;
                            aColumn.Width = 0;
                        }
                        else if (aColumn.Caption == "表达式")
                        {
                            aColumn.MinWidth = 0;
                            aColumn.Width = 0;
                        }
                    }

                    // Sets the tree checkboxes for the category at SortCurrentRow, which is still
                    // 0 here.
                    GetNode(tvwDep.Nodes[0]);


                    #endregion
                }
            }

            //公司放在最上面
            tvwDep.SelectedNode = tvwDep.Nodes[0];

            //当前节点状态为空
            NodeState = "";
            // The formula grid is filtered to the first category row at start, when there is one
            // (an empty category table leaves it unfiltered). The same filter is
            // rebuilt on each category selection, so gridExp always shows only the current
            // category's formulas.
            DataRow sortRow = gridSort.gridView.GetDataRow(SortCurrentRow);
            if (sortRow != null)
            {
                // Filter text example: a category whose ID is "A" gives " PAYTYPE = 'A' ", and its
                // SORTNAME is used as the filter's display text.
                string str = " PAYTYPE = '" + sortRow["ID"].ToString() + "' ";

                IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo columnFilterInfo1 = new IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo(str, sortRow["SORTNAME"].ToString());
                gridExp.gridView.Columns["PAYTYPE"].FilterInfo = columnFilterInfo1;
                gridExp.gridView.CanShowFilterButton(gridExp.gridView.Columns["PAYTYPE"]);
                //显示排序

                gridExp.gridView.Columns["DISPORDER"].SortOrder = IS.VELVETO.WinUI.DataExpress.ColumnSortOrder.Ascending;
            }

        }

        private void gridSort_gridView_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // No formula columns means the formula grid was never bound, because there were no
            // categories at load.
            if (gridExp.gridView.Columns.Count > 0)
            {
                if (e.AllSelectionChanged) return;
                if (e.Deleted) return;
                // Select-all changes, deletions and row handles below zero are ignored, so the
                // GetDataRow calls below receive a handle of 0 or above.
                if (e.RowHandle < 0) return;

                // Stored before GetNode and the filter code, because both read the category
                // through SortCurrentRow.
                SortCurrentRow = e.RowHandle;
                if (dtPSN != null && dtDEP != null)
                {
                    // GetNode looks up rows[0] for each department or person node, so it runs only
                    // when both tables have rows.
                    if (dtPSN.Rows.Count > 0 && dtDEP.Rows.Count > 0)
                    {
                        GetNode(tvwDep.Nodes[0]);
                    }
                }

                // Same filter and sort as at load, built for the newly selected category.
                string str = " PAYTYPE = '" + gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString() + "' ";

                IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo columnFilterInfo1 = new IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnFilterInfo(str, gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString());
                gridExp.gridView.Columns["PAYTYPE"].FilterInfo = columnFilterInfo1;
                gridExp.gridView.CanShowFilterButton(gridExp.gridView.Columns["PAYTYPE"]);

                gridExp.gridView.Columns["DISPORDER"].SortOrder = IS.VELVETO.WinUI.DataExpress.ColumnSortOrder.Ascending;
            }
        }

        private void FrmExpression_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void gridExp_gridView_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            if (e.AllSelectionChanged) return;
            if (e.Deleted) return;
            if (e.RowHandle < 0) return;

            // Remembered so that a later double-click opens the editor on this formula.
            ExpCurrentRow = e.RowHandle;
        }

        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            DoubleClick(sender, e);
        }

        /// <summary>
        /// 增加新工资类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbnAdd_Click(object sender, EventArgs e)
        {
            // The returned row is not used further here.
            DataRow row = gridSort.New();

            // The pay column table is only tested for null. Formulas are copied only when it has
            // at least one row left after GetPayColumns filters it.
            DataTable dt = GetPayColumns();

            if (dt != null)
            {
                //标准类别公式
                DataTable dt1 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_payformula where paytype = '9cc25437-6fc6-4391-a07a-9321f3142f4f'" }) as DataTable;

                //新公式表
                DataTable dt2 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_payformula where id = ''" }) as DataTable;

                // Each template formula is copied with a new ID and the same ITEM, FORMULA and
                // DISPORDER. PAYTYPE is set to the ID of the category at SortCurrentRow at the
                // moment of the copy.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    DataRow row2 = dt2.NewRow();
                    row2["ID"] = Guid.NewGuid();
                    row2["ITEM"] = dt1.Rows[i]["ITEM"].ToString();
                    row2["FORMULA"] = dt1.Rows[i]["FORMULA"].ToString();
                    row2["DISPORDER"] = dt1.Rows[i]["DISPORDER"].ToString();
                    row2["PAYTYPE"] = gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString();
                    dt2.Rows.Add(row2);
                }

                // A result whose string form is "1" counts as success; any other result leaves the
                // formula grid as it was.
                object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dt2 });

                if (obj.ToString() == "1")
                {
                    // Marks the inserted rows unchanged in dt2, so they are not sent again.
                    dt2.AcceptChanges();

                    //舍弃变更 更新原始数表
                    dtFLA = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from biz_oth_payformula " }) as DataTable;

                    DataSet GridDataEXP = new DataSet();
                    GridDataEXP.Tables.Add(dtFLA.Copy());
                    gridExp.SetValues(GridDataEXP);

                    //隐藏公式表达式和计算类别列
                    foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn aColumn in gridExp.gridView.Columns)
                    {
                        if (aColumn.Caption == "所属类别")
                        {
                            aColumn.MinWidth = 0;
                            aColumn.Width = 0;
                        }
                        else if (aColumn.Caption == "表达式")
                        {
                            aColumn.MinWidth = 0;
                            aColumn.Width = 0;
                        }
                    }
                }

                
            }

            
        }

        /// <summary>
        /// Saves in order: categories, departments, people, formulas.
        /// </summary>
        private void tbnUpdate_Click(object sender, EventArgs e)
        {
            //实际类别数据
            gridSort.SaveUpdate();

            //更新部门和人员类别
            object obj = null;

            obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtDEP });
            // AcceptChanges runs only after a "1" result. A failed table keeps its pending
            // changes, so tbnExit_Click still treats the form as modified.
            if (obj.ToString() == "1")
            {
                dtDEP.AcceptChanges();
            }

            obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { dtPSN });
            if (obj.ToString() == "1")
            {
                dtPSN.AcceptChanges();
            }

            //保存公式
            gridExp.SaveUpdate();
        }

        /// <summary>
        /// 删除工资类别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbnDelete_Click(object sender, EventArgs e)
        {
            // Any exception in the delete sequence is shown as a warning. Steps already sent to the
            // server stay applied.
            try
            {
                // Nothing is deleted unless the user answers Yes.
                if (MessageBox.Show("删除后该类别的公式将全部清除！真的要删除该类别吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    int[] rows = gridSort.gridView.GetSelectedRows();

                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            //删除的主键
                            string[] pks = new string[rows.Length];

                            // Turns each selected row handle into its category ID. These IDs drive
                            // every delete and clear step below.
                            for (int i = 0; i < rows.Length; i++)
                            {
                                pks[i] = gridSort.gridView.GetDataRow(rows[i])["ID"].ToString();
                            }

                            //删除类别绑定的人员和部门
                            //1、排序虚拟表
                            string sql = "select ID from biz_oth_paysort";

                            // Category IDs are fetched again from the server instead of taken from
                            // the grid, and matching rows are marked deleted in that fresh table.
                            DataTable rdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
                            

                            for (int i = 0; i < rdt.Rows.Count; i++)
                            {
                                for (int j = 0; j < pks.Length; j++)
                                {
                                    if (rdt.Rows[i]["ID"].ToString() == pks[j])
                                    {
                                        rdt.Rows[i].Delete();
                                        // Stops the inner search once the row is marked, so each
                                        // row is deleted at most once even if pks holds the same
                                        // ID twice.
                                        break;
                                    }
                                }
                            }
                            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { rdt });
                            if (obj.ToString() == "1")
                            {
                                rdt.AcceptChanges();
                            }

                            #region 清除设置自动计算公式
                            //清除标志人员档案表和部门档案表中的类别
                            //1、清除类别表
                            sql = "select * from biz_oth_payformula";

                            rdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;

                            for (int i = 0; i < pks.Length; i++)
                            {
                                // DataTable.Select returns an array, so deleting rows while
                                // looping over it does not disturb the loop. Every formula of a
                                // removed category is deleted.
                                foreach (DataRow row in rdt.Select(" paytype = '" + pks[i] + "' "))
                                {
                                    row.Delete();
                                }
                            }

                            obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { rdt });
                            if (obj.ToString() == "1")
                            {
                                rdt.AcceptChanges();
                            }

                            #endregion

                            //2、清除部门表
                            sql = "select * from biz_dep_baseinfo";

                            rdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;

                            for (int i = 0; i < pks.Length; i++)
                            {
                                // Departments tied to a removed category are kept, and only their
                                // OFTYPE is cleared to DBNull.
                                foreach (DataRow row in rdt.Select(" oftype = '" + pks[i] + "' "))
                                {
                                    row["OFTYPE"] = DBNull.Value;
                                }
                            }

                            obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { rdt });
                            if (obj.ToString() == "1")
                            {
                                rdt.AcceptChanges();
                            }

                            //3、清除人员表
                            sql = "select * from biz_psn_baseinfo";

                            rdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;

                            for (int i = 0; i < pks.Length; i++)
                            {
                                // People are treated like departments: only OFTYPE is cleared.
                                foreach (DataRow row in rdt.Select(" oftype = '" + pks[i] + "' "))
                                {
                                    row["OFTYPE"] = DBNull.Value;
                                }
                            }

                            obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", new object[] { rdt });
                            if (obj.ToString() == "1")
                            {
                                rdt.AcceptChanges();
                            }

                            // Shown once the four Update calls have returned, whatever each one
                            // returned; only an exception reaches the catch block.
                            MessageBox.Show("删除成功！", "提示");
                            
                            //更新gridsort gridexp

                            sql = "select * from biz_oth_paysort";
                            // Both grids are rebound from fresh server data, so the deleted
                            // categories and formulas disappear from view.
                            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql }) as DataSet;
                            gridSort.SetValues(ds);

                            sql = "select * from biz_oth_payformula";
                            ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql }) as DataSet;
                            gridExp.SetValues(ds);

                            // After the new binding the two columns are collapsed again, as they
                            // are at load.
                            foreach (IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn aColumn in gridExp.gridView.Columns)
                            {
                                if (aColumn.Caption == "所属类别")
                                {
                                    aColumn.MinWidth = 0;
                                    aColumn.Width = 0;
                                }
                                else if (aColumn.Caption == "表达式")
                                {
                                    aColumn.MinWidth = 0;
                                    aColumn.Width = 0;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Shows the exception message as a warning.
                FrameManager.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// 保存退出时检查修改状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbnExit_Click(object sender, EventArgs e)
        {
            //设置是否保存
            if (gridSort.IsSaved && gridExp.IsSaved && (gridExp.GridData == null || gridExp.GridData.Tables[0].GetChanges() == null) && (dtDEP == null || dtDEP.GetChanges() == null) && (dtPSN == null || dtPSN.GetChanges() == null))
            {
                // Closes at once only when both grids report saved and the formula data, dtDEP and
                // dtPSN have no pending changes. A null table counts as unchanged.
                this.Close();
            }
            else
            {
                // Yes saves through the same path as the Save button. Either answer then closes
                // the form.
                if (MessageBox.Show("数据已经变化，是否保存？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    tbnUpdate_Click(sender, e);
                }
            }

            this.Close();
            return;
        }

        private void cmdAll_Click(object sender, EventArgs e)
        {
            // Applies to every department and person under the root. The root node itself is not
            // changed.
            SelectAll(true);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// 公式上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdUp_Click(object sender, EventArgs e)
        {
            // Swaps the selected formula with the one above it.
            SetFormulaOrder(true);
        }

        /// <summary>
        /// 公式下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDown_Click(object sender, EventArgs e)
        {
            // Swaps the selected formula with the one below it.
            SetFormulaOrder(false);
        }

        private void cmdUp_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        private void cmbDown_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        private void cmdUp_MouseUp(object sender, MouseEventArgs e)
        {
            
        }

        private void cmbDown_MouseUp(object sender, MouseEventArgs e)
        {
            
        }

        


        /// <summary>
        /// 树结点单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwDep_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A pending expand or collapse flag takes up this click: the flag is cleared and no
            // category change is made.
            if (NodeState != "")
            {
                NodeState = "";
            }
            else
            {
                // Every node's Tag is cast to Cyroto.Client.Selection with no type test. A node
                // whose Tag holds anything else throws here.
                Cyroto.Client.Selection sel = (Cyroto.Client.Selection)e.Node.Tag;

                //检查有无类别名
                if (gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString() == "" || gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString().Length <= 0 || gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString() == null)
                {
                    MessageBox.Show("请先给当前类别取个名字！", "提示");
                    return;
                }

                // The node's Checked value is taken as the state the user has just chosen.
                if (e.Node.Checked)
                {
                    //更新类别
                    if (sel.TypeFlag == "@DEP")
                    {
                        // Looks up the row by the node's Selection ID in the table loaded at
                        // start, and assumes that row exists.
                        DataRow[] rows = dtDEP.Select("ID = '" + sel.ID + "'");
                        rows[0]["OFTYPE"] = gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString();
                    }
                    else if (sel.TypeFlag == "@MAN")
                    {
                        DataRow[] rows = dtPSN.Select("ID = '" + sel.ID + "'");
                        rows[0]["OFTYPE"] = gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString();
                    }

                    // Applies the same checked state, and the same OFTYPE change, to every
                    // descendant.
                    SetNode(e.Node, true);
                }
                else
                {
                     //更新类别
                    if (sel.TypeFlag == "@DEP")
                    {
                        DataRow[] rows = dtDEP.Select("ID = '" + sel.ID + "'");
                        // Unchecking clears OFTYPE only when it is already empty or equals the
                        // current category. Example: OFTYPE "B" while category "A" is current
                        // stays "B".
                        if (rows[0]["OFTYPE"].ToString() == "" || rows[0]["OFTYPE"] == DBNull.Value || rows[0]["OFTYPE"].ToString().Length <= 0 ||
                            rows[0]["OFTYPE"].ToString() == gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString())
                        {
                            rows[0]["OFTYPE"] = DBNull.Value;
                        }
                    }
                    else if (sel.TypeFlag == "@MAN")
                    {
                        DataRow[] rows = dtPSN.Select("ID = '" + sel.ID + "'");
                        if (rows[0]["OFTYPE"].ToString() == "" || rows[0]["OFTYPE"] == DBNull.Value || rows[0]["OFTYPE"].ToString().Length <= 0 ||
                            rows[0]["OFTYPE"].ToString() == gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString())
                        {
                            rows[0]["OFTYPE"] = DBNull.Value;
                        }
                    }

                    SetNode(e.Node, false);
                }
            }
        }

        private void tvwDep_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        private void tvwDep_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Sets the flag that makes the next NodeMouseClick be skipped.
            NodeState = "tvwDep_BeforeCollapse";
        }

        private void tvwDep_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            NodeState = "tvwDep_BeforeExpand";
        }

         #endregion

        #region 自定义方法
        /// <summary>
        /// 表达式编辑双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoubleClick(object sender, EventArgs e)
        {
            // Hit-tests at the current mouse position, so a double-click outside any data row is
            // ignored.
            IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gridExp.gridView.CalcHitInfo(gridExp.gridControl.PointToClient(Control.MousePosition));

            if (!hitInfo.InRow) return;

            DataTable _DataTable = gridExp.gridControl.DataSource as DataTable;
            if (_DataTable == null) return;

            // Opens the editor on the row at ExpCurrentRow, the last selected formula, not on the
            // row found by the hit test.
            FrmExp _frmExp = new FrmExp(gridExp.gridView.GetDataRow(ExpCurrentRow)["ITEM"].ToString(), gridExp.gridView.GetDataRow(ExpCurrentRow)["FORMULA"].ToString());
            if (_frmExp.ShowDialog() == DialogResult.OK)
            {
                // Only OK writes the edited formula back. The change stays in the grid until
                // gridExp.SaveUpdate runs.
                gridExp.gridView.GetDataRow(ExpCurrentRow)["FORMULA"] = _frmExp.ResaultForumla;
            }
        }

        /// <summary>
        /// 加载树节点的结果
        /// </summary>
        /// <param name="in_Node">起始节点</param>
        private void LoadAllNode(TreeNode in_Node)
        {
            try
            {
                // Recursion goes only into nodes that have children, so the node left selected at
                // the end is the last one visited. An exception stops the walk at that level and
                // is shown as a warning.
                in_Node.TreeView.SelectedNode = in_Node;

                foreach (TreeNode aNode in in_Node.Nodes)
                {
                    in_Node.TreeView.SelectedNode = aNode;

                    if (aNode.Nodes.Count > 0) LoadAllNode(aNode);
                }
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }

        }

        /// <summary>
        /// 全选节点
        /// </summary>
        /// <param name="isSelect"></param>
        private void SelectAll(bool isSelect)
        {

            // An empty tree does nothing.
            if (tvwDep.Nodes.Count > 0)
            {
                SetNode(tvwDep.Nodes[0], isSelect);
            }
        }

        /// <summary>
        /// 设置树节点
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="isSelect"></param>
        public void SetNode(TreeNode Node, bool isSelect)
        {
            // Works on the children of Node, not on Node itself. Each child is first handled
            // recursively and then gets its own checkbox and OFTYPE update.
            if (Node.Nodes.Count != 0)
            {
                //遍历所有子节点
                for (int i = 0; i < Node.Nodes.Count; i++)
                {
                    SetNode(Node.Nodes[i], isSelect);

                    //更新类别
                    Cyroto.Client.Selection sel = (Cyroto.Client.Selection)Node.Nodes[i].Tag;

                    // Only department and person nodes are changed. Other nodes still pass their
                    // state on through the recursion above.
                    if (sel.TypeFlag == "@DEP" || sel.TypeFlag == "@MAN")
                    {
                        //检查有无类别名
                        if (gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString() == "" || gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString().Length <= 0 || gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString() == null)
                        {
                            // With an unnamed category this leaves the current level at its first
                            // department or person child. Deeper levels have already stopped at
                            // their own first such child, and the callers go on with their next
                            // siblings.
                            return;
                        }

                        if (isSelect)
                        {
                            // Setting Checked from code raises AfterCheck, whose handler is empty,
                            // and not NodeMouseClick, so no handler runs again.
                            Node.Nodes[i].Checked = true;

                            if (sel.TypeFlag == "@DEP")
                            {
                                DataRow[] rows = dtDEP.Select("ID = '" + sel.ID + "'");
                                rows[0]["OFTYPE"] = gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString();
                            }
                            else if (sel.TypeFlag == "@MAN")
                            {
                                DataRow[] rows = dtPSN.Select("ID = '" + sel.ID + "'");
                                rows[0]["OFTYPE"] = gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString();
                            }
                        }
                        else
                        {
                            Node.Nodes[i].Checked = false;

                            // Same clearing rule as a manual uncheck: OFTYPE tied to another
                            // category is kept.
                            if (sel.TypeFlag == "@DEP")
                            {
                                DataRow[] rows = dtDEP.Select("ID = '" + sel.ID + "'");
                                if (rows[0]["OFTYPE"].ToString() == "" || rows[0]["OFTYPE"] == DBNull.Value || rows[0]["OFTYPE"].ToString().Length <= 0 ||
                                    rows[0]["OFTYPE"].ToString() == gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString())
                                {
                                    rows[0]["OFTYPE"] = DBNull.Value;
                                }
                            }
                            else if (sel.TypeFlag == "@MAN")
                            {
                                DataRow[] rows = dtPSN.Select("ID = '" + sel.ID + "'");
                                if (rows[0]["OFTYPE"].ToString() == "" || rows[0]["OFTYPE"] == DBNull.Value || rows[0]["OFTYPE"].ToString().Length <= 0 ||
                                    rows[0]["OFTYPE"].ToString() == gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString())
                                {
                                    rows[0]["OFTYPE"] = DBNull.Value;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads only: sets each department or person checkbox from OFTYPE against the current
        /// category and changes no table. Example: with category "A" current, OFTYPE "A" gives
        /// checked, while "B", empty or DBNull give unchecked.
        /// </summary>
        public void GetNode(TreeNode Node)
        {
            if (Node.Nodes.Count != 0)
            {
                //遍历所有子节点
                for (int i = 0; i < Node.Nodes.Count; i++)
                {
                    GetNode(Node.Nodes[i]);

                    //更新类别
                    Cyroto.Client.Selection sel = (Cyroto.Client.Selection)Node.Nodes[i].Tag;

                    // Nodes with other flags keep whatever checkbox state they already had.
                    if (sel.TypeFlag == "@DEP" || sel.TypeFlag == "@MAN")
                    {
                        //检查有无类别名
                        if (gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString() == "" || gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString().Length <= 0 || gridSort.gridView.GetDataRow(SortCurrentRow)["SORTNAME"].ToString() == null)
                        {
                            // With an unnamed current category, every department or person node is
                            // unchecked.
                            Node.Nodes[i].Checked = false;
                        }
                        else
                        {    
                            if (sel.TypeFlag == "@DEP")
                            {
                                DataRow[] rows = dtDEP.Select("ID = '" + sel.ID + "'");
                                if (rows[0]["OFTYPE"] == DBNull.Value)
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                                else if (rows[0]["OFTYPE"].ToString() == "")
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                                else if (!(rows[0]["OFTYPE"].ToString().Length > 0))
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                                else if (rows[0]["OFTYPE"].ToString() == gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString())
                                {
                                    Node.Nodes[i].Checked = true;
                                }
                                else
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                            }
                            else if (sel.TypeFlag == "@MAN")
                            {
                                DataRow[] rows = dtPSN.Select("ID = '" + sel.ID + "'");
                                if (rows[0]["OFTYPE"] == DBNull.Value)
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                                else if (rows[0]["OFTYPE"].ToString() == "")
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                                else if (!(rows[0]["OFTYPE"].ToString().Length > 0))
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                                else if (rows[0]["OFTYPE"].ToString() == gridSort.gridView.GetDataRow(SortCurrentRow)["ID"].ToString())
                                {
                                    Node.Nodes[i].Checked = true;
                                }
                                else
                                {
                                    Node.Nodes[i].Checked = false;
                                }
                            }    
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 取得工资基础
        /// </summary>
        /// <returns></returns>
        private DataTable GetPayColumns()
        {
            // Returns the pay column definitions ordered by COLORDER, without any column whose
            // name contains one of the listed names. Returns null when the query gives null, gives
            // no rows, or throws.
            try
            {
                string sql = "select id,colname,coltype,colorder from biz_gz_cols order by COLORDER";

                DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;

                string[] aryColumns = {"id", "年", "月", "人员编码", "机构编码", "序号", "部门序号" ,
            "银行序号", "姓名", "F5", "工程项目", "部门_编号", "身份证号", "储蓄卡号",
            "等", "级", "档"};

                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            for (int j = 0; j < aryColumns.Length; j++)
                            {
                                // The test is a substring match: a column whose name contains any
                                // listed name is removed, even when the name is longer.
                                if (dt.Rows[i]["colname"].ToString().Contains(aryColumns[j]))
                                {
                                    // Deleted rows stay in Rows until AcceptChanges, so the
                                    // indexes used by the loop stay valid.
                                    dt.Rows[i].Delete();
                                    break;
                                }
                            }
                        }

                        // Removes the deleted rows. The table is returned even if every row was
                        // removed, because the row count was checked before filtering.
                        dt.AcceptChanges();

                        return dt;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 公式位置设置
        /// </summary>
        /// <param name="isUp"></param>
        private void SetFormulaOrder(bool isUp)
        {

            if (gridExp.gridView.GetSelectedRows() == null)
            {
                MessageBox.Show("请先选中某个公式！", "");
                return;
            }

            // Only the first selected row is moved.
            int rowCurrent = gridExp.gridView.GetSelectedRows()[0];

            string IdExchange = "";
            int OrderExchange = 0;

            if (isUp)
            {
                // The top row cannot move up and the bottom row cannot move down.
                if (rowCurrent <= 0)
                {
                    return;
                }
                // The neighbour is found by view position. The view is filtered to one category
                // and sorted by DISPORDER, so this is the next formula of the same category.
                IdExchange = gridExp.gridView.GetDataRow(rowCurrent - 1)["ID"].ToString();
                OrderExchange = Int32.Parse(gridExp.gridView.GetDataRow(rowCurrent - 1)["DISPORDER"].ToString());
            }
            else
            {

                if (rowCurrent == gridExp.gridView.RowCount - 1)
                {
                    return;
                }
                IdExchange = gridExp.gridView.GetDataRow(rowCurrent + 1)["ID"].ToString();
                OrderExchange = Int32.Parse(gridExp.gridView.GetDataRow(rowCurrent + 1)["DISPORDER"].ToString());
            }

            // Rows are found again by ID in the bound table, because row handles follow view order
            // and not table order.
            DataTable _DataTable = gridExp.gridControl.DataSource as DataTable;

            //当前行信息
            string currentid = gridExp.gridView.GetDataRow(rowCurrent)["ID"].ToString();
            // Example swap: current DISPORDER 3 and the row above it 2 give current 2 and
            // neighbour 3. The view then re-sorts by the new values.
            int currentorder = Int32.Parse(gridExp.gridView.GetDataRow(rowCurrent)["DISPORDER"].ToString());

            //继续为保留的行赋值
            try
            {

                // An exception from the lookup or the assignment is dropped, and any value already
                // written stays.
                DataRow[] rows = _DataTable.Select("ID = '" + currentid + "'");

                rows[0]["DISPORDER"] = OrderExchange;

                DataRow[] rows2 = _DataTable.Select("ID = '" + IdExchange + "'");

                rows2[0]["DISPORDER"] = currentorder;
                gridExp.Refresh();

            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Disposes designer components together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the category grid on top, and a tab control below holding the checkbox
        /// tree and the formula grid. It also wires the toolbar buttons, tree events, arrow buttons
        /// and the form's Load and FormClosed events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExpression));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbnAdd = new System.Windows.Forms.ToolStripButton();
            this.tbnUpdate = new System.Windows.Forms.ToolStripButton();
            this.tbnDelete = new System.Windows.Forms.ToolStripButton();
            this.tbnExit = new System.Windows.Forms.ToolStripButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbcContainer = new System.Windows.Forms.TabControl();
            this.tbpDep = new System.Windows.Forms.TabPage();
            this.panel8 = new System.Windows.Forms.Panel();
            this.tvwDep = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdAll = new System.Windows.Forms.Button();
            this.tbpFormula = new System.Windows.Forms.TabPage();
            this.gridExp = new ERPBOMS.ERPControls.grid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cmdUp = new System.Windows.Forms.Button();
            this.cmbDown = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.gridSort = new ERPBOMS.ERPControls.grid();
            this.toolStrip1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tbcContainer.SuspendLayout();
            this.tbpDep.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tbpFormula.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 518);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(700, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnAdd,
            this.tbnUpdate,
            this.tbnDelete,
            this.tbnExit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(700, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbnAdd
            // 
            this.tbnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnAdd.Image = ((System.Drawing.Image)(resources.GetObject("tbnAdd.Image")));
            this.tbnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnAdd.Name = "tbnAdd";
            this.tbnAdd.Size = new System.Drawing.Size(51, 22);
            this.tbnAdd.Text = "(&A)增加";
            this.tbnAdd.Click += new System.EventHandler(this.tbnAdd_Click);
            // 
            // tbnUpdate
            // 
            this.tbnUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("tbnUpdate.Image")));
            this.tbnUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnUpdate.Name = "tbnUpdate";
            this.tbnUpdate.Size = new System.Drawing.Size(51, 22);
            this.tbnUpdate.Text = "(&U)保存";
            this.tbnUpdate.Click += new System.EventHandler(this.tbnUpdate_Click);
            // 
            // tbnDelete
            // 
            this.tbnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnDelete.Image = ((System.Drawing.Image)(resources.GetObject("tbnDelete.Image")));
            this.tbnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnDelete.Name = "tbnDelete";
            this.tbnDelete.Size = new System.Drawing.Size(51, 22);
            this.tbnDelete.Text = "(&D)删除";
            this.tbnDelete.Click += new System.EventHandler(this.tbnDelete_Click);
            // 
            // tbnExit
            // 
            this.tbnExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnExit.Image = ((System.Drawing.Image)(resources.GetObject("tbnExit.Image")));
            this.tbnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnExit.Name = "tbnExit";
            this.tbnExit.Size = new System.Drawing.Size(51, 22);
            this.tbnExit.Text = "(&E)退出";
            this.tbnExit.Click += new System.EventHandler(this.tbnExit_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.panel1);
            this.panel7.Controls.Add(this.panel6);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 25);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(700, 493);
            this.panel7.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbcContainer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 250);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 243);
            this.panel1.TabIndex = 6;
            // 
            // tbcContainer
            // 
            this.tbcContainer.Controls.Add(this.tbpDep);
            this.tbcContainer.Controls.Add(this.tbpFormula);
            this.tbcContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcContainer.Location = new System.Drawing.Point(0, 0);
            this.tbcContainer.Name = "tbcContainer";
            this.tbcContainer.SelectedIndex = 0;
            this.tbcContainer.Size = new System.Drawing.Size(700, 243);
            this.tbcContainer.TabIndex = 1;
            // 
            // tbpDep
            // 
            this.tbpDep.Controls.Add(this.panel8);
            this.tbpDep.Controls.Add(this.panel2);
            this.tbpDep.Location = new System.Drawing.Point(4, 21);
            this.tbpDep.Name = "tbpDep";
            this.tbpDep.Padding = new System.Windows.Forms.Padding(3);
            this.tbpDep.Size = new System.Drawing.Size(692, 218);
            this.tbpDep.TabIndex = 0;
            this.tbpDep.Text = "部门或人员选择";
            this.tbpDep.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.tvwDep);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(3, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(552, 212);
            this.panel8.TabIndex = 2;
            // 
            // tvwDep
            // 
            this.tvwDep.CheckBoxes = true;
            this.tvwDep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwDep.HideSelection = false;
            this.tvwDep.Location = new System.Drawing.Point(0, 0);
            this.tvwDep.Name = "tvwDep";
            this.tvwDep.Size = new System.Drawing.Size(552, 212);
            this.tvwDep.TabIndex = 1;
            this.tvwDep.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwDep_AfterCheck);
            this.tvwDep.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwDep_BeforeExpand);
            this.tvwDep.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwDep_BeforeCollapse);
            this.tvwDep.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwDep_NodeMouseClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(555, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(134, 212);
            this.panel2.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cmdCancel);
            this.panel5.Controls.Add(this.cmdAll);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 121);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(134, 91);
            this.panel5.TabIndex = 4;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(28, 54);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdAll
            // 
            this.cmdAll.Location = new System.Drawing.Point(28, 10);
            this.cmdAll.Name = "cmdAll";
            this.cmdAll.Size = new System.Drawing.Size(75, 23);
            this.cmdAll.TabIndex = 2;
            this.cmdAll.Text = "全选";
            this.cmdAll.UseVisualStyleBackColor = true;
            this.cmdAll.Click += new System.EventHandler(this.cmdAll_Click);
            // 
            // tbpFormula
            // 
            this.tbpFormula.Controls.Add(this.gridExp);
            this.tbpFormula.Controls.Add(this.panel3);
            this.tbpFormula.Location = new System.Drawing.Point(4, 21);
            this.tbpFormula.Name = "tbpFormula";
            this.tbpFormula.Padding = new System.Windows.Forms.Padding(3);
            this.tbpFormula.Size = new System.Drawing.Size(692, 218);
            this.tbpFormula.TabIndex = 1;
            this.tbpFormula.Text = "公式设计";
            this.tbpFormula.UseVisualStyleBackColor = true;
            // 
            // gridExp
            // 
            this.gridExp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridExp.Location = new System.Drawing.Point(3, 3);
            this.gridExp.Name = "gridExp";
            this.gridExp.NowEditState = Cyroto.Client.EditState.None;
            this.gridExp.Size = new System.Drawing.Size(562, 212);
            this.gridExp.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(565, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(124, 212);
            this.panel3.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cmdUp);
            this.panel4.Controls.Add(this.cmbDown);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 121);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(124, 91);
            this.panel4.TabIndex = 4;
            // 
            // cmdUp
            // 
            this.cmdUp.Image = global::ERPBOMS.Properties.Resources.上箭头;
            this.cmdUp.Location = new System.Drawing.Point(49, 14);
            this.cmdUp.Name = "cmdUp";
            this.cmdUp.Size = new System.Drawing.Size(31, 29);
            this.cmdUp.TabIndex = 0;
            this.cmdUp.UseVisualStyleBackColor = true;
            this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
            this.cmdUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmdUp_MouseDown);
            this.cmdUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmdUp_MouseUp);
            // 
            // cmbDown
            // 
            this.cmbDown.Image = global::ERPBOMS.Properties.Resources.下箭头;
            this.cmbDown.Location = new System.Drawing.Point(49, 49);
            this.cmbDown.Name = "cmbDown";
            this.cmbDown.Size = new System.Drawing.Size(31, 29);
            this.cmbDown.TabIndex = 1;
            this.cmbDown.UseVisualStyleBackColor = true;
            this.cmbDown.Click += new System.EventHandler(this.cmbDown_Click);
            this.cmbDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbDown_MouseDown);
            this.cmbDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cmbDown_MouseUp);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.gridSort);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(700, 250);
            this.panel6.TabIndex = 5;
            // 
            // gridSort
            // 
            this.gridSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSort.Location = new System.Drawing.Point(0, 0);
            this.gridSort.Name = "gridSort";
            this.gridSort.NowEditState = Cyroto.Client.EditState.None;
            this.gridSort.Size = new System.Drawing.Size(700, 250);
            this.gridSort.TabIndex = 0;
            // 
            // FrmExpression
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 540);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FrmExpression";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工资类别";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmExpression_FormClosed);
            this.Load += new System.EventHandler(this.FrmExpression_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tbcContainer.ResumeLayout(false);
            this.tbpDep.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tbpFormula.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
