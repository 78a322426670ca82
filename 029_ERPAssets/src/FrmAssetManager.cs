/*
 * Main window of the fixed-asset program: lists the assets of BIZ_ASS_ASSETS and opens the asset
 * card (FrmAssetEdit) for a new asset or for the selected one; the list reloads after the card
 * closes.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ERPAssets
{
    /// <summary>
    /// 固定资产管理
    /// </summary>
    public class FrmAssetManager : Form
    {
        /// <summary>
        /// A read-only grid bound to the asset query; its hidden ID column supplies the key that
        /// btnEdit_Click passes to the card.
        /// </summary>
        private DataGridView dgvAssets;

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public FrmAssetManager()
        {
            ToolStrip toolStrip1 = new ToolStrip();
            toolStrip1.Items.Add("新增", null, new EventHandler(btnNew_Click));
            toolStrip1.Items.Add("修改", null, new EventHandler(btnEdit_Click));
            toolStrip1.Items.Add("刷新", null, new EventHandler(btnRefresh_Click));
            this.dgvAssets = new DataGridView();
            this.dgvAssets.Dock = DockStyle.Fill;
            this.dgvAssets.ReadOnly = true;
            this.dgvAssets.AllowUserToAddRows = false;
            this.dgvAssets.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAssets.MultiSelect = false;
            this.dgvAssets.CellDoubleClick += new DataGridViewCellEventHandler(dgvAssets_CellDoubleClick);
            this.Controls.Add(this.dgvAssets);
            this.Controls.Add(toolStrip1);
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Text = "固定资产管理";
            // The refresh handler also serves as the Load handler, so the list fills when the
            // window first appears.
            this.Load += new EventHandler(btnRefresh_Click);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // ID is fetched only so a row can be opened later. The list is sorted by asset code.
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select ID,ASSETCODE,ASSETNAME,STANDARD,MODELNO,UNIT,AMOUNT,PRICE,TOTAL,OFDEPNAME,USEDATE from BIZ_ASS_ASSETS order by ASSETCODE") as DataSet;
            // If the service returns no DataSet, the grid is emptied instead of keeping old rows.
            this.dgvAssets.DataSource = ds == null ? null : ds.Tables[0];
            // Columns exist only once a table is bound, so this check keeps an unbound grid from
            // throwing.
            if (this.dgvAssets.Columns.Contains("ID"))
                this.dgvAssets.Columns["ID"].Visible = false;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the card closes, so the reload after it sees what the card
            // saved. It reloads even when nothing was saved.
            new FrmAssetEdit().ShowDialog(this);
            btnRefresh_Click(sender, e);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // With an empty list there is no current row and nothing opens.
            if (this.dgvAssets.CurrentRow == null)
                return;
            new FrmAssetEdit(this.dgvAssets.CurrentRow.Cells["ID"].Value.ToString(), true).ShowDialog(this);
            btnRefresh_Click(sender, e);
        }

        private void dgvAssets_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header double-clicks arrive with RowIndex -1 and are ignored. A cell double-click
            // has already made the clicked row current, so btnEdit_Click opens that row.
            if (e.RowIndex >= 0)
                btnEdit_Click(sender, e);
        }
    }
}
