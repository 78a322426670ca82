/*
 * The super actions of a report section (SuperActionCollection): one row per action, its query,
 * start cell, row count, last column and group field, edited one at a time in the super action
 * dialog. Para holds the action's parameters, a serialised table with one row per @n in the
 * query: Index, Type (0 a cell's text, 1 quoted text, 2 plain text, 3 asked for when run),
 * Value, EnterType and SavePosition (the cell a value asked for is written to).
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.CellDialogs.ZhanYB;
using Cyroto.Common.Encoder;

namespace Cyroto.Client.BizUI.CellDialogs.ElriRo
{
    /// <summary>
    /// 超级动作列表
    /// </summary>
    public class frmSuperActionMain : Form
    {
        /// <summary>
        /// This is the caller's table: adding, editing and deleting change it directly.
        /// </summary>
        private readonly DataTable Actions;
        private readonly DataGridView dgvAction = new DataGridView();
        private readonly DataGridView dgvPara = new DataGridView();
        /// <summary>
        /// ParaOwner is the action whose parameters dgvPara shows now; SavePara writes the grid
        /// back into its Para column, and null means nothing is to be saved.
        /// </summary>
        private DataRow ParaOwner;

        public frmSuperActionMain(DataTable SuperActionCollection)
        {
            this.Actions = SuperActionCollection;
            this.dgvAction.Bounds = new Rectangle(12, 12, 560, 180);
            // The list itself is not editable, so every change to an action goes through the
            // buttons and frmSuperAction.
            this.dgvAction.ReadOnly = true;
            this.dgvAction.AllowUserToAddRows = false;
            this.dgvAction.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAction.MultiSelect = false;
            this.dgvAction.DataSource = SuperActionCollection;
            // Para holds serialised bytes, so it is hidden once binding has made the columns; the
            // Contains check covers tables without that column.
            this.dgvAction.DataBindingComplete += delegate
            {
                if (this.dgvAction.Columns.Contains("Para"))
                    this.dgvAction.Columns["Para"].Visible = false;
            };
            this.dgvAction.SelectionChanged += new EventHandler(dgvAction_SelectionChanged);
            this.dgvAction.CellDoubleClick += delegate { Edit(); };
            this.dgvPara.Bounds = new Rectangle(12, 228, 560, 140);
            Label lblPara = new Label();
            lblPara.Text = "参数";
            lblPara.Location = new Point(12, 206);
            Button btnAdd = new Button();
            Button btnEdit = new Button();
            Button btnDel = new Button();
            Button btnClose = new Button();
            btnAdd.Text = "增加";
            btnEdit.Text = "修改";
            btnDel.Text = "删除";
            btnClose.Text = "关闭";
            btnAdd.SetBounds(254, 200, 75, 23);
            btnEdit.SetBounds(335, 200, 75, 23);
            btnDel.SetBounds(416, 200, 75, 23);
            btnClose.SetBounds(497, 376, 75, 23);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnEdit.Click += delegate { Edit(); };
            btnDel.Click += new EventHandler(btnDel_Click);
            btnClose.Click += delegate { this.Close(); };
            this.Controls.AddRange(new Control[] { this.dgvAction, lblPara, btnAdd, btnEdit, btnDel, this.dgvPara, btnClose });
            // Closing saves parameter edits made to the action shown last, which no later
            // selection change would save.
            this.FormClosing += delegate { SavePara(); };
            this.ClientSize = new Size(584, 411);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "超级动作";
        }

        /// <summary>
        /// Current is null when the grid has no current row.
        /// </summary>
        private DataRow Current
        {
            get
            {
                DataGridViewRow row = this.dgvAction.CurrentRow;
                DataRowView view = row == null ? null : row.DataBoundItem as DataRowView;
                return view == null ? null : view.Row;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            DataRow row = this.Actions.NewRow();
            // A new action starts with an empty parameter table, already serialised. It joins
            // Actions only on OK; otherwise it stays detached and is dropped.
            row["Para"] = Serialize.SerializeToBytes(frmSuperAction.NewPara());
            frmSuperAction dlg = new frmSuperAction(row);
            if (dlg.ShowDialog() == DialogResult.OK)
                this.Actions.Rows.Add(row);
        }

        private void Edit()
        {
            DataRow row = Current;
            if (row != null)
                new frmSuperAction(row).ShowDialog();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            DataRow row = Current;
            if (row == null)
                return;
            if (MessageBox.Show("确定删除该超级动作吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // Clearing ParaOwner and the grid first means the selection change raised by the
            // removal has nothing of the deleted action to write back, and then loads the
            // parameters of the row that becomes current.
            ParaOwner = null;
            this.dgvPara.DataSource = null;
            this.Actions.Rows.Remove(row);
        }

        /// <summary>
        /// 换行时先存回上一个动作的参数，再显示当前动作的参数
        /// </summary>
        private void dgvAction_SelectionChanged(object sender, EventArgs e)
        {
            // The save must come before ParaOwner moves; in the other order, the old grid would be
            // written into the newly selected action.
            SavePara();
            ParaOwner = Current;
            DataTable para = null;
            if (ParaOwner != null)
            {
                byte[] bytes = ParaOwner["Para"] as byte[];
                // A Para that is not a byte array, such as a null cell, gives a fresh empty table;
                // otherwise dgvPara edits a deserialised copy that reaches the row only through
                // SavePara.
                para = bytes == null ? frmSuperAction.NewPara() : (DataTable)Serialize.DeSerializeFromBytes(bytes);
            }
            this.dgvPara.DataSource = para;
        }

        private void SavePara()
        {
            DataTable para = this.dgvPara.DataSource as DataTable;
            // A detached row, one no longer in Actions, gets nothing written back.
            if (ParaOwner == null || para == null || ParaOwner.RowState == DataRowState.Detached)
                return;
            // EndEdit commits the cell being edited so the serialised table holds it.
            this.dgvPara.EndEdit();
            // The whole parameter table is serialised again on each save, changed or not.
            ParaOwner["Para"] = Serialize.SerializeToBytes(para);
        }
    }
}
