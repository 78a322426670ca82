/*
 * Edits the report column definitions stored in BIZ_OTH_RPTCOLS. On Load, InitializeDataGridView
 * creates the grid and LoadData defines its eight columns and binds it to a copy of the queried
 * rows. The window and buttons are then laid out and the grid events are hooked. Add inserts a row
 * keyed by a new Guid, Delete removes the current row, and Update sends the whole table with its
 * row states to SaveTblStruct. Clicking the table-column button opens a modal tree in a shared
 * form, and double-clicking a node writes the chosen table and column into that cell.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms; 
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;

namespace ERPBOMS{
    public partial class frmReportDesign : Form
    {
        /// <summary>
        /// Stays null until Load runs, so every handler that touches the grid depends on Load
        /// having run first.
        /// </summary>
        private DataGridView dgvRptCols=null;
        /// <summary>
        /// One dialog form is kept for the life of this window. A form closed after ShowDialog is
        /// hidden rather than disposed, so it can be shown again.
        /// </summary>
        private Form frm = new Form();
        public frmReportDesign()
        {
            InitializeComponent();
            this.Text = "报表列设计器";
        }

        #region 窗体load事件
        private void frmReportDesign_Load(object sender,EventArgs e)
        {
            InitializeDataGridView(); 
            // Gives a client window of 1024 by 768.
            this.Size = new Size(754 + 270, 768);
            dgvRptCols.Size = new Size(800, 600);
            this.Controls.Add(dgvRptCols);
            dgvRptCols.Location = new Point(624, 468);
            cmdAdd.Location = new Point(512, 708);
            cmdDel.Location = new Point(592, 708);
            cmdUpdate.Location = new Point(672, 708);

            // Each handler is removed before it is added, so running Load again leaves one
            // subscription, not two.
            dgvRptCols.DataError -= new DataGridViewDataErrorEventHandler(dgvRptCols_DataError);
            dgvRptCols.DataError += new DataGridViewDataErrorEventHandler(dgvRptCols_DataError);

            dgvRptCols.CellContentClick -= new DataGridViewCellEventHandler(dgvRptCols_CellContentClick);
            dgvRptCols.CellContentClick += new DataGridViewCellEventHandler(dgvRptCols_CellContentClick);

            dgvRptCols.CellClick -= new DataGridViewCellEventHandler(dgvRptCols_CellClick);
            dgvRptCols.CellClick += new DataGridViewCellEventHandler(dgvRptCols_CellClick);
        }
        #endregion
        #region 工具栏功能处理
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds a row with a fresh key to the bound table, which the grid shows above the
                // new-row placeholder (always the last row while users may add rows), and moves focus
                // to it so the cell click handler will open the picker for it. (Mono's grid, entering
                // the placeholder, as a name ended with Enter does, adds a pending row of its own that
                // shows no key; the new row comes above that one.)
                string id = Guid.NewGuid().ToString();
                ((DataSet)dgvRptCols.DataSource).Tables[0].Rows.Add(id);
                // id.Equals is used because pending rows hold a null Value, and comparing against
                // null returns false instead of throwing.
                int i = dgvRptCols.Rows.Count - 2;
                while (!id.Equals(dgvRptCols.Rows[i].Cells["id"].Value)) i--;
                dgvRptCols.CurrentCell = dgvRptCols.Rows[i].Cells["colname"];
                // Passing false starts editing without selecting the cell's existing text.
                dgvRptCols.BeginEdit(false);
            }
            catch (Exception ex) { }
        }

        private void cmdDel_Click(object sender, EventArgs e)
        {
            try
            {
                // For a bound row, this deletes the DataRow behind it: a row loaded from the
                // database stays in the table as Deleted, so Update can send the deletion, while
                // an added row is dropped. With no current row, or on the placeholder, the
                // exception is discarded and nothing changes.
                dgvRptCols.Rows.RemoveAt(dgvRptCols.CurrentRow.Index);
            }
            catch (Exception ex) { }
        }
        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            DataSet ds = dgvRptCols.DataSource as DataSet;
            DataTable tbl = ds.Tables[0];
            // Rows Mono's grid added on its own (no id, nothing typed) are dropped, as .NET's grid
            // never commits a new row left untouched.
            foreach (DataRow row in tbl.Select("", "", DataViewRowState.Added))
                if (Array.TrueForAll(row.ItemArray, delegate (object v) { return v.ToString() == ""; }))
                    tbl.Rows.Remove(row);

            // The service receives the table itself with its Added, Modified and Deleted rows.
            // Only a reply whose text is "1" counts as success.
            string sn = "Cyroto.BO.LoginBO.dll";
            string md = "SaveTblStruct";
            object result = Cyroto.Services.Agent.CallService(sn, md, new object[] { tbl });
            if (result.ToString() == "1")
            {
                MessageBox.Show("报表编辑成功！");
            }
            else
            {
                MessageBox.Show("报表编辑失败！");
            }
        }
        #endregion

        #region cell处理
        private void dgvRptCols_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Index 4 is tblcolname, from the order in which LoadData adds the columns.
                // RowIndex -1 is the header row.
                if (e.ColumnIndex == 4 && e.RowIndex > -1)
                {
                    // On the placeholder, id is null, so ToString throws and the catch ends the
                    // click without opening the picker.
                    if (dgvRptCols.Rows[e.RowIndex].Cells["id"].Value.ToString().Length > 0)
                    {
                        this.frm.Size = new Size(640, 480);
                        this.frm.Text = "请选择表列";
                        // The same frm is reused, so the tree from an earlier click is disposed
                        // before a new one is added.
                        while (frm.Controls.Count > 0) frm.Controls[0].Dispose();
                        TreeView tree = new TreeView();
                        BizTrees tr = new BizTrees();
                        tr.GetTableTypeTree(tree);
                        tree.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(tvwTblCol_NodeMouseDoubleClick);
                        tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(tvwTblCol_NodeMouseDoubleClick);
                        tree.Size = new Size(640, 400);
                        tree.HideSelection = false;
                        frm.Controls.Add(tree);
                        // Blocks until the double-click handler, or the user, closes frm.
                        frm.ShowDialog();
                    }

                }
            }
            catch (Exception ex) { }
        }
        private void tvwTblCol_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // A node with a null Tag is ignored and the picker stays open. A Tag of another
                // type throws, and the catch closes the picker.
                Selection se = (Selection)e.Node.Tag;
                if (se != null)
                {
                    frm.Close();
                    // The current cell is the tblcolname cell whose click opened the picker; for
                    // example, Value3 "T" and Value "C" store "T.C".
                    dgvRptCols.CurrentCell.Value = se.Value3 + "." + se.Value;
                }
            }
            catch (Exception ex) { frm.Close(); }
        }
        private void dgvRptCols_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {

            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Because this handler is subscribed, the grid does not show its own error dialog. That
        /// dialog would otherwise appear when, for example, a stored coltype is neither of the two
        /// combo items.
        /// </summary>
        private void dgvRptCols_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            try
            {

            }
            catch (Exception ex) { }
        }
        #endregion
        #region 初始化表格
        private void InitializeDataGridView()
        {
            this.dgvRptCols = new DataGridView();
            dgvRptCols.Dock = DockStyle.Top;
            LoadData();
        }
        #endregion
        #region 加载数据
        private void LoadData()
        {
            // The columns are built by hand and bound by DataPropertyName, so their order and
            // names here decide the index 4 and the "id", "colname" and "formula" lookups used
            // elsewhere.
            DataGridViewComboBoxColumn cbCol = new DataGridViewComboBoxColumn();
            DataGridViewButtonColumn btnCol1 = new DataGridViewButtonColumn();
            DataGridViewButtonColumn btnCol2 = new DataGridViewButtonColumn();

            cbCol.Items.Add("字符串");
            cbCol.Items.Add("数字");
            cbCol.Name = "coltype";
            cbCol.HeaderText = "类型";
            cbCol.DataPropertyName = "coltype";
            // Matches the two items, so the list opens without scrolling.
            cbCol.MaxDropDownItems = 2;

            btnCol1.Name = "formula";
            btnCol1.HeaderText = "公式";
            btnCol1.DataPropertyName = "formula";

            btnCol2.Name = "tblcolname";
            btnCol2.HeaderText = "表列名称";
            btnCol2.DataPropertyName = "tblcolname";
            btnCol2.Width = btnCol1.Width * 2;
            // Add(name, header) makes text columns with no binding; their DataPropertyName is set
            // below.
            dgvRptCols.Columns.Add("id", "唯一标识");
            dgvRptCols.Columns.Add("colorder", "顺序");
            dgvRptCols.Columns.Add("colname", "列名");
            dgvRptCols.Columns.Add(cbCol);
            dgvRptCols.Columns.Add(btnCol2);
            dgvRptCols.Columns.Add(btnCol1);
            dgvRptCols.Columns.Add("isdisp", "是否显示");
            dgvRptCols.Columns.Add("memo", "备注");

            dgvRptCols.Columns["id"].DataPropertyName = "id";
            dgvRptCols.Columns["colorder"].DataPropertyName = "colorder";
            dgvRptCols.Columns["colname"].DataPropertyName = "colname";
            dgvRptCols.Columns["isdisp"].DataPropertyName = "isdisp";
            dgvRptCols.Columns["memo"].DataPropertyName = "memo";
            dgvRptCols.Columns["id"].Visible = false;
            // Hidden columns stay bound, so id and formula values still travel back to
            // SaveTblStruct.
            dgvRptCols.Columns["formula"].Visible = false;

            string sn = "Cyroto.BO.LoginBO.dll";
            string md = "GetDataTable";
            DataTable ds = Cyroto.Services.Agent.CallService(sn, md, new object[] { "select id,colorder,colname,coltype,tblcolname,formula,isdisp,memo from BIZ_OTH_RPTCOLS order by colorder" }) as DataTable;

            DataSet olddds = new DataSet();
            // Copy gives this form its own table, so edits reach only the copy until Update sends
            // it. The set holds only this table, so Tables[0] in the Add and Update handlers is
            // the same table the grid shows.
            olddds.Tables.Add(((DataTable)ds).Copy());
            // Set before DataSource, so that binding does not add a column of its own for every
            // table column.
            dgvRptCols.AutoGenerateColumns = false;
            dgvRptCols.DataSource = olddds;
            // Must name the copied table for the grid to bind to its rows.
            dgvRptCols.DataMember = "biz_oth_rptcols";



        }
        #endregion
    }
}
