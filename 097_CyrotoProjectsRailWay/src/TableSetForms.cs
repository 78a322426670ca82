/*
 * The one-table settings dialogs of the system menu: the sign level of each role (SYS_SIGNLEVER,
 * "签名设置") and the mix-proportion report settings (BIZ_CDR_SETINGINFO, "配合比信息设置").
 * Each shows the rows of its table in a grid where they are added, changed and deleted; a row
 * entered in the grid's new row goes into the table at once (Mono's DataGridView fails on Tab in an
 * uncommitted new row). "保存" gives the added rows their ID (NewRow), drops those left empty and
 * writes the changes back through the server's Update.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Services;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 单表设置对话框
    /// </summary>
    public class TableSetForm : Form
    {
        protected DataGridView grid = new DataGridView();
        protected DataTable table;
        private string sql;
        private bool adding;

        public TableSetForm(string Title, string Sql)
        {
            sql = Sql;
            Text = Title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);
            grid.Dock = DockStyle.Fill;
            Button btnSave = new Button();
            btnSave.Text = "保存";
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Click += new EventHandler(btnSave_Click);
            grid.RowEnter += new DataGridViewCellEventHandler(grid_RowEnter);
            Controls.Add(grid);
            Controls.Add(btnSave);
            Load += new EventHandler(TableSetForm_Load);
        }

        private void TableSetForm_Load(object sender, EventArgs e)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql }) as DataSet;
            table = ds.Tables[0];
            grid.DataSource = table;
            grid.Columns["ID"].Visible = false;
        }

        // 进入新行时把网格为它新建的行直接写入表中，再到这一行编辑：Mono的DataView.AddNew把新行报告两次，
        // 在新行上按Tab时DataGridView出错
        private void grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (adding || e.RowIndex != grid.NewRowIndex)
                return;
            adding = true;
            int column = e.ColumnIndex;
            BeginInvoke(new MethodInvoker(delegate
            {
                try
                {
                    BindingContext[table].EndCurrentEdit();
                    ((CurrencyManager)BindingContext[table]).Refresh();
                    grid.CurrentCell = grid.Rows[grid.NewRowIndex - 1].Cells[column];
                }
                finally
                {
                    adding = false;
                }
            }));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            // 正在编辑的行也写回表中
            BindingContext[table].EndCurrentEdit();
            // 新行保存时取ID；进入新行而什么也没填的行不保存
            foreach (DataRow row in table.Select("", "", DataViewRowState.Added))
            {
                bool empty = true;
                foreach (DataColumn column in table.Columns)
                    if (column.ColumnName != "ID" && !row.IsNull(column))
                        empty = false;
                if (empty)
                    row.Delete();
                else if (row.IsNull("ID"))
                    NewRow(row);
            }
            DataTable changes = table.GetChanges();
            if (changes == null)
                return;
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", changes);
            table.AcceptChanges();
            MessageBoxs.ShowInfoMessage("保存成功");
        }

        /// <summary>
        /// 新增行保存前的赋值
        /// </summary>
        protected virtual void NewRow(DataRow row)
        {
            row["ID"] = Guid.NewGuid().ToString();
        }
    }

    /// <summary>
    /// 签名级别设置
    /// </summary>
    public class FormSignSet : TableSetForm
    {
        public FormSignSet()
            : base("签名设置", "select ID, ROLECODE, SIGNLEVEL from SYS_SIGNLEVER order by ROLECODE")
        {
        }
    }

    /// <summary>
    /// 配合比信息设置
    /// </summary>
    public class FormSetingInfo : TableSetForm
    {
        public FormSetingInfo()
            : base("配合比信息设置", "select ID, PHBREPORTCODE, REPORTCODE, DATUMNAME, INTENSITYGRADE, HABITATSPEC from BIZ_CDR_SETINGINFO order by PHBREPORTCODE")
        {
        }
    }
}
