/*
 * The join settings of a report section: for the tables the section uses (TableName, TableDesc),
 * one row per join, first table and field = second table and field (RelationCollection). The
 * rows are edited in place; OK keeps them, Cancel puts back what was there.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.CellDialogs.ElriRo
{
    /// <summary>
    /// 表间关系设置
    /// </summary>
    public class frmRelation : Form
    {
        /// <summary>
        /// This is the caller's table, bound to the grid, so edits land in it directly, even before
        /// OK.
        /// </summary>
        private readonly DataTable Relations;
        /// <summary>
        /// A snapshot taken before any edit; Cancel copies it back into Relations.
        /// </summary>
        private readonly DataTable Saved;
        private readonly DataGridView dgvRelation = new DataGridView();

        public frmRelation(DataTable TableCollection, DataTable RelationCollection)
        {
            this.Relations = RelationCollection;
            this.Saved = RelationCollection.Copy();
            // The combo columns read from this copy, so later changes to TableCollection do not
            // reach their lists.
            DataTable tables = TableCollection.Copy();
            this.dgvRelation.Bounds = new Rectangle(12, 12, 600, 240);
            // Only the four columns below are shown; the description columns stay hidden in the
            // row and are filled by dgvRelation_CellEndEdit.
            this.dgvRelation.AutoGenerateColumns = false;
            this.dgvRelation.Columns.Add(TableColumn("FirstTableName", "主表", tables));
            this.dgvRelation.Columns.Add(TextColumn("FirstFieldName", "主表字段"));
            this.dgvRelation.Columns.Add(TableColumn("SecondTableName", "从表", tables));
            this.dgvRelation.Columns.Add(TextColumn("SecondFieldName", "从表字段"));
            this.dgvRelation.DataSource = RelationCollection;
            this.dgvRelation.CellEndEdit += new DataGridViewCellEventHandler(dgvRelation_CellEndEdit);
            Button btnOK = new Button();
            Button btnCancel = new Button();
            btnOK.SetBounds(456, 260, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(537, 260, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.Controls.AddRange(new Control[] { this.dgvRelation, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.ClientSize = new Size(624, 295);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "表间关系";
        }

        /// <summary>
        /// The combo shows TableDesc and writes TableName into the row, so the table collection
        /// needs both columns.
        /// </summary>
        private static DataGridViewColumn TableColumn(string Field, string Caption, DataTable Tables)
        {
            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn();
            col.DataPropertyName = Field;
            col.HeaderText = Caption;
            col.DataSource = Tables;
            col.DisplayMember = "TableDesc";
            col.ValueMember = "TableName";
            col.Width = 140;
            return col;
        }

        private static DataGridViewColumn TextColumn(string Field, string Caption)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.DataPropertyName = Field;
            col.HeaderText = Caption;
            col.Width = 140;
            return col;
        }

        /// <summary>
        /// 表名、字段名改动后补上它们的描述
        /// </summary>
        private void dgvRelation_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A grid row with no DataRowView behind it has nothing to update.
            DataRowView view = this.dgvRelation.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (view == null)
                return;
            DataRow row = view.Row;
            // Both sides are refreshed after any cell edit: changing SecondFieldName also rewrites
            // FirstTableDesc and FirstFieldDesc. The row must have the four columns
            // FirstTableDesc, FirstFieldDesc, SecondTableDesc and SecondFieldDesc, or the indexer
            // throws ArgumentException.
            foreach (string side in new string[] { "First", "Second" })
            {
                string table = Convert.ToString(row[side + "TableName"]);
                row[side + "TableDesc"] = BizCommon.GetTableDesc(table);
                row[side + "FieldDesc"] = BizCommon.GetColDesc(table, Convert.ToString(row[side + "FieldName"]));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits the cell being edited into its row first; AcceptChanges then marks
            // all rows unchanged and drops rows marked deleted.
            this.dgvRelation.EndEdit();
            this.Relations.AcceptChanges();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clearing and then merging the snapshot leaves exactly the rows there were when the
            // dialog opened, with their old values.
            this.Relations.Clear();
            this.Relations.Merge(this.Saved);
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
