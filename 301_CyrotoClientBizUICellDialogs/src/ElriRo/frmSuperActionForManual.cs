/*
 * Asks for the values a super action takes by hand: one grid row per parameter, showing its
 * prompt (Show) and taking its Value. The caller's table is edited in place; the caller reads
 * Value after an OK result.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.CellDialogs.ElriRo
{
    /// <summary>
    /// 手工输入参数
    /// </summary>
    public class frmSuperActionForManual : Form
    {
        private DataGridView dgvPara;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="dt">参数表（Position、Show、Value、SavePosition、EnterType）</param>
        public frmSuperActionForManual(DataTable dt)
        {
            this.dgvPara = new DataGridView();
            this.dgvPara.SetBounds(12, 12, 360, 200);
            this.dgvPara.AllowUserToAddRows = false;
            this.dgvPara.AllowUserToDeleteRows = false;
            this.dgvPara.DataSource = dt;
            this.dgvPara.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(dgvPara_DataBindingComplete);
            Button btnOK = new Button();
            Button btnCancel = new Button();
            btnOK.SetBounds(216, 220, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(297, 220, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { this.dgvPara, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 255);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "输入参数";
        }

        private void dgvPara_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn col in this.dgvPara.Columns)
            {
                col.Visible = col.Name == "Show" || col.Name == "Value";
                col.ReadOnly = col.Name != "Value";
            }
            this.dgvPara.Columns["Show"].HeaderText = "参数";
            this.dgvPara.Columns["Value"].HeaderText = "值";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.dgvPara.EndEdit();
            this.DialogResult = DialogResult.OK;
        }
    }
}
