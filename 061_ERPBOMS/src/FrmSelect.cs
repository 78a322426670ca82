/*
 * Shows rows of biz_psn_baseinfo in a spreadsheet grid and lets the user choose which columns to
 * fetch by checking column nodes in a tree, then re-queries through a remote service call named
 * GetDataWithRowAuth. On load the tree is filled and the whole table is shown, with headers from
 * BizCommon.GetColDesc. The select and condition buttons share selectColumns: the select button
 * rebuilds it through setNode, while the condition button reuses whatever the last select left
 * there, falling back to three default columns when it is empty. Print, preview, page setup and
 * freeze act on the grid's sheet.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using Cyroto.Client;

namespace ERPBOMS
{
    public partial class FrmSelect : Form
    {
        /// <summary>
        /// True while columns are frozen; toolbtnFreeze_Click flips it together with the button
        /// text.
        /// </summary>
        private bool isFro = false;
        /// <summary>
        /// Comma-separated list in the form "table.column, table.column", built by setNode; empty
        /// means no column has been chosen yet.
        /// </summary>
        private string selectColumns=string.Empty;        //查询的列
        
        public FrmSelect()
        {
            InitializeComponent();
        }

        private void FrmSelect_Load(object sender, EventArgs e)
        {
            BizTrees objBizTrees = new BizTrees();
            objBizTrees.GetTableTypeTree(tvwTable);

            //加载查询数据表
            string strSql = "select * from biz_psn_baseinfo where datalength(code) > 0 and code is not null order by code";
            // The reply is cast with as, so a result that is not a DataTable leaves objData null.
            DataTable objData = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;
            fpGrid.DataSource = objData;
            fpGrid.Refresh();

            foreach (Column objColumn in fpGrid.ActiveSheet.Columns)
            {
                // Here DataField is a bare column name, so the table name is prefixed to form the
                // expression, e.g. field Code gives "BIZ_PSN_BASEINFO.Code".
                objColumn.CellType = new BizEditorCellType() { ColExpression = "BIZ_PSN_BASEINFO." + objColumn.DataField };
                objColumn.Label = BizCommon.GetColDesc("BIZ_PSN_BASEINFO", objColumn.DataField);
                SizeF objSize;
                using (Graphics objGraphics = this.CreateGraphics())
                { objSize = objGraphics.MeasureString(objColumn.Label, this.Font); }
                // Each column is made twice as wide as its label measured in the form's font.
                objColumn.Width = objSize.Width * 2.0f;
            }
        }

        private void toolbtnSelect_Click(object sender, EventArgs e)
        {
            // Cleared first, otherwise setNode would append to the previous query's list.
            selectColumns = "";
            // Only the subtree under the first root node is searched for checked columns.
            setNode(tvwTable.Nodes[0]);
            DataTable objData = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataWithRowAuth", "biz_psn_baseinfo", selectColumns,
                "datalength(biz_psn_baseinfo.code) > 0 and biz_psn_baseinfo.code is not null", "biz_psn_baseinfo.code", "") as DataTable;            //加载查询数据
            //动态加载列
            if (objData == null)
            { return; }
            else if (objData.Rows.Count <= 0)
            { return; }
            else
            {
                // The grid loop below needs every column name to contain a dot, because it reads
                // both parts of DataField split on '.'; a name without one makes index 1 out of
                // range.
                foreach (DataColumn objColumn in objData.Columns)
                {
                    objColumn.ColumnName = objColumn.Caption;
                }
            }
            //修改grid列
            fpGrid.DataSource = objData;
            fpGrid.Refresh();
            foreach (Column objColumn in fpGrid.ActiveSheet.Columns)
            {
                objColumn.CellType = new BizEditorCellType() { ColExpression = objColumn.DataField };
                // For example "biz_psn_baseinfo.Name" gives table "biz_psn_baseinfo" and field
                // "Name" for the header lookup.
                string strDataSet = objColumn.DataField.Split('.')[0];
                string strDataField = objColumn.DataField.Split('.')[1];
                objColumn.Label = BizCommon.GetColDesc(strDataSet, strDataField);
                using (Graphics objGraphics = this.CreateGraphics())
                { SizeF objSize = objGraphics.MeasureString(objColumn.Label, this.Font); }
            }
        }

        private void toolbtnCase_Click(object sender, EventArgs e)
        {
            // selectColumns is not rebuilt here, so the columns checked at the last select are
            // used.
            if (selectColumns.Length <= 0)//没选则按默认列查询
            { selectColumns = "biz_psn_baseinfo.Name, biz_psn_baseinfo.Sex, biz_psn_baseinfo.Age"; }

            //调用查询条件
            FrmQueryCond objFrm = new FrmQueryCond();
            // Modal; SqlstrQuery is read below however the dialog was closed.
            objFrm.ShowDialog();

            // The user's condition is wrapped in parentheses and joined by AND with the
            // non-empty-code filter.
            DataTable objData = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataWithRowAuth", "biz_psn_baseinfo", selectColumns,
                " (datalength(biz_psn_baseinfo.code) > 0 and biz_psn_baseinfo.code is not null ) and (" + objFrm.SqlstrQuery + ") ", "biz_psn_baseinfo.code", "") as DataTable;            //加载查询数据
            // Disposed only after SqlstrQuery has been read.
            objFrm.Dispose();
            //动态加载列
            if (objData == null)
            { return; }
            else if (objData.Rows.Count <= 0)
            { return; }
            else
            {
                foreach (DataColumn objColumn in objData.Columns)
                {
                    objColumn.ColumnName = objColumn.Caption;
                }
            }
            //修改grid列
            fpGrid.DataSource = objData;
            fpGrid.Refresh();
            foreach (Column objColumn in fpGrid.ActiveSheet.Columns)
            {
                string strDataSet = objColumn.DataField.Split('.')[0];
                string strDataField = objColumn.DataField.Split('.')[1];
                objColumn.Label = BizCommon.GetColDesc(strDataSet, strDataField);
                using (Graphics objGraphics = this.CreateGraphics())
                { SizeF objSize = objGraphics.MeasureString(objColumn.Label, this.Font); }
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolbtnPrint_Click(object sender, EventArgs e)
        {
            // Preview off sends the first sheet straight to the printer; toolbtnReview_Click sets
            // it on to show a preview instead.
            fpGridSheetView.PrintInfo.Preview = false;
            this.fpGrid.PrintSheet(0);
        }

        private void toolbtnReview_Click(object sender, EventArgs e)
        {
            fpGridSheetView.PrintInfo.Preview = true;            
            this.fpGrid.PrintSheet(0);
        }

        private void toolbtnSet_Click(object sender, EventArgs e)
        {
            //设置打印页面信息
            using (PrintInfoDialog objFrm = new PrintInfoDialog())
            {
                objFrm.sheet = this.fpGrid.ActiveSheet;
                // The dialog works on the active sheet's PrintInfo; its result is written back
                // only when the dialog returns OK.
                objFrm.PrintSet = this.fpGrid.ActiveSheet.PrintInfo;
                objFrm.ShowDialog();
                if (((Form)objFrm).DialogResult != DialogResult.OK)
                { return; }
                this.fpGrid.ActiveSheet.PrintInfo = (PrintInfo)objFrm.PrintSet;
            }
        }

        private void toolbtnFreeze_Click(object sender, EventArgs e)
        {
            if (!isFro)
            {
                // Freezes every column up to and including the active one, e.g. active index 2
                // gives 3 frozen columns.
                fpGrid.Sheets[0].FrozenColumnCount = fpGrid.Sheets[0].ActiveColumn.Index + 1;
                toolbtnFreeze.Text = "取消冻结";
                isFro = true;
            }
            else
            {
                fpGrid.Sheets[0].FrozenColumnCount = 0;
                toolbtnFreeze.Text = "冻结";
                isFro=false;
            }
        }

        private void toolbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        private void tvwTable_AfterCollapse(object sender, TreeViewEventArgs e)
        {

        }

        private void tvwTable_AfterCheck(object sender, TreeViewEventArgs e)
        {
            
        }

        public void setNode(TreeNode Node)
        {
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                setNode(Node.Nodes[i]);
               
                Selection objsel = (Cyroto.Client.Selection)Node.Nodes[i].Tag;
                if (objsel.TypeFlag == "@COLUMN")
                {
                    if (Node.Nodes[i].Checked)
                    {
                        // The first entry gets no leading ", " separator.
                        if (selectColumns.Length <= 0)
                        {
                            selectColumns = objsel.Value3 + "." + objsel.Value;
                        }
                        else
                        {
                            selectColumns = selectColumns + ", " + objsel.Value3 + "." + objsel.Value;
                        }
                        
                    }
                }
            }
        }
    }
}
