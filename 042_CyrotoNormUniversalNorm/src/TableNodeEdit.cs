/*
 * Maintains the indicator-table list (SYS_NORM_TABLES) that the table control's drop-down offers:
 * the description of each table can be edited, and OK writes the changed rows back.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 指标集维护
    /// </summary>
    public class TableNodeEdit : NormDialog
    {
        /// <summary>
        /// The grid edits this query result in place, and CheckOK writes its pending changes back.
        /// </summary>
        private readonly DataSet tables;

        public TableNodeEdit()
        {
            this.Text = "指标集维护";
            this.ClientSize = new System.Drawing.Size(480, 360);
            tables = Cyroto.Client.DACClient.GetDataSet("select ID,TABLENAME,DESCRIPTION FROM SYS_NORM_TABLES");
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.DataSource = tables.Tables[0];
            // Columns exist only once binding completes, so their setup waits for this event,
            // which runs again after each rebinding.
            grid.DataBindingComplete += delegate
            {
                grid.Columns["ID"].Visible = false;
                grid.Columns["TABLENAME"].ReadOnly = true;
                grid.Columns["TABLENAME"].HeaderText = "表名";
                grid.Columns["DESCRIPTION"].HeaderText = "描述";
            };
            panel_Body.Controls.Add(grid);
        }

        protected override bool CheckOK()
        {
            // Validate commits the cell still being edited to the DataTable, so that change is
            // counted by GetChanges.
            this.Validate();
            // GetChanges returns null when nothing changed, so OK then closes without a database
            // call.
            if (tables.GetChanges() == null) return true;
            // A result of zero or less counts as failure and keeps the dialog open.
            if (Cyroto.Client.DACClient.UpdateRows100(tables) <= 0)
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
                return false;
            }
            return true;
        }
    }
}
