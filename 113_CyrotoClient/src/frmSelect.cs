/*
 * Shows a modal picker. When the form is shown, it lists the first column of the DataTable passed
 * to the constructor and preselects the first entry. Confirming copies the chosen text into Result
 * and closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Cyroto.Client
{
    public partial class frmSelect : Form
    {
        private DataTable Tbl;

        public String Result = "";

        public frmSelect()
        {
            InitializeComponent();
        }

        public frmSelect(DataTable in_Tbl)
        {
            InitializeComponent();
            Tbl = in_Tbl;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems == null)
            {
                MessageBox.Show("至少要选择一项", "系统提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }

            if (listView1.SelectedItems.Count < 1)
            {
                MessageBox.Show("至少要选择一项","系统提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }

            // Both the button and a double-click on the list run this handler. Setting
            // DialogResult ends ShowDialog. If nothing is selected, Result keeps its earlier
            // value.
            this.Result = listView1.SelectedItems[0].Text;

            this.DialogResult = DialogResult.OK;
        }

        private void frmSelect_Shown(object sender, EventArgs e)
        {
            listView1.Items.Clear();

            for (int i = 0; i < Tbl.Rows.Count; i++)
            {
                listView1.Items.Add(Convert.ToString(Tbl.Rows[i][0]));
            }

            if(listView1.Items.Count > 0)
                listView1.Items[0].Selected = true;
        }
    }
}
